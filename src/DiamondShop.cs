/*
 * Handles the results of in-app purchases. Start initializes the purchase manager and subscribes
 * to its flow-finished event, and OnPurchaseFinished maps the purchased product id to a reward.
 * The remove-ads product sets the saved flag and reloads the current scene. Each diamond pack adds
 * its amount to the saved balance, refreshes the diamond bar and shows an alert.
 */
using UnityEngine;

public class DiamondShop : MonoBehaviour {

    void Start()
    {
        UM_InAppPurchaseManager.instance.Init();
        UM_InAppPurchaseManager.instance.addEventListener("on_purchase_flow_finished", OnPurchaseFinished);
    }

    void OnPurchaseFinished(CEvent e)
    {
        UM_PurchaseResult result = e.data as UM_PurchaseResult;

        if (result.isSuccess)
        {
            // The amount stays 0 for the remove-ads product and for any id not listed, so the
            // reward block below is skipped for them. For example, the 190 pack adds 190 to the
            // saved diamonds.
            int diamond = 0;

            switch (result.product.id)
            {
                case "mivonex.animerun.removeads":
                    StUserInfo.RemoveAds = true;
                    Application.LoadLevel(Application.loadedLevelName);
                    break;
                case "mivonex.animerun.diamond60":
                    diamond = 60;
                    break;
                case "mivonex.animerun.diamond190":
                    diamond = 190;
                    break;
                case "mivonex.animerun.diamond320":
                    diamond = 320;
                    break;
                case "mivonex.animerun.diamond750":
                    diamond = 750;
                    break;
                case "mivonex.animerun.diamond1980":
                    diamond = 1980;
                    break;
                case "mivonex.animerun.diamond3800":
                    diamond = 3800;
                    break;
            }

            if (diamond > 0)
            {
                StUserInfo.Diamond += diamond;
                DiamondBar.Instance.reloadData();
                PopupManager.Alert(string.Format("You just buy {0} Diamonds.",diamond));
            }
        }
        else
        {
            // A failed result that carries a product id shows a localized warning. A failure
            // without a product shows nothing.
            if (result.product!=null && result.product.id != null)
            {
                PopupManager.Warning(null, Localization.Get("TEXT_ID_TopWindow_new_3_210"), Localization.Get("User Cancelled(-1005)"), 1f);
            }
        }
    }
}
