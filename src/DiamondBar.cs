/*
 * Shows the diamond count once at Start. Other code must call reloadData to refresh it, and a
 * click opens DiamondShop unless that scene is already loaded.
 */
using UnityEngine;

public class DiamondBar : Singleton<DiamondBar>
{
    public UILabel lblDiamond;

    void Start()
    {
        reloadData();
    }

    public void reloadData()
    {
        // If the label is unassigned, nothing is written.
        if (lblDiamond != null)
        {
            lblDiamond.text = StUserInfo.Diamond.ToString();
        }
    }

    public void onClick()
    {
        if (Application.loadedLevelName != "DiamondShop")
        {
            Application.LoadLevel("DiamondShop");
        }
    }
}
