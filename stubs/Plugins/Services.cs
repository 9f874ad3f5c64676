// Plain stand-ins for the services the game calls: native dialogs (the host answers the open one),
// ads, in-app billing (the store answers unpaid) and analytics. Each logs what it is asked to do.
using UnityEngine;

public enum MNDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}

/// <summary>A yes/no dialog; it waits until the host answers it, then dispatches "complete".</summary>
public class MobileNativeDialog : EventDispatcher
{
    static MobileNativeDialog open;

    public MobileNativeDialog(string title, string message)
    {
        Debug.Log(("dialog: " + title + " ").TrimEnd() + " " + message + " (answer yes|no)");
        open = this;
    }

    public static bool IsOpen
    {
        get { return open != null; }
    }

    /// <summary>The host's answer to the open dialog.</summary>
    public static void Answer(MNDialogResult result)
    {
        MobileNativeDialog dialog = open;
        open = null;
        if (dialog != null)
        {
            dialog.dispatch("complete", result);
        }
    }
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
    int banners;

    public bool IsInited { get; private set; }

    public void Init()
    {
        IsInited = true;
    }

    public int CreateAdBanner(TextAnchor anchor)
    {
        banners++;
        Debug.Log("ad banner " + banners + " at " + anchor);
        return banners;
    }

    public void StartInterstitialAd()
    {
        Debug.Log("interstitial ad");
    }
}

public class UM_InAppProduct
{
    public string id { get; private set; }

    public UM_InAppProduct(string id)
    {
        this.id = id;
    }
}

public class UM_PurchaseResult
{
    public bool isSuccess { get; private set; }
    public UM_InAppProduct product { get; private set; }

    public UM_PurchaseResult(UM_InAppProduct product, bool isSuccess)
    {
        this.product = product;
        this.isSuccess = isSuccess;
    }
}

/// <summary>No store is here: every purchase finishes unpaid, unless a test's own call says otherwise.</summary>
public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    /// <summary>Set only by a test, to see what a paid purchase does.</summary>
    public bool TestAnswersPaid { get; set; }

    public void Init()
    {
    }

    public void Purchase(string productId)
    {
        Debug.Log("purchase " + productId + (TestAnswersPaid ? ": paid" : ": not paid"));
        dispatch("on_purchase_flow_finished", new UM_PurchaseResult(new UM_InAppProduct(productId), TestAnswersPaid));
    }
}

public class GoogleAnalyticsClient
{
    public void SendScreenHit(string screenName)
    {
        Debug.Log("analytics: screen " + screenName);
    }
}

public static class GoogleAnalytics
{
    public static GoogleAnalyticsClient Client = new GoogleAnalyticsClient();

    public static void StartTracking()
    {
        Debug.Log("analytics: tracking");
    }
}
