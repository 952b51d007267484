// The ads test screen: an AdsDemo object and a button for each of its eight methods.
using UnityEngine;

public static class AdsDemoScene
{
    /// <summary>
    /// Builds the ads test screen. The root starts inactive, as MainScene.Build's does.
    /// </summary>
    public static GameObject Build()
    {
        var root = new GameObject("AdsScene");
        root.SetActive(false);
        // Make puts an AdsDemo on a plain child. Each button below calls one of its methods. A
        // button's name can differ from its method's name: ShowRewarded calls Show_RewardedVideo.
        var demo = MainScene.Make("AdsDemo", root, typeof(AdsDemo)).GetComponent<AdsDemo>();
        MainScene.MakeButton("RequestBanner", root, demo.Request_banner);
        MainScene.MakeButton("HideBanner", root, demo.Hide_banner);
        MainScene.MakeButton("RequestInterstitial", root, demo.Request_Interstitial);
        MainScene.MakeButton("ShowInterstitial", root, demo.Show_Interstitial);
        MainScene.MakeButton("RequestNative", root, demo.Request_Native);
        MainScene.MakeButton("HideNative", root, demo.Hide_Native);
        MainScene.MakeButton("RequestRewarded", root, demo.Request_Rewarded);
        MainScene.MakeButton("ShowRewarded", root, demo.Show_RewardedVideo);
        return root;
    }
}
