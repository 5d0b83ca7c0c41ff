/*
 * Gathers the waves of the library's stages into one array on the assigned SpawnWavesMaster. It
 * then logs each stage's waves and enemy names.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugWaveExtractor : MonoBehaviour {
	public StageLibrary myStageLibrary;
	public SpawnWavesMaster mySpawnWavesMaster;
	private List<WaveList> motherList = new List<WaveList>();

	// Use this for initialization
	void Start () {
		motherList = new List<WaveList>();
		// Starts at index 1 and stops before the last stage, so with five stages it copies the
		// waves of stages 1 to 3.
		for(int i = 1; i < myStageLibrary.stages.Length-1; i++) {
			for(int j = 0; j < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves.Length; j++) {
				motherList.Add(myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j]);
			}
		}
		// Copies the list into a new array of exactly its count, since waves is an array field.
		WaveList[] lista = new WaveList[motherList.Count];
		for(int i = 0; i < lista.Length; i++) {
			lista[i] = motherList[i];
		}
		mySpawnWavesMaster.waves = lista;
		WriteList();
	}

	private void WriteList() {
		string list = string.Empty;

		// Logs stages 0 through Length-2, one block per wave. Empty prefab slots are skipped.
		for(int i = 0; i < myStageLibrary.stages.Length-1; i++) {
			list += "\nMISSION___" + i + "\n";
			for(int j = 0; j < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves.Length; j++) {
				list += "WAVE___" + j + "\n";
				for(int k = 0; k < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j].enemyPrefab.Length; k++) {
					GameObject enemy = myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j].enemyPrefab[k];
					if(enemy != null) {
						list += enemy.name + "\n";
					}
				}
			}
		}
		Debug.Log(list);
	}
}
