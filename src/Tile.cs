using UnityEngine;

public class Tile : MonoBehaviour
{

	public Transform[] COIN_POS;
	public int[] COIN_LENGTH;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
