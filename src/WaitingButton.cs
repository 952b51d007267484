using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holding this button for 3 seconds opens the settings panel.
/// </summary>
public class WaitingButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
   public float timeMouseDown = 0;
    public static bool isOpenPanel = false;
    /// <summary>
    /// Static, so every instance shares one pressed state.
    /// </summary>
    static public bool mouseDown=false;

    private void Update()
    {
        if (mouseDown)
        {
            timeMouseDown += Time.deltaTime;
            // Casting truncates, so this is true on every frame from 3.0 to just under 4 seconds
            // held; isOpenPanel lets Button_Setting run once a press.
            if ((int)timeMouseDown==3 && !isOpenPanel)
            {
                isOpenPanel = true;
                GameManagerScript.GM.Button_Setting();
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDown = true;
    }
   

    public void OnPointerUp(PointerEventData eventData)
    {
        mouseDown = false;
        timeMouseDown = 0;
        isOpenPanel = false;
    }
}
