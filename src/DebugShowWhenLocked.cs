/*
 * Shows obj only while the chosen helicopter is locked, rechecked every frame.
 */
using UnityEngine;

public class DebugShowWhenLocked : MonoBehaviour {

    public GameObject obj;

    void Update()
    {
        obj.SetActive(!GeneralManager.Instance.isChosenHeliUnlocked());
    }
}
