/*
 * Close handler for the ad scene: logs, stops ambient sound when a sound manager exists, and
 * returns to the game scene through GeneralManager.
 */
using UnityEngine;

public class DebugMainosScene : MonoBehaviour {

    public void CloseAd()
    {
        Debug.Log("Close ad");
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayAmbient(false);
        }
        if(GeneralManager.Instance != null)
        {
            GeneralManager.Instance.GoTo("game");
        }
    }
}
