/*
 * End-of-level, tutorial, localization and sound behaviour is exercised by building objects
 * through World, clicking them and stepping frames with Engine. Each test then checks the active
 * scene, PlayerPrefs, which screens are active and what Engine.Log holds. EndLevelTests send every
 * end trigger through End, which loads the starting scene if needed, points an EndLevel at a
 * target made by Level and clicks it. TutorialAndTextTests queue tutorial hints and read them back
 * one per DisableGuy call, check text lookups and their error logs, and check which AudioSource
 * each sound plays on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EndLevelTests
{
    /// <summary>
    /// Returns the clicked EndLevel so a caller can check whether it hid itself; the 60 frames let
    /// any deferred loading finish before the caller reads the active scene.
    /// </summary>
    static EndLevel End(Level target, int scene)
    {
        // Loading only when the scene differs lets back-to-back calls work: after End(Level(-1),
        // 3) leaves scene 4 active, the next End(Level(4), 3) reloads scene 3 first.
        if (SceneManager.GetActiveScene().buildIndex != scene) World.Load(scene);
        // Created inactive and switched on only after LoadSpecificScene is set, so whatever the
        // component does on activation already sees the target.
        EndLevel end = World.Add<EndLevel>("End", null, false);
        end.LoadSpecificScene = target;
        end.gameObject.SetActive(true);
        World.Click(end);
        Engine.Frames(60);
        return end;
    }

    /// <summary>
    /// A positive index N maps to the catalogue entry Levels[N - 1], so Level(2) is Levels[1]; zero
    /// or below yields a fresh Level carrying that index.
    /// </summary>
    static Level Level(int buildIndex)
    {
        if (buildIndex > 0) return MenuScene.Levels.Levels[buildIndex - 1];
        Level next = World.Add<Level>("Next");
        next.buildIndex = buildIndex;
        return next;
    }

    [Fact]
    public void FinishingSavesTheLevelAndUnlocksTheNextInLevelSelect()
    {
        MenuController menu = World.Menu();
        menu.OnPlayButtonPressed();
        Engine.Frame();
        LevelSelectController select = menu.levelSelect.GetComponent<LevelSelectController>();
        // On a fresh start slot 0 holds level 1, so the wait is for build index 1.
        select.LoadLevel(select.Slots[0]);
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);
        End(Level(2), 1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));

        // Reloading the menu shows the saved "Level1" flag moving level select on to Level 2.
        menu = World.Load(0);
        menu.OnPlayButtonPressed();
        Assert.Equal("Level 2", menu.levelSelect.GetComponent<LevelSelectController>().Slots[0].levelName.text);
        Assert.True(menu.levelSelect.GetComponent<LevelSelectController>().Slots[0].button.interactable);
    }

    [Fact]
    public void EachBranchLoadsItsScene()
    {
        World.Menu();
        // A target with a negative index still lands one scene past the end's scene, here 4.
        End(Level(-1), 3);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

        // Target 4 from scene 3 leaves a menu with its rateScreen active; the extra frame runs
        // before that check.
        End(Level(4), 3);
        Engine.Frame();
        Assert.True(World.Active(Object.FindObjectOfType<MenuController>().rateScreen));

        // Target 13 from scene 12 shows the useless screen and keeps 13 in the static
        // IndexOfLevelToLoad.
        End(Level(13), 12);
        Engine.Frame();
        Assert.True(World.Active(Object.FindObjectOfType<MenuController>().useless));
        Assert.Equal(13, EndLevel.IndexOfLevelToLoad);

        End(Level(3), 2);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        // Checked before the 5 to 6 end, which is expected to write that message into the log.
        Assert.DoesNotContain("Showing Rewarded Video", Engine.Log);
        End(Level(6), 5);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Showing Rewarded Video", Engine.Log);

        // Target 11 from scene 9 does not change the scene and deactivates the end object itself.
        EndLevel unbought = End(Level(11), 9);
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
        Assert.False(unbought.gameObject.activeSelf);
    }

    [Fact]
    public void TheFinalLevelShowsTheEndScreen()
    {
        World.Menu();
        // CurrentLevel is set before scene 18 loads, and no frames are stepped after the click, so
        // the end screen, the "Level18" flag and the hidden end object must all be in place at
        // once.
        Config.Instance.CurrentLevel = Level(18);
        World.Load(18);
        MenuController menu = Object.FindObjectOfType<MenuController>();
        EndFinalLevel end = World.Add<EndFinalLevel>("End", null, false);
        end.EndScreen = menu.useless;
        end.gameObject.SetActive(true);
        World.Click(end);
        Assert.True(World.Active(menu.useless));
        Assert.Equal(1, PlayerPrefs.GetInt("Level18"));
        Assert.False(end.gameObject.activeSelf);
    }
}

public class TutorialAndTextTests
{
    [Fact]
    public void HintsShowOneAtATimeInOrder()
    {
        World.Level();
        // Built inactive so blockImage and text are assigned before activation; the frame then
        // runs its startup before any hint is queued.
        TutorialController tutorial = World.Add<TutorialController>("Tutorial", null, false);
        tutorial.blockImage = World.Make("Block", null, false);
        tutorial.text = World.Add<Text>();
        tutorial.gameObject.SetActive(true);
        Engine.Frame();
        // The second PosterEnter adds no hint of its own: the expected list holds
        // tutorial_poster_first once.
        tutorial.PosterEnter();
        tutorial.PosterEnter();
        tutorial.GotRope();
        tutorial.GotHook();
        tutorial.CombineItem();
        tutorial.WindowOpened();

        // The loop records the text after each DisableGuy until the block hides; the call that
        // hides it leaves the text unchanged, which is why the last key appears twice in a list of
        // seven.
        List<string> shown = new List<string> { tutorial.text.text };
        while (tutorial.blockImage.activeSelf)
        {
            tutorial.DisableGuy();
            shown.Add(tutorial.text.text);
        }
        string[] keys = { "tutorial_start", "tutorial_start2", "tutorial_poster_first", "tutorial_got_rope_and_hook",
            "tutorial_window_opened", "tutorial_got_hookrope_window_opened", "tutorial_got_hookrope_window_opened" };
        Assert.Equal(keys.Select(Language.Instance.GetTextByKey), shown);
        Assert.StartsWith("Welcome!", shown[0]);

        // With the queue drained, entering the window, getting the handle and entering again
        // leaves tutorial_window_with_handle as the next hint shown.
        tutorial.WindowEnter();
        tutorial.GotHandle();
        tutorial.WindowEnter();
        tutorial.DisableGuy();
        Assert.Equal(Language.Instance.GetTextByKey("tutorial_window_with_handle"), tutorial.text.text);
    }

    [Fact]
    public void LocalizedTextsReadTheirKeysAndAnUnknownKeyIsEmpty()
    {
        World.Reset();
        LocalizedText music = World.Add<LocalizedText>("Music", null, false);
        music.gameObject.AddComponent<Text>();
        // TextID is set while the object is inactive so activation reads it; an unknown key gives
        // an empty string plus a logged error naming the key.
        music.TextID = "MUSIC_OFF";
        LocalizedText unknown = World.Add<LocalizedText>("Unknown", null, false);
        unknown.gameObject.AddComponent<Text>();
        unknown.TextID = "NO_SUCH_KEY";
        music.gameObject.SetActive(true);
        unknown.gameObject.SetActive(true);
        Assert.Equal("Music: off", music.GetComponent<Text>().text);
        Assert.Equal(string.Empty, unknown.GetComponent<Text>().text);
        Assert.Contains("Error: No Value with key \"NO_SUCH_KEY\"", Engine.Log);

        LocalizedImage image = World.Add<LocalizedImage>("Image", null, false);
        // No Image component is added here, and activation is expected to log the "Can't set
        // localized image" error.
        image.ImageID = "Level";
        image.gameObject.SetActive(true);
        Assert.Contains(Engine.Log, l => l.StartsWith("Error: Can't set localized image"));
    }

    [Fact]
    public void SoundsPlayOnTheirSourcesAndTheAlarmLoopsUntilStopped()
    {
        World.Menu();
        AudioSource[] sources = SoundPull.Instance.GetComponents<AudioSource>();
        // The first source carries music and loops; the end-level and click sounds are then
        // checked on SoundPull.Instance.sound, and the alarm on sources[2].
        Assert.Equal(new[] { "Music", "Sound FX", "Sound FX" }, sources.Select(s => s.outputAudioMixerGroup.name));
        Assert.True(sources[0].isPlaying && sources[0].loop);
        SoundPull.EndLevelSound();
        Assert.True(SoundPull.Instance.sound.isPlaying);
        // The end-level sound has stopped 30 frames later.
        Engine.Frames(30);
        Assert.False(SoundPull.Instance.sound.isPlaying);
        SoundPull.ClickSound();
        Assert.True(SoundPull.Instance.sound.isPlaying);

        StaircaseController staircase = World.Add<StaircaseController>();
        // Despite the clip's 0.1 length it is still playing 30 frames later on sources[2], and
        // only DisableAlarm stops it.
        staircase.alarmSound = new AudioClip("Alarm", 0.1f);
        staircase.PlayAlarmSound();
        Engine.Frames(30);
        Assert.True(sources[2].isPlaying);
        Assert.Same(staircase.alarmSound, sources[2].clip);
        staircase.DisableAlarm();
        Assert.False(sources[2].isPlaying);
    }
}
