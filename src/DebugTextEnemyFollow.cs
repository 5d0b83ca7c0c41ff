/*
 * Rewrites its Text every frame with the current HeliSettings.enemyFollowPlayer value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTextEnemyFollow : MonoBehaviour {
	private Text myText;
	void Start () {
		myText = GetComponent<Text>();
	}
	void Update () {
		myText.text = "ENEMIES\nFOLLOW:\n" + HeliSettings.enemyFollowPlayer;
	}
}
