/*
 * Wraps SceneManager loading: the string LoadLevel and Reload save the target name under the
 * NextLevel pref and open blankLoader instead, after sending Vaihto to Camera_FX and Blacken to
 * CameraBlack when those objects exist; the other loaders open scenes directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MySceneLoader {

    public static void Reload(){

        // Reload sends the active scene's own name down the same blankLoader path.
        string s = SceneManager.GetActiveScene().name;
        PlayerPrefs.SetString("NextLevel",s);
        Blacken();
        SceneManager.LoadScene("blankLoader");
    }

	public static void LoadLevel(string skene){
        PlayerPrefs.SetString("NextLevel",skene);
        if(GameObject.Find("Camera_FX")!=null){            // if not, no fog animation
            GameObject fog = GameObject.Find("Camera_FX");
            fog.SendMessage("Vaihto");
        }
        Blacken();
        SceneManager.LoadScene("blankLoader");
    }

    public static void Blacken(){               // blackens the cameraBlack if found
        if(GameObject.Find("CameraBlack")!=null){
            GameObject black = GameObject.Find("CameraBlack");
            black.SendMessage("Blacken");
        }
    }

    public static void LoadLevelDirectly(string skene){
        SceneManager.LoadScene(skene);
    }

	public static void LoadLevel(int skene){
		SceneManager.LoadScene(skene);
	}

    public static string loadedLevelName(){
        return SceneManager.GetActiveScene().name;
    }

    public static void LoadLevelAsync(string skene){
        SceneManager.LoadSceneAsync(skene);
    }

    public static void LoadLevelAsync(int skene){
        SceneManager.LoadSceneAsync(skene);
    }
}
