/*
 * Moves an object back and forth forever with DOTween. After startWait, AnimationState tweens it
 * to prevX/prevY; stayDureation later, Revert tweens it to currentX/currentY and schedules
 * AnimationState again. animationType chooses the axis, and Corner moves on both. isUI moves the
 * RectTransform's anchored position instead of the world position, and isRotateSprite turns the
 * object 180 degrees on the way back and to 0 on the way out.
 */
using DG.Tweening;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    /// <summary>
    /// Position that Revert tweens to; prevX and prevY are the position that AnimationState tweens
    /// to.
    /// </summary>
    public float currentX;
    public float currentY;
    public float prevX;
    public float prevY;

    public float startWait;
    public float dureation;
    /// <summary>
    /// Delay from starting one leg to starting the next, measured from the call rather than the
    /// tween's end, so a value below dureation starts the return before the object arrives.
    /// </summary>
    public float stayDureation;

    public bool isUI;
    public bool isRotateSprite;

    public enum anim
    {
        UP_Down,
        Left_Right,
        Corner
    }

    public anim animationType;

    private void Start()
    {
        Invoke("AnimationState", startWait);
    }

    public void AnimationState()
    {
        // The 0.1-second rotation returns to 0 degrees about the x axis for vertical motion, or
        // about the y axis for horizontal and corner motion, undoing Revert's 180-degree turn.
        if (isRotateSprite)
        {
            if (animationType == anim.UP_Down)
            {
                transform.DORotateQuaternion(Quaternion.AngleAxis(0, Vector2.right),0.1f);
            }
            if (animationType == anim.Left_Right || animationType == anim.Corner)
            {
                transform.DORotateQuaternion(Quaternion.AngleAxis(0, Vector2.up), 0.1f);
            }
        }

        if (isUI)
        {
            switch (animationType)
            {
                case anim.UP_Down:

                    transform.GetComponent<RectTransform>().DOAnchorPosY(prevY, dureation);
                    break;
                case anim.Left_Right:
                    transform.GetComponent<RectTransform>().DOAnchorPosX(prevX, dureation);
                    break;
                // Corner runs two independent tweens, one per axis, which finish together after
                // dureation.
                case anim.Corner:
                    transform.GetComponent<RectTransform>().DOAnchorPosY(prevY, dureation);
                    transform.GetComponent<RectTransform>().DOAnchorPosX(prevX, dureation);
                    break;
            }
        }
        else
        {
            switch (animationType)
            {
                case anim.UP_Down:
                    transform.DOMoveY(prevY, dureation);
                    break;
                case anim.Left_Right:
                   
                    transform.DOMoveX(prevX, dureation);
                    break;
                case anim.Corner:
                    transform.DOMoveY(prevY, dureation);
                    transform.DOMoveX(prevX, dureation);
                    break;
            }
        }
        // Schedules Revert, which in turn schedules this method, keeping the loop going.
        Invoke("Revert", stayDureation);
    }

    public void Revert()
    {
        if (isRotateSprite)
        {
            if (animationType == anim.UP_Down)
            {
                // A 180-degree turn about an axis mirrors the object while it travels back.
                transform.DORotateQuaternion(Quaternion.AngleAxis(180, Vector2.right) ,0.1f);
            }
            if (animationType == anim.Left_Right || animationType== anim.Corner)
            {
                transform.DORotateQuaternion(Quaternion.AngleAxis(180, Vector2.up), 0.1f);
            }
        }
        if (isUI)
        {
            switch (animationType)
            {
                case anim.UP_Down:

                    transform.GetComponent<RectTransform>().DOAnchorPosY(currentY, dureation);
                    break;
                case anim.Left_Right:

                    transform.GetComponent<RectTransform>().DOAnchorPosX(currentX, dureation);
                    break;
                case anim.Corner:
                    transform.GetComponent<RectTransform>().DOAnchorPosY(currentY, dureation);
                    transform.GetComponent<RectTransform>().DOAnchorPosX(currentX, dureation);
                    break;
            }
        }
        else
        {


            switch (animationType)
            {
                case anim.UP_Down:

                    transform.DOMoveY(currentY, dureation);
                    break;
                case anim.Left_Right:

                    transform.DOMoveX(currentX, dureation);
                    break;
                case anim.Corner:
                    transform.DOMoveY(currentY, dureation);
                    transform.DOMoveX(currentX, dureation);
                    break;
            }

        }
        Invoke("AnimationState", stayDureation);
    }
}
