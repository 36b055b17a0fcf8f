// The host's command loop: starts MainMenu and passes the player's commands, one a line from
// standard input, to the game (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands act on whatever scene Engine has loaded; each sets its input first, then runs the
/// frames that read it.
/// </summary>
public static class Program
{
    /// <summary>The scene objects that carry the buttons the scripts grey out, by the method they are wired to.</summary>
    private static readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]>
    {
        ["MainScreen.GoToUpgradeScreenInfinite"] = new[] { "Infinite" },
        ["RocketScript.RocketBoost"] = new[] { "BoosterButton" },
        ["CosmeticsManager.ShowAlienPanel"] = new[] { "HeadPriceTag", "BodyPriceTag", "LegPriceTag" },
    };

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        // LoadLevel only records the name: the first frame builds MainMenu at its end, and the
        // second runs the new scripts' Awake and Start.
        Engine.Frame();
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        // Empty words are dropped, and blank lines and lines starting with # are ignored; words
        // after the second rejoin with one space, so 'tap A.B Main Camera' passes 'Main Camera'.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        var arg = words.Length > 2 ? string.Join(" ", words.Skip(2)) : null;
        switch (words[0])
        {
            // A failed guard, as in 'tap' alone or 'wait x', falls to the unknown-command message.
            case "tap" when words.Length > 1:
                Tap(words[1], arg);
                break;
            case "shoot":
                // Passes the object named Cannon and holds back the frames, so InitiateCounters
                // also runs before the two frames.
                Tap("PlayerMovement.Launch", "Cannon", false);
                Tap("GameManager.InitiateCounters", null);
                break;
            case "hold" when words.Length > 1 && (words[1] == "left" || words[1] == "right"):
                // With Screen.width at 540 this touches x 135 or 405, and the touch stays held
                // over later frames until release.
                Input.Touch(words[1] == "left" ? Screen.width / 4f : Screen.width * 3 / 4f);
                Engine.Frame();
                break;
            case "release":
                // Only the next frame answers GetMouseButtonUp, and only if something was held.
                Input.Release();
                Engine.Frame();
                break;
            case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
                Input.PressKey(key);
                Engine.Frame();
                break;
            case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // At 60 frames a second, 'wait 1.5' runs 90 frames and 'wait 0.01' still runs one.
                for (var i = 0; i < seconds * 60 && !Engine.QuitRequested; i++)
                    Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>
    /// Presses the button wired to Type.Method of the loaded scene, unless it is greyed out, then runs
    /// two frames, so that a scene the button loads has started.
    /// </summary>
    private static void Tap(string target, string arg, bool frame = true)
    {
        var parts = target.Split('.');
        var type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
        var method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        var component = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        // Needs Type.Method, the type from GameManager's assembly, a public instance method, a
        // component on an active object, and an argument exactly when the method takes one
        // parameter.
        if (method == null || component == null || method.GetParameters().Length != (arg == null ? 0 : 1))
        {
            Console.WriteLine("no button for " + target + " in " + Application.loadedLevelName);
            return;
        }
        // A listed target goes ahead if any of its named objects, found active, has an
        // interactable Button.
        if (Buttons.TryGetValue(target, out var names) && !names.Any(n => GameObject.Find(n)?.GetComponent<Button>().interactable == true))
        {
            Console.WriteLine(target + " is greyed out in " + Application.loadedLevelName);
            return;
        }
        try
        {
            var parameter = method.GetParameters().FirstOrDefault()?.ParameterType;
            // A Transform parameter gets the transform of the object named by arg; other types go
            // through Convert.ChangeType, so '2.5' reaches a float as 2.5. A bad name or value
            // throws and is reported below.
            var args = parameter == null ? new object[0]
                : parameter == typeof(Transform) ? new object[] { GameObject.Find(arg).transform }
                : new[] { Convert.ChangeType(arg, parameter, CultureInfo.InvariantCulture) };
            method.Invoke(component, args);
        }
        catch (Exception ex)
        {
            // Invoke wraps the method's exception, so the inner message is the one printed.
            Console.WriteLine(target + " failed: " + (ex.InnerException ?? ex).Message);
        }
        if (!frame)
            return;
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Shows enabled Text and every TextMesh on active objects, in the order they were added.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("level: " + Application.loadedLevelName);
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
            Console.WriteLine("player: at " + player.transform.position + ", velocity " + player.GetComponent<Rigidbody2D>().velocity);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Where(t => ((Text)t).enabled))
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
            Console.WriteLine(text.gameObject.name + ": " + text.text);
    }
}
