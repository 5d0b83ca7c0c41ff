/*
 * Blinks a renderer on and off from Update: it stays visible for 0.14 s, then hidden for half
 * that, 0.07 s. Enabling starts the cycle hidden, and disabling forces the mesh visible again.
 */
using UnityEngine;

public class Blinky : MonoBehaviour {

	public Renderer visibleMesh;
	float lastBlink;
	float setBlinkRate = 0.14f;
	float blinkRate = 0.14f;
	bool renderOn=true;
	bool disabled = false;


	public void Reset () {

		visibleMesh.enabled = true;

	}

	void OnEnable () {

		Blink (false);


	
	}
	void OnDisable () {

		Reset ();


	
	}

	// Update is called once per frame
	void Update () {

		if (disabled) {
			if (!renderOn) {
				Blink (true);
			}
		return;
		}
	
		// lastBlink is the time of the latest switch, so each phase lasts the blinkRate that Blink
		// set for it.
		if (Time.time > blinkRate + lastBlink) {

			if (renderOn) {

				Blink (false);
		
		}else{

				Blink (true);

			}


			lastBlink = Time.time;
		
		}
	}


	/// <summary>
	/// Sets the duration of the phase just entered: the full rate when shown, half when hidden.
	/// </summary>
	void Blink (bool state) {

		visibleMesh.enabled = state;
		renderOn = state;

		if (renderOn) {

			blinkRate = setBlinkRate;
		
		}else{

			blinkRate = setBlinkRate / 2;

		}

	}
}
