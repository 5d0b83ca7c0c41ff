/*
 * Each time it is enabled, waits delay seconds, then shakes the camera and hits every collider
 * within radius whose layer is in mask. Objects with Hitpoints take damage labelled BOMB, others
 * are deactivated, and a pooled flash appears at each.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

public LayerMask mask;
public float delay;
public float radius = 120f;
public int damage = 20;



void OnEnable () {

		Invoke ("Explode", delay);
	}

void Explode () {

		GameManager.Instance.ShakeCamera ();
		
		Collider[] cols = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider hit in cols) {
		// did we hit anything on the layers this bomb affects?
			if (((1 << hit.gameObject.layer) & mask) != 0) {

				// On layer 11 only root colliders count, so child colliders of one hierarchy are
				// not hit separately.
				if (hit.gameObject.layer == 11) {

					if (hit.transform.root != hit.transform) {

						continue;
					}

				}

			
				PoolManager.Instance.RespawnPrefab ("flash", hit.transform.position);

				if (hit.gameObject.GetComponent<Hitpoints>()) {

					// GetComponent runs twice here, once to test and once to apply the damage.
					hit.gameObject.GetComponent<Hitpoints>().GotHit(damage, "BOMB");

				}else{

				hit.gameObject.SetActive (false);
				}
				}
		}


	}
}
