/*
 * Keeps a single persistent instance that switches myCam on for a short time. Blacken enables the
 * camera and sets a deadline delay seconds ahead; Update calls Lighten to disable it once that
 * time passes. Start disables it at launch.
 */
using UnityEngine;

public class CameraBlack : MonoBehaviour {

    public Camera myCam;
    bool blackened = false;
    float timer = 0;
    public float delay = 0.01f;

    public static CameraBlack Instance = null;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        if(myCam == null)
        {
            return;
        }
        Lighten();
	}
	
	// Update is called once per frame
	void Update () {
        if(!blackened)
        {
            return;
        }
        if(Time.time > timer)
        {
            Lighten();
        }
	}

    void Blacken()
    {
        // Ignored while already blackened, so repeated calls do not push the deadline back.
        if(myCam == null || blackened)
        {
            return;
        }
        blackened = true;
        timer = Time.time + delay;
        myCam.enabled = true;
    }

    void Lighten()
    {
        if (myCam == null)
        {
            return;
        }
        blackened = false;
        myCam.enabled = false;
    }
}
