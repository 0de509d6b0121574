/*
 * Shows one Level as a level-select entry: its picture, localized name with buildIndex, a finished
 * check mark, and an overlay while the level is not bought. A slot counts as passed when it is
 * first in Config's level list, is at position 9, 12 or 15 and bought, or follows a finished
 * level. Passed slots are drawn opaque and others at half alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSlot : MonoBehaviour {

    public Level currentLevel;
    public Image levelImage;
    public Image checkMark;
    public Text levelName;
    public Image background;
    public Image buttonImage;
    public Button button;
    public Image movieImage;
    public Image levelBought;

    void Start () {
        CheckButtonInteractability();
    }
	
	void Update () {
	
	}

    public void SetLevel(Level level)
    {
        currentLevel = level;

        levelImage.sprite = level.image;
        checkMark.gameObject.SetActive(level.IsLevelFinished);
        levelBought.gameObject.SetActive(!level.IsLevelBought);

        // The number shown is the level's buildIndex, not its position in Config's list.
        levelName.text = Language.Instance.GetTextByKey("Level") + " " + currentLevel.buildIndex;


        CheckButtonInteractability();

    }

    void CheckButtonInteractability()
    {
        LevelInfo levelInfo = Config.Instance.levels;
        int i = levelInfo.Levels.IndexOf(currentLevel);
        // && binds tighter than ||, so index 0 passes regardless of purchase, while 9, 12 and 15
        // pass only when bought. Any other index depends on the level before it being finished.
        if ( i == 0 || (i == 9 || i == 12 || i == 15) && levelInfo.Levels[i].IsLevelBought)
        {
            SetButtonInteractabilty(true);
        }
        else
        {
            if (levelInfo.Levels[i - 1].IsLevelFinished)
            {
                SetButtonInteractabilty(true);
            }
            else
            {
                SetButtonInteractabilty(false);
            }
        }
    }

    void SetButtonInteractabilty(bool passed)
    {
        bool isBought = currentLevel.IsLevelBought;
        // A level with buildIndex 0 falls to the else branch even when passed, so it is drawn at
        // half alpha.
        if (passed && currentLevel.buildIndex != 0)
        {
            button.interactable = true;
            ToggleButtons(Color.white);
        }
        else
        {
            // Slots that are not passed stay clickable while unbought and become unclickable once
            // bought.
            button.interactable = !isBought;
            ToggleButtons(new Color(1, 1, 1, 0.5f));
        }
    }

    public void ToggleButtons(Color color)
    {
        levelImage.color = color;
        checkMark.color = color;
        background.color = color;
        buttonImage.color = color;
        // movieImage is optional; the other images are tinted unconditionally.
        if (movieImage != null)
        {
            movieImage.color = color;
        }
    }
}
