/*
 * One button shows a fixed warning popup; the other opens the CharacterShop scene.
 */
using UnityEngine;

public class ButtonUnSupport : MonoBehaviour {

    public GameObject objGUI;

    public void onClick()
    {
        PopupManager.Warning(objGUI, "Note", "This function will be support in next version!", 1f);
    }

    public void onClickCharacters()
    {
        Application.LoadLevel("CharacterShop");
    }
}
