/*
 * delay seconds after Start, spawns the bomb prefab at this position and deactivates this object.
 */
using UnityEngine;

public class BombPrepare : MonoBehaviour {

	public GameObject bomb;
	public float delay = 0.7f;



	void Start () {

		Invoke ("Bomb", delay);
	
	}
	

	void Bomb () {

		Instantiate (bomb, transform.position, Quaternion.identity);

		gameObject.SetActive (false);
	
	}


}
