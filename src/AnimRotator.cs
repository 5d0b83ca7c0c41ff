using UnityEngine;

// Turns its transform about y at speed degrees a second: forward, backward or not at all
public class AnimRotator : MonoBehaviour {

	public float speed = 30f;
	int direction = 0;

	public void Play () {
		direction = 1;
	}

	public void PlayBackwards () {
		direction = -1;
	}

	public void Pause () {
		direction = 0;
	}

	void Update () {
		transform.Rotate (Vector3.up * speed * direction * Time.deltaTime);
	}
}
