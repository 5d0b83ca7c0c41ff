using UnityEngine;

// Holds the stages; GameManager plays the one at the current stage index
public class StageLibrary : MonoBehaviour {
	public Transform[] stages;
}
