/*
 * Pages a scroll view with left and right buttons, moving the scrollbar by 0.4 per press and
 * disabling whichever button sits at an end.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveContent : MonoBehaviour
{
    public Button LeftButton;
    public Button RightButton;
    public Scrollbar screenScroll;
    public float scrollValue;
    void Update()
    {
        // Copies the scrollbar value every frame, so the next button step starts from wherever a
        // drag left it.
        scrollValue = screenScroll.value;
        if(screenScroll.value == 0)
        {
            LeftButton.interactable = false;
            RightButton.interactable = true;
        }
        if (screenScroll.value == 1)
        {
            RightButton.interactable = false;
            LeftButton.interactable = true;
        }
    }

    public void RightMove()
    {
        AudioManager.current.ButtonSound();
        LeftButton.interactable = true;
        // Scrollbar.value is clamped to 0..1: from 0, presses give 0.4, 0.8, then 1.2 clamped to
        // 1, which disables the right button.
        scrollValue += 0.4f;
        screenScroll.value = scrollValue;
        if (screenScroll.value == 1)
        {
            RightButton.interactable = false;
        }
    }
    public void LeftMove()
    {
        AudioManager.current.ButtonSound();
        RightButton.interactable = true;
        scrollValue -= 0.4f;
        screenScroll.value = scrollValue;
        if (screenScroll.value == 0)
        {
            LeftButton.interactable = false;
        }
    }
}
