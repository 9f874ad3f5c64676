using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the scenes, starts at StartGame and runs the frame loop on
/// typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("StartGame");
        Host.Step();
        Console.WriteLine("Commands: show, click OBJECT METHOD [N], tap left|right, hold left|right, release, key escape, wait SECONDS, answer yes|no, quit");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Console.WriteLine(Run(words));
        }
    }

    /// <summary>Carries out one command and says what it did, or why it could not.</summary>
    public static string Run(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "show":
                return Show();
            case "click":
                int nth;
                GameObject target = Active(arg, words.Length > 3 && int.TryParse(words[3], out nth) ? nth : 1);
                if (target == null || words.Length < 3)
                {
                    return "no active object " + arg;
                }
                target.SendMessage(words[2]);
                Host.Step();
                return "ok";
            case "tap":
                Host.Tap(arg == "right");
                return "ok";
            case "hold":
                Host.Hold(arg == "right");
                return "ok";
            case "release":
                Host.Release();
                return "ok";
            case "key":
                Host.PressKey(KeyCode.Escape);
                return "ok";
            case "wait":
                float seconds;
                Host.Run(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 1);
                return "ok";
            case "answer":
                if (!MobileNativeDialog.IsOpen)
                {
                    return "no dialog is open";
                }
                MobileNativeDialog.Answer(arg == "yes" ? MNDialogResult.YES : MNDialogResult.NO);
                Host.Step();
                return "ok";
        }
        return "unknown command " + words[0];
    }

    /// <summary>The nth (from 1) active object so named, or else named name(Clone), in scene order.</summary>
    static GameObject Active(string name, int nth)
    {
        foreach (string each in new string[] { name, name + "(Clone)" })
        {
            List<GameObject> found = Host.SceneObjects.FindAll(go => go.name == each && go.activeInHierarchy);
            if (found.Count > 0)
            {
                return nth >= 1 && nth <= found.Count ? found[nth - 1] : null;
            }
        }
        return null;
    }

    /// <summary>
    /// The scene's name, every active label's object (under its parent) and text, and each active
    /// item button, numbered as click finds it, with its icon's sprite.
    /// </summary>
    public static string Show()
    {
        string text = "scene " + Application.loadedLevelName;
        int buttons = 0;
        foreach (GameObject go in Host.SceneObjects.FindAll(go => go.activeInHierarchy))
        {
            ButtonItem button = go.GetComponent<ButtonItem>();
            if (button != null)
            {
                text += Environment.NewLine + "  " + go.name + " " + ++buttons + ": " + button.spIcon.sprite2D.name;
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                string parent = go.transform.parent == null ? string.Empty : go.transform.parent.name + "/";
                text += Environment.NewLine + "  " + parent + go.name + ": " + label.text;
            }
        }
        return text;
    }
}
