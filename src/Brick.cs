using UnityEngine;

public class Brick : MonoBehaviour
{
	/// <summary>
	/// Public tuning value; this class reads it nowhere.
	/// </summary>
	public float RATIO_FORCE = 1;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
