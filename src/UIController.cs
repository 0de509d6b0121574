/*
 * Adjusts the level HUD for screen shape and labels the current level. On Start, screens at least
 * twice as wide as tall get the left buttons pushed right and the right-side group pushed left by
 * a fixed offset, and an extra wide panel is shown. Narrower ratios are only logged. The level
 * label then combines a localised word with a number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Button backButton;
    public Button moreGamesButton;
    public RectTransform rightSide, widePanel;
    public RectTransform tutorial;
    public Text level;
    public int levelNumber;
    /// <summary>
    /// An x shift applied to transform.position in world units, not to anchored UI positions.
    /// </summary>
    float offset = 91;

    void Start()
    {

        // Example: 2160 by 1080 gives an aspect of 2.0, so the side elements move inward; 1920 by
        // 1080 gives about 1.78, and nothing moves.
        if (Camera.main.aspect >= 2f)
        {
            MoveLeftButtons();
            MoveRightSide();
            Debug.Log("18:9");
        }
        else if (Camera.main.aspect >= 1.7f)
        {
            Debug.Log("16:9");
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            Debug.Log("3:2");
        }
        else
        {
            Debug.Log("4:3");
        }
        SetLevelNumber();
    }

    void MoveLeftButtons()
    {
        var menuPos = backButton.transform.position;
        menuPos.x += offset;
        backButton.transform.position = menuPos;
        menuPos = moreGamesButton.transform.position;
        menuPos.x += offset;
        moreGamesButton.transform.position = menuPos;
    }

    void MoveRightSide()
    {
        var rightSidePos = rightSide.transform.position;
        rightSidePos.x -= offset;
        rightSide.transform.position = rightSidePos;
        rightSidePos = tutorial.transform.position;
        rightSidePos.x -= offset;
        tutorial.transform.position = rightSidePos;
        widePanel.gameObject.SetActive(true);
    }

    void Update()
    {
    }

    private void SetLevelNumber()
    {
        level.text = Language.Instance.GetTextByKey("Level") + " " + SceneManager.GetActiveScene().buildIndex;
        // A nonzero levelNumber set in the inspector overrides the scene build index; zero keeps
        // the build index.
        if (levelNumber != 0)
        {
            level.text = Language.Instance.GetTextByKey("Level") + " " + levelNumber;
        }
    }

    public void PlayClickSound()
    {
        SoundPull.ClickSound();
    }

}
