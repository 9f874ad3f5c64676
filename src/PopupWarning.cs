/*
 * Shows a single-button warning popup created by PopupManager.Warning. showPopup stores the
 * parent, passes the disactive object to StUtil.activateAllExcept with false, sets the texts and
 * scales the panel in. The yes button runs the optional callback and then hides the popup. Hiding
 * destroys it, calls the same helper on the parent with true, and clears the manager's warning
 * flag.
 */
using UnityEngine;

public class PopupWarning : MonoBehaviour
{
    public UILabel lblTitle;
    public UILabel lblContent;
    public GameObject UIObj;

    private GameObject parentObj;

    public delegate void OnClickYes();
    public OnClickYes onClickYes;

    void OnDestroy()
    {
        PopupManager.OnCloseWarningPopup();
    }

    public void MoveIn()
	{
		iTween.ScaleTo(UIObj, Vector3.one, 0.3f);
	}
	
	public void MoveOut()
	{
		iTween.ScaleTo(UIObj, Vector3.zero, 0.3f);
	}

    public void hidePopup()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
        StUtil.activateAllExcept(parentObj, true, string.Empty);
        PopupManager.OnCloseWarningPopup();
    }

    public void showPopup(GameObject parent, GameObject disactive, string title, string content)
    {
        this.parentObj = parent;

        if (disactive != null)
        {
            StUtil.activateAllExcept(disactive, false, string.Empty);
        }

        // A null title keeps the prefab's title text, while the content is always written.
        if (title != null)
        {
            lblTitle.text = title;
        }
        lblContent.text = content;

        MoveIn();
    }

    public void onClickBtnYes()
    {
        if (this.onClickYes != null)
        {
            onClickYes();
        }
        hidePopup();
    }

}
