/*
 * Mirrors RealNewObjectPooler for shadow anchors. GetPooledObject moves a random item from
 * pooledObjects to usedObjects, returning null when empty, and GetShadowReset puts every used item
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class ShadowNewObjectPooler : MonoBehaviour {
 public static ShadowNewObjectPooler current;

	public List<GameObject>  pooledObjects;

	public List<GameObject>  usedObjects;
	
	public int randPooledObj;

	void Awake () {
		current = this;
	}
	
	public GameObject GetPooledObject () {
		if(pooledObjects.Count==0) {
			return null;
		}
		randPooledObj = Random.Range(0,pooledObjects.Count);
		GameObject item = pooledObjects[randPooledObj];
		pooledObjects.Remove(item);
		usedObjects.Add(item);
		
		
		return item;
		
	}

    public void GetShadowReset()
    {
        // The count is fixed first because the list shrinks as FirstOrDefault items are removed
        // from its front.
        int usedObjectsCount = usedObjects.Count;

        for (int i = 0; i < usedObjectsCount; i++)
        {
            GameObject item = usedObjects.FirstOrDefault();
            usedObjects.Remove(item);
            pooledObjects.Add(item);
        }
    }

}
