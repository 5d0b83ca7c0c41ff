/*
 * Debug button that steps through the powerup list on each press and shows the choice on its
 * label. It stores the choice under the DebugStartPowerup preference, and two handlers pass unlock
 * requests to GeneralManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugStartItem : MonoBehaviour {
	private string[] powerupNames;

	public Text buttonText;
	private string wantedPowerup = "-";
	private int index = -1;

	/// <summary>
	/// Clears any earlier choice, so every load starts from none.
	/// </summary>
	void Start() {
		if(PlayerPrefs.HasKey("DebugStartPowerup")) {
			PlayerPrefs.DeleteKey("DebugStartPowerup");
		}
		buttonText.text = "START WITH\n" + wantedPowerup;
		powerupNames = GeneralManager.Instance.getPowerupList();
	}

	public void Next() {
		powerupNames = GeneralManager.Instance.getPowerupList();
		// Index runs from -1 to Length-1. With three powerups, presses give 0, 1 and 2, then wrap
		// to -1, shown as "-" with the key removed.
		index++;
		if(index >= powerupNames.Length) {
			index = -1;
			if(PlayerPrefs.HasKey("DebugStartPowerup")) {
				PlayerPrefs.DeleteKey("DebugStartPowerup");
			}
			wantedPowerup = "-";
			buttonText.text = "START WITH\n" + wantedPowerup;
		} else {
			wantedPowerup = powerupNames[index];
			buttonText.text = "START WITH\n" + wantedPowerup;
			PlayerPrefs.SetString("DebugStartPowerup", wantedPowerup);
		}
	}

	public void UnlockStages() {
		GeneralManager.Instance.UnlockStages();
	}

	public void UnlockHelis() {
		GeneralManager.Instance.UnlockHelis();
	}
}
