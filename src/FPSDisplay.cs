/*
 * Draws a smoothed frames-per-second readout, centred at the bottom of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {
    float deltaTime = 0.0f;
    private int leveys = 60;
	private int korkeus = 40;

    void Update() {
        // Moves ten percent toward the latest unscaled frame time. From 0.016 with a 0.026 frame
        // it becomes 0.017, about 59 FPS.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI() {	
		int w = Screen.width, h = Screen.height;
		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(w/2-leveys/2, h - korkeus, leveys, korkeus);
		style.alignment = TextAnchor.UpperCenter;
		// Font size scales with screen height, so 1080 pixels gives 21 after integer division.
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.1f, 0f, 0.5f, 1.0f);
		float fps = 1.0f / deltaTime;
		float roundet = Mathf.Round(fps);
		string text = roundet.ToString() + " FPS";
		GUI.Label(rect, text, style);
	}
}
