using UnityEngine;

/// <summary>
/// Refilled on every enable; at zero the player's death ends the game, and an enemy leaves the
/// targets and is deactivated.
/// </summary>
public class Hitpoints : MonoBehaviour {

	public int hitpoints = 3;
	int current;

	void OnEnable () {
		current = hitpoints;
	}

	public void GotHit (int damage, string source) {

		current -= damage;
		if (current > 0) {
			return;
		}
		if (GameManager.Instance.getPlayerTransform () == transform) {
			GameManager.Instance.PlayerDied ();
		} else {
			GameManager.Instance.RemoveEnemyTarget (gameObject);
			gameObject.SetActive (false);
		}
	}
}
