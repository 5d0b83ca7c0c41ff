/*
 * Declares a component holding a single private string field and no methods.
 */
using UnityEngine;

public class DebugGetPowerup1 : MonoBehaviour {

    string wantedPowerup = "?";

}
