// The menu scene as the Unity scene holds it: its objects, their behaviours and every serialized field that
// the screens use. The example and the tests build it, start it and run its frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// The parentless objects in the order they were added; Find and Program's Describe start from
    /// here.
    /// </summary>
    public static readonly List<GameObject> roots = new List<GameObject>();

    public static void Build()
    {
        // Build can run more than once, so the list is emptied and Find cannot return objects from
        // an earlier build.
        Engine.Reset();
        roots.Clear();
        Add("ConsoliAds", null).AddComponent<ConsoliAds>();
        GameObject manager = Add("GameManager", null);
        manager.AddComponent<GameManager>().buttonSound = manager.AddComponent<AudioSource>();

        // Each screen starts hidden; UIManager.Show later activates one.
        MainMenu mainMenu = Add("MainMenu", null, false).AddComponent<MainMenu>();
        Set(mainMenu, "settingsObject", Add("Settings", mainMenu.gameObject, false));
        AddBadges(mainMenu);

        LevelSelection levelSelection = Add("LevelSelection", null, false).AddComponent<LevelSelection>();
        // Range(1, 30) gives 1 to 30, so there are thirty active buttons, LevelButton1 through
        // LevelButton30, each carrying a LevelItem.
        Set(levelSelection, "levels", Enumerable.Range(1, 30).Select(i => Add("LevelButton" + i, levelSelection.gameObject).AddComponent<LevelItem>().gameObject).ToArray());
        Set(levelSelection, "playButton", Add("Play", levelSelection.gameObject, false));
        levelSelection.LevelDescription = Add("Description", levelSelection.gameObject, false);
        // The thirty descriptions are hidden children of the hidden Description object, not of the
        // screen itself.
        levelSelection.levelsDes = Enumerable.Range(1, 30).Select(i => Add("Description" + i, levelSelection.LevelDescription, false)).ToArray();
        AddBadges(levelSelection);

        SelectionMenu shop = Add("SelectionMenu", null, false).AddComponent<SelectionMenu>();
        // There are five guns, and AddGun leaves only Gun1 active.
        Set(shop, "guns", Enumerable.Range(1, 5).Select(i => AddGun(i, shop.gameObject)).ToArray());
        GameObject dialog = Add("Dialog", shop.gameObject, false);
        Set(shop, "dialogue", dialog);
        Set(shop, "dialogueText", Add("Text", dialog).AddComponent<Text>());
        Add("WatchVideo", dialog);
        Set(shop, "coinsText", Add("Coins", shop.gameObject).AddComponent<Text>());
        GameObject scopeSelection = Add("ScopeSelection", shop.gameObject, false);
        Set(shop, "ScopeSelectionScreen", scopeSelection);
        Set(shop, "coinsTextScope", Add("Coins", scopeSelection).AddComponent<Text>());
        shop.AdNotAvailableScopeScreen = Add("AdNotAvailable", scopeSelection, false);
        // Two objects are named AdNotAvailable and two are named Coins, under different parents,
        // so Find needs the full path, such as "SelectionMenu/ScopeSelection/AdNotAvailable"
        // against "SelectionMenu/AdNotAvailable".
        shop.AdNotAvailable = Add("AdNotAvailable", shop.gameObject, false);
        Set(shop, "mainObject", Add("Carousel", shop.gameObject).transform);
        Set(shop, "isLocal", true);
        Set(shop, "callBackTargetObject", Add("CarouselCallback", shop.gameObject));
        Set(shop, "callBackMessageName", "OnCarouselStopped");
        AddBadges(shop);

        ModeSelection modeSelection = Add("ModeSelection", null, false).AddComponent<ModeSelection>();

        LoadingScreen loading = Add("LoadingScreen", null, false).AddComponent<LoadingScreen>();
        loading.loadingBar = Add("Bar", loading.gameObject).AddComponent<Image>();
        loading.loadingPercentageText = Add("Percent", loading.gameObject).AddComponent<Text>();
        loading.sceneName = "GamePlay";

        // UIManager.Show picks screens[(int)name], so this array has to follow the order of
        // SCREEN_NAME.
        Set(manager.AddComponent<UIManager>(), "screens", new UIScreen[] { mainMenu, levelSelection, shop, modeSelection, loading });
    }

    public static void Start()
    {
        Engine.Start();
        RunFrames();
    }

    // Runs 1.5 s of frames: enough for a 1 s tween and a load to finish.
    public static void RunFrames()
    {
        for (int i = 0; i < 30; i++) Engine.Frame(0.05f);
    }

    // Finds an object by its path of names, as "SelectionMenu/Gun1/Buy".
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Only the first name is looked up among the roots, and each later name only among the
        // direct children of the previous match. With duplicate names the first one in child order
        // wins, and after one miss the result stays null to the end.
        GameObject found = roots.FirstOrDefault(o => o.name == names[0]);
        foreach (string name in names.Skip(1)) found = found == null ? null : Children(found).FirstOrDefault(o => o.name == name);
        return found;
    }

    /// <summary>
    /// The children come in transform order, which is the order of the Add calls that parented
    /// them.
    /// </summary>
    public static IEnumerable<GameObject> Children(GameObject parent) =>
        Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject);

    private static GameObject Add(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        // Only objects without a parent are recorded in roots, so nested objects are reached
        // through Children.
        if (parent == null) roots.Add(gameObject);
        else gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    // A gun's children: 0 and 1 its looks, 2 the Equip button with its label, 3 the Buy button.
    private static GameObject AddGun(int number, GameObject shop)
    {
        GameObject gun = Add("Gun" + number, shop, number == 1);
        Add("Model", gun);
        Add("Name", gun);
        // The Equip button starts hidden, and its label's Text reads EQUIP.
        Add("Label", Add("Equip", gun, false)).AddComponent<Text>().text = "EQUIP";
        Add("Buy", gun);
        return gun;
    }

    // The hidden progress badges of a screen: Level1-3 and Stamina1-3.
    private static void AddBadges(UIScreen screen)
    {
        // Each badge's object name doubles as the name of the screen's field, so every screen
        // passed here must declare all six fields.
        foreach (string badge in new[] { "Level1", "Level2", "Level3", "Stamina1", "Stamina2", "Stamina3" })
            Set(screen, badge, Add(badge, screen.gameObject, false));
    }

    /// <summary>
    /// NonPublic lets Set fill private serialized fields. If no field has that name, GetField
    /// returns null and SetValue throws a NullReferenceException, so a misspelled name fails during
    /// Build.
    /// </summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
