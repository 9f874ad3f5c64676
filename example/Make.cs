using UnityEngine;

/// <summary>
/// Small builders for the host's scenes and prefabs: objects, labels, sprites and blank art.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object holding one script, named after it.</summary>
    public static T Script<T>(GameObject parent = null, string name = null) where T : Component
    {
        return Obj(name ?? typeof(T).Name, parent).AddComponent<T>();
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public static UI2DSprite Sprite2D(GameObject parent, string name, Sprite sprite = null)
    {
        UI2DSprite sp = Obj(name, parent).AddComponent<UI2DSprite>();
        sp.sprite2D = sprite;
        return sp;
    }

    /// <summary>Blank placeholder art.</summary>
    public static Sprite Art(string name, int width = 64, int height = 64, float pixelsPerUnit = 100)
    {
        Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), Vector2.zero, pixelsPerUnit);
        sprite.name = name;
        return sprite;
    }

    /// <summary>The menus' "Camera" holding "GUI", where popups go.</summary>
    public static GameObject Gui()
    {
        GameObject camera = Obj("Camera");
        camera.AddComponent<Camera>();
        return Obj("GUI", camera);
    }
}
