/*
 * Shows a short-lived message. showPopup sets the text and starts a coroutine that waits three
 * seconds and then sets the fade flag. From then on, each FixedUpdate lowers the panel alpha by
 * 0.1, about ten steps from full opacity, and the object is destroyed once alpha is no longer
 * above zero.
 */
using UnityEngine;
using System.Collections;

public class PopupAlert : MonoBehaviour
{
    public UILabel lblContent;
    public UIPanel uiPanel;

    private bool moveOut = false;

    void FixedUpdate()
    {
        if (moveOut)
        {
            if (uiPanel.alpha > 0)
            {
                uiPanel.alpha -= 0.1f;
            }
            else
            {
                moveOut = false;
                Destroy(gameObject);
            }
        }
    }

    public void MoveIn()
    {
        StartCoroutine(MoveOut());
    }

    public IEnumerator MoveOut()
    {
        yield return new WaitForSeconds(3);
        this.moveOut = true;
    }

    public void showPopup(string content)
    {
        lblContent.text = content;
        MoveIn();
    }
}
