/*
 * The engine's part for scene 0, the main menu: builds in code what the scene holds, under an
 * inactive root that is activated once its fields are filled, as a loaded scene would be.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// Cached level list handed to every caller of Levels; the getter rebuilds it when it is
    /// missing.
    /// </summary>
    static LevelInfo levels;

    /// <summary>The level list asset: 18 levels, build indexes 1 to 18, kept across scenes.</summary>
    public static LevelInfo Levels
    {
        get
        {
            // Rebuilds when nothing is cached or when the first Level compares equal to null, as a
            // destroyed Unity object does. The test assumes a cached list is never empty.
            if (levels == null || levels.Levels[0] == null)
            {
                levels = ScriptableObject.CreateInstance<LevelInfo>();
                GameObject holder = new GameObject("Levels");
                // The holder is inactive, so its Level children are inactive in the hierarchy and
                // serve as data only. DontDestroyOnLoad keeps them, and so the cache, alive across
                // scene loads.
                holder.SetActive(false);
                Object.DontDestroyOnLoad(holder);
                // Builds 18 levels named and indexed by i, so list position 0 holds build index 1
                // and position 17 holds 18.
                for (int i = 1; i <= 18; i++)
                {
                    Level level = Make("Level" + i, holder.transform).AddComponent<Level>();
                    level.levelName = "Level" + i;
                    level.buildIndex = i;
                    // Only even levels get a url: level 4 gets "video4", level 3 gets an empty
                    // string.
                    level.url = i % 2 == 0 ? "video" + i : string.Empty;
                    // Each level gets a bare sprite named after it, with no texture.
                    level.image = new Sprite { name = "level" + i };
                    levels.Levels.Add(level);
                }
            }
            return levels;
        }
    }

    /// <summary>A new game object under the parent, with a RectTransform.</summary>
    public static GameObject Make(string name, Transform parent, bool active = true)
    {
        // Every object made here carries a RectTransform, which is why callers can read
        // GetComponent<RectTransform>() off anything built with Make or Add.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // The active flag is set before parenting. An object made inactive stays hidden even under
        // an active parent.
        go.SetActive(active);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Each call makes a new child object for its one component, so components built this way never
    /// share an object unless added to it directly.
    /// </summary>
    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Called right after the button is made, so the label is the button's first child. Program
    /// reads the option texts from child 0.
    /// </summary>
    static Text Label(Button button)
    {
        return Add<Text>("Text", button.transform);
    }

    /// <summary>
    /// Menu must run before SetActive(true). Unity calls Awake and OnEnable on activation, and the
    /// components would see unset fields otherwise.
    /// </summary>
    public static void Build()
    {
        GameObject root = new GameObject("Scene0");
        root.SetActive(false);
        Add<Camera>("Main Camera", root.transform);

        MainMenuHandler handler = Add<MainMenuHandler>("MainMenuHandler", root.transform);
        handler.mixer = new AudioMixer();
        // The handler and the level select share the one cached LevelInfo from Levels.
        handler.levels = Levels;

        Menu(root.transform);
        root.SetActive(true);
    }

    /// <summary>The menu canvas with its screens, as the menu and the levels hold it.</summary>
    public static MenuController Menu(Transform parent)
    {
        // Every screen is created inactive, so nothing shows until something activates one.
        // Program runs frames until mainSreen is active.
        MenuController menu = Add<MenuController>("Canvas", parent);
        Transform canvas = menu.transform;
        menu.mainSreen = Add<RectTransform>("Main", canvas, false);
        menu.loadingScreen = Add<RectTransform>("Loading", canvas, false);
        menu.levelSelect = Add<RectTransform>("LevelSelect", canvas, false);
        menu.BonusScreen = Add<RectTransform>("Bonus", canvas, false);
        menu.options = Add<RectTransform>("Options", canvas, false);
        menu.rateScreen = Add<RectTransform>("Rate", canvas, false);
        menu.moreGames = Add<RectTransform>("MoreGames", canvas, false);
        menu.useless = Add<RectTransform>("BetweenLevels", canvas, false);

        // These fields hold the RectTransform of the new element's object rather than the
        // element's own component.
        menu.loadingText = Add<Text>("LoadingText", menu.loadingScreen).GetComponent<RectTransform>();
        menu.rateButton = Add<Button>("RateButton", menu.mainSreen).GetComponent<RectTransform>();
        menu.menuButton = Add<Button>("MenuButton", menu.options).GetComponent<RectTransform>();
        menu.levelSelectButton = Add<Button>("LevelSelectButton", menu.options).GetComponent<RectTransform>();

        Transform bonus = menu.BonusScreen;
        menu.question = Add<Image>("Question", bonus).GetComponent<RectTransform>();
        // Ex starts inactive, while Question starts active.
        menu.ex = Add<Image>("Ex", bonus, false).GetComponent<RectTransform>();
        menu.VipText = Add<Text>("VipText", bonus).GetComponent<RectTransform>();
        menu.BonusPackButton1 = Add<Button>("BonusPack1", bonus);
        menu.BonusPackButton2 = Add<Button>("BonusPack2", bonus);
        menu.BonusPackButton3 = Add<Button>("BonusPack3", bonus);
        menu.DisableAdsButton = Add<Button>("RemoveAds", bonus);
        menu.VipPackButton = Add<Button>("Vip", bonus);
        // VipButton is the RectTransform of the Vip button's own object, not a separate element.
        menu.VipButton = menu.VipPackButton.GetComponent<RectTransform>();
        // Each check box is a child of its pack's button, so it moves and hides with that button.
        menu.checkBox1 = Add<Image>("CheckBox1", menu.BonusPackButton1.transform).GetComponent<RectTransform>();
        menu.checkBox2 = Add<Image>("CheckBox2", menu.BonusPackButton2.transform).GetComponent<RectTransform>();
        menu.checkBox3 = Add<Image>("CheckBox3", menu.BonusPackButton3.transform).GetComponent<RectTransform>();
        menu.checkBoxAds = Add<Image>("CheckBoxAds", menu.DisableAdsButton.transform).GetComponent<RectTransform>();
        menu.checkBoxVip = Add<Image>("CheckBoxVip", menu.VipPackButton.transform).GetComponent<RectTransform>();

        // Six option buttons, each labelled by a child Text. The loop index matches the list index
        // because the list starts empty.
        ButtonList options = menu.options.gameObject.AddComponent<ButtonList>();
        for (int i = 0; i < 6; i++)
        {
            options.buttons.Add(Add<Button>("OptionButton" + i, menu.options));
            Label(options.buttons[i]);
        }
        ButtonList rate = menu.rateScreen.gameObject.AddComponent<ButtonList>();
        // The rate screen's list holds a single button, RateLater.
        rate.buttons.Add(Add<Button>("RateLater", menu.rateScreen));

        LevelSelectController select = menu.levelSelect.gameObject.AddComponent<LevelSelectController>();
        select.levelList = Levels;
        select.leftButton = Add<Button>("Left", menu.levelSelect).GetComponent<RectTransform>();
        select.rightButton = Add<Button>("Right", menu.levelSelect).GetComponent<RectTransform>();
        select.walkThroughController = Add<WalkthroughController>("Walkthrough", menu.levelSelect);
        // Three slots. Each slot object carries its own Button and Image, and its picture, check
        // mark, name, background, movie and lock are child objects.
        for (int i = 0; i < 3; i++)
        {
            LevelSlot slot = Add<LevelSlot>("Slot" + i, menu.levelSelect);
            slot.button = slot.gameObject.AddComponent<Button>();
            slot.buttonImage = slot.gameObject.AddComponent<Image>();
            slot.levelImage = Add<Image>("Image", slot.transform);
            slot.checkMark = Add<Image>("CheckMark", slot.transform);
            slot.levelName = Add<Text>("Name", slot.transform);
            slot.background = Add<Image>("Background", slot.transform);
            slot.movieImage = Add<Image>("Movie", slot.transform);
            slot.levelBought = Add<Image>("Lock", slot.transform);
            select.Slots.Add(slot);
        }

        MoreGamesControl moreGames = menu.moreGames.gameObject.AddComponent<MoreGamesControl>();
        moreGames.DataPrefix = "game1";
        moreGames.CaptionText = Add<Text>("Caption", menu.moreGames);
        moreGames.BannerImage = Add<Image>("Banner", menu.moreGames);
        return menu;
    }
}
