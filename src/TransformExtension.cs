/*
 * Extension helpers that list or destroy a Transform's direct children, reset local scale,
 * position or rotation, and test an int against a range.
 */
using UnityEngine;

public static class TransformExtension
{
    public static Transform[] GetallChilds(this Transform trans)
    {
        Transform[] temp = new Transform[trans.childCount];
        for (int i = 0; i < trans.childCount; i++)
        {
            temp[i] = trans.GetChild(i);
        }
        return temp;
    }

    public static void ClearallChilds(this Transform trans)
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = 0; i < trans.childCount; i++)
        {
            GameObject.Destroy(trans.GetChild(i).gameObject);
        }
    }

    public static void ResetScale(this Transform trans)
    {
        trans.localScale = Vector3.one;
    }

    public static void ResetPosition(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
    }

    public static void ResetRotation(this Transform trans)
    {
        trans.localEulerAngles = Vector3.zero;
    }

    public static bool isBetween(this int val , int no1 ,int no2) {
        if (no1>no2)
        {
            int temp = no1;
            no1 = no2;
            no2 = temp;
        }
        // The range is half-open and the bounds may come in either order: isBetween(5, 10, 5)
        // swaps them to 5 and 10, giving true, while 10 gives false.
        return val >= no1 && val < no2;
    }

}
