/*
 * Keeps a scene-wide instance, set in Awake, that spawns the Magnet prefab as a child of a given
 * object and exposes the flight waypoint transforms.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {

	public static SkillManager I = null;

	public Object Magnet = null;
	public Transform[] fly_pos = null;

	void Awake(){
		I = this;
	}

	void Start () {
	}

	void Update () {
	}



	public GameObject AddMagnetto(GameObject pa){
		GameObject g = Instantiate(Magnet) as GameObject;
		g.transform.parent = pa.transform;
		g.transform.localScale =  Vector3.one;
		g.transform.localPosition = Vector3.zero;
		return g;
	}

}
