using System;
using System.Collections.Generic;
using System.Linq;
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
        _standard[1].bonusTimerIncrease = new[] { 10f, 8f, 6f, 4f };
        _standard[3].isAvailable = false;
        _fiveSecond = new List<LevelData> { Data("Cafe", Mode.FiveSecond, Kind.standard, 30f, Food.Toast, Food.Egg) };
        _versus = new[] { "Grill", "Bakery", "Deli" }.Select(n => Data(n, Mode.FoodFight, Kind.instance, 60f, Food.Burger, Food.Burger)).ToList();
        _riceball = Enumerable.Range(1, 5).Select(i => Data("Sumo " + i, Mode.Sumo, Kind.accumulative, 30f, Food.Any)).ToList();
        foreach (LevelData data in _versus) data.secondaryObjectives = data.objectives.ToList();

        Engine.RegisterScene(Boot, BuildBoot);
        foreach (LevelData data in _standard.Concat(_fiveSecond).Concat(_versus).Concat(_riceball))
            Engine.RegisterScene(data.sceneName, () => BuildLevel(data));
    }

    private static LevelData Data(string scene, Mode mode, Kind kind, float maxTime, params Food[] foods)
    {
        var data = ScriptableObject.CreateInstance<LevelData>();
        data.name = data.sceneName = scene;
        data.leaderboardName = scene.ToLower();
        data.description = $"{scene}: {kind} objectives, {mode} mode.";
        data.previewImage = new Sprite { name = scene };
        data.gameMode = mode;
        data.objectiveType = kind;
        data.maxTime = maxTime;
        data.objectives = foods.Select(f => new ObjectiveData { foodType = f, foodTypeImage = new Sprite { name = f.ToString() } }).ToList();
        return data;
    }

    // ---- Boot scene ----

    private static void BuildBoot()
    {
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
        for (int i = 1; i <= 4; i++)
            club.playerCache.playerTokens.Add(Obj("Player " + i, club.playerCache.transform, typeof(PlayerToken)).GetComponent<PlayerToken>());
        club.playerCache.playerTokens[2].gameObject.SetActive(false);
        club.playerCache.playerTokens[3].gameObject.SetActive(false);
        var cameras = Obj("Cameras", null, typeof(CameraManager)).GetComponent<CameraManager>();
        cameras.CameraA = Obj("CameraA", cameras.transform, typeof(Camera));
        cameras.CameraB = Obj("CameraB", cameras.transform, typeof(Camera));
        Obj("CookingIndicators", null, typeof(GUICookingIndicatorCache));
        Transform prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        Transform canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
        GameObject hud = Obj("Objectives", canvas, typeof(RectTransform), typeof(GUIObjectiveList));
        club.guiObjectiveList = hud.GetComponent<GUIObjectiveList>();
        club.guiObjectiveList.lbl_lists = new[] { Label(hud.transform, "TeamA", ""), Label(hud.transform, "TeamB", "") };
        Obj("Clock", null, typeof(Clock)).GetComponent<Clock>().lbl_time = Label(hud.transform, "Time", "");
        club.guiFiveSecond = Obj("FiveSecond", canvas, typeof(RectTransform), typeof(GUIFiveSecond)).GetComponent<GUIFiveSecond>();
        club.guiFiveSecond.dirtFill = Img(club.guiFiveSecond.transform, "DirtFill");
        club.guiFiveSecond.dirtFill.fillAmount = 0.4f;
        club.guiFade = Obj("Fade", null, typeof(GUIFade)).GetComponent<GUIFade>();
        club.guiFade.img_fade = Img(club.guiFade.transform, "FadeImage");

        GUIMenu menu = club.guiMenu = Obj("Menu", canvas, typeof(RectTransform), typeof(GUIMenu)).GetComponent<GUIMenu>();
        menu.leftKnob = Rect(menu.transform, "LeftKnob");
        menu.rightKnob = Rect(menu.transform, "RightKnob");

        menu.mainMenu = View<GUIMenuView>(canvas, menu, "MainMenu");
        Buttons(menu.mainMenu, ("Local Game", menu.ShowLocalGame), ("Leaderboards", menu.ShowLeaderboards),
            ("Achievements", menu.ShowAchievements), ("Settings", menu.ShowSettingsMenu));
        menu.settingsMenu = View<GUIMenuView>(canvas, menu, "Settings");
        Buttons(menu.settingsMenu, ("Controls", menu.ShowControls), ("Credits", menu.ShowCredits), ("Back", menu.ShowMainMenu));
        menu.gameMenu = View<GUIGameMenu>(canvas, menu, "LocalGame");
        Buttons(menu.gameMenu, ("Practice", () => menu.ShowLevelSelect(0)), ("Standard", () => menu.ShowLevelSelect(1)),
            ("Five Second", () => menu.ShowLevelSelect(2)), ("Versus", () => menu.ShowLevelSelect(3)),
            ("Match", menu.ShowVersusMatch), ("Back", menu.ShowMainMenu));

        GUILevelSelect select = menu.levelSelect = View<GUILevelSelect>(canvas, menu, "LevelSelect");
        Transform s = select.transform;
        select.audioSource = select.gameObject.AddComponent<AudioSource>();
        select.trn_levelUnavailable = Panel(s, "Unavailable", "UNAVAILABLE", false);
        select.trn_dataRequested = Panel(s, "DataRequested", "DATA REQUESTED", false);
        select.rightArrow = Rect(s, "RightArrow").gameObject;
        select.leftArrow = Rect(s, "LeftArrow").gameObject;
        select.lbl_LevelName = Label(s, "LevelName", "");
        select.lbl_description = Label(s, "Description", "");
        select.videoPlayer = Img(s, "Preview");
        select.trn_bestTime = Panel(s, "BestTime", "BEST TIME", false).gameObject;
        select.trn_bestScore = Panel(s, "BestScore", "BEST SCORE", false).gameObject;
        select.img_objectiveType = Img(s, "ObjectiveType");
        select.lbl_bestTime = Label(s, "Best", "");
        select.trn_leaderboard = Panel(s, "RankPanel", null, true).gameObject;
        select.lbl_leaderboardRank = Label(select.trn_leaderboard.transform, "Rank", "");
        select.trn_attempts = Panel(s, "AttemptsPanel", null, false).gameObject;
        select.lbl_attempts = Label(select.trn_attempts.transform, "Attempts", "");
        select.img_stars = Stars(s, "Star");

        GUILeaderboardMenu boards = menu.leaderboardMenu = View<GUILeaderboardMenu>(canvas, menu, "Leaderboards");
        Transform b = boards.transform;
        boards.leaderboardData = ScriptableObject.CreateInstance<LeaderboardData>();
        foreach (LevelData data in _standard.Take(3).Concat(_fiveSecond))
        {
            boards.leaderboardData.tableNames.Add(data.leaderboardName);
            boards.leaderboardData.levelDatas.Add(data);
        }
        boards.lbl_levelname = Label(b, "LeaderboardLevel", "");
        boards.trn_noConnection = Panel(b, "NoConnection", "NO CONNECTION", false);
        boards.trn_noScores = Panel(b, "NoScores", "NO SCORES", false);
        boards.trn_loading = Panel(b, "Loading", "LOADING", false);
        boards.trn_container = Rect(b, "LeaderboardList");
        boards.trn_time = Panel(b, "TimeHeader", "TIME", false);
        boards.trn_score = Panel(b, "ScoreHeader", "SCORE", false);
        boards.trn_dataRequested = Panel(b, "DataRequested", "DATA REQUESTED", false);
        boards.rightArrow = Rect(b, "RightArrow").gameObject;
        boards.leftArrow = Rect(b, "LeftArrow").gameObject;
        boards.sprt_firstPlace = new Sprite { name = "Gold" };
        boards.sprt_secondPlace = new Sprite { name = "Silver" };
        boards.sprt_thirdPlace = new Sprite { name = "Bronze" };
        GameObject entry = Obj("Entry", prefabs, typeof(RectTransform), typeof(GUILeaderboardListEntry), typeof(Button));
        var row = entry.GetComponent<GUILeaderboardListEntry>();
        row.lbl_rank = Label(entry.transform, "Rank", "");
        row.img_trophy = Img(entry.transform, "Trophy");
        row.lbl_name = Label(entry.transform, "Name", "");
        row.lbl_playerCount = Label(entry.transform, "Players", "");
        row.lbl_value = Label(entry.transform, "Value", "");
        row.img_food = Img(entry.transform, "Food");
        row.go_own = Panel(entry.transform, "Own", "YOU", false).gameObject;
        boards.guiLeaderboardEntryPrefab = entry;

        GUIAchievementsMenu achievements = menu.achievementsMenu = View<GUIAchievementsMenu>(canvas, menu, "Achievements");
        achievements.achievementList = Obj("AchievementList", achievements.transform, typeof(RectTransform), typeof(AchievementUIList)).GetComponent<AchievementUIList>();
        achievements.achievementList.container = achievements.achievementList.transform;
        achievements.achievementList.entryPrefab = Obj("Achievement", prefabs, typeof(RectTransform), typeof(Button));
        Label(achievements.achievementList.entryPrefab.transform, "Title", "");

        GUIControlsMenu controls = menu.controlsMenu = View<GUIControlsMenu>(canvas, menu, "Controls");
        controls.controlSchemes_Desktop = new List<string> { "Keyboard", "Gamepad", "Mixed" };
        controls.controlSchemes_Switch = new List<string>();
        controls.controlSchemes_Xbox = new List<string>();
        controls.controlSchemes_Playstation = new List<string>();
        controls.controls_Desktop = controls.controlSchemes_Desktop.Select(n => Panel(controls.transform, n + "Scheme", n + " layout", false).gameObject).ToArray();
        controls.controls_Switch = controls.controls_Xbox = controls.controls_Playstation = new GameObject[0];
        controls.lbl_levelname = Label(controls.transform, "SchemeName", "");
        controls.rightArrow = Rect(controls.transform, "RightArrow").gameObject;
        controls.leftArrow = Rect(controls.transform, "LeftArrow").gameObject;
        controls.controllerInfoPanel = Rect(controls.transform, "ControllerInfo").gameObject;

        GUICreditsMenu credits = menu.creditsMenu = View<GUICreditsMenu>(canvas, menu, "Credits");
        credits.creditText = Panel(credits.transform, "CreditText", "Made by the kitchen crew", true).gameObject;

        GUIPlayerConfig versus = menu.guiPlayerConfig = View<GUIPlayerConfig>(canvas, menu, "Versus");
        var firstTo = Obj("FirstTo", versus.transform, typeof(RectTransform), typeof(GUIToggleListener)).GetComponent<GUIToggleListener>();
        firstTo.options = new[] { "3", "5", "7" }.Select(n => new LocalisedTextData { English = n }).ToList();
        firstTo.lbl_option = Label(firstTo.transform, "FirstToValue", "");
        var random = versus.gameObject.AddComponent<GUIRandomLevelSelect>();
        Buttons(versus, ("Food Fight", random.StartFoodFightMatch), ("Sumo", random.StartSumoMatch), ("Back", menu.ShowLocalGame));

        GUIEndGameMenu results = menu.guiEndGameMenu = View<GUIEndGameMenu>(canvas, menu, "Results");
        Transform r = results.transform;
        results.img_stars = Stars(r, "ResultStar");
        results.img_particles = results.img_stars.Select(i => Obj("Sparkle", i.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
        results.lbl_outOfTime = Label(r, "OutOfTime", "OUT OF TIME");
        results.lbl_newBest = Panel(r, "NewBest", "NEW BEST!", false);
        results.lbl_earnMore = Panel(r, "EarnMore", "EARN MORE STARS", false);
        results.trn_dial = Rect(r, "Dial");
        results.img_dialFill = Img(results.trn_dial, "DialFill");
        results.img_dial = Img(results.trn_dial, "DialHand");
        results.go_objectives = Enumerable.Range(1, 3).Select(i => Rect(r, "Objective" + i).gameObject).ToArray();
        results.img_icons = results.go_objectives.Select(o => Img(o.transform, "Icon")).ToArray();
        results.txt_itemCounts = results.go_objectives.Select(o => Label(o.transform, "Count", "")).ToArray();
        results.localisedTimeString = new LocalisedTextData { English = "TIME" };
        results.lbl_levelTime = Label(r, "LevelTime", "");
        results.clip_pop = new AudioClip { name = "pop" };

        GUIEndRoundMenu round = menu.guiEndRoundMenu = View<GUIEndRoundMenu>(canvas, menu, "RoundEnd");
        Transform e = round.transform;
        round.trn_wheel = Rect(e, "Wheel");
        round.arrow = Rect(e, "WheelArrow");
        round.lbl_levelName = Label(e, "RoundTitle", "");
        round.firstTo = firstTo;
        round.trn_continueButton = Panel(e, "Continue", "PRESS ACTION", false);
        round.spinClip = new AudioClip { name = "spin" };
        round.selectClip = new AudioClip { name = "select" };
        round.pointClip = new AudioClip { name = "point" };
        round.winnerClips = Enumerable.Range(1, 4).Select(i => new AudioClip { name = "winner" + i }).ToArray();
        round.voSource = round.gameObject.AddComponent<AudioSource>();
        round.txt_preparingRound = new LocalisedTextData { English = "PREPARING ROUND {0}" };
        round.txt_playerWins = new LocalisedTextData { English = "PLAYER {0} WINS" };
        round.txt_draw = new LocalisedTextData { English = "DRAW" };
        round.playerEntries = new List<GUIPlayerListEntry>();
        for (int i = 1; i <= 4; i++)
        {
            var player = Obj("Player" + i, e, typeof(RectTransform), typeof(GUIPlayerListEntry)).GetComponent<GUIPlayerListEntry>();
            player.img_playerToken = Img(player.transform, "Token");
            player.img_playerCrown = Panel(player.transform, "Crown", "CROWN", false).gameObject.AddComponent<Image>();
            player.lbl_currentScore = Label(player.transform, "Score", "0");
            player.lbl_newScore = Label(player.transform, "NewScore", "");
            round.playerEntries.Add(player);
        }
        menu.HideAll();
    }

    private static T View<T>(Transform canvas, GUIMenu menu, string name) where T : GUIMenuView
    {
        var view = Obj(name, canvas, typeof(RectTransform), typeof(T)).GetComponent<T>();
        view.guiMenu = menu;
        return view;
    }

    /// <summary>Buttons of a page, the first selected when it opens.</summary>
    private static void Buttons(GUIMenuView view, params (string name, UnityAction click)[] buttons)
    {
        foreach (var (name, click) in buttons)
        {
            var button = Obj(name, view.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
            button.onClick.AddListener(click);
            if (view.btn_first == null) view.btn_first = button;
        }
    }

    private static RectTransform Rect(Transform parent, string name) => (RectTransform)Obj(name, parent, typeof(RectTransform)).transform;

    private static Text Label(Transform parent, string name, string text)
    {
        var label = Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Img(Transform parent, string name) => Obj(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

    /// <summary>A panel, with a caption when one is given.</summary>
    private static RectTransform Panel(Transform parent, string name, string caption, bool active)
    {
        RectTransform panel = caption == null ? Rect(parent, name) : (RectTransform)Label(parent, name, caption).transform;
        panel.gameObject.SetActive(active);
        return panel;
    }

    private static Image[] Stars(Transform parent, string name) => Enumerable.Range(1, 3).Select(i => Img(parent, name + i)).ToArray();

    // ---- Level scenes ----

    /// <summary>A level: its Level with kill zone, bounds and spawns, and one food per objective,
    /// team A's left of x = 0 and team B's right of it.</summary>
    private static void BuildLevel(LevelData data)
    {
        GameObject root = Obj(data.sceneName, null);
        var level = root.AddComponent<Level>();
        level.levelData = data;
        level.levelAudio = Obj("Music", root.transform, typeof(LevelAudio)).GetComponent<LevelAudio>();
        GameObject kill = Obj("KillZone", root.transform, typeof(KillZone), typeof(BoxCollider));
        kill.transform.position = new Vector3(0, -10, 0);
        kill.GetComponent<BoxCollider>().size = new Vector3(100, 2, 100);
        kill.GetComponent<BoxCollider>().isTrigger = true;
        level.killZone = kill.GetComponent<KillZone>();
        GameObject bounds = Obj("Bounds", root.transform, typeof(BoundsLogic), typeof(BoxCollider));
        bounds.GetComponent<BoxCollider>().size = new Vector3(20, 10, 20);
        bounds.GetComponent<BoxCollider>().enabled = false;
        level.primaryBounds = bounds.GetComponent<BoundsLogic>();
        level.primaryBounds.area = bounds.GetComponent<BoxCollider>();
        level.playerSpawnPoints = new[] { -2f, 2f }.Select((x, i) => Place(Obj("Spawn" + (i + 1), root.transform).transform, x, 0)).ToArray();
        level.levelEffect = Obj("Effects", root.transform);
        level.activeOutlines = new List<Outline>();

        bool versus = data.gameMode == Mode.FoodFight;
        for (int i = 0; i < data.objectives.Count * (versus ? 2 : 1); i++)
        {
            ObjectiveData objective = data.objectives[i % data.objectives.Count];
            string name = objective.foodType.ToString() + (i + 1);
            Type kind = data.objectiveType == Kind.accumulative ? typeof(Constructable) : typeof(CookableFood);
            GameObject food = Obj(name, root.transform, kind, typeof(GUICookingIndicator), typeof(Outline));
            Place(food.transform, versus ? (i < data.objectives.Count ? -3 : 3) : i - 1, 1);
            if (food.GetComponent<CookableFood>() != null) food.GetComponent<CookableFood>().foodType = objective.foodType;
            else food.GetComponent<Constructable>().foodType = objective.foodType;
        }
        GameObject butter = Obj("Butter", root.transform, typeof(Butter), typeof(Rigidbody), typeof(BoxCollider));
        butter.tag = "Butter";
        Place(butter.transform, 0, 1).position += new Vector3(0, 0, 3);
        if (data.sceneName == "Kitchen") AddKitchenProps(root.transform);
        if (data.gameMode == Mode.Sumo) AddSumoTable(root.transform);
    }

    private static Transform Place(Transform t, float x, float y)
    {
        t.position = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>A new object under the parent, with the components.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>An object of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Resources.FindObjectsOfTypeAll(typeof(Transform)).Cast<Transform>().Where(t => t.name == name)
            .OrderByDescending(t => t.gameObject.activeInHierarchy).FirstOrDefault()?.gameObject;
}
