using UnityEngine;

// Lightning beam: a line from this object to the target for the given time
public class Salama : MonoBehaviour {

	public LineRenderer line;
	Transform target;

	public void Strike (Transform tgt, float duration) {
		target = tgt;
		line.SetVertexCount (2);
		line.enabled = true;
		Draw ();
		CancelInvoke ("Hide");
		Invoke ("Hide", duration);
	}

	void Update () {
		if (line.enabled && target != null) {
			Draw ();
		}
	}

	void Draw () {
		line.SetPosition (0, transform.position);
		line.SetPosition (1, target.position);
	}

	void Hide () {
		line.enabled = false;
	}
}
