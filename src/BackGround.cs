using UnityEngine;

public class BackGround : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		// Picks one of the BackGround/0..2 prefabs; Range's upper bound is exclusive.
		int random = UnityEngine.Random.Range(0, 3);
		UnityEngine.Object prefab = Resources.Load ("BackGround/" + random);
		GameObject obj = UnityEngine.Object.Instantiate (prefab) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
	}

	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
