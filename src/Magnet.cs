/*
 * A component whose start, per-frame and 2D trigger handlers are all empty.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {

	void Start () {
	}

	void Update () {

	}

	void OnTriggerEnter2D(Collider2D o){
	}

}
