/*
 * Moves this source to a randomly drawn pooled position, refreshes its line and hides its third
 * child; the pool must not be empty.
 */
using UnityEngine;

public class SourceScript : MonoBehaviour
{
    public void SetSourceObject()
    {
        //Save New
        var newObj = SourcePooledObject.current.GetPooledObject();
        transform.position = newObj.transform.position;
        GetComponentInChildren<DrawLine>().LineSetObj();

        transform.GetChild(2).gameObject.SetActive(false);
    }


    
}
