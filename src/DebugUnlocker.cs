/*
 * Only works in test mode. It counts clicks, and from the seventh on it plays the stage-clear
 * sound and calls GeneralManager's stage unlock.
 */
using UnityEngine;

public class DebugUnlocker : MonoBehaviour {

	private int counter;
	private bool isDone;

	void Start () {
		counter = 0;
	}
	
	public void Click () {
		if(!MainosManager.Instance.isTestMode()) return;
		counter++;
		Debug.Log("clicked " + counter);
		// isDone keeps later clicks from repeating the unlock.
		if(isDone == false && counter >= 7) {
			Unlock();
		}
	}

	private void Unlock() {
		isDone = true;
		SoundManager.Instance.StageClear();
		GeneralManager.Instance.UnlockStages();
	}
}
