using UnityEngine;

/// <summary>
/// Holds particle systems only; it has no behaviour of its own.
/// </summary>
public class ParticalSystemTrue : MonoBehaviour
{
    public ParticleSystem[] objPS;
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
