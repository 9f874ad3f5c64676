/*
 * Restores the character shop from saved user data. Start clears the highlight on every entry
 * except the saved selection, marks owned characters as bought and highlights the saved one.
 * ItemCharacter calls unSelectedAll again whenever the player picks a different character.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterShop : Singleton<CharacterShop>
{
	public List<ItemCharacter> characters;

    void Start()
    {
        unSelectedAll(StUserCharacters.CharacterSelected);

        if (characters != null)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                if (StUserCharacters.hasCharacter(characters[i].characterType))
                {
                    characters[i].setBought();
                }

                if (StUserCharacters.CharacterSelected == characters[i].characterType)
                {
                    characters[i].setSelected(true);
                }
            }
        }
    }

	/// <summary>
	/// The entry whose type equals exceptType is left untouched, so its highlight is kept instead
	/// of being switched off and on again.
	/// </summary>
	public void unSelectedAll(CharacterType exceptType)
	{
		for(int i = 0 ; i < characters.Count ; i ++)
		{
			if(characters[i].characterType != exceptType)
			{
				characters[i].setSelected(false);
			}
		}
	}

}
