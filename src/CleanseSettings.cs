/*
 * Spawns a bigOne prefab at the player, removes all bullets, then destroys itself, so it acts once
 * when created.
 */
using UnityEngine;

public class CleanseSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PoolManager.Instance.RespawnPrefab("bigOne", GameManager.Instance.getPlayerPos());
        GameManager.Instance.DestroyAllBullets();
        Destroy(gameObject);
	}
}
