/*
 * Drives every ad through the Google Mobile Ads API, building each request as an empty AdRequest.
 * Init initialises the SDK with appId and loads the first interstitial. An interstitial is shown
 * only when one is loaded. Its close loads the next one and raises OnAdClosed, and when none is
 * loaded OnAdClosed is raised straight away. The rewarded video also reloads when it closes but
 * raises nothing. Banners and native views are only loaded at a position, and banners can be
 * hidden.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Every ad of the game. OnAdClosed tells that an interstitial has closed, or that there was none to
/// show, so navigation that waits for it goes on.
/// </summary>
public class VT_GoogleAds : VT_Singleton<VT_GoogleAds>
{
    // Google's published test ids.
    public string appId = "ca-app-pub-3940256099942544~3347511713";
    public string bannerId = "ca-app-pub-3940256099942544/6300978111";
    public string interstitialId = "ca-app-pub-3940256099942544/1033173712";
    public string nativeExpressId = "ca-app-pub-3940256099942544/2247696110";
    public string rewardedId = "ca-app-pub-3940256099942544/5224354917";

    public static event Action OnAdClosed;

    BannerView bannerView;
    InterstitialAd interstitial;
    public NativeExpressAdView nativeExpressAdView;

    public void Init()
    {
        MobileAds.Initialize(appId);
        RequestInterstitial();
    }

    AdRequest CreateRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void RequestBanner(AdPosition position)
    {
        // Only one banner is kept: an earlier view is destroyed before a new one replaces it at
        // the requested position.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(bannerId, AdSize.Banner, position);
        bannerView.LoadAd(CreateRequest());
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void RequestInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialId);
        // Each new interstitial gets the closed handler, since the previous ad is destroyed along
        // with its subscription.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(CreateRequest());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // With nothing loaded, listeners are told at once, as if an ad had closed, so
            // navigation waiting on OnAdClosed goes on.
            OnAdClosed?.Invoke();
        }
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Loads the next interstitial before telling listeners, so one is already requested for
        // the next show.
        RequestInterstitial();
        OnAdClosed?.Invoke();
    }

    public void RequestNativeExpressAdView(AdPosition position)
    {
        nativeExpressAdView = new NativeExpressAdView(nativeExpressId, new AdSize(320, 150), position);
        nativeExpressAdView.LoadAd(CreateRequest());
    }

    public void RequestRewardBasedVideo()
    {
        // RewardBasedVideoAd.Instance is one shared object. Removing the handler before adding it
        // keeps a single subscription however often this runs, and the closed handler calls back
        // here to load the next video.
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardedClosed;
        RewardBasedVideoAd.Instance.OnAdClosed += HandleRewardedClosed;
        RewardBasedVideoAd.Instance.LoadAd(CreateRequest(), rewardedId);
    }

    public void ShowRewardBasedVideo()
    {
        if (RewardBasedVideoAd.Instance.IsLoaded())
        {
            RewardBasedVideoAd.Instance.Show();
        }
    }

    void HandleRewardedClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
