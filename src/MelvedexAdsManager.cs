/*
 * Singleton that owns the ironSource integration. Init adds an IronSourceManager component once,
 * and the banner, interstitial and rewarded-video calls all go through it. When an ad is not
 * ready, the callback runs straight away, so callers always continue. Pause state is forwarded to
 * the ironSource agent.
 */
using UnityEngine.UI;
using System;
using UnityEngine;

public class MelvedexAdsManager : Singleton<MelvedexAdsManager> {

    IronSourceManager _IronSource;
    public bool Initialized = false;

    public void Init() {
        // Repeated calls are ignored, so only one IronSourceManager is ever added to this object.
        if (Initialized)
            return;

        _IronSource = gameObject.AddComponent<IronSourceManager>();
        _IronSource.Init();
        Initialized = true;
    }

    public void SetBannerVisible(bool visible) {
        // Before Init, banner requests are silently dropped.
        if (Initialized) {
            if (visible)
                _IronSource.DisplayBanner();
            else
                _IronSource.HideBanner();
        }
    }

    public void ShowInterstitial(Action callback) {
        // This method and ShowRewardedVideo read _IronSource with no Initialized check, so Init
        // must run before either is called.
        if (_IronSource.IsInterstitialReady) {
            UnityEngine.Debug.Log("Showing Interstitial!");
            _IronSource.ShowInterstitial("DefaultRewardedVideo", callback);
        } else {
            UnityEngine.Debug.Log("Interstitial is not ready!");
            callback();
        }
    }

    public void ShowRewardedVideo(Action callback) {
        if (_IronSource.IsRewardedVideoReady) {
            UnityEngine.Debug.Log("Showing Rewarded Video");
            _IronSource.ShowRewardedVideo("DefaultRewardedVideo", callback);
        } else {
            UnityEngine.Debug.Log("Rewarded Video is not ready!");
            // The callback runs synchronously here, inside the caller's own call.
            callback();
        }
    }

    void OnApplicationPause(bool isPaused) {
        IronSource.Agent.onApplicationPause(isPaused);
    }
}
