/*
 * Loops a tutorial hand from sourceObj to targetObj. ResetHand puts it at the source, moveHand
 * runs one second later and tweens it to the target over two seconds, and ResetHand repeats after
 * three. Under a DragNDrop parent it carries a copy of the source; under DrawLine the line's end
 * follows it. Any click hides the hand, and disabling it cancels the loop and destroys the copy.
 */
using DG.Tweening;
using UnityEngine;

public class HandMove : MonoBehaviour
{
    public Sprite[] hands;
    public SpriteRenderer sp_hand;
    public LineRenderer line;
    public GameObject sourceObj;
    public GameObject targetObj;
    bool isLineDraw=false;
    private void OnEnable()
    {
        ResetHand();
    }

    private void OnDisable()
    {
        CancelInvoke();
        transform.DOKill();
        isLineDraw = false;
        foreach (Transform child in transform.GetChild(0))
        {
            Destroy(child.gameObject);
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            gameObject.SetActive(false);
        }
        if (isLineDraw)
        {
            line.SetPosition(1, new Vector3(transform.position.x, transform.position.y, 10));
        }
    }

    void moveHand()
    {
        sp_hand.sprite = hands[1];
        if (transform.parent.name == "DragNDrop")
        {
            // Only one copy is made per enable; OnDisable destroys it.
            if (transform.GetChild(0).childCount<1)
            {
                
                GameObject x =Instantiate(sourceObj);
                x.transform.SetParent(transform.GetChild(0));

            }
        }
        if (transform.parent.name == "DrawLine")
        {
            isLineDraw = true;
        }
       
        transform.DOMove(targetObj.transform.position, 2f);
        Invoke("ResetHand", 3f);

    }

    void ResetHand()
    {
        

        // sourceObj must be set before the hand is enabled, because OnEnable calls this at once.
        transform.position = sourceObj.transform.position;
        line.SetVertexCount(2);
        isLineDraw = false;
        line.SetPosition(0, new Vector3(sourceObj.transform.position.x, sourceObj.transform.position.y, 10));
        line.SetPosition(1, new Vector3(sourceObj.transform.position.x, sourceObj.transform.position.y, 10));
        Invoke("moveHand", 1f);
    }

}
