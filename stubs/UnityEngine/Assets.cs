// Stand-in for the engine's assets and services: Resources, text, textures, sprites, renderers,
// camera, animator and audio (both log what they play), Application (scenes, quit, URLs) and
// PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".json", ".csv", ".bytes" };

        /// <summary>A registered asset, else a text file Resources/path.ext beside the build, else null.</summary>
        public static Object Load(string path)
        {
            // Registered assets are checked first. Unity has no registration step and loads only
            // from Resources folders built into the player.
            Object[] registered = Host.Assets(path);
            if (registered.Length > 0)
            {
                return registered[0];
            }
            foreach (string extension in extensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file), path);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            return Host.Assets(path);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text, string name)
        {
            this.text = text;
            this.name = name;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            if (rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                throw new ArgumentException("Could not create sprite: the rect is outside the texture.");
            }
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            Bounds b = new Bounds();
            b.size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
            sprite.bounds = b;
            return sprite;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Debug.Log(gameObject.name + " plays " + stateName);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
            if (clip != null)
            {
                Debug.Log("sound " + clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Debug.Log("sound " + clip.name);
            }
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static string loadedLevelName
        {
            get { return Host.loadedScene; }
        }

        /// <summary>Loads at the end of the frame; an unknown scene logs an error and changes nothing.</summary>
        public static void LoadLevel(string name)
        {
            if (!Host.HasScene(name))
            {
                Host.LogError("Level '" + name + "' could not be loaded: it is not in the build.");
                return;
            }
            Host.pendingScene = name;
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // The URL is only logged; Unity opens it in the browser.
            Debug.Log("open " + url);
        }
    }

    /// <summary>Kept in the file named by PLAYERPREFS, else PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on every set, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            // Types are not kept apart here. A number saved with SetString reads back through
            // GetInt, and GetString returns an int's digits. Unity gives the default for a key
            // stored as another type.
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.WriteAllText(FilePath, "{}");
        }
    }
}
