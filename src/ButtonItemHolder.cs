/*
 * Creates item buttons from a cached prefab under one shared holder and grid; clicking any of them
 * destroys every button made so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonItemHolder : Singleton<ButtonItemHolder>
{
	private static UnityEngine.Object buttonItemObj;
	public UIGrid grid;
	private List<ButtonItem> buttonItems = new List<ButtonItem>();

	public static ButtonItem CreateButton (ItemType type)
	{
		if (buttonItemObj == null) {
			buttonItemObj = Resources.Load ("GamePlay/ButtonItem");
		}
		if (buttonItemObj != null) {
			GameObject obj = UnityEngine.Object.Instantiate (buttonItemObj) as GameObject;
			obj.transform.parent = Instance.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localPosition = Vector3.zero;
			Instance.grid.Reposition ();
			ButtonItem btn = obj.GetComponent<ButtonItem> ();
			btn.setSprite (type);
			// Every button gets this handler, so using one item clears all the others; ButtonItem
			// destroys itself after invoking it.
			btn.onClickUse += Instance.onClickOneItem;
			Instance.buttonItems.Add (btn);
			return btn;
		}
		return null;
	}

	public void onClickOneItem ()
	{
		foreach(ButtonItem btn in buttonItems){
			// The list only grows, so entries may already be destroyed; Unity's null comparison
			// skips those.
			if (btn != null && btn.gameObject != null) {
				Destroy (btn.gameObject);
			}
		}
	}
}
