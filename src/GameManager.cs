/*
 * Runs one stage of play: every frame it drives the player's rigidbody forward, tracks which
 * screen side or arrow key is held, and checks whether the current wave's enemy targets are all
 * gone. Start activates the stage chosen by GeneralManager's saved index and schedules the first
 * wave; each cleared wave makes the border retract, and a later WaveHasEnded(true) call schedules
 * the next, until clearing the last wave ends the stage as won. SpawnWavesMaster registers enemies
 * as targets, while Hitpoints removes them or reports the player's death. It also holds the
 * missile charge timer and a short camera shake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One per game scene: flies the player and knows it and the enemy targets, plays the waves of the
/// current stage, checks the player against the border, ends the game and charges the missiles.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance = null;

	public Transform player;
	public float flightHeight = 0f;
	public Border border;
	public StageLibrary stageLibrary;
	public GameObject missilePrefab;
	public Transform cameraShake;
	public float firstWaveDelay = 1f;
	public float wavePause = 2f;
	public float missileChargeTime = 10f;
	public float playerSpeed = 30f;

	List<GameObject> enemyTargets = new List<GameObject>();
	Rigidbody playerRb;
	SpawnWavesMaster spawner;
	int currentWave = 0;
	bool wavesStarted = false;
	bool waveCleared = false;
	bool nextWaveComing = false;
	bool gameOver = false;
	bool playerWon = false;
	bool playerHitBorder = false;
	bool amok = false;
	bool autoTarget = false;
	Vector3 currentOrigo;
	float borderRadius;
	float chargeStart;
	/// <summary>
	/// -1 for left alone, 1 for right alone, 0 for neither or both; sideHeldSince is when it last
	/// changed.
	/// </summary>
	int heldSide = 0;
	float sideHeldSince;
	Vector3 cameraPos;
	float shakeUntil;

	void Awake () {
		Instance = this;
	}

	void Start () {
		playerRb = player.GetComponent<Rigidbody>();
		// StageIndex must be a valid index into stages; its default of 0 plays the first.
		Transform stage = stageLibrary.stages[GeneralManager.Instance.getCurrentStageIndex()];
		stage.gameObject.SetActive (true);
		spawner = stage.GetComponent<SpawnWavesMaster>();
		chargeStart = Time.time;
		Invoke ("NextWave", firstWaveDelay);
	}

	void Update () {

		Shake ();
		// The player flies forward all the time; it stops while both sides are held and at game over
		if (playerRb != null) {
			playerRb.velocity = gameOver || Both () ? Vector3.zero : player.forward * playerSpeed;
		}
		if (gameOver) {
			return;
		}

		// One side held alone, measured for GoingCircles
		int side = Both () ? 0 : Left () ? -1 : Right () ? 1 : 0;
		// Any change, including switching straight from one side to the other, restarts the
		// one-second count GoingCircles uses.
		if (side != heldSide) {
			heldSide = side;
			sideHeldSince = Time.time;
		}

		// Nothing to do before the first wave, while a cleared wave awaits WaveHasEnded, or while
		// any target is active.
		if (!wavesStarted || waveCleared || ActiveTargets () > 0) {
			return;
		}
		// currentWave counts waves already spawned: with two waves it is 2 after the second, so
		// clearing that one ends the stage.
		if (currentWave < spawner.waves.Length) {
			// The border markers go back; Border then reports the wave ended
			waveCleared = true;
			border.TaaksePoistu ();
		} else {
			StageClear ();
		}
	}

	void NextWave () {
		waveCleared = false;
		nextWaveComing = false;
		border.UpdateCircle ();
		spawner.SpawnWave (currentWave);
		currentWave++;
		wavesStarted = true;
	}

	public void WaveHasEnded (bool ended) {
		// nextWaveComing makes repeated calls schedule only one NextWave, and calls before a wave
		// is cleared are ignored.
		if (ended && waveCleared && !nextWaveComing) {
			nextWaveComing = true;
			Invoke ("NextWave", wavePause);
		}
	}

	void StageClear () {
		gameOver = true;
		playerWon = true;
		if (SoundManager.Instance != null) {
			SoundManager.Instance.StageClear ();
		}
		GeneralManager.Instance.StageCompleted ();
	}

	public void PlayerDied () {
		// playerWon stays false, so the game ends as lost.
		gameOver = true;
	}

	#region player
	public Transform getPlayerTransform () {
		return player;
	}

	public Vector3 getPlayerPos () {
		return player.position;
	}

	public Vector3 getPlayerVelocity () {
		return playerRb != null ? playerRb.velocity : Vector3.zero;
	}

	// Where the player will be in half a second
	public Vector3 getPlayerPredictedPos () {
		// At the default speed of 30 straight ahead that is 15 units forward.
		return getPlayerPos () + getPlayerVelocity () * 0.5f;
	}
	#endregion

	#region targets
	public void AddEnemyTarget (GameObject target) {
		if (!enemyTargets.Contains (target)) {
			enemyTargets.Add (target);
		}
	}

	public void RemoveEnemyTarget (GameObject target) {
		enemyTargets.Remove (target);
	}

	int ActiveTargets () {
		// Destroyed targets are dropped; inactive ones stay listed but are not counted.
		enemyTargets.RemoveAll (g => g == null);
		return enemyTargets.FindAll (g => g.activeSelf).Count;
	}

	// The closest active target to pos whose squared distance is below maxSqrDist
	GameObject Closest (Vector3 pos, float maxSqrDist) {
		GameObject closest = null;
		// Distances are squared and must be strictly below the bound: a range of 50 is passed as
		// 2500.
		float closestDist = maxSqrDist;
		foreach (GameObject g in enemyTargets) {
			if (g == null || !g.activeSelf) {
				continue;
			}
			float dist = (g.transform.position - pos).sqrMagnitude;
			if (dist < closestDist) {
				closest = g;
				closestDist = dist;
			}
		}
		return closest;
	}

	public Transform getEnemyTarget (float maxSqrDist) {
		GameObject g = FindClosestEnemy (maxSqrDist);
		return g != null ? g.transform : null;
	}

	public GameObject FindClosestEnemy () {
		return FindClosestEnemy (Mathf.Infinity);
	}

	public GameObject FindClosestEnemy (float maxSqrDist) {
		return Closest (getPlayerPos (), maxSqrDist);
	}

	public Transform getEnemyTargetForNPC (Transform t) {
		GameObject g = Closest (t.position, Mathf.Infinity);
		return g != null ? g.transform : null;
	}

	// The mean position of the player and the active targets
	public Vector3 AveragePos () {
		Vector3 sum = getPlayerPos ();
		int count = 1;
		foreach (GameObject g in enemyTargets) {
			if (g != null && g.activeSelf) {
				sum += g.transform.position;
				count++;
			}
		}
		// The player is always in the sum, so count is at least 1: player at the origin and one
		// target at (10,0,0) give (5,0,0).
		return sum / count;
	}
	#endregion

	#region waves and border
	public bool WavesStarted () {
		return wavesStarted;
	}

	public int getCurrentWave () {
		return currentWave;
	}

	public void setCurrentOrigo (Vector3 origo) {
		currentOrigo = origo;
	}

	public Vector3 getCurrentOrigo () {
		return currentOrigo;
	}

	public float getCurrentBorderRadius () {
		return borderRadius;
	}

	/// <summary>
	/// Height is ignored; with radius 140 an offset of (100, 0, 100) gives 20000 &gt; 19600 and
	/// counts as a hit. Each call recomputes the flag, so it can turn false again.
	/// </summary>
	public void CheckPlayerDistance (Vector3 origo, float radius, bool killPlayer) {
		borderRadius = radius;
		Vector3 offset = getPlayerPos () - origo;
		offset.y = 0f;
		playerHitBorder = offset.sqrMagnitude > radius * radius;
		if (playerHitBorder && killPlayer) {
			PlayerDied ();
		}
	}

	public bool didPlayerHitBorder () {
		return playerHitBorder;
	}
	#endregion

	#region game state
	public bool isGameOver () {
		return gameOver;
	}

	public bool didPlayerWon () {
		return playerWon;
	}

	public bool isPaused () {
		return Time.timeScale == 0f;
	}

	public void ToggleAmok (bool on) {
		amok = on;
	}

	public bool isAmok () {
		return amok;
	}

	public void ToggleAutoTarget (bool on) {
		autoTarget = on;
	}

	public bool isAutoTarget () {
		return autoTarget;
	}
	#endregion

	#region input
	bool Touching (bool leftHalf) {
		foreach (Touch t in Input.touches) {
			// A touch left of the screen's middle is a left touch; the < comparison runs before
			// the ==.
			if (t.position.x < Screen.width / 2f == leftHalf) {
				return true;
			}
		}
		return false;
	}

	public bool Left () {
		return Input.GetKey (KeyCode.LeftArrow) || Touching (true);
	}

	public bool Right () {
		return Input.GetKey (KeyCode.RightArrow) || Touching (false);
	}

	public bool Both () {
		return Left () && Right ();
	}

	// One side held alone for more than a second
	public bool GoingCircles () {
		return heldSide != 0 && Time.time - sideHeldSince > 1f;
	}
	#endregion

	#region missiles
	public float getChargePercent () {
		// For example 5 s after the last launch with a 10 s charge gives 0.5.
		return Mathf.Clamp01 ((Time.time - chargeStart) / missileChargeTime);
	}

	public bool MissilesReady () {
		return getChargePercent () >= 1f;
	}

	public void LaunchMissile () {
		GameObject target = FindClosestEnemy ();
		// With no active target the missile leaves along the player's facing.
		Quaternion rot = target != null ? Quaternion.LookRotation (target.transform.position - getPlayerPos ()) : player.rotation;
		Instantiate (missilePrefab, getPlayerPos (), rot);
		chargeStart = Time.time;
	}
	#endregion

	#region effects
	public void ShakeCamera () {
		if (cameraShake == null) {
			return;
		}
		// The rest position is taken only when no shake is running, so overlapping shakes still
		// return the camera there.
		if (Time.time >= shakeUntil) {
			cameraPos = cameraShake.position;
		}
		shakeUntil = Time.time + 0.3f;
	}

	void Shake () {
		if (cameraShake == null || shakeUntil == 0f) {
			return;
		}
		if (Time.time < shakeUntil) {
			cameraShake.position = cameraPos + Random.insideUnitSphere * 2f;
		} else {
			cameraShake.position = cameraPos;
			shakeUntil = 0f;
		}
	}

	public void DestroyAllBullets () {
		foreach (BulletDestroyScript b in FindObjectsOfType (typeof (BulletDestroyScript))) {
			b.SelfDestruction ();
		}
	}
	#endregion
}
