using UnityEngine;

/// <summary>
/// Returns the bullet to its pool (deactivates it) on a hit with a masked layer or when its
/// lifetime ends.
/// </summary>
public class BulletDestroyScript : MonoBehaviour {

	public LayerMask mask;
	public float lifeTime = 3f;

	void OnEnable () {
		Invoke ("SelfDestruction", lifeTime);
	}

	void OnDisable () {
		CancelInvoke ("SelfDestruction");
	}

	void OnCollisionEnter (Collision other) {
		if (((1 << other.gameObject.layer) & mask) != 0) {
			SelfDestruction ();
		}
	}

	public void SelfDestruction () {
		gameObject.SetActive (false);
	}
}
