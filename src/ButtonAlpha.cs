/*
 * Sets a settings icon's alpha every frame from the preference it represents. The video effects
 * flag gives full or 0.3 alpha; otherwise the sound or music volume plus 0.2 is used, clamped
 * between 0.3 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAlpha : MonoBehaviour {

    public bool sfx;
    public bool vfx;
    public Image myImage;

    float tmpAlpha = 0;
    Color myColor = Color.black;

    float minAlpha = 0.3f;

	// Use this for initialization
	void Start () {
        myColor = myImage.color;
	}
	
	// Update is called once per frame
	void Update () {
        if (SoundManager.Instance == null)
        {
            return;
        }

        if (vfx)
        {
            if(PlayerPrefsX.GetBool("VideoFX"))
            {
                tmpAlpha = 1f;
            }
            else
            {
                tmpAlpha = minAlpha;
            }
        }
        else
        {
            if (sfx)
            {
                // Example: a volume of 0.5 gives alpha 0.7, and a volume of 0 still shows at 0.3.
                tmpAlpha = SoundManager.Instance.getSfxVolPercent() + 0.2f;
            }
            else
            {
                tmpAlpha = SoundManager.Instance.getMusVolPercent() + 0.2f;
            }
            tmpAlpha = Mathf.Clamp(tmpAlpha, minAlpha, 1f);
        }
        

        myColor.a = tmpAlpha;
        myImage.color = myColor;
    }
}
