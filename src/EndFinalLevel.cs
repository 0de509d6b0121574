/*
 * Ends the last level without loading a scene. After the same callback, save and sound steps as
 * EndLevel, it shows EndScreen through the scene's MenuController and then hides itself.
 */
using UnityEngine;

public class EndFinalLevel : EndLevel {

    public RectTransform EndScreen;
    protected override void LoadLevel()
    {
        OnLevelEnd.method.Invoke();
        Singleton<Config>.Instance.SaveCurrentLevel();
        Singleton<Config>.Instance.CurrentLevel = LoadSpecificScene;
        SoundPull.EndLevelSound();
        MenuController m = FindObjectOfType<MenuController>();
        m.SetScreen(EndScreen);
        gameObject.SetActive(false);
    }
}
