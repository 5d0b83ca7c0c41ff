using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps poolSize inactive copies of each prefab, keyed by the prefab's name.
/// </summary>
public class PoolManager : MonoBehaviour {

	public static PoolManager Instance = null;

	public GameObject[] prefabs;
	public int poolSize = 20;
	public GameObject laserTemp;
	Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

	void Awake () {

		Instance = this;

		foreach (GameObject prefab in prefabs) {
			List<GameObject> pool = new List<GameObject>();
			for (int i = 0; i < poolSize; i++) {
				GameObject g = Instantiate (prefab);
				g.SetActive (false);
				pool.Add (g);
			}
			pools[prefab.name] = pool;
		}
	}

	/// <summary>
	/// An inactive copy, or null when none is free or the name is unknown.
	/// </summary>
	public GameObject GetPrefab (string name) {

		if (!pools.ContainsKey (name)) {
			return null;
		}
		foreach (GameObject g in pools[name]) {
			if (g != null && !g.activeSelf) {
				return g;
			}
		}
		return null;
	}

	public void RespawnPrefab (string name, Vector3 pos) {

		GameObject g = GetPrefab (name);
		if (g != null) {
			g.transform.position = pos;
			g.SetActive (true);
		}
	}

	public void Reset () {

		foreach (List<GameObject> pool in pools.Values) {
			foreach (GameObject g in pool) {
				if (g != null) {
					g.SetActive (false);
				}
			}
		}
	}
}
