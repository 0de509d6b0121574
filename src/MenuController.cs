/*
 * Drives the menu as a stack of RectTransform screens. SetScreen hides and pushes the current
 * screen, BackToPreviousScreen pops it back, and SetRootScreen clears the history. Start hides
 * every child and picks buttons by whether Config reports the game scene. It then opens any screen
 * another scene scheduled in the static SheduledScreen and clears it. Purchase buttons call
 * Purchaser with callbacks that read PlayerPrefs flags to show check boxes; the VIP pack counts as
 * every pack plus ad removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
    public enum MenuScreen
    {
        Empty,
        Bonus,
        Main,
        Loading,
        Options,
        Rate,
        MoreGames,
        Useless
    }

    /// <summary>
    /// Static, so a value set before loading scene 0 is still there when the next menu's Start
    /// reads it.
    /// </summary>
    public static MenuScreen SheduledScreen;

    public RectTransform mainSreen;
    public RectTransform loadingScreen;
    public RectTransform levelSelect;
    public RectTransform BonusScreen;
    public RectTransform loadingText;
    public RectTransform options;
    public RectTransform rateScreen;
    public RectTransform moreGames;
    public RectTransform useless;

    public RectTransform menuButton;
    public RectTransform levelSelectButton;
    public RectTransform rateButton;

    [Header("Vip button")]
    public RectTransform question;
    public RectTransform ex;
    public RectTransform VipButton;

    [Header("CheckBoxes")]
    public RectTransform checkBox1;
    public RectTransform checkBox2;
    public RectTransform checkBox3;
    public RectTransform checkBoxAds;
    public RectTransform checkBoxVip;

    public RectTransform VipText;

    [Header("Purchase Buttons")]
    public Button BonusPackButton1;
    public Button BonusPackButton2;
    public Button BonusPackButton3;
    public Button DisableAdsButton;
    public Button VipPackButton;

    /// <summary>
    /// Null while no screen is shown. The current screen is never on the stack itself.
    /// </summary>
    private RectTransform _currentScreen;

    Stack<RectTransform> _screenStack = new Stack<RectTransform>();

    private bool _isShowingInfo = false;

    void Start ()
    {
        // Every direct child is hidden, so only screens opened below end up visible.
        foreach (Transform screen in transform)
        {
            screen.gameObject.SetActive(false);
        }

        // In the game scene no screen is opened here, so the menu starts closed with the menu and
        // level-select buttons available.
        if (Config.Instance.CurrentScene == EscapeScene.Game)
        {
            menuButton.gameObject.SetActive(true);
            levelSelectButton.gameObject.SetActive(true);
            rateButton.gameObject.SetActive(false);
        }
        else
        {
            menuButton.gameObject.SetActive(false);
            levelSelectButton.gameObject.SetActive(false);
            rateButton.gameObject.SetActive(true);
            SetScreen(mainSreen);
        }

        // rate element
        rateScreen.GetComponent<ButtonList>().buttons[0].onClick.AddListener(
            delegate {
                PlayClickSound();
                BackToPreviousScreen();
            }
        );

        if (SheduledScreen != MenuScreen.Empty)
        {
            switch (SheduledScreen)
            {
                case MenuScreen.Bonus:
                    SetScreen(BonusScreen);
                    break;
                case MenuScreen.Rate:
                    SetScreen(rateScreen);
                    Button rateNextScreen = rateScreen.gameObject.GetComponent<ButtonList>().buttons[0];
                    // RemoveAllListeners drops listeners added from code, including the back
                    // listener above, but not ones set in the Inspector. Here the button plays the
                    // click and then loads scene 4.
                    rateNextScreen.onClick.RemoveAllListeners();
                    rateNextScreen.onClick.AddListener(delegate { PlayClickSound(); });
                    rateNextScreen.onClick.AddListener(delegate {
                        Singleton<SceneLoader>.Instance.LoadLevelAsync(4, false);
                    });
                break;
                case MenuScreen.MoreGames:
                    SetScreen(moreGames);
                    break;
                case MenuScreen.Useless:
                    SetScreen(useless);
                    break;
                // Empty is excluded by the if, so this catches Main, Loading and Options, which
                // have no case.
                default:
                    Debug.LogError("MenuController tried to load SheduledScreen but it wasn't assigned!");
                    break;
            }
        }

        SetCheckBoxes();
        SetMusicSoundText();

        // Cleared after use, so a later menu load does not reopen the same screen.
        SheduledScreen = MenuScreen.Empty;
    }

    /// <summary>
    /// AllLevelsCallback sets checkBox1 from the VIP flag alone. BonusPack1Callback runs after it
    /// and re-sets that box from the pack-1-or-VIP check.
    /// </summary>
    public void SetCheckBoxes ()
    {
        AllLevelsCallback();
        RemoveAdsCallback();
        BonusPack1Callback();
        BonusPack2Callback();
        BonusPack3Callback();
    }

    void SetMusicSoundText ()
    {
        // Options buttons 4 and 5 are the music and sound toggles. Each one's first child Text
        // gets the localized label for the current Config state.
        ButtonList l = options.GetComponent<ButtonList>();

        if (Config.Instance.Music)
        {
            l.buttons[4].transform.GetChild(0).GetComponent<Text>().text = Language.Instance.GetTextByKey("MUSIC_ON");
        }
        else
        {
            l.buttons[4].transform.GetChild(0).GetComponent<Text>().text = Language.Instance.GetTextByKey("MUSIC_OFF");
        }

        if (Config.Instance.Sound)
        {
            l.buttons[5].transform.GetChild(0).GetComponent<Text>().text = Language.Instance.GetTextByKey("SOUND_ON");
        }
        else
        {
            l.buttons[5].transform.GetChild(0).GetComponent<Text>().text = Language.Instance.GetTextByKey("SOUND_OFF");
        }
    }


	void Update () {
	    
	}

    public void SetScreen (RectTransform screen)
    {
        if (_currentScreen != null)
        {
            _currentScreen.gameObject.SetActive(false);
            // A screen is pushed only when one is showing, so the first screen opened has nothing
            // under it.
            _screenStack.Push(_currentScreen);
        }
        _currentScreen = screen;
        screen.gameObject.SetActive(true);

        // The banner is hidden only for players without DisableAds or VIPPack; otherwise its
        // visibility is not changed here.
        if (!Purchaser.DisableAds.bought && !Purchaser.VIPPack.bought)
        {
            Singleton<MelvedexAdsManager>.Instance.SetBannerVisible(false);
        }
    }

    public void BackToPreviousScreen ()
    {
        // Call only while a screen is shown; _currentScreen is dereferenced without a null check.
        _currentScreen.gameObject.SetActive(false);

        if (_screenStack.Count != 0)
        {
            _currentScreen = _screenStack.Pop();
            _currentScreen.gameObject.SetActive(true);
        }
        else
        {
            // An empty stack closes the menu entirely. The banner comes back for players without
            // ad removal.
            _currentScreen = null;
            if (!Purchaser.DisableAds.bought && !Purchaser.VIPPack.bought)
            {
                Singleton<MelvedexAdsManager>.Instance.SetBannerVisible(true);
            }
        }
    }

    public void SetRootScreen (RectTransform screen)
    {
        if (_currentScreen != null)
        {
            _currentScreen.gameObject.SetActive(false);
        }

        // Unlike SetScreen, the old screen is not pushed and the banner is left as it is.
        _screenStack.Clear();
        _currentScreen = screen;
        screen.gameObject.SetActive(true);
    }

    public void ToggleMusic (Text buttonText)
    {
        // The label comes from SetMusicSoundText, which reads the toggled Config value.
        Config.Instance.ToggleMusic();

        SetMusicSoundText();
    }

    public void ToggleSound(Text buttonText)
    {
        Config.Instance.ToggleSound();
        SetMusicSoundText();
    }

    public void PlayClickSound()
    {
        SoundPull.ClickSound();
    }

    public void RestorePurchases ()
    {
        Purchaser.Instance.RestorePurchases();
    }

    public void OnSocialButton()
    {
        SocialController.LogInAndShowAchievements();
    }

    public void OpenRatePage ()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.escapegame");
    }

    /// <summary>
    /// Purchase decisions read the bought field, while the callbacks read PlayerPrefs flags. Once
    /// VIP is owned, this opens level select with SetLevels(9).
    /// </summary>
    public void AllLevels ()
    {
        if (!Purchaser.VIPPack.bought)
        {
            Purchaser.Instance.PurchaseItem(Purchaser.VIPPack, AllLevelsCallback);
        }
        else
        {
            SetScreen(levelSelect);
            levelSelect.GetComponent<LevelSelectController>().SetLevels(9);
        }
    }

    public void AllLevelsCallback ()
    {
        // GetInt returns 0 for a missing key, so an unrecorded product counts as not bought.
        bool passed = PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1;
        checkBoxVip.gameObject.SetActive(passed);
        checkBox1.gameObject.SetActive(passed);
        BonusPack2Callback();
        BonusPack3Callback();
        RemoveAdsCallback();

        // VipText and the ad-removal button stay available only while VIP is not owned.
        VipText.gameObject.SetActive(!passed);

        DisableAdsButton.interactable = !passed;
    }

    public void RemoveAds ()
    {
        Purchaser.Instance.PurchaseItem(Purchaser.DisableAds, RemoveAdsCallback);
    }

    public void RemoveAdsCallback ()
    {
        // Either DisableAds or VIPPack counts as ad removal.
        bool passed = PlayerPrefs.GetInt(Purchaser.DisableAds.ProductId) == 1 || PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1;
        checkBoxAds.gameObject.SetActive(passed);
        DisableAdsButton.interactable = !passed;
    }

    /// <summary>
    /// Bonus packs 1, 2 and 3 follow the same pattern: buy if not bought, otherwise open level
    /// select with SetLevels 9, 12 or 15.
    /// </summary>
    public void BonusPack1 ()
    {
        if (!Purchaser.UnlockBonusPack1.bought)
        {
            Purchaser.Instance.PurchaseItem(Purchaser.UnlockBonusPack1, BonusPack1Callback);
        }
        else
        {
            SetScreen(levelSelect);
            levelSelect.GetComponent<LevelSelectController>().SetLevels(9);
        }
    }

    public void BonusPack1Callback ()
    {
        bool passed = PlayerPrefs.GetInt(Purchaser.UnlockBonusPack1.ProductId) == 1 || PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1;
        checkBox1.gameObject.SetActive(passed);
    }

    public void BonusPack2 ()
    {
        if (!Purchaser.UnlockBonusPack2.bought)
        {
            Purchaser.Instance.PurchaseItem(Purchaser.UnlockBonusPack2, BonusPack2Callback);
        }
        else
        {
            SetScreen(levelSelect);
            levelSelect.GetComponent<LevelSelectController>().SetLevels(12);
        }
    }

    public void BonusPack2Callback ()
    {
        bool passed = PlayerPrefs.GetInt(Purchaser.UnlockBonusPack2.ProductId) == 1 || PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1;
        checkBox2.gameObject.SetActive(passed);
    }

    public void BonusPack3 ()
    {
        if (!Purchaser.UnlockBonusPack3.bought)
        {
            Purchaser.Instance.PurchaseItem(Purchaser.UnlockBonusPack3, BonusPack3Callback);
        }
        else
        {
            SetScreen(levelSelect);
            levelSelect.GetComponent<LevelSelectController>().SetLevels(15);
        }
    }

    public void BonusPack3Callback ()
    {
        bool passed = PlayerPrefs.GetInt(Purchaser.UnlockBonusPack3.ProductId) == 1 || PlayerPrefs.GetInt(Purchaser.VIPPack.ProductId) == 1;
        checkBox3.gameObject.SetActive(passed);
    }

    public void ShowInfo ()
    {
        if (_isShowingInfo)
        {
            VipButton.gameObject.SetActive(true);
            question.gameObject.SetActive(true);
            ex.gameObject.SetActive(false);
        }
        else
        {
            VipButton.gameObject.SetActive(false);
            question.gameObject.SetActive(false);
            ex.gameObject.SetActive(true);
        }
        // The flag flips after every call. The first call hides the VIP button and question and
        // shows ex.
        _isShowingInfo = !_isShowingInfo;
    }

    public void OnProceedButtonPressed ()
    {
        // The menu scene is reloaded so its Start opens the scheduled MoreGames screen.
        SheduledScreen = MenuScreen.MoreGames;
        Singleton<SceneLoader>.Instance.LoadLevelAsync(0, false);
    }

    public void OnPlayButtonPressed ()
    {
        SetScreen(levelSelect);
        levelSelect.GetComponent<LevelSelectController>().SetLatestLevel();
    }

    public void OnContinueButtonPressed ()
    {
        // EndLevel.IndexOfLevelToLoad serves both as the position in Config's level list and as
        // the scene index given to the loader.
        if (Config.Instance.levels.Levels[EndLevel.IndexOfLevelToLoad].IsLevelBought)
        {
            // The loader's second argument is true only when neither DisableAds nor VIPPack is
            // bought.
            if (Purchaser.DisableAds.bought || Purchaser.VIPPack.bought)
            {
                Singleton<SceneLoader>.Instance.LoadLevelAsync(EndLevel.IndexOfLevelToLoad, false);
            }
            else
            {
                Singleton<SceneLoader>.Instance.LoadLevelAsync(EndLevel.IndexOfLevelToLoad, true);
            }
        }
        else
        {
            // An unbought next level sends the player back to the menu with the Bonus screen
            // scheduled.
            SheduledScreen = MenuScreen.Bonus;
            Singleton<SceneLoader>.Instance.LoadLevelAsync(0, false);
        }
    }
}
