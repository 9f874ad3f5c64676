/*
 * Item button that pulses its background between grey and white and drains a loading fill each
 * physics step. It removes itself on timeout or click and calls the matching delegate.
 */
using UnityEngine;

public class ButtonItem : MonoBehaviour
{
	public delegate void OnClickUse ();
	public delegate void OnTimeOut ();

	public UI2DSprite spSprite;
	public UI2DSprite spIcon;
	public UI2DSprite spLoading;
	public OnClickUse onClickUse;
	public OnTimeOut onTimeOut;

	public float countCoclor = 255;
	private float d = 8;

	void FixedUpdate ()
	{
		// Brightness moves 8 per step and bounces: it clamps at 255 and turns down, and clamps at
		// 150 and turns up.
		if (d > 0) {
			countCoclor += d;
			if (countCoclor >= 255) {
				countCoclor = 255;
				d = -d;
			}
		} else {
			countCoclor += d;
			if (countCoclor < 150) {
				countCoclor = 150;
				d = -d;
			}
		}

		// Draining 0.008 per step empties a full fill in about 125 physics steps.
		if (spLoading.fillAmount > 0) {
			spLoading.fillAmount -= 0.008F;
		} else {
			Destroy (gameObject);
			if (onTimeOut != null) {
				onTimeOut ();
			}
		}

		spSprite.color = new Color (countCoclor / 255, countCoclor / 255, countCoclor / 255);
	}

	public void setSprite (ItemType type)
	{
		spIcon.sprite2D = IconShopManager.getSpriteItem (type);
	}

	public void onClicKBtn ()
	{
		if (onClickUse != null) {
			onClickUse ();
			Destroy (gameObject);
		}
		Debug.Log ("onClickUse");
	}
}
