/*
 * Sets up the start screen and its play buttons. Start plays the intro, initialises popups,
 * analytics and ads, and stores the bottom banner's id in PathData. The classic button spends a
 * heart to enter GamePlay, or, when no hearts are left, asks whether to open the heart shop.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {

    public GameObject GUIObj;

    public void Start()
    {
		SoundManager.playIntro();
        PopupManager.Init();
		GoogleAnalytics.StartTracking();
		GoogleAnalytics.Client.SendScreenHit("StartGame");

		// Init is skipped when the ad manager has already run it, for example on returning to this
		// scene.
		if(!UM_AdManager.instance.IsInited)
		{
			UM_AdManager.instance.Init();
		}
		
		PathData.adIdBanner = UM_AdManager.instance.CreateAdBanner(TextAnchor.LowerCenter);
    }

    public void onClickClassic()
    {
        if (StUserInfo.Heart > 0)
        {
            StUserDateTime.Instance.useOneHeart();
            Application.LoadLevel("GamePlay");

        }
        else
        {
            PopupYesNo popupMessage = PopupManager.Asking(GUIObj, Localization.Get("TEXT_ID_TopWindow_new_3_210"), Localization.Get("TEXT_ID_InGame_new_3_7231"));
            // The yes handler is attached only when a popup was actually created.
            if (popupMessage != null)
            {
                popupMessage.onClickYes = onClickOKBuyHeart;
            }
        }
    }

    public void onClickOKBuyHeart()
    {
        Application.LoadLevel("HeartShop");
    }

    public void onClickTurbo()
    {
        StUserInfo.Heart++;
    }
}
