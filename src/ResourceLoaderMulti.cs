using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Maps every sprite under a Resources path (a sprite sheet) by name.
/// </summary>
public class ResourceLoaderMulti : MonoBehaviour
{
    private Dictionary<string, Sprite> sprites;

    public ResourceLoaderMulti(string path)
    {
        Init(path);
    }

    public void Init(string path)
    {
        // Made here, not in a field initialiser: a subclass with no parameterless constructor is
        // added without running one.
        sprites = new Dictionary<string, Sprite>();
        foreach (Object obj in Resources.LoadAll(path))
        {
            Sprite sprite = obj as Sprite;
            if (sprite != null)
            {
                sprites[sprite.name] = sprite;
            }
        }
    }

    public Sprite getSprite(string name)
    {
        Sprite sprite;
        if (sprites != null && name != null && sprites.TryGetValue(name, out sprite))
        {
            return sprite;
        }
        return null;
    }
}
