/*
 * Provides a central popup service that survives scene loads. Instance lazily instantiates a
 * manager prefab from resources and marks it DontDestroyOnLoad. Its Update routes Escape presses
 * by scene name to a quit dialog, a return-to-start dialog, or a direct load of StartGame. Asking,
 * Alert and Warning instantiate cached prefabs under the object named "Camera". Only one yes-no
 * popup and one warning can be open at a time, tracked by isYesNo and isWarning, which the popups
 * clear when hidden or destroyed; alerts can stack.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    private static PopupManager _instance;
    private static Object popupYesNoObj;
    private static Object popupAlertObj;
    private static Object popupWarningObj;
    public static PopupYesNo popupYesNo;
    public static PopupAlert popupAlert;
    public static PopupWarning popupWarning;

    private static object _lock = new object();
    public static bool isAsking = false;
    public static bool isYesNo = false;
    public static bool isWarning = false;
    /// <summary>
    /// Every popup created here gets this shared local z.
    /// </summary>
    private static int posZPopup = -10;
    public bool pressKeyDownBack = false;

    /// <summary>
    /// Touching Instance creates the manager if needed, so its Update starts running each frame;
    /// one Update pass also runs immediately.
    /// </summary>
    public static void Init()
    {
        Instance.Update();
    }

    public static PopupManager Instance
    {
        get
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    Object obj = Resources.Load("Popup/PopupManager");
                    // If the prefab cannot be loaded, Instance returns null.
                    if (obj != null)
                    {
                        GameObject objGame = Instantiate(obj) as GameObject;
                        if (objGame != null)
                        {
                            _instance = objGame.GetComponent<PopupManager>();
                            DontDestroyOnLoad(_instance.gameObject);
                        }
                    }
                }
                return _instance;
            }
        }
    }


    void Update()
    {
        // One press triggers one back action: pressKeyDownBack is set on key down and cleared only
        // on key up, so holding the key does nothing more.
        if (!pressKeyDownBack && Input.GetKeyDown(KeyCode.Escape))
        {
            pressKeyDownBack = true;
            onClickBack();
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            pressKeyDownBack = false;
        }
    }

    /// <summary>
    /// StartGame asks whether to quit the application, GamePlay asks whether to return to
    /// StartGame, and any other scene loads StartGame directly.
    /// </summary>
    public void onClickBack()
    {
        string staName = Application.loadedLevelName;
        switch (staName)
        {
            case "StartGame":
                AskingExit();
                break;
            case "GamePlay":
                AskingBackMapDetail();
                break;
            default:
                Application.LoadLevel("StartGame");
                break;
        }
    }

    public void AskingExit()
    {
        // isAsking stops a second quit dialog from opening while the first is still waiting for an
        // answer.
        if (!isAsking)
        {  
            isAsking = true;
            MobileNativeDialog dialog = new MobileNativeDialog(string.Empty, "Do you want to quit?");
            dialog.addEventListener("complete", OnAskingExitClose);
        }
    }

    public void AskingBackMapDetail()
    {
        MobileNativeDialog dialog = new MobileNativeDialog(string.Empty, "Do you want to quit?");
        dialog.addEventListener("complete", OnAskingBackMapDetail);
    }

    void OnAskingBackMapDetail(CEvent e)
    {
        e.dispatcher.removeEventListener("complete", OnAskingBackMapDetail);

        switch ((MNDialogResult)e.data)
        {
            case MNDialogResult.YES:
                Application.LoadLevel("StartGame");
                break;
            case MNDialogResult.NO:
                break;
        }
    }

    private void OnAskingExitClose(CEvent e)
    {
        // The event is ignored unless a quit dialog is flagged. Otherwise the handler unsubscribes
        // itself, quits on Yes, and clears the flag so Escape can ask again.
        if (isAsking)
        {
            e.dispatcher.removeEventListener("complete", OnAskingExitClose);
            switch ((MNDialogResult)e.data)
            {
                case MNDialogResult.YES:
                    Application.Quit();
                    break;
                case MNDialogResult.NO:
                    break;
            }
            isAsking = false;
        }
    }

    private void OnRatePopUpClose(CEvent e)
    {
        e.dispatcher.removeEventListener("complete", OnRatePopUpClose); 
        // Every rate-dialog answer quits the application; the Rated answer first calls
        // StUtil.ClickRate.
        switch ((MNDialogResult)e.data)
        {
            case MNDialogResult.RATED:
                StUtil.ClickRate(this);
                Application.Quit();
                break;
            case MNDialogResult.REMIND:
                Application.Quit();
                break;
            case MNDialogResult.DECLINED:
                Application.Quit();
                break;
        }
        isAsking = false;
    }

    #region popup yes no
    /// <summary>
    /// Asking the specified disactive, title, content and pos.
    /// </summary>
    /// <returns>The asking.</returns>
    /// <param name="disactive">Disactive.</param>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="pos">Position </param>
    public static PopupYesNo Asking(GameObject disactive, string title, string content, Vector3 pos = default(Vector3))
    {
        // Returns null while a yes-no popup is already open or when the prefab is missing, so that
        // request gets no popup.
        if (!isYesNo)
        {
            if (popupYesNoObj == null)
            {
                popupYesNoObj = Resources.Load("Popup/PopupYesNo");
            }

            if (popupYesNoObj != null)
            {
                GameObject go = Instantiate(popupYesNoObj) as GameObject;
                GameObject obj = GameObject.Find("Camera");

                if (disactive == null)
                {
                    // When no object is given, the object named "GUI" is handed to showPopup,
                    // which passes it to StUtil.activateAllExcept with false.
                    disactive = GameObject.Find("GUI");
                }

                if (obj != null)
                {
                    go.transform.parent = obj.transform;
                }

                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                // pos supplies only x and y; z is always the shared depth. For example, pos (100,
                // 50, 7) places the popup at (100, 50, -10).
                go.transform.localPosition = new Vector3(pos.x, pos.y, posZPopup);
                PopupYesNo mPopupYesNo = go.GetComponent<PopupYesNo>();
                if (mPopupYesNo != null)
                {
					popupYesNo = mPopupYesNo;
                    mPopupYesNo.showPopup(obj, disactive, title, content);
                    isYesNo = true;
                    return mPopupYesNo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Both hidePopup and OnDestroy of a yes-no popup call this, so it can run twice for one popup;
    /// clearing an already false flag changes nothing.
    /// </summary>
    public static void OnCloseYesNoPopup()
    {
        isYesNo = false;
    }
    #endregion

    #region popup alert
    /// <summary>
    /// Alerts have no open flag, so each call creates another one at the camera origin; each alert
    /// destroys itself after its fade.
    /// </summary>
    public static void Alert(string content)
    {
        if (popupAlertObj == null)
        {
            popupAlertObj = Resources.Load("Popup/PopupAlert");
        }

        if (popupAlertObj != null)
        {
            GameObject go = Instantiate(popupAlertObj) as GameObject;
            GameObject obj = GameObject.Find("Camera");

            if (obj != null)
            {
                go.transform.parent = obj.transform;
            }

            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = new Vector3(0, 0, posZPopup);
            PopupAlert mPopupAlert = go.GetComponent<PopupAlert>();
            if (mPopupAlert != null)
            {
                mPopupAlert.showPopup(content);
            }
        }
    }
    #endregion

    #region popup warning
    public static PopupWarning Warning(GameObject disactive, string title, string content, float scale = 1.0f)
    {
        // Uses the same one-at-a-time rule as Asking, guarded by isWarning. The scale argument is
        // applied uniformly, so 0.5 shows the popup at half size.
        if (!isWarning)
        {
            if (popupWarningObj == null)
            {
                popupWarningObj = Resources.Load("Popup/PopupWarning");
            }

            if (popupWarningObj != null)
            {
                GameObject go = Instantiate(popupWarningObj) as GameObject;
                GameObject obj = GameObject.Find("Camera");

                if (disactive == null)
                {
                    disactive = GameObject.Find("GUI");
                }

                if (obj != null)
                {
                    go.transform.parent = obj.transform;
                }

                go.transform.localScale = new Vector3(scale, scale, scale);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localPosition = new Vector3(0, 0, posZPopup);
                PopupWarning mPopupWarning = go.GetComponent<PopupWarning>();
                if (mPopupWarning != null)
                {
                    popupWarning = mPopupWarning;
                    mPopupWarning.showPopup(obj, disactive, title, content);
                    isWarning = true;
                    return mPopupWarning;
                }
            }
        }
        return null;
    }

    public static void OnCloseWarningPopup()
    {
        isWarning = false;
    }
    #endregion
}
