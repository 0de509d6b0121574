using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's side for the tests: a fresh world, the menu scene, bare level scenes.</summary>
public static class World
{
    public static void Reset()
    {
        Engine.Reset();
        GooglePlayGames.PlayGamesPlatform.Progress.Clear();
        GooglePlayGames.PlayGamesPlatform.Steps.Clear();
        MenuController.SheduledScreen = MenuController.MenuScreen.Empty;
        EndLevel.IndexOfLevelToLoad = 0;
        Purchaser.Instance.OnInitialized(null, null);
        Engine.AddScene(0, "Menu", MenuScene.Build);
        for (int i = 1; i <= 18; i++) Engine.AddScene(i, "Level" + i, () => MenuScene.Add<Camera>("Main Camera", null));
    }

    /// <summary>Loads scene 0 in a fresh world and runs its first frames.</summary>
    public static MenuController Menu()
    {
        Reset();
        return Load(0);
    }

    public static MenuController Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Engine.Frames(2);
        return Object.FindObjectOfType<MenuController>();
    }

    public static T Add<T>(string name = "Object", Transform parent = null, bool active = true) where T : Component
    {
        return MenuScene.Add<T>(name, parent, active);
    }

    public static GameObject Make(string name = "Object", Transform parent = null, bool active = true)
    {
        return MenuScene.Make(name, parent, active);
    }

    public static string Label(MenuController menu, int button)
    {
        return menu.options.GetComponent<ButtonList>().buttons[button].transform.GetChild(0).GetComponent<Text>().text;
    }

    public static bool Active(Component c)
    {
        return c.gameObject.activeSelf;
    }

    public static int Count<T>() where T : Component
    {
        return Object.FindObjectOfType<T>() == null ? 0 : Object.FindObjectOfType<T>().GetComponents<T>().Length;
    }
}
