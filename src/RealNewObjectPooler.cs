/*
 * Hands out anchor GameObjects at random without repeats. GetPooledObject moves a random item from
 * pooledObjects to usedObjects and returns it, or null once empty. GetRealReset returns all used
 * items to the pool, so it must run between rounds before the pool runs dry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class RealNewObjectPooler : MonoBehaviour
{
 
    public static RealNewObjectPooler current;
    public List<GameObject> pooledObjects;
    public List<GameObject> usedObjects;
    public int randPooledObj;

    void Awake()
    {
        current = this;
    }

    public GameObject GetPooledObject()
    {
        if (pooledObjects.Count == 0)
        {
            return null;
        }
        // Range's int form excludes the upper bound, so the index always stays within the list.
        randPooledObj = Random.Range(0, pooledObjects.Count);
        GameObject item = pooledObjects[randPooledObj];
        pooledObjects.Remove(item);
        usedObjects.Add(item);


        return item;

    }

    public void GetRealReset()
    {
        // The count is captured before the loop because usedObjects shrinks with each removal.
        int usedObjectsCount = usedObjects.Count;

        for (int i = 0; i < usedObjectsCount; i++)
        {
            GameObject item = usedObjects.FirstOrDefault();
            usedObjects.Remove(item);
            pooledObjects.Add(item);
        }
    }

}
