using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests
{
    static float Mixer(string name)
    {
        float value;
        Config.Instance.mixer.GetFloat(name, out value);
        return value;
    }

    [Fact]
    public void StartShowsTheMenuWithSavedChoicesAndOneAdsManager()
    {
        World.Reset();
        PlayerPrefs.SetInt("Music", 0);
        MenuController menu = World.Load(0);

        Assert.True(World.Active(menu.mainSreen));
        Assert.Equal("Music: off", World.Label(menu, 4));
        Assert.Equal("Sound: on", World.Label(menu, 5));
        Assert.Equal(-80f, Mixer("Music"));
        Assert.Equal(0f, Mixer("Sound FX"));
        Assert.Contains("OnInitialized: PASS", Engine.Log);
        Assert.True(Social.localUser.authenticated);
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.True(SoundPull.Instance.mainTheme != null && SoundPull.Instance.click != null && SoundPull.Instance.endLevel != null);
        Assert.Equal(EscapeScene.Menu, Config.Instance.CurrentScene);

        World.Load(0);
        Assert.Equal(1, World.Count<IronSourceManager>());
    }
}
