using UnityEngine;

public class DebugAvgPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Slowly follows the GameManager's average position, closing about 0.7% of the distance
        // per frame at 60 fps.
        transform.position = Vector3.Lerp(transform.position, GameManager.Instance.AveragePos(), Time.deltaTime * 0.4f);
	}
}
