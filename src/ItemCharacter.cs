/*
 * Represents one purchasable character in the character shop. A click on an unowned entry tries to
 * pay its price in coins or diamonds. On success it refreshes the currency bars, records the
 * character as owned and makes it the selected character; otherwise it offers to open the matching
 * currency shop. A click on an owned entry only selects it, going through CharacterShop so the
 * other entries lose their highlight and the choice is saved.
 */
using UnityEngine;

public class ItemCharacter : MonoBehaviour
{
    public CharacterType characterType;
    public PriceType priceType;
    public int price;
    public bool isBought;

    public GameObject objSelect;
    public UI2DSprite bgNormal;
    public UI2DSprite bgSelected;

    public GameObject objPriceType;
    public UILabel lblPrice;

    public void onClick()
    {
        if (!isBought)
        {
            if (canBuyAndPay())
            {
                PopupManager.Alert(string.Format(Localization.Get("TEXT_ID_InGame_new_3_7234"), price, getTypeString(), characterType));
                // The balance was already reduced inside canBuyAndPay, so refreshing the bars here
                // shows the new amounts.
                reloadNumber();
                setBought();

                StUserCharacters.addCharacter(characterType);
                setRealSelected();
            }
            else
            {
                string content = string.Format(Localization.Get("TEXT_ID_InGame_new_3_7232"), getTypeString());
                PopupYesNo pop1 = PopupManager.Asking(null, Localization.Get("TEXT_ID_TopWindow_new_3_969"), content);
                pop1.onClickYes = onClickYes;
            }
        }
        else
        {
            setRealSelected();
        }
    }

    /// <summary>
    /// Checks and pays in one step. With price 100 and 250 coins, the coins drop to 150 and true is
    /// returned; with 80 coins nothing changes and false is returned. The Redeem price type never
    /// pays: it loads the Redeem scene and returns false.
    /// </summary>
    public bool canBuyAndPay()
    {
        // Resetting the flag here keeps isBought false whenever the payment fails.
        isBought = false;

        switch (priceType)
        {
            case PriceType.Coin:

                if (StUserInfo.Coin >= price)
                {
                    StUserInfo.Coin -= price;
                    isBought = true;
                }
                break;
            case PriceType.Diamond:
                if (StUserInfo.Diamond >= price)
                {
                    StUserInfo.Diamond -= price;
                    isBought = true;
                }
                break;
            case PriceType.Redeem:
                Application.LoadLevel("Redeem");
                break;
        }

        return isBought;
    }
    #region yes no popup buy items
    public void onClickYes()
    {
        switch (priceType)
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

    /// <summary>
    /// Any price type other than Coin, including Redeem, reads as "Diamond".
    /// </summary>
    public string getTypeString()
    {
        return priceType == PriceType.Coin ? "Coins" : "Diamond";
    }

    public void onClickUse()
    {
    }

    #region reload number
    public void reloadNumber()
    {
        CoinBar.Instance.reloadData();
        DiamondBar.Instance.reloadData();
    }
    #endregion

    public void setSelected(bool selected)
    {
        if (objSelect != null)
        {
            NGUITools.SetActive(objSelect, selected);
        }

        // bgNormal is only checked here and never changed; only the selected background is
        // toggled.
        if (bgNormal != null && bgSelected != null)
        {
            bgSelected.enabled = selected;
        }
    }

    public void setBought()
    {
        isBought = true;
        NGUITools.SetActive(objPriceType, false);
        lblPrice.text = "Use";
    }

    /// <summary>
    /// Clears the other entries through the shop, highlights this entry and saves its type as the
    /// selected character.
    /// </summary>
    public void setRealSelected()
    {
        CharacterShop.Instance.unSelectedAll(characterType);
        setSelected(true);
        StUserCharacters.CharacterSelected = characterType;
    }
}
