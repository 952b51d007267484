using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Changes the layout only at exactly 1125x2436 in portrait or 2436x1125 in landscape. Any other
/// screen size keeps the scene's values.
/// </summary>
public class ResolutionManager : MonoBehaviour {

    public bool landscape;
    public bool portratit = true;
    [Header("iPhoneX")]
    public bool isanchoredPos;
    public Vector2 anchoredPos;
    public bool isCanvasScaler;
    /// <summary>
    /// CanvasScaler blends from 0 (match width) to 1 (match height).
    /// </summary>
    public float matchwithheight;

    //Awake method called before Start method for doing intialisation
	void Awake () {
        //Checking for the game resolution for portrait mode
        if (portratit && Screen.width == 1125 && Screen.height == 2436)
        {
            //If resolution match then UI is adjusted as per the resolution
            Debug.Log("iPhone X detected!");
            if (isanchoredPos == true)
            {
                gameObject.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
            }
        }
        //Checking for the game resolution for landscape mode
        if (landscape && Screen.width == 2436 && Screen.height == 1125 && isCanvasScaler==true)
        {
            //If resolution match then UI is adjusted as per the resolution
            gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = matchwithheight;
        }
    }
}
