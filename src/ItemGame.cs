/*
 * Represents one consumable item in the item shop, filled from a JSON node by assignData. Buying
 * pays with coins or diamonds through canBuyAndPay, adds one unit to the saved item count, and
 * refreshes the count badge and currency bars. When the balance is too low, a prompt offers to
 * open the matching currency shop.
 */
using UnityEngine;

public class ItemGame : MonoBehaviour
{
    public UI2DSprite spItem;

    public UILabel lblPrice;
    public UILabel lblDesc;

    public UI2DSprite spIconType;

    public GameObject numItemObj;
    public UILabel lblNumItem;

    public int id;
    public string itemName;
    public string desc;
    public int price; //price
    public PriceType type; //paymant type

    public void onClickBuy()
    {
        if (canBuyAndPay())
        {
            SoundManager.playOneShot(SoundManager.Instance.u_shoping);
            PopupManager.Alert(string.Format(Localization.Get("TEXT_ID_InGame_new_3_7234"), price, getTypeString(), itemName));
            StUserItems.addItems(id, 1);
            reloadNumber();
        }
        else
        {
            string content = string.Format(Localization.Get("TEXT_ID_InGame_new_3_7232"), getTypeString());
            PopupYesNo pop1 = PopupManager.Asking(null, Localization.Get("TEXT_ID_TopWindow_new_3_969"), content);
            pop1.onClickYes = onClickYes;
        }

        Debug.Log(string.Format("Buy item game itemId: {0}, price {1}, type: {2}", id, price, type));
    }

    /// <summary>
    /// The count badge is only ever switched on here. An item with no saved data or a zero count
    /// keeps whatever badge state the prefab had.
    /// </summary>
    public void reloadNumber()
    {
        ItemData data = StUserItems.getItem(id);
        if (data != null && data.num > 0)
        {
            NGUITools.SetActive(numItemObj, true);
            lblNumItem.text = data.num.ToString();
        }

        CoinBar.Instance.reloadData();
        DiamondBar.Instance.reloadData();
    }
    #region yes no popup buy items
    public void onClickYes()
    {
        switch (type)
        {
            case PriceType.Coin:
                Application.LoadLevel("CoinShop");
                break;
            case PriceType.Diamond:
                Application.LoadLevel("DiamondShop");
                break;
        }
    }
    #endregion

    public string getTypeString()
    {
        return type == PriceType.Coin ? "Coins" : "Diamond";
    }

    /// <summary>
    /// A price type other than Coin or Diamond pays nothing and returns false. For example, price
    /// 50 in diamonds with 30 held leaves the balance at 30 and returns false.
    /// </summary>
    public bool canBuyAndPay()
    {
        bool isPaid = false;

        switch (type)
        {
            case PriceType.Coin:

                if (StUserInfo.Coin >= price)
                {
                    StUserInfo.Coin -= price;
                    isPaid = true;
                }
                break;
            case PriceType.Diamond:
                if (StUserInfo.Diamond >= price)
                {
                    StUserInfo.Diamond -= price;
                    isPaid = true;
                }
                break;
        }

        return isPaid;
    }

    /// <summary>
    /// Only keys with a non-empty JSON value overwrite the current fields, so missing keys keep the
    /// prefab defaults. The price and description labels and the count badge are then refreshed,
    /// and true is returned in every case.
    /// </summary>
    public bool assignData(SimpleJSON.JSONNode jsonNode)
    {
        if (!string.IsNullOrEmpty(jsonNode["id"].Value))
        {
            id = jsonNode["id"].AsInt;
        }

        if (!string.IsNullOrEmpty(jsonNode["name"].Value))
        {
            itemName = jsonNode["name"].Value;
        }
        if (!string.IsNullOrEmpty(jsonNode["desc"].Value))
        {
            desc = jsonNode["desc"].Value;
        }
        if (!string.IsNullOrEmpty(jsonNode["price"].Value))
        {
            price = jsonNode["price"].AsInt;
        }
        if (!string.IsNullOrEmpty(jsonNode["type"].Value))
        {
            // The type is read as the integer value of PriceType. Only Diamond swaps the currency
            // icon; other types keep the prefab icon.
            type = (PriceType)jsonNode["type"].AsInt;

            if (type == PriceType.Diamond)
            {
                spIconType.sprite2D = IconShopManager.Instance.getSprite("UI_icon2_59");
            }
        }

        if (!string.IsNullOrEmpty(jsonNode["sprite"].Value))
        {
            Sprite tmp = IconShopManager.Instance.getSprite(jsonNode["sprite"].Value);
            // An unknown sprite name keeps the prefab sprite. A found sprite also resizes the
            // widget to the sprite rect, so a 128 by 96 rect gives a 128 by 96 widget.
            if (tmp != null)
            {
                spItem.sprite2D = tmp;

                spItem.width =(int) tmp.rect.width;
                spItem.height = (int)tmp.rect.height;
            }
        }

        lblPrice.text = StUtil.convertString(price);
        lblDesc.text = desc.ToString();
        reloadNumber();
        return true;
    }
}
