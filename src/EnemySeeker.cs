/*
 * Holds only a public layer mask, set in the inspector.
 */
using UnityEngine;

public class EnemySeeker : MonoBehaviour {
	public LayerMask mask;
}
