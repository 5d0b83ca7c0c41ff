using UnityEngine;
using UnityEngine.UI;

public class ButtonCamera : MonoBehaviour {

    public Image myImage;
    public Sprite[] mySprites;

    float tmpAlpha = 0;
    Color myColor = Color.white;

    // Use this for initialization
    void Start () {
        myColor = myImage.color;
    }
	
	// Update is called once per frame
	void Update () {
        // The saved OrthoID indexes mySprites directly, so every stored ID needs a sprite.
        int ID = PlayerPrefs.GetInt("OrthoID");
        myImage.sprite = mySprites[ID];

        myImage.color = myColor;
    }
}
