/*
 * A single heart sprite whose fill HeartBar sets. After its effect animation, onHeartEffectDone
 * hands control back to HeartBar to animate another heart.
 */
using UnityEngine;

public class HeartElement : MonoBehaviour
{
	private Animator anim;
	public UI2DSprite spHeart;

	void Start()
	{
		anim = this.GetComponent<Animator>();
	}
	public void setHeart(float value)
	{
		spHeart.fillAmount = value;
	}

	public void effect()
	{
		// anim is null when there is no Animator, and then nothing plays.
		if (anim != null)
		{
			anim.Play("effect");
		}
	}

	public void onHeartEffectDone()
	{
		HeartBar.Instance.onHeartEffectDone();
    }
}
