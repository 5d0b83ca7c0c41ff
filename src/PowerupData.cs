/*
 * Name, icon and sound of one powerup, looked up by GeneralManager.
 */
using UnityEngine;

[System.Serializable]
public class PowerupData {
	public string name;
	public Sprite icon;
	public AudioClip audio;
}
