using UnityEngine;

// Each Play moves the transform to its other side: from its start to start + offset, and back
public class AnimMover : MonoBehaviour {

	public Vector3 offset = new Vector3 (40f, 0f, 0f);
	public float speed = 40f;
	Vector3 startPos;
	bool atOtherSide = false;

	void Awake () {
		startPos = transform.localPosition;
	}

	public void Play () {
		atOtherSide = !atOtherSide;
	}

	void Update () {
		Vector3 target = atOtherSide ? startPos + offset : startPos;
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, target, speed * Time.deltaTime);
	}
}
