/*
 * Keeps the game manager's amok mode on exactly while this object is enabled.
 */
using UnityEngine;

public class AmokWhenActive : MonoBehaviour {


	void OnEnable () {

		GameManager.Instance.ToggleAmok (true);
	
	}
	
	void OnDisable () {

		GameManager.Instance.ToggleAmok (false);
	
	}


}
