/*
 * Starts a cloud load through the GPManager singleton, then recolors the stage icons 1.2 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
public class CloudLoader : MonoBehaviour
{
    public StageIcons icons;
    private void Start()
    {
        if (GPManager.Instance != null)
        {
            GPManager.Instance.LoadFromCloud();
            // Invoke finds CheckIcons by its name string, so renaming that method silently stops
            // this call.
            Invoke("CheckIcons", 1.2f);
        }
    }

    private void CheckIcons()
    {
        if (icons != null)
            icons.UpdateColors();
    }



}
