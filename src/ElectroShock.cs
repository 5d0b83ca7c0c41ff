/*
 * When enabled, asks GameManager for an enemy target and fires the tesla beam at it. It applies
 * damage once the 0.25-second beam ends.
 */
using UnityEngine;

public class ElectroShock : MonoBehaviour {
	public Salama teslaBeam;
	
	public int damage = 1;
	private float duration = 0.25f;
	private Transform tgt;

	void OnEnable() {
		if(GameManager.Instance != null) {
			tgt = GameManager.Instance.getEnemyTarget(15000);
		}
		if(tgt != null) {
			teslaBeam.Strike(tgt, duration);
			Invoke ("DoDamage", duration);
		}
	}

	void DoDamage() {
		if(tgt != null) {
			if(tgt.gameObject.activeSelf) {
				tgt.gameObject.GetComponent<Hitpoints>().GotHit(damage, "Bullet");
			}
		}
	}

	/// <summary>
	/// Cancelling here means a shock disabled before the delay deals no damage.
	/// </summary>
	void OnDisable() {
		CancelInvoke();
	}
}
