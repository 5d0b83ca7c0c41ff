/*
 * Keeps a ring of 30 markers and a line through them closing in around the player during waves.
 * UpdateCircle re-centres the ring on the player at full radius. Then Update shrinks it toward a
 * minimum, can drift its centre toward the game manager's average position, moves the markers and
 * has the game manager check the player's distance. Shrinken makes the ring widen slowly instead,
 * and TaaksePoistu eases the markers out to a wide circle until the next UpdateCircle. Nothing
 * moves before waves start or while paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class Border : MonoBehaviour {


	/////////////BORDER/////////////

	public GameObject borderMarker;
	/// <summary>
	/// Marker count, also the line renderer's vertex count; spacing is 360/count in integer
	/// degrees, 12 for 30.
	/// </summary>
	int count = 30;
	int initRadius = 180;
	public int radius = 180;
	/// <summary>
	/// Live ring radius: reset to radius by UpdateCircle, shrunk or grown by Update.
	/// </summary>
	float dynamicRadius = 180f;
	float minimumRadius = 67f;
	float current; //yhdensuuretason rotation
	/// <summary>
	/// Radius lost per second while shrinking; at 10, going from 180 to 67 takes about 11.3 s.
	/// </summary>
	int shrinkSpeed = 10;
	/// <summary>
	/// Extra distance added to the ring radius for the player distance check only.
	/// </summary>
	public int overlap = 3;
	float movingSpeed = 14;
	List<GameObject> markers;
	List<Vector3> markerStartPos;
	float waveAmplitude = 1f;
	float waveSpeed = 14f;
	/// <summary>
	/// Jitter offsets lie inside a sphere of this radius, so line vertices stray up to 3 units from
	/// their markers.
	/// </summary>
	int distMultiplier = 3;
	bool circleActive;
	bool markersMovingBack;
	public bool killPlayer;
	bool isMoving;
	public LineRenderer lineRenderer;
	Vector3[] randomPos;
	Vector3 currentOrigo;
	float smoothTime = 0.55f;
	/// <summary>
	/// One SmoothDamp velocity per marker, used only while markers move back out.
	/// </summary>
	Vector3[] velocity;
	float yVelocity;
	/// <summary>
	/// Set by Shrinken; nothing shown clears it, and while set it overrides every other mode.
	/// </summary>
	bool kuristus;


	/////////////BORDER/////////////



	
	void Start () {


		/////////////BORDER/////////////

		markers = new List<GameObject>();
		velocity = new Vector3[count];

		for (int i = 0; i < count; i++) {

			GameObject m = Instantiate (borderMarker);
			m.SetActive (false);
			markers.Add (m);
				}

		CreateRandomPositions ();

		if (lineRenderer  != null) {

			lineRenderer.enabled = false;			
			lineRenderer.SetVertexCount (count);
			SetStartPos();
			}
		// Baseline for the widening mode, which grows toward 1.1 times this value.
		initRadius = radius;
		/////////////BORDER/////////////
	
	}
	
	void Update () {

		if (!GameManager.Instance.WavesStarted ()|| GameManager.Instance.isPaused()) {

			return;
		}

		// Passes the moving-back flag to the game manager every frame.
		GameManager.Instance.WaveHasEnded (markersMovingBack);

		/////////////BORDER/////////////

		SetPos ();//border line renderer settings

		if (kuristus) {
			// Lerp factor 0.2·deltaTime closes a fifth of the remaining gap per second; with
			// radius 180 the target is 198.
			dynamicRadius = Mathf.Lerp(dynamicRadius, initRadius * 1.1f, Time.deltaTime * 0.2f);
			MoveMarkers ();
			return;
		}

		// While moving back, the ring neither shrinks nor checks the player.
		if (markersMovingBack) {
			MoveMarkersBackToCircle ();
				return;


		}

		if (isMoving) {

			// Drifts the centre at up to 14 units per second toward the average position.
			currentOrigo = Vector3.MoveTowards (currentOrigo, GameManager.Instance.AveragePos (), Time.deltaTime*movingSpeed);
		}

		if (circleActive && !GameManager.Instance.isGameOver ()) {

			// The last step can overshoot below 67 by at most one frame's shrink.
			if (dynamicRadius > minimumRadius) {
				dynamicRadius -= Time.deltaTime * shrinkSpeed;
			}

			MoveMarkers ();	

			GameManager.Instance.CheckPlayerDistance(currentOrigo, dynamicRadius + overlap, killPlayer);
			
			}

		/////////////BORDER/////////////

	}

	public void SetRadius (int myVal) {
		radius = myVal;
		initRadius = radius;

	}

	public void SetMoving (bool myVal) {
		isMoving = myVal;

	}

	public void SetShrinkSpeed (int myVal) {
		shrinkSpeed = myVal;

	}

/////////////BORDER/////////////

void CreateRandomPositions () {

		randomPos = new Vector3[4];
				
		randomPos [0] = Random.insideUnitSphere * distMultiplier;
		randomPos [1] = Random.insideUnitSphere * distMultiplier;
		randomPos [2] = Random.insideUnitSphere * distMultiplier;
		randomPos [3] = Random.insideUnitSphere * distMultiplier;
}

	void SetStartPos () {

				int counta = 0;
	
				randomPos = MyUtils.shuffledVectors (randomPos);


				for (int i = 0; i < count; i++ ){
			
						// Four offsets repeat around the 30 vertices; reshuffling each call makes
						// the line jitter.
						lineRenderer.SetPosition (i, markers[i].transform.position + randomPos[counta]);
						counta ++;
						
						if (counta >= randomPos.Length) {
							counta = 0;
						}
				}


				// Width oscillates between 0.5 and 2.5 at 14 radians per second.
				float waver = 1.5f + waveAmplitude * (Mathf.Sin (Time.time * waveSpeed));
				lineRenderer.SetWidth (waver, waver);

			}
	

	void SetPos () {
	

		// The line is hidden while markers move back and shown otherwise.
		lineRenderer.enabled = !markersMovingBack;

		if (markersMovingBack) {
			return;
		}

			int counta = 0;
			randomPos = MyUtils.shuffledVectors (randomPos);

			for (int i = 0; i < count; i++ ){
				
				lineRenderer.SetPosition (i, markers[i].transform.position + randomPos[counta]);
				counta ++;
				
				if (counta >= randomPos.Length) {
					counta = 0;
				}
			}

		float waveWidth = 1.5f;
		if (GameManager.Instance.didPlayerHitBorder ()) {

			// After a border hit the width swings between 4 and 6 instead.
			waveWidth = 5f;
		
		}
		float waver = waveWidth + waveAmplitude * (Mathf.Sin (Time.time * waveSpeed));
		lineRenderer.SetWidth (waver, waver);
	
	}

	void MoveMarkers () {


	current = 0;
		for (int i = 0; i < count; i++ ){

		// Marker i sits at yaw 12·i degrees, matching the order UpdateCircle placed them in.
		Quaternion rotation = Quaternion.Euler (0, current, 0);
		Vector3 nextPos = rotation * Vector3.forward;
		Vector3 changing = currentOrigo + (nextPos * dynamicRadius );

			markers[i].transform.position = changing;

			current += 360/count;
		
		}
		
	}

	/// <summary>
	/// Frees every marker so GetMarker can hand them out again, and stops the shrinking branch.
	/// </summary>
	void DeactivateAll () {

				foreach (GameObject g in markers)
				{
					g.SetActive (false);
				}
		circleActive = false;
			}

	public void Shrinken () {

		kuristus = true;
	}
	public void TaaksePoistu () {

		markersMovingBack = true;


	}

	void MoveMarkersBackToCircle () {

		currentOrigo = GameManager.Instance.getPlayerTransform ().position;
		
		current = 0;
		for (int i = 0; i < count; i++ ){
			
			Quaternion rotation = Quaternion.Euler (0, current, 0);
			Vector3 nextPos = rotation * Vector3.forward;
			// Twice the set radius, eased over about 0.55 s, not the shrunk dynamicRadius.
			Vector3 changing = currentOrigo + (nextPos * radius* 2);
			
			Vector3 tempPos = Vector3.SmoothDamp(markers[i].transform.position, changing, ref velocity[i], smoothTime);
			markers[i].transform.position = tempPos;
			
			
			current += 360/count;
		}
	}

	/// <summary>
	/// Reactivates the ring around the player's current position at the full set radius. It also
	/// gives that centre to the game manager and resumes shrinking.
	/// </summary>
	public void UpdateCircle () {

				DeactivateAll ();
		markersMovingBack = false;
				dynamicRadius = radius;

				currentOrigo = GameManager.Instance.getPlayerTransform ().position;
		GameManager.Instance.setCurrentOrigo (currentOrigo);
			for (int i = 0; i < count; i++ ){

					
					// current is not reset, but every full pass adds exactly 360, so the angles
					// match MoveMarkers.
					Quaternion rotation = Quaternion.Euler (0, current, 0);
					Vector3 nextPos = rotation * Vector3.forward;
					Vector3 changing = currentOrigo + (nextPos * radius );

					// Each marker is turned to face the ring centre.
					Vector3 targetDirection = currentOrigo - changing;

					GameObject g = GetMarker (changing, Quaternion.LookRotation (targetDirection, Vector3.up));
					
					if (g != null) {
					// Activating now makes the next GetMarker return the next marker in the list.
					g.SetActive (true);
					}
					current += 360/count;

										}
				circleActive = true;
			}

		

		/// <summary>
		/// Returns the first inactive marker, moved to the given pose; null when every marker is
		/// active.
		/// </summary>
		public GameObject GetMarker (Vector3 pos, Quaternion rot){
			
			for (int i = 0; i < markers.Count; i++ ){
				
				if (markers[i].activeInHierarchy == false) {
					
					
					markers[i].transform.position = pos; 
					markers[i].transform.rotation = rot;
					
					return markers[i];

				}
				
			}
			
			return null;
		}




/////////////BORDER/////////////
}
