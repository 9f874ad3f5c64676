/*
 * Once a target is set, the coin moves toward it by a fixed 0.4 units each frame. When the summed
 * x and y gap drops below 0.25, it is credited to the player.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public int VALUE;
    public Transform target;
    public Vector3 v;

    public CoinType COIN_TYPE;
    public CoinType COIN_IMG;

    void Update()
    {
        if (target != null)
        {
            // tween to player
           v = target.transform.position - this.transform.position;
            if ((Mathf.Abs(v.x) + Mathf.Abs(v.y)) < 0.25f)
            {
                Player.I.GetCoin(this);
                Destroy(this.gameObject);
            }
            v.Normalize();
            v = v / 2.5f;
            this.transform.Translate(v);
        }
    }

    public void ItweenDone()
    {

    }
}
