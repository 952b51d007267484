// Stand-in of the Google Mobile Ads SDK, only what VT_GoogleAds calls: a load succeeds at once, a
// shown full-screen ad is closed at once, and each call prints one "ad: ..." line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("ad: initialised " + appId);
    }

    public class BannerView
    {
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }
        public void LoadAd(AdRequest request) => Debug.Log("ad: banner loaded at " + position);
        public void Show() => Debug.Log("ad: banner shown");
        public void Hide() => Debug.Log("ad: banner hidden");
        public void Destroy() => Debug.Log("ad: banner destroyed");
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// Loads at once and cannot fail here; the real SDK loads over the network and reports the
        /// result later through events.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; Debug.Log("ad: interstitial loaded"); }
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad: interstitial shown and closed");
            // Closes as soon as it is shown, whereas the real SDK raises OnAdClosed only when the
            // user dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NativeExpressAdView
    {
        readonly AdPosition position;
        public NativeExpressAdView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }
        public void LoadAd(AdRequest request) => Debug.Log("ad: native loaded at " + position);
        public void Destroy() => Debug.Log("ad: native destroyed");
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdClosed;
        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; Debug.Log("ad: rewarded video loaded"); }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad: rewarded video shown and closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
