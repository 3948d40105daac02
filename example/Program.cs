/*
 * Drives the game from lines of text on standard input. Main starts the leaderboard server on its
 * JSON file and points LeaderboardProvider at it, then registers the scenes and loads the boot one
 * before any command is read. Each line splits into a command word and the rest. Do plays the
 * command and runs the frames, then Print lists what the canvas shows. A command that throws
 * prints its message, and the loop goes on to the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: builds the boot scene, then reads one command a line, plays it on the pad or the
/// scene, runs a quarter second of frames, waits for the network's answers and prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        LeaderboardServer server = LeaderboardServer.Start(Path.Combine(AppContext.BaseDirectory, "LeaderboardServer", "leaderboards.json"));
        LeaderboardProvider.ServerUrl = server.Url;
        // Register must come before the boot scene loads, because the boot scene hands the level
        // lists that Register builds to the game.
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        Engine.Run(0.5f);
        Console.WriteLine("Commands: right, left, action, back, click NAME, key NAME, cook NAME, move NAME X Y Z, look NAME, throw X Y Z, wait SECONDS, quit");
        Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                // The line is split into at most two parts, so "click Local Game" gives the
                // command click and the argument "Local Game", spaces kept.
                string[] words = line.Trim().Split(' ', 2);
                if (Do(words[0], words.Length > 1 ? words[1] : "")) Print();
                else Console.WriteLine("? " + line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    private static bool Do(string command, string arg)
    {
        // Every argument word becomes a number, with 0 for a word that does not parse. So "move
        // Pan 1 2 3" gives [0, 1, 2, 3] and move reads n[1] to n[3], while "throw 1 2 3" reads
        // n[0] to n[2].
        float[] n = arg.Split(' ').Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f).ToArray();
        // The first argument word is looked up for every command, though only cook, move and look
        // use it.
        GameObject target = Scenes.Find(arg.Split(' ')[0]);
        switch (command)
        {
            case "right": Engine.Feed("Horizontal", 1f); break;
            case "left": Engine.Feed("Horizontal", -1f); break;
            case "action": Engine.Feed("Action"); break;
            case "back": Engine.Feed("Back"); break;
            case "key": Engine.Feed(arg); break;
            case "wait": Engine.Run(n[0]); break;
            case "click":
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.name == arg);
                button.Select();
                button.onClick.Invoke();
                break;
            case "cook":
                // Foods on accumulative levels carry Constructable instead of CookableFood, so
                // cook tries the cooking component first.
                if (target.GetComponent<CookableFood>() != null) target.GetComponent<CookableFood>().CompleteCooking();
                else target.GetComponent<Constructable>().CompleteConstruction();
                break;
            case "move": target.transform.position = new Vector3(n[1], n[2], n[3]); break;
            case "throw": UnityEngine.Object.FindObjectOfType<ObjectThrower>().ThrowObjects(n[0], n[1], n[2], 0f, 0f, 0f); break;
            case "look":
                Collider collider = target.GetComponentInChildren<Collider>(true);
                Console.WriteLine($"{target.name}: position {target.transform.position}, rotation {target.transform.localEulerAngles}, scale {target.transform.localScale}, active {target.activeInHierarchy}"
                    + (collider != null ? $", collider {(collider.enabled ? "on" : "off")}" : ""));
                break;
            default: return false;
        }
        // Every recognised command, look included, is followed by a quarter second of frames and a
        // settle before the screen is printed; an unknown command returns before this.
        Engine.Run(0.25f);
        Engine.Settle();
        return true;
    }

    /// <summary>Each visible page or HUD part of the canvas, with its texts, pictures and stars.</summary>
    private static void Print()
    {
        Transform canvas = Scenes.Find("Canvas").transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            Transform view = canvas.GetChild(i);
            if (!view.gameObject.activeInHierarchy) continue;
            var parts = new List<string>();
            foreach (Transform t in Visible(view))
            {
                Text text = t.GetComponent<Text>();
                Image image = t.GetComponent<Image>();
                // The checks run in order and the first match wins: text, then star images (lit
                // only when exactly white), then sprite name with the override first, then partial
                // fill, then knob angle wrapped to -180..180 (270 prints -90°), then plain names.
                if (text != null) parts.Add(text.text == "" ? t.name : $"{t.name}: {text.text}");
                else if (image != null && t.name.Contains("star")) parts.Add($"{t.name}: {(image.color == Color.white ? "lit" : "dim")}");
                else if (image != null && (image.overrideSprite ?? image.sprite) != null) parts.Add($"{t.name}: {(image.overrideSprite ?? image.sprite).name}");
                else if (image != null && image.fillAmount < 1f) parts.Add($"{t.name}: {image.fillAmount:0.00}");
                else if (t.name.EndsWith("Knob")) parts.Add($"{t.name}: {Mathf.Repeat(t.localEulerAngles.z + 180f, 360f) - 180f:0}°");
                else if (image != null || t.GetComponents<Component>().Length == 1 || t.GetComponent<Button>() != null) parts.Add(t.name);
            }
            if (Selectable.current != null && Selectable.current.gameObject.activeInHierarchy && Selectable.current.GetComponentInParent<GUIMenuView>().transform == view)
                parts.Add("selected: " + Selectable.current.name);
            Console.WriteLine($"[{view.name}] " + string.Join(" | ", parts));
        }
        Console.WriteLine();
    }

    /// <summary>
    /// Walks depth first, each parent before its children; a child switched off hides its whole
    /// subtree, even children that are on.
    /// </summary>
    private static IEnumerable<Transform> Visible(Transform t) =>
        Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).SelectMany(c => new[] { c }.Concat(Visible(c)));
}
