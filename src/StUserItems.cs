/*
 * Owned item counts live in a single PlayerPrefs string of id:num pairs. Every call rereads and
 * reparses that string, and addItems writes the whole list back after changing it. Because of
 * this, the list that Items returns is a fresh copy, and edits to it are lost unless they go
 * through addItems. useItem takes one away only when canUse finds a count above zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Items owned, kept in PlayerPrefs as "id:num" pairs separated by commas.
/// </summary>
public class StUserItems
{
    public static List<ItemData> Items
    {
        get
        {
            List<ItemData> items = new List<ItemData>();
            foreach (string pair in PlayerPrefs.GetString("Items", "").Split(','))
            {
                string[] parts = pair.Split(':');
                // Blank entries are skipped, including the single one that splitting an empty
                // string gives. A pair with a part that is not a number makes int.Parse throw.
                if (parts.Length == 2)
                {
                    items.Add(new ItemData(int.Parse(parts[0]), int.Parse(parts[1])));
                }
            }
            return items;
        }
    }

    private static void save(List<ItemData> items)
    {
        List<string> pairs = new List<string>();
        foreach (ItemData item in items)
        {
            pairs.Add(item.id + ":" + item.num);
        }
        PlayerPrefs.SetString("Items", string.Join(",", pairs.ToArray()));
    }

    public static void addItems(int id, int num)
    {
        List<ItemData> items = Items;
        // Find takes the first match, so an id stays unique as long as only addItems writes the
        // string.
        ItemData item = items.Find(it => it.id == id);
        if (item == null)
        {
            items.Add(new ItemData(id, num));
        }
        else
        {
            item.num += num;
        }
        save(items);
    }

    /// <summary>
    /// Null when the item was never had.
    /// </summary>
    public static ItemData getItem(int id)
    {
        return Items.Find(it => it.id == id);
    }

    public static bool canUse(ItemType type)
    {
        ItemData item = getItem((int)type);
        return item != null && item.num > 0;
    }

    public static void useItem(ItemType type)
    {
        if (canUse(type))
        {
            addItems((int)type, -1);
        }
    }
}
