using UnityEngine;

/// <summary>
/// Turns the object with the Horizontal input axis at up to 140 degrees per second.
/// </summary>
public class DebugInputRotate : MonoBehaviour {

    float rotSpeed = 140;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * Time.deltaTime * rotSpeed);
	}
}
