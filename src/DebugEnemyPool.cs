/*
 * At start, registers every scene object on layer 9 as an enemy target with the game manager, when
 * one exists.
 */
using UnityEngine;

public class DebugEnemyPool : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        foreach (GameObject go in allObjects)
        {
            if (go.layer == 9)
                if (GameManager.Instance != null)
                    GameManager.Instance.AddEnemyTarget(go);
        }
    }
}
