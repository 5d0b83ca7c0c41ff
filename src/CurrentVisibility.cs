/*
 * Tracks whether any camera renders this object. When removeNotVisible is set, it deactivates the
 * object after it has been off screen for more than removeAfter seconds following its first
 * sighting. Each sighting restarts the off-screen timer, and OnEnable clears both the timer and
 * the first-seen flag so a reused object starts fresh.
 */
using UnityEngine;

public class CurrentVisibility : MonoBehaviour {

    [SerializeField]
    bool firstTimeSeen = false;
    float secondsBeenNotVisible = 0f;

    public bool removeNotVisible = false;
    public bool isVisible = false;
    public bool doDebug = false;
    public float removeAfter = 4f;

    float birthTime = 999f;

    void Update()
    {
        if (!removeNotVisible)
        {
            return;
        }
        // Objects not yet seen are kept, so something spawned outside the view is not removed
        // before it enters it.
        if(firstTimeSeen && !isVisible)
        {
            secondsBeenNotVisible += Time.deltaTime;
            if (secondsBeenNotVisible > removeAfter)
            {
                Reset();
                gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        birthTime = Time.time;
        Reset();
        
    }

    void OnBecameVisible()
    {
        secondsBeenNotVisible = 0f;
        isVisible = true;
        firstTimeSeen = true;
        if(doDebug)
        {
            Debug.Log("<color=#FFFF00FF>" + gameObject.name + " became visible</color>");
        }
    }

    void OnBecameInvisible()
    {
        isVisible = false;
        if (doDebug)
        {
            Debug.Log("<color=#FF00FFFF>" + gameObject.name + " became invisible</color>");
        }
    }

    void Reset()
    {
        firstTimeSeen = false;
        secondsBeenNotVisible = 0;
    }
}
