/*
 * Level selection and scene loading are checked from the main menu: which level Play opens at for
 * given saved flags and bought packs, how the arrows page, and which build indexes count as
 * bought. The tests also cover choosing a bought or unbought slot, the loading screen during a
 * slow load, and the restart and menu shortcuts. Select is shorthand for the controller on the
 * menu's levelSelect object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectTests
{
    static LevelSelectController Select(MenuController menu)
    {
        return menu.levelSelect.GetComponent<LevelSelectController>();
    }

    [Fact]
    public void PlayOpensAtTheLatestUnlockedLevelAndArrowsMove()
    {
        World.Reset();
        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetInt("Level2", 1);
        MenuController menu = World.Load(0);
        menu.OnPlayButtonPressed();
        LevelSelectController select = Select(menu);

        // With Level1 and Level2 saved, Play opens on Level 3 as slot 0, playable and unchecked,
        // while slot 1, holding Level 4, is locked.
        Assert.Equal("Level 3", select.Slots[0].levelName.text);
        Assert.True(select.Slots[0].button.interactable);
        Assert.False(select.Slots[1].button.interactable);
        Assert.False(World.Active(select.Slots[0].checkMark));
        Assert.False(World.Active(select.Slots[0].levelBought));
        Assert.Same(MenuScene.Levels.Levels[2].image, select.Slots[0].levelImage.sprite);

        // Two steps left reach Level 1, the first, which shows the check mark and hides the left
        // arrow.
        select.MoveLeft();
        select.MoveLeft();
        Assert.Equal("Level 1", select.Slots[0].levelName.text);
        Assert.True(World.Active(select.Slots[0].checkMark));
        Assert.False(World.Active(select.leftButton));
        select.MoveRight();
        Assert.True(World.Active(select.leftButton));

        // After SetLevels(n), slot i shows Level n + i + 1, so slot 2 here is Level 18, the last
        // one, which hides the right arrow.
        select.SetLevels(16);
        Assert.Equal("Level 18", select.Slots[2].levelName.text);
        Assert.False(World.Active(select.rightButton));
        Assert.True(World.Active(select.Slots[2].levelBought));
        Assert.True(select.Slots[2].button.interactable);
    }

    [Fact]
    public void ABoughtPackOpensItsFirstLevel()
    {
        World.Reset();
        // Only the pack flag is set, with no level flags, yet Play opens at Level 13.
        PlayerPrefs.SetInt(Purchaser.UnlockBonusPack2.ProductId, 1);
        MenuController menu = World.Load(0);
        menu.OnPlayButtonPressed();
        Assert.Equal("Level 13", Select(menu).Slots[0].levelName.text);
        Assert.True(Select(menu).Slots[0].button.interactable);
    }

    [Fact]
    public void LevelIsBoughtByItsPack()
    {
        World.Reset();
        Level level = MenuScene.Levels.Levels[0];
        // Without purchases, only 9 and 19 count as bought among these indexes.
        int[] indexes = { 9, 10, 12, 13, 15, 16, 18, 19 };
        bool[] free = { true, false, false, false, false, false, false, true };
        for (int i = 0; i < indexes.Length; i++)
        {
            level.buildIndex = indexes[i];
            Assert.Equal(free[i], level.IsLevelBought);
        }
        level.buildIndex = 13;
        // Pack 2 unlocks 13 but not 16, which needs the VIP pack.
        PlayerPrefs.SetInt(Purchaser.UnlockBonusPack2.ProductId, 1);
        Assert.True(level.IsLevelBought);
        level.buildIndex = 16;
        Assert.False(level.IsLevelBought);
        PlayerPrefs.SetInt(Purchaser.VIPPack.ProductId, 1);
        Assert.True(level.IsLevelBought);
        // level is the shared catalogue entry Levels[0]; restoring its index 1 keeps Level(1)
        // matching it for other tests.
        level.buildIndex = 1;
    }

    [Fact]
    public void ABoughtLevelLoadsAfterTheSoundAndAnUnboughtOneOpensBonus()
    {
        MenuController menu = World.Menu();
        menu.OnPlayButtonPressed();
        Engine.Frame();
        LevelSelectController select = Select(menu);
        // Slot 0 is then Level 10, which is not bought, so the bonus screen opens instead of a
        // scene.
        select.SetLevels(9);
        select.LoadLevel(select.Slots[0]);
        Assert.True(World.Active(menu.BonusScreen));

        select.SetLevels(0);
        menu.PlayClickSound();
        select.LoadLevel(select.Slots[1]);
        // One frame after choosing Level 2 the menu scene is still active because loading follows
        // the click sound; the run then waits for scene 2 and checks CurrentLevel.
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2);
        Assert.Same(MenuScene.Levels.Levels[1], Config.Instance.CurrentLevel);
    }

    [Fact]
    public void ASlowLoadShowsThePulsingLoadingScreen()
    {
        MenuController menu = World.Menu();
        // LoadSeconds = 2 keeps the load of scene 3 pending long enough for 60 frames to show the
        // loading screen, and the text alpha must change over ten more frames.
        Engine.LoadSeconds = 2;
        Singleton<SceneLoader>.Instance.LoadLevelAsync(3);
        Engine.Frames(60);
        Assert.True(World.Active(menu.loadingScreen));
        float alpha = menu.loadingText.GetComponent<UnityEngine.UI.Text>().color.a;
        Engine.Frames(10);
        Assert.NotEqual(alpha, menu.loadingText.GetComponent<UnityEngine.UI.Text>().color.a);
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3);
    }

    [Fact]
    public void MenuRestartAndDirectLoadsReachTheirScenes()
    {
        World.Menu();
        World.Add<RestartGame>().Restart();
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1);
        World.Add<MenuButtonHandler>().GoToMenu();
        Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 0);
        // These two loads are checked right away with no RunUntil, unlike Restart and GoToMenu.
        Object.FindObjectOfType<MainMenuHandler>().Load();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        World.Load(0);
        World.Add<testLevel>().Load();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
