// Stand-in for the Google Play Games service (sign-in, leaderboards, cloud save). No service is
// here: sign-in only keeps its state, and nothing loads from the cloud.
using UnityEngine;

public class GPManager : MonoBehaviour {

	public static GPManager Instance = null;
	bool signedIn = false;

	// Persistent; the first instance wins
	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void SignIn () {
		signedIn = true;
	}

	public void SignOut () {
		signedIn = false;
	}

	public bool IsUserAuthenticated () {
		return signedIn;
	}

	public void GPShowLeaderboardUI () {
		Debug.Log ("GPManager stand-in: no leaderboard service here");
	}

	public void LoadFromCloud () {
		Debug.Log ("GPManager stand-in: no cloud save here, nothing loaded");
	}
}
