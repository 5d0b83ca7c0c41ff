/*
 * Fires bullets on a fixed interval. The targeting mode picks an aim direction and the fire mode
 * picks a spread pattern. Update checks game over and fireRate, MyTargetingMode picks a direction
 * (an enemy, an NPC's enemy, forward or backward), and Fire turns it into one or more bullet
 * rotations. CreateBullet takes each bullet from the pool by type name, places and activates it,
 * and CountBullets destroys the gun once a positive maxBullets is reached. Missiles go through the
 * game manager instead of the pool.
 */
using UnityEngine;

public class AutoGun : MonoBehaviour {

	public enum TargetingMode {
		autoTarget,
		forward,
		NPCAutoTarget,
		backward
	}
	public TargetingMode myTargetingMode = TargetingMode.autoTarget;
	public FireMode myFireMode;
	public BulletType myBulletType;
	public float fireRate = 0.14f;
	float nextFire;
	/// <summary>
	/// Search distance passed to getEnemyTarget in autoTarget mode.
	/// </summary>
	public int autoTargetDist = 17000;
	Transform gunTransform;
	/// <summary>
	/// Zero or negative means unlimited, because CountBullets only counts when this is positive.
	/// </summary>
	public int maxBullets = -1;
	int shotBullets;
	/// <summary>
	/// Twelve headings 30 degrees apart. In loop mode Start shuffles them once, so every cycle
	/// visits all twelve in the same random order.
	/// </summary>
	int[] loopRotations = 	new int[12]{0,30,60,90,120,150,180,210,240,270,300,330};
	/// <summary>
	/// Incremented before use, so the first loop shot uses index 1, not 0.
	/// </summary>
	int currentAngle;


	void Start () {
	
		gunTransform = transform;

		switch (myFireMode) {
		case FireMode.loop:
		loopRotations = MyUtils.shuffledIntegers(loopRotations);
		break;
		}

	
	}
	

	

	void Update () {
	
		if (GameManager.Instance.isGameOver ()) {
			return;
		}

		// Strictly greater, and nextFire is set after the shot: with fireRate 0.14, a shot at
		// t=1.00 allows the next only after t=1.14.
		if (Time.time > nextFire) {

			MyTargetingMode ();
			nextFire = Time.time + fireRate;

		}
	
	
	}


	void MyTargetingMode (){

		switch (myTargetingMode) {
		case TargetingMode.autoTarget:


		// With no target nothing fires, but nextFire still advances, so the next attempt waits a
		// full interval.
		if (GameManager.Instance.getEnemyTarget (autoTargetDist) != null) {

			// The vector from gun to target is not normalized; its length only matters for the
			// triple spread.
			Fire ( GameManager.Instance.getEnemyTarget (autoTargetDist).position - gunTransform.position);

		}

		break;
		case TargetingMode.forward:
		Fire ( gunTransform.forward);
		break;
		case TargetingMode.NPCAutoTarget:

		if (GameManager.Instance.getEnemyTargetForNPC (transform) != null) {
			
			Fire ( GameManager.Instance.getEnemyTargetForNPC (transform).position - gunTransform.position);
			
		}


		break;
		case TargetingMode.backward:
			Fire ( -gunTransform.forward);
		break;
		}

	}
	
