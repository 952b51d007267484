using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading overlay shown over every panel while the game waits, for instance for an ad.
/// </summary>
public class VT_HUD : VT_Singleton<VT_HUD>
{
    public GameObject loading;
    public Text message;

    public void Showhud(string text)
    {
        message.text = text;
        loading.SetActive(true);
    }

    public void HideHud()
    {
        loading.SetActive(false);
    }
}
