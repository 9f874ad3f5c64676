/*
 * Drives the end-of-run panel through the singleton. EndGame shows the panel and stores distance
 * and bonus in GameInfo, and Hide turns the panel off. Restart unpauses the game, hides the panel
 * and loads the EndGame scene after three seconds. Revive spends 20 diamonds and calls
 * Player.I.Revive; without enough diamonds, a warning offers the diamond shop.
 */
using UnityEngine;
using System.Collections;

public class PopupEndGame : Singleton<PopupEndGame>
{
    public GameObject contentObj;

    public static void EndGame(int distance,int bonus)
    {
        NGUITools.SetActive(Instance.contentObj, true);
        GameInfo.Instance.distance = distance;
        GameInfo.Instance.bonus = bonus;
        Debug.Log(GameInfo.Instance.distance);
    }

    public static void Hide()
    {
        NGUITools.SetActive(Instance.contentObj, false);
    }

    public void onClickRestart()
    {
        Debug.Log("Asdasd sdfds ");
        GamePlay.IS_PAUSE_GAME = false;
        StartCoroutine(ShowEndGamePopup());
        Hide();
    }

    private IEnumerator ShowEndGamePopup()
    {
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("EndGame");
    }

    public void onClickRevive()
    {
        if (StUserInfo.Diamond >= 20)
        {
            StUserInfo.Diamond -= 20;
            Player.I.Revive(5f);
            Hide();
        }
        else
        {
            string text = string.Format(Localization.Get("TEXT_ID_InGame_new_3_7232"), "Diamonds");
            PopupWarning pop = PopupManager.Warning(null, "Note", text, 0.5f);
            // Warning returns null while another warning is already open, so the callback is
            // attached only when a popup was actually created.
            if (pop != null)
            {
                pop.onClickYes = onClickYesInsufficient;
            }
        }
    }

    public void onClickYesInsufficient()
    {
        Application.LoadLevel("DiamondShop");
    }
}
