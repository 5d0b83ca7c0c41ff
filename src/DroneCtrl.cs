/*
 * Turns the object about its vertical axis while left or right is held, easing the speed toward
 * 380 degrees per second.
 */
using UnityEngine;

public class DroneCtrl : MonoBehaviour {
	private int rotDir;
	private float rotSpeed = 1f;
	private float maxRotSpeed = 380;
	private float refe;

	void Update () {
		// Pressing both inputs together stops the turn and resets the speed.
		if(GameManager.Instance.Both()) {
			rotDir = 0;
			rotSpeed = 1f;
			return;
		}
		if(GameManager.Instance.Left()) rotDir = 1;
		else if(GameManager.Instance.Right()) rotDir = -1;
		else rotDir = 0;

		if(rotDir != 0) {
			rotSpeed = Mathf.SmoothDamp(rotSpeed , maxRotSpeed , ref refe, 0.25f);
			transform.Rotate(Vector3.up * rotDir * rotSpeed * Time.deltaTime);
		} else {
			// Releasing resets the speed, so each new turn starts slow.
			rotSpeed = 1f;
		}
	}
}
