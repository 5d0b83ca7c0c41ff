/*
 * Shows the sprite for the saved VideoFXSetting level every frame and fades it by level: level 0
 * at 0.2 alpha, level 1 at 0.7, level 2 or above at full.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonVFX : MonoBehaviour
{

    public Image myImage;
    public Sprite[] mySprites;

    float tmpAlpha = 0;
    Color myColor = Color.white;

    // Use this for initialization
    void Start()
    {
        myColor = myImage.color;
    }

    // Update is called once per frame
    void Update()
    {
        int ID = PlayerPrefs.GetInt("VideoFXSetting");
        // The saved value indexes mySprites directly, so it must stay below the array length.
        myImage.sprite = mySprites[ID];

        if(ID > 1)
        {
            tmpAlpha = 1f;
        }
        else if(ID == 1)
        {
            tmpAlpha = 0.7f;
        }
        else
        {
            tmpAlpha = 0.2f;
        }

        myColor.a = tmpAlpha;
        myImage.color = myColor;
    }
}
