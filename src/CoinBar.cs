/*
 * Shows the coin count once at Start. reloadData must be called again to refresh it, and a click
 * opens CoinShop unless that scene is already loaded.
 */
using UnityEngine;

public class CoinBar : Singleton<CoinBar> 
{
    public UILabel lblGold;

    void Start()
    {
        reloadData();
    }

    public void reloadData()
    {
        // An unassigned label simply leaves nothing shown.
        if (lblGold != null)
        {
            lblGold.text = StUserInfo.Coin.ToString();
        }
    }

    public void onClick()
    {
        if (Application.loadedLevelName != "CoinShop")
        {
            Application.LoadLevel("CoinShop");
        }
    }
}
