/*
 * Gives the tests a host for the game: a world with every static reset, scenes registered by build
 * index, and helpers that build objects and imitate input. Reset clears the engine and the shared
 * static state and then registers the menu as scene 0 and levels 1 to 18, all built by BuildLevel.
 * Menu and Level each call Reset before Load, so every test starts fresh. Load then runs two
 * frames so the scene's start-up code has run before the test inspects it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's side for the tests: a fresh world, the menu scene, bare level scenes.</summary>
public static class World
{
    /// <summary>
    /// Clears every piece of static state the game keeps between scenes: play-service progress and
    /// steps, the scheduled menu screen, the level index to load and the purchaser's initialised
    /// state. Test parallelisation is turned off because this state is shared.
    /// </summary>
    public static void Reset()
    {
        Engine.Reset();
        GooglePlayGames.PlayGamesPlatform.Progress.Clear();
        GooglePlayGames.PlayGamesPlatform.Steps.Clear();
        MenuController.SheduledScreen = MenuController.MenuScreen.Empty;
        EndLevel.IndexOfLevelToLoad = 0;
        Purchaser.Instance.OnInitialized(null, null);
        Engine.AddScene(0, "Menu", MenuScene.Build);
        for (int i = 1; i <= 18; i++) Engine.AddScene(i, "Level" + i, BuildLevel);
    }

    /// <summary>Loads scene 0 in a fresh world and runs its first frames.</summary>
    public static MenuController Menu()
    {
        Reset();
        return Load(0);
    }

    /// <summary>A level scene: camera, main view, HUD, an inventory of four slots and the in-level menu.</summary>
    public static void BuildLevel()
    {
        // The root is built inactive and only activated at the end, once every reference is set,
        // so components start on a fully wired scene.
        GameObject root = Make("Level", null, false);
        Add<Camera>("Main Camera", root.transform);
        GameController game = Add<GameController>("GameController", root.transform);
        game.mainZoom = Make("Main", root.transform, false);
        UIController ui = Add<UIController>("UI", root.transform);
        ui.backButton = Add<Button>("Back", ui.transform, false);
        ui.moreGamesButton = Add<Button>("MoreGames", ui.transform);
        ui.rightSide = Add<RectTransform>("RightSide", ui.transform);
        ui.widePanel = Add<RectTransform>("WidePanel", ui.transform, false);
        ui.tutorial = Add<RectTransform>("Tutorial", ui.transform);
        ui.level = Add<Text>("LevelText", ui.transform);
        game.controllerUI = ui;
        InventoryController inventory = Add<InventoryController>("Inventory", root.transform);
        inventory.Slots = new InventorySlot[4];
        for (int i = 0; i < 4; i++)
        {
            InventorySlot slot = Add<InventorySlot>("Slot" + i, inventory.transform);
            slot.Icon = Add<Image>("Icon", slot.transform);
            slot.Selector = Add<Image>("Selector", slot.transform);
            slot.text = Add<Text>("Text", slot.transform);
            inventory.Slots[i] = slot;
        }
        game.inventoryController = inventory;
        MenuScene.Menu(root.transform);
        root.SetActive(true);
    }

    /// <summary>Loads a level scene in a fresh world and runs its first frames.</summary>
    public static GameController Level(int buildIndex = 1)
    {
        Reset();
        Load(buildIndex);
        // Returns the first GameController found in the loaded scene.
        return Object.FindObjectOfType<GameController>();
    }

    /// <summary>A click on the object, as the host's input sends it.</summary>
    public static void Click(Component c)
    {
        // Mouse-down is sent before mouse-up, as the swap tests' clicks rely on.
        c.SendMessage("OnMouseDown");
        c.SendMessage("OnMouseUp");
    }

    public static MenuController Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Engine.Frames(2);
        // Returns null for scenes that contain no MenuController, such as bare levels.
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
        // Reads the Text on the first child of the button at the given index in the options
        // ButtonList.
        return menu.options.GetComponent<ButtonList>().buttons[button].transform.GetChild(0).GetComponent<Text>().text;
    }

    public static bool Active(Component c)
    {
        return c.gameObject.activeSelf;
    }

    public static int Count<T>() where T : Component
    {
        T found = Object.FindObjectOfType<T>();
        // Counts the T components on the single object that FindObjectOfType returns, not across
        // the whole scene. It returns 0 when no T exists.
        return found == null ? 0 : found.GetComponents<T>().Length;
    }
}
