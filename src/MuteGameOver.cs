using UnityEngine;

// Mutes the audio source at start if the game is over
public class MuteGameOver : MonoBehaviour {
    public AudioSource myAudio;

    /// <summary>
    /// Checked once in Awake; a game over reached later leaves the volume unchanged.
    /// </summary>
    void Awake(){
        if(GameManager.Instance.isGameOver()){
            myAudio.volume = 0f;
        }
	}
}
