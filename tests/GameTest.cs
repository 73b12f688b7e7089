using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each test starts the game anew, as the start does, with nothing saved; the engine's state is static,
/// so the tests run one at a time (xunit.runner.json).
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        CrossLevelData.ResetData();
        CrossLevelData.levelToLoad = "Classic11x11";
    }

    protected static void LoadMainMenu(string levelToLoad = "Classic11x11")
    {
        CrossLevelData.levelToLoad = levelToLoad;
        Application.LoadLevel(0);
        Host.Run(1);
    }

    /// <summary>Loads the game scene; the spawner then offers only the named figure.</summary>
    protected static Level StartGame(string levelToLoad, string figure)
    {
        CrossLevelData.levelToLoad = levelToLoad;
        Application.LoadLevel(1);
        return OnlyFigure(figure);
    }

    /// <summary>Opens map level 1 and presses Play, as a person would.</summary>
    protected static Level StartMapLevel1(string figure)
    {
        LoadMainMenu("1");
        Program.Do("click Button - Level - 1");
        Program.Click("Play");
        return OnlyFigure(figure);
    }

    static Level OnlyFigure(string figure)
    {
        Host.Frame();
        var spawner = Object.FindObjectOfType<Spawner>();
        spawner.figures = spawner.figures.FindAll(f => f.name == figure);
        Host.Run(1);
        return Object.FindObjectOfType<Level>();
    }

    protected static void Drag(params int[] spotColumnRow)
    {
        for (int i = 0; i < spotColumnRow.Length; i += 3)
            Program.Do("drag " + spotColumnRow[i] + " " + spotColumnRow[i + 1] + " " + spotColumnRow[i + 2]);
    }

    protected static Spot Spot(int number) => Host.Live<Spot>().Single(s => s.name == "Spot " + number);

    protected static Node NodeAt(int x, int y) => Host.Live<Node>().Single(n => n.x == x && n.y == y);

    protected static string TextOf(string name) => Host.Live<Text>().Single(t => t.name == name).text;

    protected static GameObject Live(string name) => Host.Live<Transform>().SingleOrDefault(t => t.name == name)?.gameObject;
}
