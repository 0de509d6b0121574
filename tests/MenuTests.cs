/*
 * Drives the menu scene through the test world. A start reads the saved audio choices into the
 * shared mixer and the labels, brings up the platform services and keeps a single ads manager
 * across reloads. The option toggles write the mixer, the prefs and the labels together. SetScreen
 * and BackToPreviousScreen keep a stack of screens, and the banner shows only once that stack is
 * empty and ads are not removed.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads one exposed parameter of the shared config mixer; the bool that GetFloat returns is
    /// dropped, so only the out value is checked.
    /// </summary>
    static float Mixer(string name)
    {
        float value;
        Config.Instance.mixer.GetFloat(name, out value);
        return value;
    }

    [Fact]
    public void StartShowsTheMenuWithSavedChoicesAndOneAdsManager()
    {
        // The reset comes before the pref so that scene 0 reads the saved off choice for music at
        // start, while sound keeps its default of on.
        World.Reset();
        PlayerPrefs.SetInt("Music", 0);
        MenuController menu = World.Load(0);

        Assert.True(World.Active(menu.mainSreen));
        Assert.Equal("Music: off", World.Label(menu, 4));
        Assert.Equal("Sound: on", World.Label(menu, 5));
        // The mixer holds -80 for off and 0 for on, for both channels.
        Assert.Equal(-80f, Mixer("Music"));
        Assert.Equal(0f, Mixer("Sound FX"));
        Assert.Contains("OnInitialized: PASS", Engine.Log);
        Assert.True(Social.localUser.authenticated);
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.True(SoundPull.Instance.mainTheme != null && SoundPull.Instance.click != null && SoundPull.Instance.endLevel != null);
        Assert.Equal(EscapeScene.Menu, Config.Instance.CurrentScene);

        // A second load of scene 0 must still leave exactly one IronSourceManager.
        World.Load(0);
        Assert.Equal(1, World.Count<IronSourceManager>());
    }
}

public class OptionsAndScreensTests
{
    /// <summary>
    /// Both toggles flip from the default on to off, so both mixer values become -80 and both prefs
    /// become 0; the reload then shows that the prefs carry the choice into the next start.
    /// </summary>
    [Fact]
    public void TogglesSetMixerPrefsAndLabelsAndTheNextStartRestoresThem()
    {
        MenuController menu = World.Menu();
        menu.ToggleMusic(null);
        menu.ToggleSound(null);
        float music, sound;
        Config.Instance.mixer.GetFloat("Music", out music);
        Config.Instance.mixer.GetFloat("Sound FX", out sound);
        Assert.Equal(new[] { -80f, -80f }, new[] { music, sound });
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Sound") });
        Assert.Equal("Sound: off", World.Label(menu, 5));

        menu = World.Load(0);
        Assert.Equal("Music: off", World.Label(menu, 4));
        menu.ToggleMusic(null);
        Assert.Equal("Music: on", World.Label(menu, 4));
        Config.Instance.mixer.GetFloat("Music", out music);
        Assert.Equal(0f, music);
    }

    [Fact]
    public void ScreensStackAndTheBannerReturnsWhenNoneIsLeft()
    {
        MenuController menu = World.Menu();
        // Pushing options and then the bonus screen hides the banner. Three backs pop the bonus
        // screen, then options, then the main screen itself, and only with nothing left does the
        // banner return.
        menu.SetScreen(menu.options);
        menu.SetScreen(menu.BonusScreen);
        Assert.False(IronSource.Agent.BannerVisible);
        menu.BackToPreviousScreen();
        Assert.True(World.Active(menu.options) && !World.Active(menu.BonusScreen));
        menu.BackToPreviousScreen();
        Assert.True(World.Active(menu.mainSreen));
        menu.BackToPreviousScreen();
        Assert.False(World.Active(menu.mainSreen));
        Assert.True(IronSource.Agent.BannerVisible);

        menu.SetScreen(menu.options);
        menu.SetScreen(menu.BonusScreen);
        // SetRootScreen drops the pushed screens, so one back after it leaves options inactive
        // instead of returning to it.
        menu.SetRootScreen(menu.mainSreen);
        menu.BackToPreviousScreen();
        Assert.False(World.Active(menu.options));

        // ShowInfo toggles: the first call shows the info view and hides the question and VIP
        // buttons, and the second call reverses that.
        menu.ShowInfo();
        Assert.True(World.Active(menu.ex) && !World.Active(menu.question) && !World.Active(menu.VipButton));
        menu.ShowInfo();
        Assert.True(!World.Active(menu.ex) && World.Active(menu.question) && World.Active(menu.VipButton));

        menu.PlayClickSound();
        Assert.True(SoundPull.Instance.sound.isPlaying);
    }

    [Fact]
    public void BannerStaysHiddenWhenAdsAreRemoved()
    {
        MenuController menu = World.Menu();
        // With the paying store, RemoveAds succeeds and ticks its check box, and emptying the
        // screen stack afterwards leaves the banner hidden.
        PaidStore.Open();
        menu.RemoveAds();
        Assert.True(World.Active(menu.checkBoxAds));
        menu.SetScreen(menu.options);
        menu.BackToPreviousScreen();
        menu.BackToPreviousScreen();
        Assert.False(IronSource.Agent.BannerVisible);

        // On a fresh start, the saved DisableAds pref alone keeps the banner hidden, both in the
        // menu and in level scene 1.
        World.Reset();
        PlayerPrefs.SetInt(Purchaser.DisableAds.ProductId, 1);
        menu = World.Load(0);
        Assert.False(IronSource.Agent.BannerVisible);
        menu.BackToPreviousScreen();
        Assert.False(IronSource.Agent.BannerVisible);
        World.Load(1);
        Assert.False(IronSource.Agent.BannerVisible);
    }
}
