/*
 * Builds Scene - Main and Scene - Game in code and registers them with Host under those names.
 * Objects are made through small helpers: World for plain objects, Ui for RectTransform objects,
 * Prefab for objects Host keeps out of the scene, and Label, Icon and Stars for texts and images.
 * Fields are filled directly, and Wire adds a Button whose click runs the given actions in order.
 * The main scene holds the mode menu, the map with its level buttons and the level preview. The
 * game scene holds the level, field, spawner with three spots and figure prefabs, and the in-game
 * panels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, in place of Unity's scene files: the objects and components,
/// their fields set as in the Inspector, each button wired to the handler the game offers for it.
/// Prefabs are kept out of the scene; sprites are blank placeholders named for what they show.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each pair of numbers is one (x, y) point of a figure, so Corner is (0,0), (0,1), (1,0);
    /// FigurePrefab pairs them up, and Spawner filters figures by point count.
    /// </summary>
    static readonly (string name, int[] xy)[] shapes =
    {
        ("Dot", new[] { 0, 0 }),
        ("Bar 2", new[] { 0, 0, 1, 0 }),
        ("Column 2", new[] { 0, 0, 0, 1 }),
        ("Bar 3", new[] { 0, 0, 1, 0, 2, 0 }),
        ("Column 3", new[] { 0, 0, 0, 1, 0, 2 }),
        ("Corner", new[] { 0, 0, 0, 1, 1, 0 }),
        ("Square 2", new[] { 0, 0, 0, 1, 1, 0, 1, 1 }),
        ("Bar 5", new[] { 0, 0, 1, 0, 2, 0, 3, 0, 4, 0 }),
        ("Column 5", new[] { 0, 0, 0, 1, 0, 2, 0, 3, 0, 4 }),
        ("Square 3", new[] { 0, 0, 0, 1, 0, 2, 1, 0, 1, 1, 1, 2, 2, 0, 2, 1, 2, 2 }),
    };

    // The map's levels: goal, target score, turns and longest figure, in the order of their files 1, 2, 3.
    static readonly (GameGoal goal, int score, int turns, int figureLength)[] levels =
    {
        (GameGoal.reachTargetScore, 12, 10, 3),
        (GameGoal.removeAllObstacles, 0, 20, 5),
        (GameGoal.reachTargetScore, 30, 15, 7),
    };

    public static void Register()
    {
        // Scene - Main is registered first, and Program starts by loading level index 0.
        Host.AddScene("Scene - Main", BuildMain);
        Host.AddScene("Scene - Game", BuildGame);
    }

    static void BuildMain()
    {
        // Each scene makes its own camera, which Camera.main and Program's drag then find.
        AddCamera();
        var canvas = Ui("Canvas", null).transform;
        var menu = canvas.gameObject.AddComponent<ActiveMenu>();
        var help = canvas.gameObject.AddComponent<Help>();
        var modeSelect = Ui("Panel - Mode Select", canvas);
        // The map and help panels start hidden; buttons below switch panels with Show or
        // SetActive.
        var mapPanel = Ui("Panel - Map", canvas, false);
        var helpPanel = Ui("Panel - Help", canvas, false);
        menu.panelModeSelect = modeSelect;
        menu.panelMap = mapPanel;
        help.panelHelp = helpPanel;
        // One LevelPreview on the map panel serves the Classic button as well as the Play and
        // Close buttons.
        var preview = mapPanel.AddComponent<LevelPreview>();

        var logo = Ui("Image - Logo", modeSelect.transform);
        logo.AddComponent<Image>();
        var localised = logo.AddComponent<LocalisedUIImage>();
        (localised.ru, localised.en) = (Art("logo-ru"), Art("logo-en"));
        var cloud = Ui("Image - Cloud", modeSelect.transform);
        cloud.AddComponent<Image>().sprite = Art("cloud");
        cloud.AddComponent<CanvasCloud>();
        var language = Ui("Text - Language", modeSelect.transform);
        language.AddComponent<Text>();
        language.AddComponent<LocaleTest>();
        var classic = Ui("Classic", modeSelect.transform).AddComponent<LevelInfo>();
        (classic.levelName, classic.levelFIle) = ("Classic", "Classic11x11");
        // Classic hands its own LevelInfo, with file Classic11x11, to the preview.
        Wire(classic.gameObject, () => preview.LoadLevel(classic));
        Wire(Ui("Adventure", modeSelect.transform), () => Show(mapPanel, modeSelect));
        var games = Ui("Games", modeSelect.transform).AddComponent<Games>();
        games.pubUrl = "market://search?q=pub:Publisher";
        games.gameObject.AddComponent<Animator>();
        Wire(games.gameObject, games.OpenMarketAfterDelay);
        var exit = Ui("Exit", modeSelect.transform).AddComponent<Exit>();
        Wire(exit.gameObject, exit.Now);
        Wire(Ui("Help", modeSelect.transform), () => helpPanel.SetActive(true));

        var scroll = Ui("Scroll View", mapPanel.transform).AddComponent<ScrollRect>();
        var map = Ui("Map", scroll.transform).AddComponent<Map>();
        map.map = map.GetComponent<RectTransform>();
        map.missionPrefab = LevelButton();
        // map.levels[i] is read right after each CreateNextLevel, so each call must add one level
        // to that list. Each level then takes the goal, score, turns and figure length of its row
        // and sits 400 units above the previous one (y 0, 400, 800).
        for (int i = 0; i < levels.Length; i++)
        {
            map.CreateNextLevel();
            var level = map.levels[i];
            (level.goal, level.scoreToComplete, level.turnsToComplete, level.maxFigureLength) = levels[i];
            level.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 400 * i);
        }
        var back = Ui("Back", mapPanel.transform);
        back.AddComponent<BackButton>();
        Wire(back, () => Show(modeSelect, mapPanel));

        var previewPanel = Ui("Panel - Level Preview", mapPanel.transform, false);
        preview.anim = previewPanel.AddComponent<Animator>();
        // Show plays for 0.3 s and leaves the panel as it is; Hide plays for 0.3 s and then
        // deactivates it. Neither sends a message.
        preview.anim.clips.Add(("Show", 0.3f, null, null));
        preview.anim.clips.Add(("Hide", 0.3f, null, false));
        preview.levelName = Label("Text - Level Name", previewPanel.transform);
        preview.levelTarget = Label("Text - Level Target", previewPanel.transform);
        preview.levelTurns = Label("Text - Level Turns", previewPanel.transform);
        preview.stars = Stars(previewPanel.transform);
        Wire(Ui("Play", previewPanel.transform), preview.LoadLevel);
        Wire(Ui("Close", previewPanel.transform), preview.HidePanel);

        // A fixed English text, not looked up through Localisation.
        Label("Text - Help", helpPanel.transform).text = "Drag a figure onto the field. Full rows and columns clear.";
        // HelpViewed runs before the panel is hidden, since listeners run in the order given.
        Wire(Ui("OK", helpPanel.transform), help.HelpViewed, () => helpPanel.SetActive(false));
    }

    static void BuildGame()
    {
        AddCamera();
        // Level gets the field, spawner, infopanel and end screen assigned below.
        var level = new GameObject("Level").AddComponent<Level>();
        var field = level.field = new GameObject("Field").AddComponent<Field>();
        field.container = World("Nodes", field.transform).transform;
        field.fieldBackground = World("Background", field.transform).transform;
        field.fieldBackground.gameObject.AddComponent<FieldBackground>();
        // The node prefab is tagged Node and carries a collider, a sprite and the Node script.
        field.nodePrefab = Prefab("Node");
        field.nodePrefab.tag = "Node";
        field.nodePrefab.AddComponent<BoxCollider2D>();
        field.nodePrefab.AddComponent<SpriteRenderer>().sprite = Art("node");
        field.nodePrefab.AddComponent<Node>();
        // Two stone prefabs, one for health 1 and one for health 2 to 9, given as minHp and maxHp.
        field.obstaclePrefabs = new List<GameObject> { Stone("Stone 1", 1, 1), Stone("Stone 2-9", 2, 9) };

        var spawner = level.spawner = new GameObject("Spawner").AddComponent<Spawner>();
        for (int i = 1; i <= 3; i++)
        {
            var spot = World("Spot " + i, null);
            spot.tag = "Spot";
            spot.AddComponent<BoxCollider2D>().size = new Vector2(5, 5);
            // x = 4i - 8 puts spots 1, 2 and 3 at x -4, 0 and 4, all at y -8, each scaled to
            // 1/1.31.
            spot.transform.position = new Vector3(4 * i - 8, -8, 0);
            spot.transform.localScale = new Vector3(1 / 1.31f, 1 / 1.31f, 1);
            // Spots join spawner.spots in order, so SpawnNewFigures fills container slots 0 to 2
            // from Spot 1 to Spot 3; Program's drag finds the spots by these names.
            spawner.spots.Add(spot.AddComponent<Spot>());
        }
        spawner.chip = Prefab("Chip");
        spawner.chip.AddComponent<Chip>();
        spawner.chip.AddComponent<SpriteRenderer>().sprite = Art("chip");
        // The chip's Destroy clip lasts 0.5 s, then sends the Destroy message to the chip's
        // scripts.
        spawner.chip.AddComponent<Animator>().clips.Add(("Destroy", 0.5f, "Destroy", null));
        spawner.chip.AddComponent<AudioSource>();
        World("Particles", spawner.chip.transform).AddComponent<ParticleSystem>();
        // One figure prefab per shape, in table order.
        spawner.figures = shapes.Select(shape => FigurePrefab(shape.name, shape.xy)).ToList();
        new GameObject("Hand").AddComponent<Hand>();

        var canvas = Ui("Canvas", null).transform;
        var trigger = canvas.gameObject.AddComponent<EventsTrigger>();
        var info = level.infopanel = Ui("Infopanel", canvas).AddComponent<Infopanel>();
        // Both mode panels start inactive, as do the target icons made by Icon.
        info.classicPanel = Ui("Panel - Classic", info.transform, false);
        info.currentScore = Label("Text - Score", info.classicPanel.transform);
        info.topScore = Label("Text - Top Score", info.classicPanel.transform);
        info.adventurePanel = Ui("Panel - Adventure", info.transform, false);
        var adventure = info.adventurePanel.transform;
        info.targetScore = Label("Text - Target", adventure);
        info.currentAdventureScore = Label("Text - Score", adventure);
        info.turnsRemaining = Label("Text - Turns", adventure);
        info.targetStar = Icon("Image - Target Star", adventure, "star");
        info.targetStone = Icon("Image - Target Stone", adventure, "stone");

        var end = level.gameEnd = Ui("GameEnd", canvas).AddComponent<GameEnd>();
        var panel = (end.panelEnd = Ui("Panel - End", end.transform, false)).transform;
        end.outcomePanel = end.panelEnd.AddComponent<Image>();
        (end.panelWinSprite, end.panelDefeatSprite) = (Art("panel-win"), Art("panel-defeat"));
        end.scoreTextfield = Label("Text - Final Score", panel, false);
        end.descriptionTextfield = Label("Text - Description", panel);
        // Both outcome text fields point to the same Text.
        end.outcomeTextField = end.outcomeTextfield = Label("Text - Outcome", panel, false);
        (end.outcomeTextfieldWon, end.outcomeTextfieldLost) = (new Color(1, 0.8f, 0), new Color(0.5f, 0.5f, 0.5f));
        end.outcomeImage = Ui("Image - Outcome", panel).AddComponent<Image>();
        (end.winSprite, end.defeatSprite) = (Art("win"), Art("defeat"));
        end.stars = Stars(panel).ToList();
        Wire(Ui("Replay", panel), level.ReloadLevel);
        var home = Ui("Home", panel);
        end.backToMenuImage = home.AddComponent<Image>();
        (end.playSprite, end.homeSprite) = (Art("play"), Art("home"));
        // Home's CustomEvent calls the trigger's LeaveGameEvent; Wire below invokes it before
        // LoadMainMenu.
        var leave = home.AddComponent<CustomEvent>();
        leave.customEvent = new UnityEvent();
        leave.customEvent.AddListener(trigger.LeaveGameEvent);
        Wire(home, leave.InvokeCustomEvent, level.LoadMainMenu);
        // Restart runs LeaveGameEvent, then StartGameEvent, then hides the end panel, in that
        // order.
        Wire(Ui("Restart", canvas), trigger.LeaveGameEvent, trigger.StartGameEvent, () => end.panelEnd.SetActive(false));
        var back = Ui("Back", canvas);
        back.AddComponent<BackButton>();
        // Back reuses Home's CustomEvent, so it leaves the game the same way.
        Wire(back, leave.InvokeCustomEvent, level.LoadMainMenu);
    }

    /// <summary>The map's level button, for Map.missionPrefab.</summary>
    static LevelInfo LevelButton()
    {
        // Built as a UI object, then handed to Host.Prefab to keep it out of the scene.
        var button = Host.Prefab(Ui("Button - Level", null));
        var info = button.AddComponent<LevelInfo>();
        button.AddComponent<Image>();
        Wire(button, info.LoadLevel);
        info.textfieldForLevelName = Label("Text - Name", button.transform);
        var stars = Stars(button.transform);
        (info.singleStar, info.doubleStar, info.tripleStar) = (stars[0], stars[1], stars[2]);
        info.pointer = Icon("Pointer", button.transform, "pointer");
        (info.completed, info.active, info.locked) = (Art("level-completed"), Art("level-open"), Art("level-locked"));
        (info.unlockedColor, info.lockedColor) = (new Color32(255, 255, 255, 255), new Color32(128, 128, 128, 255));
        return info;
    }

    static GameObject Stone(string name, int minHp, int maxHp)
    {
        var stone = Prefab(name).AddComponent<Obstacle>();
        (stone.minHp, stone.maxHp) = (minHp, maxHp);
        stone.obstacleSprite = stone.gameObject.AddComponent<SpriteRenderer>();
        // Sixteen sprites, stone-0 to stone-15, match Obstacle's neighbour index: a stone with
        // stones above and to the left uses 1 + 8 = 9, which is stone-9.
        stone.connectionSprites = Enumerable.Range(0, 16).Select(i => Art("stone-" + i)).ToArray();
        World("Particles", stone.transform).AddComponent<ParticleSystem>();
        return stone.gameObject;
    }

    static Figure FigurePrefab(string name, int[] xy)
    {
        var figure = Prefab(name).AddComponent<Figure>();
        // Makes xy.Length / 2 points, so Bar 3's six numbers give (0,0), (1,0), (2,0).
        figure.points = Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray();
        figure.gameObject.AddComponent<BoxCollider2D>();
        figure.gameObject.AddComponent<Animator>();
        return figure;
    }

    static void AddCamera() => World("Main Camera", null).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

    static GameObject Prefab(string name) => Host.Prefab(World(name, null));

    static GameObject World(string name, Transform parent) => Place(new GameObject(name), parent, true);

    static GameObject Ui(string name, Transform parent, bool active = true) => Place(new GameObject(name, typeof(RectTransform)), parent, active);

    static GameObject Place(GameObject go, Transform parent, bool active)
    {
        // SetParent with false keeps local position, rotation and scale; a null parent makes a
        // root object.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, bool active = true) => Ui(name, parent, active).AddComponent<Text>();

    static GameObject Icon(string name, Transform parent, string sprite)
    {
        var icon = Ui(name, parent, false);
        icon.AddComponent<Image>().sprite = Art(sprite);
        return icon;
    }

    /// <summary>
    /// Three star icons, Star 1 to Star 3, all starting inactive.
    /// </summary>
    static GameObject[] Stars(Transform parent) => Enumerable.Range(1, 3).Select(i => Icon("Star " + i, parent, "star")).ToArray();

    /// <summary>
    /// Listeners are added in argument order, and a click runs them in that order.
    /// </summary>
    static void Wire(GameObject go, params UnityAction[] onClick)
    {
        var button = go.AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
    }

    static void Show(GameObject panel, GameObject hidden)
    {
        hidden.SetActive(false);
        panel.SetActive(true);
    }

    /// <summary>
    /// A sprite that carries only a name, which Screen prints in angle brackets.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
}
