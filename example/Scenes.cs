/*
 * Builds the game's scenes in code. Register makes the LevelData assets into four lists, then
 * registers the boot builder and one builder per level under the level's scene name; the lists
 * must exist before the boot scene is built. BuildBoot makes the game object and its helpers, the
 * players, the cameras and a canvas of menu pages, and hands the level lists to the game. It then
 * runs Wire over every script so empty public fields get placeholder children, and hides all menus
 * last. BuildLevel makes a level root with its kill zone, bounds, spawns and one food per
 * objective.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EasyLocalisation;
using GameGrind;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Food = TheBreakfastClub.FoodType;
using Mode = TheBreakfastClub.GameMode;
using Kind = LevelData.ObjectiveType;

/// <summary>
/// What the game's scenes hold: the host builds them as Unity would load them from the scene
/// files, and registers each under its scene name for SceneManager. Art is blank placeholders.
/// </summary>
public static partial class Scenes
{
    public const string Boot = "Boot";

    /// <summary>
    /// Register sets these and BuildBoot reads them when the boot scene is built, which is why
    /// Register runs before that scene loads.
    /// </summary>
    private static List<LevelData> _standard, _fiveSecond, _versus, _riceball;

    /// <summary>Makes the level assets and registers the boot scene and one scene per level.</summary>
    public static void Register()
    {
        _standard = new List<LevelData>
        {
            Data("Kitchen", Mode.Normal, Kind.standard, 90f, Food.Egg, Food.Toast, Food.Bacon),
            Data("Diner", Mode.Normal, Kind.accumulative, 60f, Food.Pancake),
            Data("Picnic", Mode.Normal, Kind.collectible, 90f, Food.Sausage, Food.Sausage, Food.Burger),
            Data("Rooftop", Mode.Normal, Kind.standard, 90f, Food.Egg),
        };
        // Index 1 is Diner; it gets four bonus time values.
        _standard[1].bonusTimerIncrease = new[] { 10f, 8f, 6f, 4f };
        // Index 3 is Rooftop, marked unavailable; it still gets a scene but is left out of the
        // leaderboards below.
        _standard[3].isAvailable = false;
        _fiveSecond = new List<LevelData> { Data("Cafe", Mode.FiveSecond, Kind.standard, 30f, Food.Toast, Food.Egg) };
        // Grill, Bakery and Deli each get two burger objectives and a 60 second limit.
        _versus = new[] { "Grill", "Bakery", "Deli" }.Select(n => Data(n, Mode.FoodFight, Kind.instance, 60f, Food.Burger, Food.Burger)).ToList();
        _riceball = Enumerable.Range(1, 5).Select(i => Data("Sumo " + i, Mode.Sumo, Kind.accumulative, 30f, Food.Any)).ToList();
        foreach (LevelData data in _versus) data.secondaryObjectives = data.objectives.ToList();

        Engine.RegisterScene(Boot, BuildBoot);
        // foreach gives each pass its own data variable, so each lambda builds its own level
        // rather than the last one.
        foreach (LevelData data in _standard.Concat(_fiveSecond).Concat(_versus).Concat(_riceball))
            Engine.RegisterScene(data.sceneName, () => BuildLevel(data));
    }

    private static LevelData Data(string scene, Mode mode, Kind kind, float maxTime, params Food[] foods)
    {
        var data = ScriptableObject.CreateInstance<LevelData>();
        data.name = data.sceneName = scene;
        // The leaderboard name is the scene name in lower case, so Kitchen gives kitchen and Sumo
        // 1 gives sumo 1.
        data.leaderboardName = scene.ToLower();
        data.description = $"{scene}: {kind} objectives, {mode} mode.";
        data.previewImage = new Sprite { name = scene };
        data.gameMode = mode;
        data.objectiveType = kind;
        data.maxTime = maxTime;
        // There is one objective per food given, duplicates kept: Picnic gets Sausage, Sausage and
        // Burger, each with a blank sprite named after the food.
        data.objectives = foods.Select(f => new ObjectiveData { foodType = f, foodTypeImage = new Sprite { name = f.ToString() } }).ToList();
        return data;
    }

    // ---- Boot scene ----

    private static void BuildBoot()
    {
        // A null parent makes a root object; the game, audio and achievements components share
        // this one object.
        GameObject game = Obj("Game", null, typeof(TheBreakfastClub), typeof(AudioManager), typeof(AudioSource), typeof(AchievementSystem));
        var club = game.GetComponent<TheBreakfastClub>();
        game.GetComponent<AudioManager>().source = game.GetComponent<AudioSource>();
        game.GetComponent<AchievementSystem>().achievements = new List<AchievementSystem.Achievement>
        {
            new AchievementSystem.Achievement { id = 100, title = "Win a Food Fight" },
            new AchievementSystem.Achievement { id = 102, title = "Finish a Sumo match" },
        };
        club.standardLevels = _standard;
        club.fiveSecLevels = _fiveSecond;
        club.versusLevels = _versus;
        club.riceballLevels = _riceball;
        club.playerCache = Obj("Players", null, typeof(PlayerCache)).GetComponent<PlayerCache>();
        // Four player tokens are made, and the third and fourth are switched off, leaving players
        // 1 and 2 active.
        for (int i = 1; i <= 4; i++)
            club.playerCache.playerTokens.Add(Obj("Player " + i, club.playerCache.transform, typeof(PlayerToken)).GetComponent<PlayerToken>());
        club.playerCache.playerTokens[2].gameObject.SetActive(false);
        club.playerCache.playerTokens[3].gameObject.SetActive(false);
        var cameras = Obj("Cameras", null, typeof(CameraManager)).GetComponent<CameraManager>();
        cameras.CameraA = Obj("CameraA", cameras.transform, typeof(Camera));
        cameras.CameraB = Obj("CameraB", cameras.transform, typeof(Camera));
        Obj("CookingIndicators", null, typeof(GUICookingIndicatorCache));
        // Templates go under this inactive root, so they stay inactive themselves.
        Transform prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        // The canvas is given a RectTransform, so Obj gives one to every object made under it.
        Transform canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
        GameObject hud = Obj("Objectives", canvas, typeof(RectTransform), typeof(GUIObjectiveList));
        club.guiObjectiveList = hud.GetComponent<GUIObjectiveList>();
        club.guiObjectiveList.lbl_lists = new[] { "TeamA", "TeamB" }.Select(n => Obj(n, hud.transform, typeof(Text)).GetComponent<Text>()).ToArray();
        Obj("Clock", null, typeof(Clock)).GetComponent<Clock>().lbl_time = Obj("Time", hud.transform, typeof(Text)).GetComponent<Text>();
        club.guiFiveSecond = Obj("FiveSecond", canvas, typeof(GUIFiveSecond)).GetComponent<GUIFiveSecond>();
        // The fade is not under the canvas, so Print does not list it.
        club.guiFade = Obj("Fade", null, typeof(GUIFade)).GetComponent<GUIFade>();
        GUIMenu menu = club.guiMenu = Obj("Menu", canvas, typeof(GUIMenu)).GetComponent<GUIMenu>();

        menu.mainMenu = View<GUIMenuView>(canvas, menu, "MainMenu");
        Buttons(menu.mainMenu, ("Local Game", menu.ShowLocalGame), ("Leaderboards", menu.ShowLeaderboards),
            ("Achievements", menu.ShowAchievements), ("Settings", menu.ShowSettingsMenu));
        menu.settingsMenu = View<GUIMenuView>(canvas, menu, "Settings");
        Buttons(menu.settingsMenu, ("Controls", menu.ShowControls), ("Credits", menu.ShowCredits), ("Back", menu.ShowMainMenu));
        menu.gameMenu = View<GUIGameMenu>(canvas, menu, "LocalGame");
        // The level select opens with an index: 0 Practice, 1 Standard, 2 Five Second, 3 Versus.
        Buttons(menu.gameMenu, ("Practice", () => menu.ShowLevelSelect(0)), ("Standard", () => menu.ShowLevelSelect(1)),
            ("Five Second", () => menu.ShowLevelSelect(2)), ("Versus", () => menu.ShowLevelSelect(3)),
            ("Match", menu.ShowVersusMatch), ("Back", menu.ShowMainMenu));
        menu.levelSelect = View<GUILevelSelect>(canvas, menu, "LevelSelect");

        GUILeaderboardMenu boards = menu.leaderboardMenu = View<GUILeaderboardMenu>(canvas, menu, "Leaderboards");
        boards.leaderboardData = ScriptableObject.CreateInstance<LeaderboardData>();
        // Take(3) gives Kitchen, Diner and Picnic, and then Cafe is added. Table names and level
        // data go in side by side, so entry i of one list matches entry i of the other.
        foreach (LevelData data in _standard.Take(3).Concat(_fiveSecond))
        {
            boards.leaderboardData.tableNames.Add(data.leaderboardName);
            boards.leaderboardData.levelDatas.Add(data);
        }
        boards.guiLeaderboardEntryPrefab = Obj("Entry", prefabs, typeof(GUILeaderboardListEntry), typeof(Button));

        GUIAchievementsMenu achievements = menu.achievementsMenu = View<GUIAchievementsMenu>(canvas, menu, "Achievements");
        AchievementUIList list = achievements.achievementList = Obj("AchievementList", achievements.transform, typeof(AchievementUIList)).GetComponent<AchievementUIList>();
        list.container = list.transform;
        // Each achievement entry template is a button with a Title text child.
        list.entryPrefab = Obj("Achievement", prefabs, typeof(Button));
        Obj("Title", list.entryPrefab.transform, typeof(Text));

        GUIControlsMenu controls = menu.controlsMenu = View<GUIControlsMenu>(canvas, menu, "Controls");
        controls.controlSchemes_Desktop = new List<string> { "Keyboard", "Gamepad", "Mixed" };
        // One empty list is shared by the three console scheme fields, so only the desktop list
        // has entries.
        controls.controlSchemes_Switch = controls.controlSchemes_Xbox = controls.controlSchemes_Playstation = new List<string>();
        menu.creditsMenu = View<GUICreditsMenu>(canvas, menu, "Credits");

        GUIPlayerConfig versus = menu.guiPlayerConfig = View<GUIPlayerConfig>(canvas, menu, "Versus");
        var firstTo = Obj("FirstTo", versus.transform, typeof(GUIToggleListener)).GetComponent<GUIToggleListener>();
        firstTo.options = new[] { "3", "5", "7" }.Select(n => new LocalisedTextData { English = n }).ToList();
        var random = versus.gameObject.AddComponent<GUIRandomLevelSelect>();
        Buttons(versus, ("Food Fight", random.StartFoodFightMatch), ("Sumo", random.StartSumoMatch), ("Back", menu.ShowLocalGame));
        // Each versus arena gets a button named after its scene; a click goes to that entry's
        // handler, which holds the arena's level data.
        foreach (LevelData data in _versus)
        {
            GameObject arena = Obj(data.sceneName, versus.transform, typeof(Button), typeof(GUILevelSelectEntry));
            arena.GetComponent<GUILevelSelectEntry>().data = data;
            arena.GetComponent<Button>().onClick.AddListener(arena.GetComponent<GUILevelSelectEntry>().OnLevelSelectEntryButtonPressed);
        }

        GUIEndGameMenu results = menu.guiEndGameMenu = View<GUIEndGameMenu>(canvas, menu, "Results");
        // There are three objective slots, each with an Icon image and a Count text, and the three
        // arrays line up by index.
        results.go_objectives = Enumerable.Range(1, 3).Select(i => Obj("Objective" + i, results.transform)).ToArray();
        results.img_icons = results.go_objectives.Select(o => Obj("Icon", o.transform, typeof(Image)).GetComponent<Image>()).ToArray();
        results.txt_itemCounts = results.go_objectives.Select(o => Obj("Count", o.transform, typeof(Text)).GetComponent<Text>()).ToArray();
        // The cast holds because the Results page sits under the canvas, so Obj gave this child a
        // RectTransform.
        results.trn_dial = (RectTransform)Obj("trn_dial", results.transform).transform;
        results.img_dialFill = Obj("img_dialFill", results.trn_dial, typeof(Image)).GetComponent<Image>();
        results.img_dial = Obj("img_dial", results.trn_dial, typeof(Image)).GetComponent<Image>();
        results.localisedTimeString = new LocalisedTextData { English = "TIME" };

        GUIEndRoundMenu round = menu.guiEndRoundMenu = View<GUIEndRoundMenu>(canvas, menu, "RoundEnd");
        // The round end page reads the same FirstTo toggle as the Versus page.
        round.firstTo = firstTo;
        round.txt_preparingRound = new LocalisedTextData { English = "PREPARING ROUND {0}" };
        round.txt_playerWins = new LocalisedTextData { English = "PLAYER {0} WINS" };
        round.txt_draw = new LocalisedTextData { English = "DRAW" };
        round.playerEntries = Enumerable.Range(1, 4).Select(i => Obj("Player" + i, round.transform, typeof(GUIPlayerListEntry)).GetComponent<GUIPlayerListEntry>()).ToList();

        // Resources.FindObjectsOfTypeAll also returns inactive objects, so templates under the
        // inactive root get wired too. The list is taken once, so children that Wire adds during
        // the loop are not wired themselves.
        foreach (Transform t in Resources.FindObjectsOfTypeAll(typeof(Transform)).Cast<Transform>().ToList())
            foreach (MonoBehaviour script in t.GetComponents<MonoBehaviour>()) Wire(script);
        // 0.4 is below 1, so Print shows this fill as 0.40 when the image has no sprite.
        club.guiFiveSecond.dirtFill.fillAmount = 0.4f;
        menu.levelSelect.trn_attempts.SetActive(false);
        menu.levelSelect.trn_dataRequested.gameObject.SetActive(false);
        boards.trn_dataRequested.gameObject.SetActive(false);
        menu.HideAll();
    }

    /// <summary>Gives a script's empty public fields what the scene file would: a child object named
    /// after the field, with the Text, Image or other component the field holds (three for an array),
    /// and blank sprites and clips.</summary>
    private static void Wire(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            // For an array field, the element type decides what to make.
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            object value = field.GetValue(script);
            // A Unity object counts as set only while it is alive, and any other value counts as
            // set when it is not null. So a live reference, or an existing array even if empty, is
            // skipped.
            if (value is UnityEngine.Object o ? o : value != null) continue;
            Func<string, object> make;
            if (type == typeof(Sprite) || type == typeof(AudioClip))
                make = n => Named((UnityEngine.Object)Activator.CreateInstance(type), n);
            else if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
                make = n => type == typeof(GameObject) ? Obj(n, script.transform) : Obj(n, script.transform).transform;
            else if (type == typeof(Text) || type == typeof(Image) || type == typeof(AudioSource) || type == typeof(ParticleSystem))
                make = n => Obj(n, script.transform, type).GetComponent(type);
            else continue;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(script, make(field.Name));
                continue;
            }
            // Arrays always get three elements, named with 1 to 3 added: a field named icons gets
            // icons1, icons2 and icons3.
            Array array = Array.CreateInstance(type, 3);
            for (int i = 0; i < 3; i++) array.SetValue(make(field.Name + (i + 1)), i);
            field.SetValue(script, array);
        }
    }

    private static UnityEngine.Object Named(UnityEngine.Object o, string name)
    {
        o.name = name;
        return o;
    }

    private static T View<T>(Transform canvas, GUIMenu menu, string name) where T : GUIMenuView
    {
        var view = Obj(name, canvas, typeof(T)).GetComponent<T>();
        view.guiMenu = menu;
        return view;
    }

    /// <summary>Buttons of a page, the first selected when it opens.</summary>
    private static void Buttons(GUIMenuView view, params (string name, UnityAction click)[] buttons)
    {
        foreach (var (name, click) in buttons)
        {
            var button = Obj(name, view.transform, typeof(Button)).GetComponent<Button>();
            button.onClick.AddListener(click);
            // btn_first is filled only when it is empty, so the first button listed wins and one
            // already set is kept.
            if (view.btn_first == null) view.btn_first = button;
        }
    }

    // ---- Level scenes ----

    /// <summary>A level: its Level with kill zone, bounds and spawns, and one food per objective,
    /// team A's left of x = 0 and team B's right of it.</summary>
    private static void BuildLevel(LevelData data)
    {
        GameObject root = Obj(data.sceneName, null);
        var level = root.AddComponent<Level>();
        level.levelData = data;
        level.levelAudio = Obj("Music", root.transform, typeof(LevelAudio)).GetComponent<LevelAudio>();
        GameObject kill = At(Obj("KillZone", root.transform, typeof(KillZone), typeof(BoxCollider)), 0, -10, 0);
        kill.GetComponent<BoxCollider>().size = new Vector3(100, 2, 100);
        kill.GetComponent<BoxCollider>().isTrigger = true;
        level.killZone = kill.GetComponent<KillZone>();
        // The bounds box is 20 by 10 by 20 with its collider switched off; BoundsLogic tests
        // points against this collider's bounds.
        GameObject bounds = Obj("Bounds", root.transform, typeof(BoundsLogic), typeof(BoxCollider));
        bounds.GetComponent<BoxCollider>().size = new Vector3(20, 10, 20);
        bounds.GetComponent<BoxCollider>().enabled = false;
        level.primaryBounds = bounds.GetComponent<BoundsLogic>();
        level.primaryBounds.area = bounds.GetComponent<BoxCollider>();
        // There are two spawns, Spawn1 at x = -2 and Spawn2 at x = 2.
        level.playerSpawnPoints = new[] { -2f, 2f }.Select((x, i) => At(Obj("Spawn" + (i + 1), root.transform), x, 0, 0).transform).ToArray();
        level.levelEffect = Obj("Effects", root.transform);
        level.activeOutlines = new List<Outline>();

        bool versus = data.gameMode == Mode.FoodFight;
        // Food Fight levels get every objective twice, once per team, so Grill's two burgers give
        // four foods.
        for (int i = 0; i < data.objectives.Count * (versus ? 2 : 1); i++)
        {
            ObjectiveData objective = data.objectives[i % data.objectives.Count];
            // Each name is the food type plus its 1-based index, so Kitchen gets Egg1, Toast2 and
            // Bacon3 and Grill gets Burger1 to Burger4; these are the names cook takes.
            string name = objective.foodType.ToString() + (i + 1);
            Type kind = data.objectiveType == Kind.accumulative ? typeof(Constructable) : typeof(CookableFood);
            // In Food Fight the first half goes to x = -3 and the second half to x = 3; otherwise
            // food i sits at x = i - 1, so Kitchen's three foods are at -1, 0 and 1.
            GameObject food = At(Obj(name, root.transform, kind, typeof(GUICookingIndicator), typeof(Outline)), versus ? (i < data.objectives.Count ? -3 : 3) : i - 1, 1, 0);
            if (food.GetComponent<CookableFood>() != null) food.GetComponent<CookableFood>().foodType = objective.foodType;
            else food.GetComponent<Constructable>().foodType = objective.foodType;
        }
        At(Obj("Butter", root.transform, typeof(Butter), typeof(Rigidbody), typeof(BoxCollider)), 0, 1, 3).tag = "Butter";
        // The versus splash is made after the boot scene's wiring pass, so it is wired here
        // itself.
        if (versus) Wire(Obj("VsSplash", root.transform, typeof(GUIVs)).GetComponent<GUIVs>());
        if (data.sceneName == "Kitchen") AddKitchenProps(root.transform);
        if (data.gameMode == Mode.Sumo) AddSumoTable(root.transform);
    }

    /// <summary>A new object under the parent, with the components; a UI one under a UI parent.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        // Under a RectTransform parent, a RectTransform is listed first among the components.
        // Passing false to SetParent keeps the local position, rotation and scale rather than the
        // world ones.
        var go = new GameObject(name, parent is RectTransform ? components.Prepend(typeof(RectTransform)).ToArray() : components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>An object of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Resources.FindObjectsOfTypeAll(typeof(Transform)).Cast<Transform>().Where(t => t.name == name)
            .OrderByDescending(t => t.gameObject.activeInHierarchy).FirstOrDefault()?.gameObject;
}
