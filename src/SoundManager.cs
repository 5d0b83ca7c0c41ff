/*
 * Plays effects through one shared source at the saved effects volume, and loops music and
 * ambience on two more. Both volumes come from PlayerPrefs, with 1 as the default. Awake keeps the
 * first instance across scene loads and destroys later ones.
 */
using UnityEngine;

/// <summary>
/// Persistent singleton for effects, music and ambience; the first instance wins. The sources play
/// at the saved volumes.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance = null;

	public AudioSource sfxSource;
	public AudioSource musicSource;
	public AudioSource ambientSource;
	// One clip per BulletType, in its order
	public AudioClip[] gunClips;
	public AudioClip menuClick;
	public AudioClip stageClear;
	public AudioClip[] musicTracks;
	int track = 0;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void PlayerGun (int type) {
		// Indices at or beyond the clip count are skipped.
		if (type < gunClips.Length) {
			PlaySfx (gunClips[type]);
		}
	}

	public void MenuClick () {
		PlaySfx (menuClick);
	}

	public void StageClear () {
		PlaySfx (stageClear);
	}

	public void Announce (AudioClip clip) {
		PlaySfx (clip);
	}

	void PlaySfx (AudioClip clip) {
		if (clip == null) {
			return;
		}
		sfxSource.volume = getSfxVolPercent ();
		sfxSource.clip = clip;
		sfxSource.Play ();
	}

	public void ChangeTrack () {
		if (musicTracks.Length == 0) {
			return;
		}
		// Advances before playing: with two tracks the first call plays index 1, the next index 0.
		track = (track + 1) % musicTracks.Length;
		musicSource.clip = musicTracks[track];
		musicSource.volume = getMusVolPercent ();
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void PlayAmbient (bool on) {
		if (on) {
			// Ambience uses the effects volume.
			ambientSource.volume = getSfxVolPercent ();
			ambientSource.loop = true;
			ambientSource.Play ();
		} else {
			ambientSource.Stop ();
		}
	}

	public float getSfxVolPercent () {
		return PlayerPrefs.GetFloat ("SfxVolume", 1f);
	}

	public float getMusVolPercent () {
		return PlayerPrefs.GetFloat ("MusicVolume", 1f);
	}
}
