/*
 * Trades diamonds for coins. onClickBuy asks for confirmation, and on yes the coins are added and
 * the diamond price subtracted when the balance covers it. Otherwise a second prompt offers to
 * open the diamond shop.
 */
using UnityEngine;

public class ItemCoin : MonoBehaviour
{
    public int numCoin;
    public int price;

    private PopupYesNo popup;

    public void onClickBuy()
    {
        popup = PopupManager.Asking(null, string.Empty, string.Format("Buy {0} Coins now?", StUtil.convertString(numCoin)));
        popup.onClickYes = onClickYes;
    }
    public void onClickYes()
    {
        if (StUserInfo.Diamond >= price)
        {
            StUserInfo.Coin += numCoin;
            StUserInfo.Diamond -= price;
            CoinBar.Instance.reloadData();
            DiamondBar.Instance.reloadData();
            PopupManager.Alert(string.Format("You spent {0} Diamonds on {1} Coins", price, StUtil.convertString(numCoin)));
        }
        else
        {
            // The first popup is hidden before asking again, because PopupManager.Asking returns
            // null while a yes-no popup is still flagged open.
            popup.hidePopup();
            PopupYesNo pop = PopupManager.Asking(null,  string.Empty, Localization.Get("TEXT_ID_InGame_new_3_723"));
            pop.onClickYes = onClickYesBuyDiamond;
        }
    }

    public void onClickYesBuyDiamond()
    {
        Application.LoadLevel("DiamondShop");
    }
}
