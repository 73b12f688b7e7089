/*
 * Runs the game from a console: it sets up prefs and scenes, queues the first scene and runs three
 * seconds of frames, then passes each input line to Do and prints the result. Do turns a command
 * into a button click, a drag or a key press. It then runs frames through Host.Run and returns
 * Screen's text: the field and the spot figures drawn as grids, then the visible UI tree. Input
 * ends at the end of the stream, at a quit request from the game or at the line quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads Scene - Main, runs frames and passes on the commands a person types, one a
/// line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Prefs go to block-puzzle/prefs.txt under the local application data folder, which is
        // created if missing.
        Host.UsePrefsFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "block-puzzle", "prefs.txt"));
        Scenes.Register();
        // This only queues the load; the first wait runs the frames that carry it out.
        Application.LoadLevel(0);
        Console.WriteLine(Do("wait 3"));
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Do(line));
    }

    /// <summary>Carries out one command, then runs frames until the game settles; returns the screen, or
    /// what it did not know.</summary>
    public static string Do(string command)
    {
        // Splits at the first space only, so "drag 1 4 5" gives the command drag and the argument
        // "1 4 5".
        var words = command.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        string error = null;
        float seconds = 3;
        switch (words[0])
        {
            case "show": seconds = 0; break;
            case "click": error = Click(argument); break;
            case "drag": error = Drag(argument); break;
            case "key":
                if (argument == "escape") Host.Press(KeyCode.Escape);
                else error = "Unknown key: " + argument;
                break;
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) error = "wait takes seconds";
                break;
            default: error = "Unknown command: " + words[0]; break;
        }
        // On an error no frames run and no screen is printed.
        if (error != null) return error;
        Host.Run(seconds);
        return Screen();
    }

    /// <summary>Presses the active, interactable button of that name.</summary>
    public static string Click(string name)
    {
        // Locked buttons are skipped, so clicking one reports that no button has that name.
        var button = Host.Live<Button>().FirstOrDefault(b => b.interactable && b.name == name);
        if (button == null) return "No button named " + name;
        button.onClick.Invoke();
        return null;
    }

    /// <summary>Touches the spot, moves the finger until the figure's first chip lies over the node, lifts.</summary>
    static string Drag(string argument)
    {
        // A word that is not a number becomes -1, which matches no spot or node and so gives one
        // of the messages below.
        var n = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => int.TryParse(s, out var v) ? v : -1).ToArray();
        if (n.Length != 3) return "drag takes a spot (1 to 3), a column and a row";
        var spot = Host.Live<Spot>().FirstOrDefault(s => s.name == "Spot " + n[0]);
        var node = Host.Live<Node>().FirstOrDefault(x => x.x == n[1] && x.y == n[2]);
        if (spot == null || spot.currentlyHolding == null) return "No figure in spot " + n[0];
        if (node == null) return "No node at column " + n[1] + ", row " + n[2];
        var figure = spot.currentlyHolding.transform;
        var camera = Camera.main;
        Vector3 finger = camera.WorldToScreenPoint(spot.transform.position);
        Host.Touch(finger);
        // Each pass shifts the finger by the screen gap between the node and the figure's first
        // child. For example, a node at (400, 700) and a child at (380, 650) give a shift of (20,
        // 50); the second pass takes up any gap the first left.
        for (int i = 0; i < 2; i++)
        {
            Host.Run(0.5f);
            finger += camera.WorldToScreenPoint(node.transform.position) - camera.WorldToScreenPoint(figure.GetChild(0).position);
            Host.Touch(finger);
        }
        Host.Run(0.5f);
        Host.Lift();
        return null;
    }

    /// <summary>The scene's name, the field (top row first: . empty, # chip, a digit a stone's health), the
    /// figure in each spot, then every active text, button and picture with its object's name.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        // An opened address is reported once, then cleared so the next screen does not repeat it.
        if (Host.openedUrl != null) screen.Append("Opened " + Host.openedUrl + "\n");
        Host.openedUrl = null;
        var nodes = Host.Live<Node>().ToList();
        if (nodes.Count > 0)
        {
            // A stone shows as '0' plus its health, so health 3 gives '3'.
            Draw(screen, nodes.Select(n => (n.x, n.y, n.state == NodeState.chip ? '#' : n.state == NodeState.obstacle ? (char)('0' + n.chip.GetComponent<Obstacle>().health) : '.')));
            // The column footer gives each x mod 10, so column 12 reads 2; the three spaces line
            // up with the two-wide row number and its space.
            screen.Append("   ").Append(string.Join(" ", Enumerable.Range(0, nodes.Max(n => n.x) + 1).Select(x => x % 10))).Append('\n');
        }
        foreach (var spot in Host.Live<Spot>())
        {
            screen.Append(spot.name + ":\n");
            if (spot.currentlyHolding != null) Draw(screen, spot.currentlyHolding.points.Select(p => ((int)p.x, (int)p.y, '#')));
        }
        foreach (var root in Host.Live<Transform>().Where(t => t.parent == null).ToList()) Describe(root, 0, screen);
        return screen.ToString();
    }

    static void Draw(StringBuilder screen, IEnumerable<(int x, int y, char c)> cells)
    {
        var all = cells.ToList();
        // Rows run from the highest y down to 0, so the top row prints first; a row with no cells
        // prints blank.
        for (int y = all.Max(c => c.y); y >= 0; y--)
        {
            var row = Enumerable.Repeat(' ', all.Max(c => c.x) + 1).ToArray();
            foreach (var cell in all.Where(c => c.y == y)) row[cell.x] = cell.c;
            screen.Append(y.ToString().PadLeft(2)).Append(' ').Append(string.Join(" ", row)).Append('\n');
        }
    }

    static void Describe(Transform t, int depth, StringBuilder screen)
    {
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var button = t.GetComponent<Button>();
        // An image counts only when it has a sprite.
        bool shown = text != null || button != null || (image != null && image.sprite != null);
        if (shown)
        {
            screen.Append(new string(' ', 2 * depth)).Append(t.name);
            if (button != null) screen.Append(button.interactable ? " [button]" : " [button, locked]");
            if (image != null && image.sprite != null) screen.Append(" <" + image.sprite.name + ">");
            if (text != null) screen.Append(": " + text.text.Replace("\n", " "));
            screen.Append('\n');
        }
        // Children of an unshown object keep its depth, so indentation follows only shown
        // ancestors.
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), shown ? depth + 1 : depth, screen);
    }
}
