using UnityEngine;

/// <summary>
/// Characters owned and the one selected, kept in PlayerPrefs. The first is owned from the start.
/// </summary>
public class StUserCharacters
{
    public static CharacterType CharacterSelected
    {
        get { return (CharacterType)PlayerPrefs.GetInt("CharacterSelected", 0); }
        set { PlayerPrefs.SetInt("CharacterSelected", (int)value); }
    }

    public static int CharacterId
    {
        get { return (int)CharacterSelected; }
    }

    public static bool hasCharacter(CharacterType type)
    {
        return (int)type == 0 || PlayerPrefs.GetInt("Character" + (int)type, 0) == 1;
    }

    public static void addCharacter(CharacterType type)
    {
        PlayerPrefs.SetInt("Character" + (int)type, 1);
    }
}
