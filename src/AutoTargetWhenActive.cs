/*
 * Keeps the game manager's auto targeting switched on for as long as this object stays enabled.
 */
using UnityEngine;

public class AutoTargetWhenActive : MonoBehaviour {


	void OnEnable () {

				GameManager.Instance.ToggleAutoTarget (true);
	
		}

	void OnDisable () {

				GameManager.Instance.ToggleAutoTarget (false);
	
		}
}