	void Fire (Vector3 suunta){
		
		// A zero vector, such as a target at the gun's exact position, has no rotation, so the
		// shot is skipped.
		if (suunta == Vector3.zero) {
			return;
		}
		
		Quaternion suuntaQ = Quaternion.LookRotation (suunta);
		
		
		// Only NPC guns turn to face their target; other modes keep their own rotation and only
		// the bullets are rotated.
		switch (myTargetingMode) {
		case TargetingMode.NPCAutoTarget:
			gunTransform.rotation = suuntaQ;
			break;
		}
		
		switch (myFireMode) {

		case FireMode.single:
			CreateBullet ( gunTransform.position, suuntaQ);
		break;
		case FireMode.doubleFire:
		// Two parallel shots, 4 units to each side along the gun's right axis.
		CreateBullet ( gunTransform.position - gunTransform.right * 4, Quaternion.LookRotation (suunta));
		CreateBullet ( gunTransform.position + gunTransform.right * 4, Quaternion.LookRotation (suunta));
		break;
		case FireMode.triple:
		// The unit right vector is added to an unnormalized aim, so the spread narrows with
		// distance. For a forward aim of length 1 the side shots are 45 degrees out, for a target
		// 10 units away about 6 degrees.
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta - gunTransform.right));
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta));
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta + gunTransform.right));
		break;

		case FireMode.sides:
		// Ignores the aim and fires straight left and right of the gun.
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (gunTransform.right));
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (-gunTransform.right));
		break;
			

		case FireMode.oneEighty:
			
			// Yaw offsets from the object's own forward: 30, 55 and 80 degrees to the right, 280,
			// 305 and 330 mirrored to the left, plus straight ahead. This makes a fan over the
			// front half that ignores the aim.
			int[] rotss = 	new int[7]{0,30,55,80,280,305,330};

			
			for (int i = 0; i < rotss.Length; i++) {
				
				Quaternion rotaatio = Quaternion.Euler (0,rotss[i],0);
				Vector3 suunta2 = rotaatio * transform.forward;
				CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta2));
			}

			break;
		case FireMode.threeSixty:

		int[] rots = 	new int[12]{0,30,60,90,120,150,180,210,240,270,300,330};

		
		for (int i = 0; i < rots.Length; i++) {
			
			Quaternion rotaatio = Quaternion.Euler (0,rots[i],0);
			// Uses world forward, so the ring of twelve shots is fixed in world space and ignores
			// both the aim and the gun's rotation.
			Vector3 suunta2 = rotaatio * Vector3.forward;
			CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta2));
		}
		break;

		case FireMode.loop:

		currentAngle++;
		if (currentAngle >= loopRotations.Length) {
			currentAngle = 0;
		}


		Quaternion loopRotaatio = Quaternion.Euler (0,loopRotations[currentAngle],0);
		// Also relative to world forward, not the gun's rotation.
		Vector3 suunta3 = loopRotaatio * Vector3.forward;
		CreateBullet ( gunTransform.position, Quaternion.LookRotation (suunta3));
			break;
		case FireMode.yShape:
		// One shot along the aim, plus two from the object's forward at 135 and 225 degrees, each
		// 45 degrees off straight back.
		CreateBullet ( gunTransform.position, suuntaQ);
		Quaternion r1 = Quaternion.Euler (0,135,0);
		Vector3 s1 = r1 * transform.forward;
		CreateBullet (gunTransform.position, Quaternion.LookRotation (s1));
		r1 = Quaternion.Euler (0,225,0);
		s1 = r1 * transform.forward;
		CreateBullet (gunTransform.position, Quaternion.LookRotation (s1));
			break;
		}

		// Plays once per Fire call, not once per bullet, passing the bullet type as an int.
		if(SoundManager.Instance != null){
		SoundManager.Instance.PlayerGun ( (int) myBulletType);
		}
	}


	void CreateBullet (Vector3 pos, Quaternion rot){


		// Stays null for a type with no case below, and then nothing spawns or counts.
		GameObject obj = null;
		switch (myBulletType) {
		
		case BulletType.standard:
		obj = PoolManager.Instance.GetPrefab ("standard");
		break;

		case BulletType.strong:
		obj = PoolManager.Instance.GetPrefab ("strong");
		break;


		case BulletType.homing:
		obj = PoolManager.Instance.GetPrefab ("homing");
		if (obj != null) {
			// Homing bullets get the closest enemy within 15000 at spawn; without one SetHoming is
			// skipped and the bullet still spawns.
			GameObject enemy = GameManager.Instance.FindClosestEnemy (15000);
			if (enemy != null) {
				obj.GetComponent<BulletMovement>().SetHoming ( enemy.transform);
			}
		}

		break;

		case BulletType.laser:

			obj = PoolManager.Instance.GetPrefab ("laser");

		break;

		case BulletType.nuke:
		obj =  PoolManager.Instance.GetPrefab ("nuke");
		break;

		case BulletType.fast:
		obj =  PoolManager.Instance.GetPrefab ("fast");
		break;

		case BulletType.hyper:
		obj =  PoolManager.Instance.GetPrefab ("hyper");
		break;
		case BulletType.wanderer:
		obj =  PoolManager.Instance.GetPrefab ("wanderer");
		break;
		case BulletType.swirl:
		obj =  PoolManager.Instance.GetPrefab ("swirl");
		break;

		case BulletType.spin:
		obj =  PoolManager.Instance.GetPrefab ("spin");
		break;
		case BulletType.mine:
		obj =  PoolManager.Instance.GetPrefab ("mine");
		break;
		case BulletType.blade:
		obj =  PoolManager.Instance.GetPrefab ("blade");
		break;
		case BulletType.tiny:
		obj =  PoolManager.Instance.GetPrefab ("tiny");
		break;
		case BulletType.electric:
		obj =  PoolManager.Instance.GetPrefab ("electric");
		break;
		case BulletType.missile:

			// Missiles skip the pool, so they are counted here and the return skips the code
			// below.
			GameManager.Instance.LaunchMissile();
			CountBullets();

		return;
		}

		// A null from the pool spawns nothing and is not counted toward maxBullets.
		if (obj != null) {

	

			// Pose is set before SetActive, so the bullet's own OnEnable already sees its final
			// position and rotation.
			obj.transform.position = pos;
			obj.transform.rotation  = rot;
			obj.SetActive (true);
			CountBullets();
		}


		
	}
	
	void CountBullets () {

		// With maxBullets 3, the third counted bullet destroys the gun. Destroy takes effect at
		// the end of the frame, so the rest of a multi-shot volley still spawns.
		if (maxBullets > 0) {

			shotBullets ++;

			if (shotBullets >= maxBullets) {
				Destroy (gameObject);
			}

		}
		

	}

}
