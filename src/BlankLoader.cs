/*
 * Restores normal time scale, then 0.05 s later loads the scene named in the NextLevel preference,
 * or title if that name is one character or shorter.
 */
using UnityEngine;
public class BlankLoader : MonoBehaviour {


void Awake ()
{
Time.timeScale = 1f;
Invoke ("DelayLoad", 0.05f);
}
void DelayLoad (){
string seuraava = PlayerPrefs.GetString("NextLevel");
if (seuraava.Length > 1) {
MySceneLoader.LoadLevelDirectly (seuraava);
} else {
MySceneLoader.LoadLevelDirectly("title");
}
}


}
