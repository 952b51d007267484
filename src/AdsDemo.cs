/*
 * Button handlers for a demo scene that forward each press to the VT_GoogleAds singleton: Start
 * initializes it once, and the other methods request or show banner, interstitial, native and
 * rewarded ads, or remove a banner or native view.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsDemo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        VT_GoogleAds.Instance.Init();
    }

   
    public void Request_banner()
    {      
        VT_GoogleAds.Instance.RequestBanner(AdPosition.Bottom);
    }

    public void Hide_banner()
    {     
        VT_GoogleAds.Instance.HideBanner();
    }

    public void Request_Interstitial()
    {       
        VT_GoogleAds.Instance.RequestInterstitial();
    }

    public void Show_Interstitial()
    {     
        VT_GoogleAds.Instance.ShowInterstitial();
    }

    public void Request_Native()
    {     
        VT_GoogleAds.Instance.RequestNativeExpressAdView(AdPosition.Top);
    }

    public void Hide_Native()
    {      
        // Destroys the native view outright instead of hiding it.
        VT_GoogleAds.Instance.nativeExpressAdView.Destroy();
    }

    public void Request_Rewarded()
    {      
        VT_GoogleAds.Instance.RequestRewardBasedVideo();
    }

    public void Show_RewardedVideo()
    {    
        VT_GoogleAds.Instance.ShowRewardBasedVideo();
    }
}
