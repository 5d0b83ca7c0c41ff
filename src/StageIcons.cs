using UnityEngine;
using UnityEngine.UI;

// Stage select icons: unlocked stages bright, locked ones dim
public class StageIcons : MonoBehaviour {

	public Image[] icons;
	float lockedAlpha = 0.3f;

	void Start () {
		UpdateColors ();
	}

	public void UpdateColors () {
		int highest = GeneralManager.Instance.getHighestStageUnlocked ();
		for (int i = 0; i < icons.Length; i++) {
			Color c = icons[i].color;
			c.a = i <= highest ? 1f : lockedAlpha;
			icons[i].color = c;
		}
	}

	// An icon's press: an unlocked stage becomes the one StartGame plays; a locked one only clicks
	public void SelectStage (int index) {
		if (index <= GeneralManager.Instance.getHighestStageUnlocked ()) {
			PlayerPrefs.SetInt ("StageIndex", index);
		}
		SoundManager.Instance.MenuClick ();
	}
}
