/*
 * Holds the positions that source objects can take: GetPooledObject draws one at random without
 * replacement, and GetSourceReset returns every drawn one to the pool between rounds.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SourcePooledObject : MonoBehaviour
{
    public static SourcePooledObject current;
    public List<GameObject> pooledObjects;
    public List<GameObject> usedObjects;
    public int randPooledObj;

    void Awake()
    {
        current = this;
    }

    public GameObject GetPooledObject()
    {
        // Returns null on an empty pool, so the pool needs at least one entry per source slot in a
        // round.
        if(pooledObjects.Count == 0)
        {
            return null;
        }
        randPooledObj = Random.Range(0, pooledObjects.Count);
        GameObject returnObj = pooledObjects[randPooledObj];
        pooledObjects.Remove(returnObj);
        usedObjects.Add(returnObj);

        return returnObj;
    }

    public void GetSourceReset()
    {
        int count = usedObjects.Count;
        for (int i=0;i< count; i++)
        {
            GameObject returnT = usedObjects.FirstOrDefault();
            usedObjects.Remove(returnT);
            pooledObjects.Add(returnT);
        }
    }





}
