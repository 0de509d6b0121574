/*
 * Talks to the ironSource agent for MelvedexAdsManager: Init starts the SDK with the app key and
 * loads a bottom banner and an interstitial. The banner stays hidden until DisplayBanner asks for
 * it. ShowInterstitial and ShowRewardedVideo keep the caller's callback and run it when the ad's
 * closed event arrives.
 */
using System;
using UnityEngine;

public class IronSourceManager : MonoBehaviour
{
    // Placeholder: the real key comes from the ironSource dashboard.
    public const string AppKey = "IRONSOURCE_APP_KEY";

    private Action _interstitialClosed;
    private Action _rewardedVideoClosed;

    public bool IsInterstitialReady
    {
        get
        {
            return IronSource.Agent.isInterstitialReady();
        }
    }

    public bool IsRewardedVideoReady
    {
        get
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }

    public void Init()
    {
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSource.Agent.init(AppKey);
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
        IronSource.Agent.hideBanner();
        IronSource.Agent.loadInterstitial();
    }

    public void DisplayBanner()
    {
        IronSource.Agent.displayBanner();
    }

    public void HideBanner()
    {
        IronSource.Agent.hideBanner();
    }

    public void ShowInterstitial(string placement, Action callback)
    {
        _interstitialClosed = callback;
        IronSource.Agent.showInterstitial(placement);
    }

    public void ShowRewardedVideo(string placement, Action callback)
    {
        _rewardedVideoClosed = callback;
        IronSource.Agent.showRewardedVideo(placement);
    }

    void InterstitialAdClosedEvent()
    {
        IronSource.Agent.loadInterstitial();
        Action callback = _interstitialClosed;
        _interstitialClosed = null;
        if (callback != null)
        {
            callback();
        }
    }

    void RewardedVideoAdClosedEvent()
    {
        Action callback = _rewardedVideoClosed;
        _rewardedVideoClosed = null;
        if (callback != null)
        {
            callback();
        }
    }
}
