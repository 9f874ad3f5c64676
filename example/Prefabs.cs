/*
 * Registers with Host a factory for every Resources path the menu scripts load, each wiring a
 * script's public fields to child objects as a prefab would, then calls RegisterGamePlay for the
 * run's prefabs. LeaderboardRow holds the registered row so Scenes can assign it directly; it
 * stays null until Register runs.
 */
using System;
using UnityEngine;

/// <summary>
/// The prefabs and art the scripts load from Resources, as blank placeholders.
/// </summary>
public static partial class Prefabs
{
    public static GameObject LeaderboardRow;

    public static void Register()
    {
        Host.RegisterPrefab("Common/GameInfo", () => Make.Script<GameInfo>().gameObject);
        Host.RegisterPrefab("Common/SoundManager", SoundManagerPrefab);
        Host.RegisterPrefab("Popup/PopupManager", () => Make.Script<PopupManager>().gameObject);
        Host.RegisterPrefab("Popup/PopupYesNo", () => Dialog<PopupYesNo>());
        Host.RegisterPrefab("Popup/PopupWarning", () => Dialog<PopupWarning>());
        Host.RegisterPrefab("Popup/PopupAlert", () =>
        {
            PopupAlert alert = Make.Script<PopupAlert>();
            alert.uiPanel = alert.gameObject.AddComponent<UIPanel>();
            alert.lblContent = Make.Label(alert.gameObject, "lblAlert");
            return alert.gameObject;
        });
        Host.RegisterPrefab("Shop/itemGame", ItemGamePrefab);
        // All seven icons go under the one shopIcon path, as named sprites on one sheet, which
        // ResourceLoaderMulti maps by name.
        foreach (string icon in new string[] { "UI_icon2_1", "UI_icon2_3", "UI_icon2_5", "UI_icon2_6", "UI_icon2_7", "UI_icon2_59", "UI_icon2_63" })
        {
            Host.RegisterAsset(PathData.shopIcon, Make.Art(icon, 96, 96));
        }
        foreach (CharacterType type in Enum.GetValues(typeof(CharacterType)))
        {
            // One avatar per character, at a path of its number, Avatar/0 to Avatar/3.
            Host.RegisterPrefab("Avatar/" + (int)type, () =>
            {
                GameObject avatar = Make.Obj("Avatar" + type);
                avatar.AddComponent<UI2DSprite>().sprite2D = Make.Art("avatar_" + type);
                Make.Label(avatar, "lblCharacter", type.ToString());
                return avatar;
            });
        }
        // Kept so Board in Scenes can assign the row prefab without loading it.
        LeaderboardRow = Host.RegisterPrefab("Leaderboard/ItemLeaderboard", LeaderboardRowPrefab);
        // Runs last; it also fills Magnet and Shield.
        RegisterGamePlay();
    }

    static GameObject SoundManagerPrefab()
    {
        SoundManager sound = Make.Script<SoundManager>();
        sound.music = sound.gameObject.AddComponent<AudioSource>();
        sound.effect = sound.gameObject.AddComponent<AudioSource>();
        sound.intro = new AudioClip("intro");
        // Three clips, from which playBgRandom picks one.
        sound.backgrounds = new AudioClip[] { new AudioClip("bg_0"), new AudioClip("bg_1"), new AudioClip("bg_2") };
        sound.u_shoping = new AudioClip("u_shoping");
        sound.r_landing = new AudioClip("r_landing");
        sound.r_jump = new AudioClip("r_jump");
        sound.r_second_jump_boy = new AudioClip("r_second_jump_boy");
        sound.r_get_star_01 = new AudioClip("r_get_star_01");
        sound.r_get_star_02 = new AudioClip("r_get_star_02");
        sound.r_get_star_03 = new AudioClip("r_get_star_03");
        sound.r_get_star_04 = new AudioClip("r_get_star_04");
        return sound.gameObject;
    }

    /// <summary>PopupYesNo and PopupWarning: a window holding a title and a text.</summary>
    static GameObject Dialog<T>() where T : MonoBehaviour
    {
        T popup = Make.Script<T>();
        GameObject window = Make.Obj("Window", popup.gameObject);
        // Scaled to zero, the window starts collapsed.
        window.transform.localScale = Vector3.zero;
        UILabel title = Make.Label(window, "lblTitle");
        UILabel content = Make.Label(window, "lblContent");
        // Only PopupYesNo and PopupWarning are built through here; the test chooses whose fields
        // get the window and labels.
        if (popup is PopupYesNo)
        {
            (popup as PopupYesNo).UIObj = window;
            (popup as PopupYesNo).lblTitle = title;
            (popup as PopupYesNo).lblContent = content;
        }
        else
        {
            (popup as PopupWarning).UIObj = window;
            (popup as PopupWarning).lblTitle = title;
            (popup as PopupWarning).lblContent = content;
        }
        return popup.gameObject;
    }

    static GameObject ItemGamePrefab()
    {
        // Named itemGame, after its path, rather than after the class.
        ItemGame item = Make.Script<ItemGame>(null, "itemGame");
        item.spItem = Make.Sprite2D(item.gameObject, "Icon");
        item.spIconType = Make.Sprite2D(item.gameObject, "PriceIcon", Make.Art("coin"));
        item.lblPrice = Make.Label(item.gameObject, "lblPrice");
        item.lblDesc = Make.Label(item.gameObject, "lblDesc");
        item.numItemObj = Make.Obj("Count", item.gameObject);
        item.lblNumItem = Make.Label(item.numItemObj, "lblNumItem");
        // The count starts hidden.
        item.numItemObj.SetActive(false);
        return item.gameObject;
    }

    static GameObject LeaderboardRowPrefab()
    {
        ItemLeaderboard row = Make.Script<ItemLeaderboard>();
        row.crownIcon = Make.Sprite2D(row.gameObject, "Crown");
        row.crownIcon_Label = Make.Label(row.gameObject, "lblRank");
        row.avatar_image = Make.Sprite2D(row.gameObject, "AvatarImage");
        row.avatar_lblUsername = Make.Label(row.gameObject, "lblUsername");
        row.avatar_lblScore = Make.Label(row.gameObject, "lblScore");
        row.iconVang = Make.Art("crown_gold");
        row.iconBac = Make.Art("crown_silver");
        row.iconDong = Make.Art("crown_bronze");
        return row.gameObject;
    }
}
