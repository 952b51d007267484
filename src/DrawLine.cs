/*
 * Lets the player drag a LineRenderer beam from a source object toward a matching target.
 * OnMouseDown anchors the beam at source, OnMouseDrag moves point and the beam's far end with the
 * cursor, and OnMouseUp either pins the beam to target and locks both ends or snaps back to
 * source. The trigger callbacks fill isTarget, distance and the source/target pair only for
 * colliders whose object shares this object's name. ResetLine re-arms a locked pair for reuse.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
	public bool isTarget;
    private Vector3 screenPoint;
    public LineRenderer beamLine;
    public Transform source;
    public Transform point;
    public Transform target;
	public GameObject Line;
	GameObject sourceObjanim, targetObjanim;
	public static DrawLine current;
    public AudioSource objSound;
    public float distance;

	void Awake()
	{
		current = this;
	}
	void Start () {

	}
	
	/// <summary>
	/// Puts both vertices on source at z = 10, so the beam has no visible length until a drag moves
	/// vertex 1.
	/// </summary>
	public void LineSetObj()
	{
		beamLine = Line.GetComponent<LineRenderer>();
		beamLine.SetVertexCount(2);
		beamLine.SetPosition(0, new Vector3(source.position.x,source.position.y,10f));
		beamLine.SetPosition(1, new Vector3(source.position.x,source.position.y,10f));
	}

    void OnMouseDown()
    {
        // Records the object's screen depth so OnMouseDrag can turn the cursor back into a world
        // point at that same camera distance.
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// line render shape
		beamLine.SetPosition(0, new Vector3(source.position.x,source.position.y,10f));
        objSound.Play();
        // Turns on the source's child at index 2 and stops its pulse while dragging. A miss in
        // OnMouseUp reverses both steps.
        source.transform.GetChild(2).gameObject.SetActive(true);
        source.GetComponent<AnimatedObject>().StopAnim();
    }

    void OnMouseDrag()
    {
		// draw when mouse dragged here -------------!
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
		point.position =  curPosition;
        beamLine.SetPosition(1,new Vector3(point.position.x,point.position.y,10f));
		
    }
    void OnMouseUp()
    {
	     // Success needs both an overlapping same-named collider and a stored distance of at most
	     // 1 unit. For example, 0.8 pins the beam and 1.2 snaps it back. distance is refreshed
	     // only while OnTriggerStay2D fires, so it keeps the value from the last overlap.
	     if (distance <= 1f&&isTarget)
		 {
			 beamLine.SetPosition(1, new Vector3(target.position.x,target.position.y,10f));
				objSound.Play();
                AudioManager.current.Play_SmallWin();
			// Switching off the colliders and DrawLine scripts on both ends makes the finished
			// pair ignore clicks until ResetLine enables them again.
			gameObject.GetComponent<Collider2D>().enabled = false;
				targetObjanim.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<DrawLine>().enabled = false;
				targetObjanim.GetComponent<DrawLine>().enabled = false;
                
            target.transform.GetChild(2).gameObject.SetActive(true);

            sourceObjanim.GetComponentInParent<AnimatedObject>().StopAnim();
            targetObjanim.GetComponentInParent<AnimatedObject>().StopAnim();
            GameDrawScript.current.GameFinish();
		 }
		 else
		 {
			 // On a miss, the object returns to source and both vertices collapse onto point,
			 // which hides the beam.
			 transform.position = source.transform.position;
			beamLine.SetPosition(1, point.transform.position);
			beamLine.SetPosition(0, point.transform.position);  

            source.transform.GetChild(2).gameObject.SetActive(false);
            source.GetComponent<AnimatedObject>().StartAnim();
		 }
		
    }

    public void OnTriggerStay2D(Collider2D other)
    {
		
		 // Pairs are matched purely by GameObject name, so a source and its target must be named
		 // alike.
		 if (other.GetComponent<Collider2D>().name==gameObject.name)
			{
				isTarget = true;
				
				sourceObjanim = gameObject;
				targetObjanim = other.gameObject;

                distance = Vector3.Distance(transform.position,other.transform.position);
			}
    }
    public void OnTriggerExit2D(Collider2D other)
    {
		
		if (other.GetComponent<Collider2D>().name==gameObject.name)
		{
			isTarget = false;
			
			
		}
    }
	/// <summary>
	/// Rebuilds the collapsed line, moves the object back to source, clears isTarget, and
	/// re-enables the script and collider that a successful OnMouseUp turned off.
	/// </summary>
	public void ResetLine()
	{
		LineSetObj();
         transform.position=source.transform.position;
			isTarget=false;
		GetComponent<DrawLine>().enabled=true;
		GetComponent<Collider2D>().enabled=true;
		
	}
}
