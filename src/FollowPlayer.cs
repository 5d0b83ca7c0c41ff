/*
 * Each frame, copies the player's position, rotation and velocity onto this object, as each flag
 * allows.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public float heightLayer = 74f;
	public bool followRotation;
	public bool followPosition = true;
	public bool followVelocity;
	public Rigidbody rb;
	private Vector3 wantedPos = Vector3.zero;

	void Update() {
		if(followPosition) {
			wantedPos = GameManager.Instance.getPlayerPos();
			// Height is pinned to heightLayer, 74 by default, so only x and z follow the player.
			wantedPos.y = heightLayer;
			transform.position = wantedPos;
		}
		if(followRotation) {
			transform.rotation = GameManager.Instance.getPlayerTransform().rotation;
		}
		// rb must be assigned whenever followVelocity is on.
		if(followVelocity) {
			rb.velocity = GameManager.Instance.getPlayerVelocity();
		}
	}
}
