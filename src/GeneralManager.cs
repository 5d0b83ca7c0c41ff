using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton for progress and menus; the first instance wins and later duplicates
/// destroy themselves. Its state lives in PlayerPrefs and is read on each call.
/// </summary>
public class GeneralManager : MonoBehaviour {

	public static GeneralManager Instance = null;

	public string[] stageNames;
	public string[] heliNames;
	public PowerupData[] powerupData;
	MenuPhase menuPhase;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	#region stages
	public int getCurrentStageIndex () {
		return PlayerPrefs.GetInt ("StageIndex");
	}

	public int getHighestStageUnlocked () {
		return PlayerPrefs.GetInt ("HighestStage");
	}

	public string getStageName (int index) {
		return stageNames[index];
	}

	public void UnlockStages () {
		PlayerPrefs.SetInt ("HighestStage", stageNames.Length - 1);
	}

	/// <summary>
	/// Records the cleared stage and unlocks the next one, if there is one still locked.
	/// </summary>
	public void StageCompleted () {
		int index = getCurrentStageIndex ();
		PlayerPrefs.SetInt ("StageWasCompleted", index);
		if (index + 1 < stageNames.Length && index + 1 > getHighestStageUnlocked ()) {
			PlayerPrefs.SetInt ("HighestStage", index + 1);
			PlayerPrefs.SetInt ("StageWasUnlocked", index + 1);
		}
	}
	#endregion

	#region helicopters
	public int getChosenHeli () {
		return PlayerPrefs.GetInt ("ChosenHeli");
	}

	public void BrowseHeli (int dir) {
		int next = (getChosenHeli () + dir) % heliNames.Length;
		if (next < 0) {
			next += heliNames.Length;
		}
		PlayerPrefs.SetInt ("ChosenHeli", next);
	}

	// An out-of-range choice falls back to the first helicopter, as ButtonHelper.UpdateMesh does
	public string getHeliName () {
		int chosen = getChosenHeli ();
		return heliNames[chosen >= 0 && chosen < heliNames.Length ? chosen : 0];
	}

	// The first helicopter is always available
	public bool isChosenHeliUnlocked () {
		return getChosenHeli () == 0 || PlayerPrefsX.GetBool ("HeliUnlocked" + getChosenHeli ());
	}

	public void UnlockHelis () {
		for (int i = 1; i < heliNames.Length; i++) {
			PlayerPrefsX.SetBool ("HeliUnlocked" + i, true);
		}
	}
	#endregion

	#region powerups
	public string getPowerupName (int index) {
		return powerupData[index].name;
	}

	public Sprite getPowerupIcon (int index) {
		return powerupData[index].icon;
	}

	public AudioClip getPowerupAudio (string name) {
		foreach (PowerupData p in powerupData) {
			if (p.name == name) {
				return p.audio;
			}
		}
		return null;
	}

	/// <summary>
	/// The names of the unlocked powerups.
	/// </summary>
	public string[] getPowerupList () {
		List<string> names = new List<string>();
		foreach (PowerupData p in powerupData) {
			if (PlayerPrefsX.GetBool ("Powerup" + p.name)) {
				names.Add (p.name);
			}
		}
		return names.ToArray ();
	}

	public void DebugAddAllPowerups () {
		foreach (PowerupData p in powerupData) {
			PlayerPrefsX.SetBool ("Powerup" + p.name, true);
		}
	}
	#endregion

	public void ResetUnlocks () {
		PlayerPrefs.SetInt ("HighestStage", 0);
		for (int i = 1; i < heliNames.Length; i++) {
			PlayerPrefsX.SetBool ("HeliUnlocked" + i, false);
		}
		foreach (PowerupData p in powerupData) {
			PlayerPrefsX.SetBool ("Powerup" + p.name, false);
		}
	}

	public void HardReset () {
		PlayerPrefs.DeleteAll ();
	}

	public float getOrthoSize () {
		return PlayerPrefs.GetFloat ("CameraOrtho");
	}

	public void GoTo (string dest) {
		MySceneLoader.LoadLevel (dest);
	}

	public void Retry () {
		MySceneLoader.Reload ();
	}

	public void ChangeMenu (MenuPhase phase) {
		menuPhase = phase;
	}

	public MenuPhase getMenuPhase () {
		return menuPhase;
	}
}
