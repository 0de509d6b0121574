/*
 * The level-select page, showing a window of Slots over the LevelInfo list. Opening the page shows
 * the window from the start. SetLatestLevel jumps to the furthest unlocked level, and MoveLeft and
 * MoveRight shift the slots by one, while ToggleButtons hides the arrows at either end. Choosing a
 * slot makes its level Config's current level and loads either the scene or the walkthrough, or
 * opens the bonus screen if the level is not bought.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectController : MonoBehaviour {

     public LevelInfo levelList;
   public List<LevelSlot> Slots = new List<LevelSlot>();

    public RectTransform leftButton;
    public RectTransform rightButton;

    public WalkthroughController walkThroughController;

    private MenuController menuController;

    // Use this for initialization
    void OnEnable () {
        SetLevels(0);
        ToggleButtons();       
    }

    void Start()
    {
        menuController = FindObjectOfType<MenuController>();
        ToggleButtons();
    }

    public void SetLatestLevel()
    {
        int index = 0;
        // The loop never stops early, so the highest qualifying index wins. Level 0 always
        // qualifies, list positions 9, 12 and 15 qualify if bought, and any other level qualifies
        // if the level before it is finished.
        for (int i = 0; i < levelList.Levels.Count; i++)
        {
            if (i == 0)
            {
                index = i;
            }
            else if (i == 9 || i == 12 || i == 15)
            {
                if (levelList.Levels[i].IsLevelBought)
                {
                    index = i;
                }
            }
            else if (levelList.Levels[i - 1].IsLevelFinished)
            {
                index = i;
            }
        }
        SetLevels(index);
        ToggleButtons();
    }

    public void SetLevels(int index)
    {
        // Clamps the start so the window never runs past the end; for example, 20 levels and 3
        // slots cap the start at 17.
        if(index > levelList.Levels.Count - Slots.Count)
        {
            index = levelList.Levels.Count - Slots.Count;
        }
        else if (index < 0)
            index = 0;
        for(int i = 0; i < Slots.Count; i++)
        {
            Slots[i].SetLevel(levelList.Levels[index++]);
        }
        ToggleButtons();
    }

    /// <summary>
    /// Steps exactly three slots. The arrows are hidden at the ends, where a step would index
    /// outside the list.
    /// </summary>
    public void MoveLeft()
    {
        Slots[0].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[0].currentLevel) - 1]);
        Slots[1].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[1].currentLevel) - 1]);
        Slots[2].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[2].currentLevel) - 1]);
        ToggleButtons();
    }

    public void MoveRight()
    {
        Slots[0].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[0].currentLevel) + 1]);
        Slots[1].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[1].currentLevel) + 1]);
        Slots[2].SetLevel(levelList.Levels[levelList.Levels.IndexOf(Slots[2].currentLevel) + 1]);
        ToggleButtons();
    }

    public void ToggleButtons()
    {
        // The left arrow hides when the first slot shows the first level, and the right arrow
        // hides when the third slot shows the last level.
        if (Slots[0].currentLevel == levelList.Levels[0])
        {
            leftButton.gameObject.SetActive(false);
        }
        else
        {
            leftButton.gameObject.SetActive(true);
        }

        if (Slots[2].currentLevel == levelList.Levels[levelList.Levels.Count - 1])
        {
            rightButton.gameObject.SetActive(false);
        }
        else
        {
            rightButton.gameObject.SetActive(true);
        }

    }

    public void LoadLevel(LevelSlot slot)
    {
        Singleton<Config>.Instance.CurrentLevel = slot.currentLevel;

        // A level that is not bought opens the bonus screen instead of loading.
        if (slot.currentLevel.IsLevelBought)
        {
            
            Singleton<SceneLoader>.Instance.LoadLevelAsync(slot.currentLevel.buildIndex, false);
        }
        else
        {
            menuController.SetScreen(menuController.BonusScreen);
        }
    }
    public void OpenWalkthrough(LevelSlot slot)
    {
        Singleton<Config>.Instance.CurrentLevel = slot.currentLevel;

        if (slot.currentLevel.IsLevelBought)
        {
            walkThroughController.OnWatchWalkthroughPressed(slot.currentLevel.url);
        }
        else
        {
            menuController.SetScreen(menuController.BonusScreen);
        }
    }
}
