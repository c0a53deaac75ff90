// The start: the host's part that Unity plays for a built game. It sets the engine stand-in's
// paths, builds each scene's root objects with the game's classes when the scene loads, loads the
// first scene and runs frames, feeding the user's actions from standard input:
//   tap <button name> | press <input> | release <input> | axis <name> <value> | wait <seconds> | look
//   | leave | return | notification <view> | quit
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    private static bool quit;

    public static int Main(string[] args)
    {
        Application.DataRoot = Environment.GetEnvironmentVariable("BRAWLER_DATA") ?? Application.DataRoot;
        Application.Quitting += () => quit = true;
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        SceneManager.LoadScene("Title Screen");
        EngineLoop.Step(EngineLoop.FrameTime);

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }

        if (!quit)
        {
            Wait(3f);
        }

        EngineLoop.SendApplicationMessage("OnApplicationQuit", null);
        return 0;
    }

    /// <summary>Carries out one action of the user.</summary>
    public static void Run(string action)
    {
        string[] words = action.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
            case "#":
                break;
            case "tap":
                Tap(rest);
                break;
            case "press":
                UnityEngine.Input.SetButton(rest, true);
                break;
            case "release":
                UnityEngine.Input.SetButton(rest, false);
                break;
            case "axis":
                string[] axis = rest.Split(' ');
                UnityEngine.Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "look":
                Console.Write(Look());
                break;
            case "leave":
                // The user leaves the app (home button, another app), as a phone tells it.
                EngineLoop.SendApplicationMessage("OnApplicationFocus", false);
                EngineLoop.SendApplicationMessage("OnApplicationPause", true);
                break;
            case "return":
                EngineLoop.SendApplicationMessage("OnApplicationPause", false);
                EngineLoop.SendApplicationMessage("OnApplicationFocus", true);
                break;
            case "notification":
                OneSignal.OpenNotification(new Dictionary<string, object> { { "view", rest } });
                break;
            case "quit":
                quit = true;
                break;
            default:
                Console.WriteLine("? " + action);
                break;
        }
    }

    /// <summary>Runs frames for the given seconds at the pace of the clock, as the device would.</summary>
    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; frame * EngineLoop.FrameTime <= seconds + 0.0001f && !quit; frame++)
        {
            EngineLoop.Step(EngineLoop.FrameTime);
            int ahead = (int)(frame * EngineLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>Taps the active button of that name that was made last (the one on top), as Unity would click it.</summary>
    public static bool Tap(string name)
    {
        Button button = Object.FindObjectsOfType<Button>().LastOrDefault(b => string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase));
        if (button == null)
        {
            Console.WriteLine("> no button " + name);
            return false;
        }

        Console.WriteLine("> tap " + button.name);
        if (!button.Press())
        {
            Console.WriteLine("> " + button.name + " does not take the tap");
            return false;
        }
        return true;
    }

    /// <summary>The screen: the active scene and its active objects that show a text, a button or a bar.</summary>
    public static string Look()
    {
        var text = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in Object.FindObjectsOfType<Transform>().Select(t => t.root.gameObject).Distinct())
        {
            Describe(root.transform, 0, text);
        }

        return text.ToString();
    }

    private static bool Describe(Transform t, int depth, StringBuilder text)
    {
        var own = new StringBuilder();
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Button b) own.Append(b.interactable ? " [button]" : " [button, off]");
            else if (c is Text label && label.text.Length > 0) own.Append(" \"" + label.text + "\"");
            else if (c is Image bar && bar.type == Image.Type.Filled) own.Append(" [" + Mathf.RoundToInt(bar.fillAmount * 100) + "%]");
            else if (c is TMPro.TextMeshProUGUI tmp && !string.IsNullOrEmpty(tmp.text)) own.Append(" \"" + tmp.text + "\"");
        }

        var children = new StringBuilder();
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) Describe(child, depth + 1, children);
        }

        if (own.Length == 0 && children.Length == 0) return false;
        text.Append(new string(' ', depth * 2) + t.name + own + "\n").Append(children);
        return true;
    }
}
