/*
 * A clickable trigger that finishes a level. A mouse press that is not over UI runs LoadLevel,
 * which fires OnLevelEnd, marks Config's current level finished, makes LoadSpecificScene the new
 * current level and plays the end sound. It then picks the scene to load from that level's build
 * index and finally deactivates the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndLevel : MonoBehaviour {
    public static int IndexOfLevelToLoad = 0;

    public Level LoadSpecificScene;
    [SerializeField]
    protected MethodCallback OnLevelEnd;
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    protected void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject())
            return;
        LoadLevel();
    }

    protected virtual void LoadLevel()
    {
        OnLevelEnd.method.Invoke();
        Scene currentScene = SceneManager.GetActiveScene();
        Singleton<Config>.Instance.SaveCurrentLevel();
        Singleton<Config>.Instance.CurrentLevel = LoadSpecificScene;
        SoundPull.EndLevelSound();
        // A buildIndex of -1 means "continue to the next scene in build order"; for example,
        // finishing scene 3 loads scene 4.
        if (LoadSpecificScene.buildIndex == -1)
        {
            Singleton<SceneLoader>.Instance.LoadLevelAsync(currentScene.buildIndex + 1, false);
        } else if (LoadSpecificScene.buildIndex == 4)
        {
            MenuController.SheduledScreen = MenuController.MenuScreen.Rate;
            Singleton<SceneLoader>.Instance.LoadLevelAsync(0, false);
        } else if (LoadSpecificScene.buildIndex == 10 ||
                  LoadSpecificScene.buildIndex == 13 ||
                  LoadSpecificScene.buildIndex == 16)
        {
            // Index 10, 13 or 16 goes to the menu (scene 0) with the Useless screen scheduled, and
            // the target index is kept in IndexOfLevelToLoad.
            MenuController.SheduledScreen = MenuController.MenuScreen.Useless;
            Singleton<SceneLoader>.Instance.LoadLevelAsync(0, false);
            IndexOfLevelToLoad = LoadSpecificScene.buildIndex;
        }
        else if (LoadSpecificScene.IsLevelBought)
        {
            // The second argument is true only when neither DisableAds nor VIPPack is bought and
            // the index is 5 or more. A level that is not bought loads nothing, but the trigger
            // still deactivates.
            if (Purchaser.DisableAds.bought || Purchaser.VIPPack.bought || LoadSpecificScene.buildIndex < 5)
            {
                Singleton<SceneLoader>.Instance.LoadLevelAsync(LoadSpecificScene.buildIndex, false);
            }
            else
            {
                Singleton<SceneLoader>.Instance.LoadLevelAsync(LoadSpecificScene.buildIndex, true);
            }            
        }
        gameObject.SetActive(false);
    }
}
