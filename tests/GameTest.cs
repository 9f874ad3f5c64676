using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, empty PlayerPrefs and the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "runner-tests-prefs.txt"));
        Host.Reset();
        StUserDateTime.IsTickHeart = false;
        Scenes.Register();
    }

    /// <summary>A script that threw, or a message or scene that could not be delivered, fails the test.</summary>
    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Step();
    }

    protected static void Click(string obj, string method)
    {
        Assert.Equal("ok", Program.Run(new string[] { "click", obj, method }));
    }

    protected static string Text(string obj)
    {
        return GameObject.Find(obj).GetComponent<UILabel>().text;
    }

    /// <summary>The text of the label so named below the active object obj.</summary>
    protected static string Text(string obj, string label)
    {
        return Below(GameObject.Find(obj).transform, label).GetComponent<UILabel>().text;
    }

    protected static GameObject Below(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            GameObject found = child.name == name ? child.gameObject : Below(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    protected static GameObject Popup(string prefab)
    {
        return GameObject.Find(prefab + "(Clone)");
    }

    protected static string PopupText(string prefab)
    {
        return Below(Popup(prefab).transform, "lblContent").GetComponent<UILabel>().text;
    }
}
