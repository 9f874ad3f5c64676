/*
 * Turns the monster around on contact with tiles, bricks, things or dangers, and mirrors its x
 * scale to face the new direction.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
	bool IS_LEFT_DIRECTION = true;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
       
	}

    bool first_time;

    void OnCollisionEnter2D(Collision2D o)
    {
        if (o.gameObject.tag == "tile" || o.gameObject.tag == "brick" || o.gameObject.tag == "thing" || o.gameObject.tag == "danger")
        {
            // The first such collision is ignored; only later ones flip the direction.
            if (!first_time)
            {
                first_time = true;
                return;
            }
            IS_LEFT_DIRECTION = !IS_LEFT_DIRECTION;
            if (IS_LEFT_DIRECTION)
            {
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }
    
}
