/*
 * Handlers for the exit dialog. Quit records that automatic sign-in should be skipped when the
 * player is not signed in, then quits; Cancel returns to the title scene.
 */
using UnityEngine;

public class ConfirmExit : MonoBehaviour {

    public void Quit()
    {
        if(GPManager.Instance != null && !GPManager.Instance.IsUserAuthenticated())
        {
            PlayerPrefs.SetInt("CancelAutomaticLogin", 1);
        }
        Application.Quit();
    }
    
    public void Cancel()
    {
        Debug.Log("cancel");        
        MySceneLoader.LoadLevel("title");
        return;
	}
}
