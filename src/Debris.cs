/*
 * Spawns a pooled debris prefab at this object's position each time it is disabled.
 */
using UnityEngine;

public class Debris : MonoBehaviour {

    void OnDisable()
    {
        PoolManager.Instance.RespawnPrefab("debris", transform.position);
    }
	
}
