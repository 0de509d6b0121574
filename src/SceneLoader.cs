/*
 * Loads scenes asynchronously with activation held back. Update waits until SoundPull's sound
 * stops, then allows activation and either shows a rewarded video or goes straight to the
 * loading-screen coroutine. That coroutine waits one real-time second and shows the menu's loading
 * screen only if the load is still pending. The sceneLoaded handler ends the load and clears the
 * flags, and while the screen is visible Update pulses the text's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class SceneLoader : Singleton<SceneLoader>
{

    Text loadingText;

    bool loading;
    bool visible;
    bool showInterstitial;
    bool showed;

    AsyncOperation sceneLoading;

    public void LoadLevelAsync (int index, bool showAd = false)
    {
        // Calls made while a load is pending are ignored; loading is cleared only in SetLoading.
        if (loading)
            return;

        loading = true;
        showInterstitial = showAd;
        showed = false;
        sceneLoading = SceneManager.LoadSceneAsync (index);
        // Activation waits until Update sees the current sound finish.
        sceneLoading.allowSceneActivation = false;

        SceneManager.sceneLoaded += SetLoading;
    }

    public void LoadLevelAsync (string levelName, bool showAd = false)
    {
        if (loading)
            return;

        loading = true;
        showInterstitial = showAd;
        showed = false;
        sceneLoading = SceneManager.LoadSceneAsync (levelName);
        sceneLoading.allowSceneActivation = false;

        SceneManager.sceneLoaded += SetLoading;
    }

    private void SetLoading (Scene scene, LoadSceneMode loadSceneMode)
    {
        // Unsubscribes straight away so the handler runs once per load.
        SceneManager.sceneLoaded -= SetLoading;
        loading = false;
        visible = false;
        sceneLoading.allowSceneActivation = true;
    }

    private IEnumerator ShowLoadingScreen ()
    {
        // Real-time wait ignores Time.timeScale. If the scene loads within the second, loading is
        // already false and no screen appears.
        yield return new WaitForSecondsRealtime (1f);

        if (!loading)
            yield break;

        MenuController menu = FindObjectOfType<MenuController> ();
        GameObject loadingScreen = menu.loadingScreen.gameObject;
        loadingText = menu.loadingText.GetComponent<Text> ();

        loadingScreen.SetActive (true);
        visible = true;
    }

    void Start ()
    {

    }

    private void StartLoadingCoroutine ()
    {
        StartCoroutine (ShowLoadingScreen ());
    }

    void Update ()
    {
        // showed limits this block to one run per load.
        if (loading && !SoundPull.Instance.sound.isPlaying && !showed)
        {
            showed = true;
            sceneLoading.allowSceneActivation = true;
            // No video is shown when either DisableAds or VIPPack is owned.
            if (showInterstitial && !Purchaser.DisableAds.bought && !Purchaser.VIPPack.bought)
            {
                MelvedexAdsManager.Instance.ShowRewardedVideo (StartLoadingCoroutine);
            } else
            {
                StartLoadingCoroutine ();
            }


        }

        if (loading && visible)
        {
            // PingPong takes alpha from 0 to 1 and back every two seconds.
            loadingText.color = new Color (
                loadingText.color.r, 
                loadingText.color.g,
                loadingText.color.b,
                Mathf.PingPong (Time.time, 1f));
        }
    }
}
