using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and enables the missile button only while the GameManager reports missiles ready.
/// </summary>
public class ButtonMissiles : MonoBehaviour {

    public Image myImage;
    public Button myButton;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        myImage.enabled = GameManager.Instance.MissilesReady();
        myButton.enabled = GameManager.Instance.MissilesReady();
	}
}
