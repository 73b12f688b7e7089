/*
 * Each test plays one part of the game from a fresh start through GameTest's helpers. LoadMainMenu
 * and StartGame load a scene and run host frames. Drag and Program send drags, clicks, keys and
 * waits. The asserts then read live components, their texts and saved PlayerPrefs. The GameTest
 * constructor resets the host and the cross-level data before each test, so a test may load scenes
 * several times and each load builds new objects. Drag takes triples of spot, column and row, so
 * Drag(1, 0, 0, 2, 3, 0) places spot 1's figure at (0,0) and then spot 2's at (3,0).
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, through the scenes the start builds.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuOpensModeSelectOrTheMapByTheLevelToLoad()
    {
        // With the default level to load, Classic11x11, the menu opens on mode select.
        LoadMainMenu();
        var menu = Object.FindObjectOfType<ActiveMenu>();
        Assert.True(menu.panelModeSelect.activeSelf);
        Assert.False(menu.panelMap.activeSelf);

        // The level name "2" makes the menu open on the map instead; the reload builds a new menu,
        // so it is looked up again.
        LoadMainMenu("2");
        menu = Object.FindObjectOfType<ActiveMenu>();
        Assert.False(menu.panelModeSelect.activeSelf);
        Assert.True(menu.panelMap.activeSelf);
    }

    [Fact]
    public void HelpOpensUntilItIsConfirmedOnce()
    {
        LoadMainMenu();
        Assert.NotNull(Live("Panel - Help"));

        // Confirming help once hides it, and the next load of the menu in the same test no longer
        // shows it.
        Program.Do("click OK");
        Assert.Null(Live("Panel - Help"));

        LoadMainMenu();
        Assert.Null(Live("Panel - Help"));
    }

    [Fact]
    public void ClassicGameBuildsTheFieldAndSpawnsThreeFigures()
    {
        // The top score is saved before the menu loads so that the game scene shows 42.
        PrefsManager.TopScore = 42;
        LoadMainMenu();
        Program.Do("click Classic");

        // Classic11x11 gives 11 × 11 = 121 nodes, all empty at the start.
        Assert.Equal(121, Host.Live<Node>().Count(n => n.state == NodeState.empty));
        Assert.Equal(3, Host.Live<Spot>().Count());
        Assert.All(Host.Live<Spot>(), spot => Assert.InRange(spot.currentlyHolding.points.Length, 1, 7));
        Assert.Equal("0", TextOf("Text - Score"));
        Assert.Equal("42", TextOf("Text - Top Score"));
        // Classic mode has no Adventure panel.
        Assert.Null(Live("Panel - Adventure"));
    }

    [Fact]
    public void DraggedFigureIsPlacedOnFreeNodesOrFliesBack()
    {
        // The Dot figure is used so that each drag fills a single node.
        StartGame("Classic11x11", "Dot");
        Drag(1, 0, 0);
        Assert.Equal(NodeState.chip, NodeAt(0, 0).state);
        Assert.True(Spot(1).currentlyHolding == null);

        var second = Spot(2).currentlyHolding;
        // A second dot dropped on the filled node (0,0) stays with spot 2 and flies back onto the
        // spot's position, compared with Vector3's approximate ==.
        Drag(2, 0, 0);
        Assert.Same(second, Spot(2).currentlyHolding);
        Assert.True(second.transform.position == Spot(2).transform.position);

        // Spots 2 and 3 go to (1,0) and (2,0); once all three spots are used, each spot holds a
        // figure again.
        Drag(2, 1, 0, 3, 2, 0);
        Assert.Equal(3, Host.Live<Node>().Count(n => n.state == NodeState.chip));
        Assert.All(new[] { 1, 2, 3 }, i => Assert.True(Spot(i).currentlyHolding != null));
    }

    [Fact]
    public void FullRowsClearAPointANodeAndStonesLoseHealth()
    {
        // The goal and turn count are set in CrossLevelData before StartGame so that the game
        // scene reads them for level "2".
        CrossLevelData.goal = GameGoal.removeAllObstacles;
        CrossLevelData.turnsToComplete = 20;
        var level = StartGame("2", "Bar 3");
        Assert.Equal("4/4", TextOf("Text - Target"));
        Assert.Equal("stone-1", NodeAt(0, 0).chip.GetComponent<Obstacle>().obstacleSprite.sprite.name);

        // Four Bar 3 drags are made: spot 1 to (1,0), spot 2 to (4,0), spot 3 to (1,1), then spot
        // 1 to (4,1).
        Drag(1, 1, 0, 2, 4, 0, 3, 1, 1, 1, 4, 1);

        Assert.Equal(14, level.score);
        Assert.Equal("14", TextOf("Text - Score"));
        // After these drags the score is 14, and the target reads 4/3 instead of 4/4.
        Assert.Equal("4/3", TextOf("Text - Target"));
        Assert.All(Enumerable.Range(1, 6), x => Assert.Equal(NodeState.empty, NodeAt(x, 0).state));
        // Row 0 is empty again, including the stone at (0,0); the stone at (0,1) stays with its
        // health at 1.
        Assert.Equal(NodeState.empty, NodeAt(0, 0).state);
        Assert.Equal(NodeState.obstacle, NodeAt(0, 1).state);
        Assert.Equal(1, NodeAt(0, 1).chip.GetComponent<Obstacle>().health);
    }

    [Fact]
    public void OutOfSpaceEndsTheGameWithItsScoreAndDefeat()
    {
        // The figure length is raised to 9 so that Square 3 may be offered.
        CrossLevelData.maxFigureLength = 9;
        var level = StartGame("Classic11x11", "Square 3");
        // Eight squares go to columns 0, 3 and 6 of rows 0 and 3, then to (1,6) and (6,6). The
        // score stays 0, and spot 3 is left empty when space runs out.
        Drag(1, 0, 0, 2, 3, 0, 3, 6, 0, 1, 0, 3, 2, 3, 3, 3, 6, 3, 1, 1, 6, 2, 6, 6);

        Assert.Equal(GameOutcome.outOfSpace, level.outcome);
        Assert.Equal("0", TextOf("Text - Final Score"));
        Assert.Equal("Out of space!", TextOf("Text - Description"));
        Assert.Equal("Defeat", TextOf("Text - Outcome"));
        Assert.Equal("defeat", Live("Image - Outcome").GetComponent<Image>().sprite.name);
        Assert.True(Spot(3).currentlyHolding == null);

        level = StartGame("Classic11x11", "Square 3");
        // A second fresh game makes nine drags, the last from spot 3 to (6,6), and also ends out
        // of space.
        Drag(1, 0, 0, 2, 3, 0, 3, 6, 0, 1, 0, 3, 2, 3, 3, 3, 6, 3, 1, 0, 6, 2, 3, 6, 3, 6, 6);
        Assert.Equal(GameOutcome.outOfSpace, level.outcome);
    }

    [Fact]
    public void AdventureWinSweepsTheBoardAndSavesScoreAndStars()
    {
        // Map level 1 is started through the Play button, with a target of 12 in 10 turns.
        var level = StartMapLevel1("Bar 3");
        Assert.Equal("12", TextOf("Text - Target"));
        Assert.Equal("10", TextOf("Text - Turns"));
        Assert.NotNull(Live("Image - Target Star"));

        Drag(1, 0, 0, 2, 3, 0, 3, 0, 2, 1, 0, 1);
        // A chip's AudioSource is kept before the last drag, because that drag sweeps the board
        // and its pitch is read afterwards.
        var swept = NodeAt(1, 2).chip.GetComponent<AudioSource>();
        Drag(2, 3, 1);
        // The wait lets the sweep finish before the outcome and the empty board are checked.
        Program.Do("wait 1");

        Assert.Equal(GameOutcome.scoreReached, level.outcome);
        Assert.Equal(15, level.score);
        Assert.Equal(0, Host.Live<Node>().Count(n => n.state != NodeState.empty));
        Assert.True(swept.pitch > 1);
        Assert.Equal("Victory", TextOf("Text - Outcome"));
        Assert.Equal(level.score.ToString(), TextOf("Text - Final Score"));
        // The win saves 3 stars and the score under LevelScore1, and three star images are shown.
        Assert.Equal(3, PrefsManager.GetLevelStars("1"));
        Assert.Equal(level.score, PlayerPrefs.GetInt("LevelScore1", 0));
        Assert.Equal(3, Host.Live<Image>().Count(i => i.name.StartsWith("Star")));
    }

    [Fact]
    public void MapShowsLockedOpenAndStarredLevelsAndAddsAndRemovesThem()
    {
        // With nothing saved, only the first of the three levels is interactable and shows the
        // pointer.
        LoadMainMenu("1");
        var map = Object.FindObjectOfType<Map>();
        Assert.True(map.levels[0].pointer.activeSelf);
        Assert.Equal(new[] { true, false, false }, map.levels.Select(l => l.GetComponent<Button>().interactable));

        // Saving 2 stars for level 1 marks it completed with two stars and opens level 2, but not
        // level 3.
        PrefsManager.SaveLevelStars("1", 2);
        LoadMainMenu("1");
        map = Object.FindObjectOfType<Map>();
        var first = map.levels[0];
        Assert.Equal("level-completed", first.GetComponent<Image>().sprite.name);
        Assert.True(first.singleStar.activeSelf && first.doubleStar.activeSelf && !first.tripleStar.activeSelf);
        Assert.True(map.levels[1].pointer.activeSelf && map.levels[1].GetComponent<Button>().interactable);
        Assert.False(map.levels[2].GetComponent<Button>().interactable);
        // The expected map offset works out to 5413 − 2581 = 2832.
        Assert.Equal(5413 - (2681 + 400 - 500), map.map.anchoredPosition.y);

        // The added level is named for its number, 4, and needs level "3" to unlock.
        map.CreateNextLevel();
        Assert.Equal("Button - Level - 4", map.levels[3].name);
        Assert.Equal("3", map.levels[3].prerequisiteIdToUnlock);
        var added = map.levels[3];
        // Destroy takes effect only at the end of a frame, so one frame runs before the removed
        // level reads as null.
        map.RemoveLevel();
        Host.Frame();
        Assert.Equal(3, map.levels.Count);
        Assert.True(added == null);
    }

    [Fact]
    public void LevelPreviewShowsTheLevelAndPlayCarriesItToTheGame()
    {
        // With one star saved, the preview shows one star image under its panel.
        PrefsManager.SaveLevelStars("1", 1);
        LoadMainMenu("1");
        Program.Do("click Button - Level - 1");
        Assert.Equal("1", TextOf("Text - Level Name"));
        Assert.Equal("Reach\n 12", TextOf("Text - Level Target"));
        Assert.Equal("10", TextOf("Text - Level Turns"));
        Assert.Equal(1, Host.Live<Image>().Count(i => i.name.StartsWith("Star") && i.transform.parent.name == "Panel - Level Preview"));

        Program.Do("click Close");
        Assert.Null(Live("Panel - Level Preview"));

        // When level 2's goal is changed to reachHighestScore, its preview shows no target text.
        Object.FindObjectOfType<Map>().levels[1].goal = GameGoal.reachHighestScore;
        Program.Do("click Button - Level - 2");
        Assert.Equal("", TextOf("Text - Level Target"));
        Program.Do("click Close");

        Program.Do("click Button - Level - 1");
        Program.Do("click Play");
        Assert.Equal("Scene - Game", Application.loadedLevelName);
        // Play carries level 1's goal, target 12, 10 turns and figure length 3 into
        // CrossLevelData, and the game runs in adventure mode.
        Assert.Equal((GameGoal.reachTargetScore, 12, 10, 3), (CrossLevelData.goal, CrossLevelData.scoreToComplete, CrossLevelData.turnsToComplete, CrossLevelData.maxFigureLength));
        Assert.Equal(GameMode.adventure, Object.FindObjectOfType<Level>().mode);
    }

    [Fact]
    public void HomeReplayAndRestartLeaveOrRestartTheGame()
    {
        var level = StartGame("Classic11x11", "Dot");
        var firstField = Host.Live<Node>().ToList();
        // Restart destroys the old nodes, which then compare equal to null, and builds 121 new
        // ones.
        Program.Do("click Restart");
        Assert.All(firstField, node => Assert.True(node == null));
        Assert.Equal(121, Host.Live<Node>().Count());

        // The end panel is shown by hand, without ending the game, before Replay is clicked.
        level.gameEnd.panelEnd.SetActive(true);
        Program.Do("click Replay");
        // Replay reloads the game scene, so the old Level reads as null.
        Assert.True(level == null);
        Assert.Equal("Scene - Game", Application.loadedLevelName);

        level = Object.FindObjectOfType<Level>();
        level.gameEnd.panelEnd.SetActive(true);
        var field = Host.Live<Node>().ToList();
        Program.Click("Home");
        // The scene change runs at the end of a frame, so one frame runs before the old field is
        // checked.
        Host.Frame();
        Assert.All(field, node => Assert.True(node == null));
        Assert.Equal("Scene - Main", Application.loadedLevelName);

        StartMapLevel1("Dot");
        Drag(1, 0, 0);
        // After one placement in map level 1, Restart sets the turns back to 10.
        Program.Do("click Restart");
        Assert.Equal("10", TextOf("Text - Turns"));
    }

    [Fact]
    public void TextsAndLogoFollowTheSystemLanguage()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            LoadMainMenu();
            Assert.Equal("logo-ru", Live("Image - Logo").GetComponent<Image>().sprite.name);
            Assert.Equal("Russian", TextOf("Text - Language"));
            Assert.Equal("Победа", Localisation.GetString("Victory"));

            // Ukrainian is detected, but GetString still gives the English word.
            CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
            Assert.Equal(Languages.Ukrainian, Localisation.GetCurrentLanguage());
            Assert.Equal("Victory", Localisation.GetString("Victory"));

            // A language the game does not tell apart falls back to the English logo and texts.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            LoadMainMenu();
            Assert.Equal("logo-en", Live("Image - Logo").GetComponent<Image>().sprite.name);
            Assert.Equal("Defeat", Localisation.GetString("Defeat"));
        }
        finally
        {
            // The culture is set back so that later tests run in the original language.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void BackKeyExitAndMoreGames()
    {
        LoadMainMenu("1");
        // Escape on the map returns to mode select.
        Program.Do("key escape");
        Assert.NotNull(Live("Panel - Mode Select"));
        Assert.Null(Live("Panel - Map"));

        Program.Click("Games");
        // The Games button opens nothing at once; the market address is reported only after half a
        // second of game time.
        Assert.Null(Host.openedUrl);
        Assert.Contains("Opened market://search?q=pub:Publisher", Program.Do("wait 0.5"));

        Program.Do("click Exit");
        // Exit only sets the host's quit flag.
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void CloudsSwayAndClearedChipsPlayTheirDestroyAnimation()
    {
        LoadMainMenu();
        var cloud = Live("Image - Cloud").GetComponent<RectTransform>();
        var start = cloud.anchoredPosition.x;
        Host.Run(0.5f);
        // After half a second the cloud has moved, but by no more than 3 units either way.
        Assert.InRange(cloud.anchoredPosition.x - start, -1.5f * 2, 1.5f * 2);
        Assert.NotEqual(start, cloud.anchoredPosition.x);

        StartGame("Classic Level", "Bar 5");
        // A Bar 5 at (0,0) and another at (5,0) make the second drag clear the row.
        Drag(1, 0, 0);
        var chip = NodeAt(0, 0).chip;
        var animator = chip.GetComponent<Animator>();
        var particles = NodeAt(0, 0).GetComponentInChildren<ParticleSystem>();
        Drag(2, 5, 0);

        Assert.Contains("Destroy", animator.triggers);
        Assert.True(chip.GetComponent<AudioSource>().isPlaying);
        // The cleared chip got the Destroy trigger and plays its sound, the node at (0,0) emitted
        // 15 particles, and the chips at (0,0) and (5,0) are gone.
        Assert.Equal(15, particles.particleCount);
        Assert.True(chip == null);
        Assert.True(NodeAt(5, 0).chip == null);
    }
}
