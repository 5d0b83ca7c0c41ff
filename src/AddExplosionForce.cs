/*
 * Stores explosion settings (layer mask, radius, power, force mode and vertical offset) and has no
 * behaviour of its own.
 */
using UnityEngine;

public class AddExplosionForce : MonoBehaviour {

public LayerMask mask;
public float radius = 5.0f;
public float power = 10.0f;
public ForceMode forceMode;
public float yOffset;
}
