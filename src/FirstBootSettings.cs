/*
 * At startup, clears the stage completed and unlocked flags and sets the VideoFX flag from the
 * current quality level. It writes default preferences only where no value exists yet.
 */
using UnityEngine;

public class FirstBootSettings : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.HasKey("StageWasCompleted")) {
			PlayerPrefs.DeleteKey("StageWasCompleted");
		}
		if(PlayerPrefs.HasKey("StageWasUnlocked")) {
			PlayerPrefs.DeleteKey("StageWasUnlocked");
		}
		// Any quality level above the lowest turns video effects on.
		if(QualitySettings.GetQualityLevel() > 0) {
			PlayerPrefsX.SetBool("VideoFX", true);
		} else {
			PlayerPrefsX.SetBool("VideoFX", false);
		}
		// These defaults never overwrite a value the player already has.
		if(!PlayerPrefs.HasKey("StageIndex")) {
			PlayerPrefs.SetInt("StageIndex", 0);
		}
		if(!PlayerPrefs.HasKey("OrthoID"))
			PlayerPrefs.SetInt("OrthoID", 1);
		if(!PlayerPrefs.HasKey("CameraOrtho"))
			PlayerPrefs.SetFloat("CameraOrtho", 155);
		if(!PlayerPrefs.HasKey("VideoFXSetting")) PlayerPrefs.SetInt("VideoFXSetting", 0);
		if(!PlayerPrefs.HasKey("VideoFX")) QualitySettings.SetQualityLevel(0, true);

		if(!PlayerPrefs.HasKey("UseDoubleTap")) {
			PlayerPrefsX.SetBool("UseDoubleTap", false);
		}
	}
}
