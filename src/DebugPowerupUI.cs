/*
 * Debug browser for powerups. Browse steps the index with wraparound, UpdateUI shows the 1-based
 * position, total count, name and icon, and PlayAudio plays the announcement for the current
 * powerup.
 */
using UnityEngine;
using UnityEngine.UI;
public class DebugPowerupUI : MonoBehaviour {

    public Text teksti;
    public Image ikoni;
    public AudioSource audio;

    int index = 0;
    string powerupName = string.Empty;

    void Start()
    {
        teksti.text = string.Empty;
        ikoni.sprite = null;
        UpdateUI();

        
    }

    public void Browse (int dir)
    {
        // The wrap assumes steps of one: with 5 powerups, 4+1 becomes 0 and 0−1 becomes 4.
        index += dir;
        if(index >= GeneralManager.Instance.powerupData.Length)
        {
            index = 0;
        }
        else if(index < 0)
        {
            index = GeneralManager.Instance.powerupData.Length - 1;
        }
        UpdateUI();

    }

    void UpdateUI()
    {
       
        int realIndex = index + 1;
        teksti.text = realIndex + "/" + GeneralManager.Instance.powerupData.Length + "\n" + GeneralManager.Instance.getPowerupName(index);
        ikoni.sprite = GeneralManager.Instance.getPowerupIcon(index);

        
    }

    public void PlayAudio()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Announce(GeneralManager.Instance.getPowerupAudio(GeneralManager.Instance.getPowerupName(index)));
        }
    }
}
