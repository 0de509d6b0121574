/*
 * Stand-in for the ironSource ad SDK: init, banner load, display and hide, an interstitial that
 * is ready once loaded, a rewarded video that is ready once initialised, and the closed events
 * that showing either of them raises at once.
 */
using System;

public class IronSource
{
    static IronSource _agent = new IronSource();
    bool initialized;
    bool interstitialLoaded;

    public static IronSource Agent { get { return _agent; } }
    public bool BannerLoaded { get; private set; }
    public bool BannerVisible { get; private set; }
    public bool Paused { get; private set; }

    public void init(string appKey)
    {
        initialized = true;
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        BannerLoaded = initialized;
        BannerVisible = BannerLoaded;
    }

    public void displayBanner()
    {
        BannerVisible = BannerLoaded;
    }

    public void hideBanner()
    {
        BannerVisible = false;
    }

    public void loadInterstitial()
    {
        interstitialLoaded = initialized;
    }

    public bool isInterstitialReady()
    {
        return interstitialLoaded;
    }

    public void showInterstitial(string placementName)
    {
        interstitialLoaded = false;
        UnityEngine.Debug.Log("ironSource: interstitial shown");
        if (IronSourceEvents.onInterstitialAdClosedEvent != null) IronSourceEvents.onInterstitialAdClosedEvent();
    }

    public bool isRewardedVideoAvailable()
    {
        return initialized;
    }

    public void showRewardedVideo(string placementName)
    {
        UnityEngine.Debug.Log("ironSource: rewarded video shown");
        if (IronSourceEvents.onRewardedVideoAdClosedEvent != null) IronSourceEvents.onRewardedVideoAdClosedEvent();
    }

    public void onApplicationPause(bool isPaused)
    {
        Paused = isPaused;
    }
}

public static class IronSourceEvents
{
    public static Action onInterstitialAdClosedEvent;
    public static Action onRewardedVideoAdClosedEvent;
}
