using UnityEngine;

public class animationEventCaller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Called from animation events by name; the string argument must match these literals exactly.
    /// </summary>
    public void ___PrintEvent(string s)
    {
        if(s=="ChangeSticker")
        {
            GameManagerScript.GM.ChangeStickerSprite();
        }
        if(s=="ShowNextButton")
        {
            GameManagerScript.GM.ShowNextButton();
        }
		
    }
}
