using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class StUtil
{
    /// <summary>
    /// Groups thousands with commas: 1230 gives "1,230".
    /// </summary>
    public static string convertString(int value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sets every direct child of root, and all below it, to state, except the child named
    /// exceptName. A null root does nothing.
    /// </summary>
    public static void activateAllExcept(GameObject root, bool state, string exceptName)
    {
        if (root == null)
        {
            return;
        }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject child = root.transform.GetChild(i).gameObject;
            if (child.name != exceptName)
            {
                NGUITools.SetActive(child, state);
            }
        }
    }

    /// <summary>
    /// Blank entries are skipped; returns null when an entry is not a whole number.
    /// </summary>
    public static int[] convertArrayInt(string[] values)
    {
        List<int> result = new List<int>();
        foreach (string value in values)
        {
            string trimmed = value.Trim();
            if (trimmed.Length == 0)
            {
                continue;
            }
            int number;
            if (!int.TryParse(trimmed, out number))
            {
                return null;
            }
            result.Add(number);
        }
        return result.ToArray();
    }

    public static void ClickRate(MonoBehaviour behaviour)
    {
        Application.OpenURL(PathData.urlRate);
    }

    public static void ClickALNELIN()
    {
        Application.OpenURL(PathData.urlMoreGames);
    }
}
