using UnityEngine;

[System.Serializable]
public class WaveList {
	public GameObject[] enemyPrefab;
}
