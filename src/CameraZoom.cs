/*
 * Sets every listed camera to the saved orthographic size at start and whenever UpdateOrtho is
 * called. Once the game is over, it eases them toward 190, which is the value used for both a
 * stage clear and a game over.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

    public Camera[] cameras;
    float targetOrtho = 185f;
    public float zoomSpeed = 0.8f;

    float gameOverOrtho = 190;
    float stageClearOrtho = 190f;

	// Use this for initialization
	void Start () {
        UpdateOrtho();
	}

    public void UpdateOrtho()
    {
        targetOrtho = GeneralManager.Instance.getOrthoSize();
        foreach (Camera cam in cameras)
        {
            cam.orthographicSize = targetOrtho;
        }
    }

    // Update is called once per frame
    void Update () {
		if (GameManager.Instance.isGameOver())
        {
            if (GameManager.Instance.didPlayerWon())
            {
                foreach (Camera cam in cameras)
                {
                    // Lerp factor deltaTime·zoomSpeed closes about 1.3% of the gap per frame at 60
                    // fps (0.8/60), so the zoom plays out over a few seconds.
                    cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, stageClearOrtho, Time.deltaTime * zoomSpeed);
                }
            }
            else
            {
                foreach (Camera cam in cameras)
                {
                    cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, gameOverOrtho, Time.deltaTime * zoomSpeed);
                }
            }
        }
	}
}
