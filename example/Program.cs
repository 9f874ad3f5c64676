using System;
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
        Console.WriteLine("Commands: show, click OBJECT METHOD, tap left|right, hold left|right, release, key escape, wait SECONDS, answer yes|no, quit");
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
                GameObject target = GameObject.Find(arg) ?? GameObject.Find(arg + "(Clone)");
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

    /// <summary>The scene's name and every active label's object (under its parent) and text.</summary>
    public static string Show()
    {
        string text = "scene " + Application.loadedLevelName;
        foreach (GameObject go in Host.SceneObjects)
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && go.activeInHierarchy)
            {
                string parent = go.transform.parent == null ? string.Empty : go.transform.parent.name + "/";
                text += Environment.NewLine + "  " + parent + go.name + ": " + label.text;
            }
        }
        return text;
    }
}
