using UnityEngine;

/// <summary>
/// Moves this target to a randomly drawn pooled position, refreshes its line and hides its third
/// child; the pool must not be empty.
/// </summary>
public class TargetScript : MonoBehaviour
{
    public void SetTargetObject()
    {
        //Save New
        var  newObj = TargetPooledObject.current.GetPooledObject();
        transform.position = newObj.transform.position;
        GetComponentInChildren<DrawLine>().LineSetObj();

        transform.GetChild(2).gameObject.SetActive(false);
    }

   
}
