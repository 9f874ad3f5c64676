/*
 * Lays the background sprites end to end, then each physics step shifts them by a fraction of the
 * camera's movement. Any sprite that falls far enough behind the camera wraps to the front of the
 * strip, so a few sprites cover endless scrolling.
 */
using UnityEngine;

public class BackGroundGroup : MonoBehaviour
{
	public SpriteRenderer[] SPRITE;

	private float D = 0;
	private float D_FOR_CHECK = 0;
	public float DISTANCE = 0;
	public float V_RATIO = 0.5f;

	private Vector3 myV = Vector3.zero;

	// Use this for initialization
	void Awake ()
	{
		this.D = 0;
		for (int i = 0; i < SPRITE.Length; i++) {
			SPRITE[i].transform.localPosition = new Vector3(D, 0, 0);
			D += SPRITE[i].sprite.bounds.size.x + DISTANCE;
		}
		// The wrap threshold is a third of the strip; three 10-wide sprites with DISTANCE 0 give D
		// = 30 and a threshold of 10.
		this.D_FOR_CHECK = this.D / 3;
	}

	void Start ()
	{

	}

	// Update is called once per frame
	void FixedUpdate ()
	{
        if (GamePlay.IS_PAUSE_GAME)
            return;
		this.myV.x = GamePlay.I.CAM_D_X * V_RATIO;

		for (int i = 0; i < SPRITE.Length; i++) {

			this.SPRITE[i].transform.Translate(myV);
			if (this.SPRITE[i].transform.localPosition.x < 
			    GamePlay.I.CAM.transform.localPosition.x - this.D_FOR_CHECK) {
				this.SPRITE[i].transform.localPosition =
					new Vector3(this.SPRITE[i].transform.localPosition.x + this.D,
					            this.SPRITE[i].transform.localPosition.y,
					            this.SPRITE[i].transform.localPosition.z);
			}
		}
	}
}
