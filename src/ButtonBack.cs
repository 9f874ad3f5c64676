/*
 * Handles the back button. In the StartGame scene it defers to the popup manager; in any other
 * scene it returns to StartGame.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour 
{
    public void onClickBack()
    {
        string name = Application.loadedLevelName;
        switch (name)
        {
            case "StartGame":
                PopupManager.Instance.onClickBack();
				break;
            default:
                Application.LoadLevel("StartGame");
                break;
        }
        
    }
}
