// Stand-in for PlayerPrefsX, a common third-party script: bools kept as PlayerPrefs ints.
using UnityEngine;

public static class PlayerPrefsX {

	public static bool GetBool (string name) {
		return PlayerPrefs.GetInt (name) == 1;
	}

	public static void SetBool (string name, bool value) {
		PlayerPrefs.SetInt (name, value ? 1 : 0);
	}
}
