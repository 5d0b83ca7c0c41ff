/*
 * Shows the double-tap icon at full alpha when the saved UseDoubleTap flag is on and at 0.3 when
 * it is off, rechecked every frame while keeping the image's own color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDoubleTap : MonoBehaviour
{
    public Image myImage;
    float tmpAlpha = 0;
    Color myColor = Color.black;

    float minAlpha = 0.3f;
    // Use this for initialization
    void Start()
    {
        myColor = myImage.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefsX.GetBool("UseDoubleTap"))
        {
            tmpAlpha = 1f;
        }
        else
        {
            tmpAlpha = minAlpha;
        }

        myColor.a = tmpAlpha;
        myImage.color = myColor;
    }
}
