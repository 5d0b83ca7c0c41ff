/*
 * Every frame recolours the chosen Text, Image or both with MyUtils.BlinkingColor. Text is only
 * recoloured while it has content, and the image is recoloured regardless of what it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkingColor : MonoBehaviour {

public enum BlinkTarget
{
Text,
Image,
Both
}
public BlinkTarget blinkTarget = BlinkTarget.Text;
public Text myText;
public Image myImage;

// Update is called once per frame
void Update () {


	switch (blinkTarget) {

	case BlinkTarget.Text:

		// An empty string keeps its last colour, so blinking text resumes once it is filled again.
		if (myText.text.Length > 0) {
			myText.color = MyUtils.BlinkingColor ();
		}
		break;
	case BlinkTarget.Image:

			myImage.color = MyUtils.BlinkingColor ();

		break;
	case BlinkTarget.Both:

		if (myText.text.Length > 0) {
			myText.color = MyUtils.BlinkingColor ();
		}

			myImage.color = MyUtils.BlinkingColor ();

		break;
	}
}
}
