/*
 * Holds the handlers that menu buttons call. Most play the click sound and pass the request on to
 * GeneralManager, SoundManager or the sign-in manager. It also keeps the helicopter preview in
 * step with the chosen helicopter: Start and BrowseHeli both call UpdateMesh, which shows only the
 * chosen mesh and paints it with unavailMat when it is locked. Scene changes go through GoTo,
 * which stops ambient sound before asking GeneralManager to load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ButtonHelper : MonoBehaviour
{
    //helicopters meshes
    public GameObject[] meshes;
    public Material unavailMat;
    public Text heliName;
    // Use this for initialization
    void Start()
    {
        //show the current helicopter
        UpdateMesh();
    }

    public void Mute()
    {
        
    }

    public void Retry()
    {
        GeneralManager.Instance.Retry();
    }

    /// <summary>
    /// Acts only when a game session manager exists; the pool is reset before the manager's object
    /// is destroyed.
    /// </summary>
    public void RemoveGameManager()
    {
        if (GameManager.Instance != null)
        {
            PoolManager.Instance.Reset();
            Destroy(GameManager.Instance.gameObject);
        }
    }

    public void StartGame()
    {
        // A locked helicopter gets only the click sound, and the game does not start.
        if (!GeneralManager.Instance.isChosenHeliUnlocked())
        {
            SoundManager.Instance.MenuClick();
            return;
        }
       
        //music new!
        SoundManager.Instance.ChangeTrack();

        GoTo("game");
    }

    public void TitleScreenStartButton()
    {
        SoundManager.Instance.MenuClick();
        // With no stage unlocked, stage index 0 is stored and play starts directly; otherwise the
        // player goes to stage select.
        if (GeneralManager.Instance.getHighestStageUnlocked() < 1)
        {
            //no levels unlocked yet, start the tutorial
            //first level = episode 1, level 1, so stageindex = 0
            PlayerPrefs.SetInt("StageIndex", 0);
            GoTo("game");
            
        }
        else
        {
            GoTo("select");
        }
       
    }
    
    public void GoTo(string dest)
    {
        // SoundManager is null-checked here, but GeneralManager is called without a check.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.MenuClick();
            SoundManager.Instance.PlayAmbient(false);
        }
        GeneralManager.Instance.GoTo(dest);
    }

    /// <summary>
    /// dir goes straight to GeneralManager, which owns the chosen index; the preview is rebuilt
    /// afterward.
    /// </summary>
    public void BrowseHeli(int dir)
    {
        //browse helicopters
        GeneralManager.Instance.BrowseHeli(dir);
        SoundManager.Instance.MenuClick();
        UpdateMesh();
    }

    void UpdateMesh()
    {
        // Does nothing without meshes.
        if (meshes == null || meshes.Length == 0)
        {
            return;
        }
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].SetActive(false);
        }

        int chosen = GeneralManager.Instance.getChosenHeli();
        // An out-of-range choice falls back to the first mesh, so the index below stays valid.
        if (chosen >= meshes.Length || chosen < 0)
        {
            chosen = 0;
        }

        if (meshes[chosen] != null)
        {
            // When the choice is locked, every renderer under the chosen mesh gets unavailMat.
            if (!GeneralManager.Instance.isChosenHeliUnlocked())
            {
                //not unlocked, show the unavailable material on the chosen helicopter
                Renderer[] renderers = meshes[chosen].GetComponentsInChildren<Renderer>();
                foreach (Renderer rend in renderers)
                {
                    rend.material = unavailMat;
                }
            }
            meshes[chosen].SetActive(true);
        }
        heliName.text = GeneralManager.Instance.getHeliName();
    }

    public void UnlockPowerups()
    {
        if(GeneralManager.Instance)
        {
            GeneralManager.Instance.DebugAddAllPowerups();
        }
        
    }

    public void ResetUnlocks()
    {
        if(GeneralManager.Instance)
        {
            GeneralManager.Instance.ResetUnlocks();
        }
        
    }

    public void ResetEverything()
    {
        if (GeneralManager.Instance)
        {
            GeneralManager.Instance.HardReset();
        }
    }

    /// <summary>
    /// Sends a ContinueClicked analytics event with the current stage name and wave, then shows the
    /// rewarded video. Both GeneralManager and GameManager must exist here.
    /// </summary>
    public void RewardedAd()
    {
        //Analytical data
        string eventName = "ContinueClicked";
        Dictionary<string, object> analyticParameters = new Dictionary<string, object>();
        analyticParameters.Add("Stage", GeneralManager.Instance.getStageName(GeneralManager.Instance.getCurrentStageIndex()));
        analyticParameters.Add("Wave", GameManager.Instance.getCurrentWave());
        Analytics.CustomEvent(eventName, analyticParameters);

        MainosManager.Instance.ShowRewardBasedVideo();
    }

    public void ToggleEnemyFollow()
    {
        // Flips a static setting, so the change applies game-wide and is not saved here.
        HeliSettings.enemyFollowPlayer = !HeliSettings.enemyFollowPlayer;
    }

    public void Rate()
    {
        SoundManager.Instance.MenuClick();
        // Both prefs are written before the store page is opened.
        PlayerPrefs.SetInt("BootCount", 999);
        PlayerPrefs.SetInt("RatingDone", 1);
        var url = "market://details?id=com.example.heli";
        Application.OpenURL(url);
    }

    #region Google play games
    /// <summary>
    /// Each account action is skipped silently, click sound included, when no sign-in manager
    /// exists.
    /// </summary>
    public void SignIn()
    {
        if (GPManager.Instance != null)
        {
            SoundManager.Instance.MenuClick();
            GPManager.Instance.SignIn();
        }
    }

    public void SignOut()
    {
        if (GPManager.Instance != null)
        {
            SoundManager.Instance.MenuClick();
            GPManager.Instance.SignOut();
        }
    }

    public void ShowLeaderboards()
    {
        if (GPManager.Instance != null)
        {
            SoundManager.Instance.MenuClick();
            GPManager.Instance.GPShowLeaderboardUI();
        }
    }
    #endregion
}
