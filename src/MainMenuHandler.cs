/*
 * Performs one-time startup. It caps the frame rate and activates Play Games sign-in, purchasing
 * and ads. It then copies the mixer and level list into Config, applies stored music and sound
 * settings, and initializes the Facebook SDK. Finally it loads the menu audio clips into SoundPull
 * before SoundPull's Init. The _Init flag stops this instance from repeating the work.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.UI;
using Facebook.Unity;

public class MainMenuHandler : MonoBehaviour {

    public List<Level> levelsToLoad;

    private MenuController menuController;
    public AudioMixer mixer;
    public LevelInfo levels;
    bool _Init = false;

    public void Load()
    {
        SceneManager.LoadScene(1);
    }

    void Start()
    {
        Init();
    }
    void Init()
    {
        if (_Init)
        {
            return;
        }

        Application.targetFrameRate = 60;
        GooglePlayGames.PlayGamesPlatform.Activate();
        SocialController.LogIn(null);
        Purchaser.Instance.Init();
        MelvedexAdsManager.Instance.Init();

        Config.Instance.mixer = mixer;
        Config.Instance.levels = levels;
        Config.Instance.CurrentScene = EscapeScene.Menu;
        // PlayerPrefs.GetInt returns the default 1 for a missing key, so music and sound start on
        // for a new player.
        Config.Instance.ToggleMusic(PlayerPrefs.GetInt("Music", 1) == 1);
        Config.Instance.ToggleSound(PlayerPrefs.GetInt("Sound", 1) == 1);

        // If the SDK is already initialized, only ActivateApp is called; otherwise activation
        // waits for the Init callback.
        if (FB.IsInitialized)
            FB.ActivateApp();
        else
            FB.Init(() =>
            {
                FB.ActivateApp();
            },
            null, null);

        // The clips are loaded from Resources before SoundPull's Init runs. A missing resource
        // leaves its field null through the as cast.
        SoundPull.Instance.mainTheme = Resources.Load("Sounds/Track1", typeof(AudioClip)) as AudioClip;
        SoundPull.Instance.click = Resources.Load("Sounds/Button", typeof(AudioClip)) as AudioClip;
        SoundPull.Instance.endLevel = Resources.Load("Sounds/LevelEnd", typeof(AudioClip)) as AudioClip;
        SoundPull.Instance.Init();

        Application.runInBackground = false;
        Application.backgroundLoadingPriority = ThreadPriority.High;

        _Init = true;
    }

	void Update ()
    {
		
	}
}
