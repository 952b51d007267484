/*
 * Moves a shadow object onto a random anchor drawn from ShadowNewObjectPooler. GameScript calls
 * SetShadowObject once per slot each round.
 */
using UnityEngine;

public class GenerateRandPos : MonoBehaviour
{
    public static GenerateRandPos current;

    void Awake()
    {
        current = this;
    }



    public void SetShadowObject()
    {
      GameObject shadowObj = ShadowNewObjectPooler.current.GetPooledObject();
      transform.position = shadowObj.transform.position;
    }
    // Update is called once per frame
    void Update()
    {

    }

    
}
