/*
 * Loops a DOTween scale pulse. StartAnim grows the object to (X,Y) over a random 1 to 3 seconds,
 * and Reset shrinks it back to (PrevX,PrevY) over one second and then schedules StartAnim again.
 * StopAnim cancels the pending Invoke calls and pauses the tweens.
 */
using UnityEngine;
using DG.Tweening;

public class AnimatedObject : MonoBehaviour
{
    public float X;
    public float Y;
    public float PrevX;
    public float PrevY;
    public bool isUi;
    void Start()
    {
        // Only objects flagged isUi start pulsing on their own; other objects wait for an outside
        // StartAnim call.
        if (isUi)
        {
            Invoke("StartAnim",0.1f);

        }
       
    }
    public void StartAnim()
    {
        float _time = Random.Range (1f, 3f);
        transform.DOScale(new Vector2(X,Y), _time);
        Invoke("Reset",_time);
    }
    void Reset()
    {
         transform.DOScale(new Vector2(PrevX,PrevY), 1f);
         Invoke("StartAnim",1f);
    }
    public void StopAnim()
    {
        CancelInvoke();
        transform.DOPause();
    }
}
