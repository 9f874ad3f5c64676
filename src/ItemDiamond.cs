/*
 * Starts an in-app purchase whose product id ends with numDiamond; DiamondShop handles the
 * finished purchase and grants the diamonds.
 */
using UnityEngine;

public class ItemDiamond : MonoBehaviour {

    public int numDiamond;
    public int price;

    public void onClickBuy()
    {
        UM_InAppPurchaseManager.instance.Purchase(string.Format("mivonex.animerun.diamond{0}",numDiamond));
    }
}
