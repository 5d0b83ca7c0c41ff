using UnityEngine;

/// <summary>
/// A stage's waves; each enemy of a wave spawns at the next CirclePos point, facing the player.
/// </summary>
public class SpawnWavesMaster : MonoBehaviour {

	public WaveList[] waves;
	public CirclePos circlePos;

	public void SpawnWave (int index) {

		foreach (GameObject enemyPrefab in waves[index].enemyPrefab) {

			if (enemyPrefab == null) {
				continue;
			}
			circlePos.NextPos ();
			GameObject enemy = Instantiate (enemyPrefab, circlePos.transform.position, circlePos.transform.rotation);
			GameManager.Instance.AddEnemyTarget (enemy);
		}
	}
}
