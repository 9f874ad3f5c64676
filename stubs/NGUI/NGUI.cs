// Stand-in for the NGUI user-interface kit: the widgets, containers and helpers the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public float fillAmount = 1;
    public Color color = new Color(1, 1, 1);
    public int width = 100;
    public int height = 100;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UIScrollView : MonoBehaviour
{
}

/// <summary>Lays its active children out in cells, in one row.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    /// <summary>
    /// Each active child is placed in a single row at its index times cellWidth, keeping its own z.
    /// NGUI's UIGrid also offers vertical arrangement, cellHeight, wrapping after a set number per
    /// line, and sorting, none of which this stub has.
    /// </summary>
    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(index * cellWidth, 0, child.localPosition.z);
                index++;
            }
        }
    }
}

public static class NGUITools
{
    /// <summary>Sets the object and everything below it.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null)
        {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetActive(go.transform.GetChild(i).gameObject, state);
        }
        go.SetActive(state);
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Place(go, parent);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        Place(go, parent);
        return go;
    }

    static void Place(GameObject go, GameObject parent)
    {
        go.layer = parent.layer;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    public static void DestroyImmediate(Object obj)
    {
        Object.DestroyImmediate(obj);
    }
}

/// <summary>A list whose size and items are read directly; removing while iterating is allowed.</summary>
public class BetterList<T>
{
    List<T> items = new List<T>();

    public int size
    {
        get { return items.Count; }
    }

    public T this[int i]
    {
        get { return items[i]; }
        set { items[i] = value; }
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    public void Clear()
    {
        items.Clear();
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < items.Count; i++)
        {
            yield return items[i];
        }
    }
}

/// <summary>Text by key from the Localization CSV in Resources: a KEY column, then one column a language.</summary>
public static class Localization
{
    static List<string[]> rows;
    static string current;

    public static string language
    {
        get { return current; }
        set { current = value; }
    }

    public static string Get(string key)
    {
        if (rows == null)
        {
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            rows = asset == null ? new List<string[]>() : ParseCsv(asset.text);
        }
        if (rows.Count == 0)
        {
            return key;
        }
        int column = System.Array.IndexOf(rows[0], current);
        if (column < 1)
        {
            column = 1;
        }
        foreach (string[] row in rows)
        {
            if (row[0] == key && column < row.Length && row[column].Length > 0)
            {
                return row[column];
            }
        }
        return key;
    }

    static List<string[]> ParseCsv(string text)
    {
        List<string[]> result = new List<string[]>();
        List<string> fields = new List<string>();
        System.Text.StringBuilder field = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else if (c == '\n')
            {
                fields.Add(field.ToString());
                field.Clear();
                result.Add(fields.ToArray());
                fields.Clear();
            }
            else if (c != '\r')
            {
                field.Append(c);
            }
        }
        if (field.Length > 0 || fields.Count > 0)
        {
            fields.Add(field.ToString());
            result.Add(fields.ToArray());
        }
        return result;
    }
}
