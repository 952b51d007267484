/*
 * Handles drag and drop for one real object. SetRealObject places it on a random anchor from
 * RealNewObjectPooler, and the mouse callbacks drag it. On release it either returns to that
 * anchor or, when a same-named shadow overlaps, snaps onto the shadow, plays effects, stops both
 * pulses and calls GameScript.GameFinish.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupNRelease : MonoBehaviour
{

    public static PickupNRelease current;

    private Vector3 screenPoint;
    private Vector3 offset;
    GameObject obj;
    
    public bool isObjFix;
    public ParticleSystem objectPS;
    public bool isTouchEnable;

    GameObject realObjanim, shadowObjanim;

    public AudioSource objSound;

    void Awake()
    {
        current = this;
    }
    void Start()
    {
        // The collider starts off, so the object cannot be dragged until GameScript.TouchEnable
        // switches it on.
        GetComponent<Collider2D>().enabled = false;
    }
    public void SetRealObject()
    {

        isObjFix = false;

        // obj is the anchor that a failed drop returns to.
        obj = RealNewObjectPooler.current.GetPooledObject();
        transform.position = obj.transform.position;

       

    }

    void OnMouseDown()
    {

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset keeps the grabbed point under the cursor, so the object does not jump to
        // centre itself on the pointer.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        objSound.Play();
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
    void OnMouseUp()
    {

        if (!isObjFix)
        {
            transform.position = obj.transform.position;
        }
        // The snap disables the collider, which blocks further drags. It also places the particles
        // 10 units toward the camera so they draw in front.
        if (isObjFix)
        {
            objSound.Play();
            transform.position = shadowObjanim.transform.position;
            GetComponent<Collider2D>().enabled = false;
            objectPS.transform.position = transform.position+Vector3.forward * -10f;
            objectPS.Play();
            AudioManager.current.Play_SmallWin();
            realObjanim.GetComponent<AnimatedObject>().StopAnim();
            shadowObjanim.GetComponent<AnimatedObject>().StopAnim();
            GameScript.current.GameFinish();
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        // The object counts as over its shadow only when both share a name. OnTriggerExit2D clears
        // the flag when they part.
        if (other.gameObject.name == gameObject.name)
        {
            isObjFix = true;

            realObjanim = gameObject;
            shadowObjanim = other.gameObject;
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == gameObject.name)
        {
            isObjFix = false;
        }
    }




}
