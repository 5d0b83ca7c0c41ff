// Stand-in for the ad service: test mode only, and no ad is ever shown or rewarded.
using UnityEngine;

public class MainosManager : MonoBehaviour {

	public static MainosManager Instance = null;

	// Persistent; the first instance wins
	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public bool isTestMode () {
		return true;
	}

	public void DestroyBanner () {
		Debug.Log ("MainosManager stand-in: no banner here");
	}

	public void ShowRewardBasedVideo () {
		Debug.Log ("MainosManager stand-in: no ad shown");
	}
}
