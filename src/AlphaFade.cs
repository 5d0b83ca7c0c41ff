/*
 * Fades an Image from opaque to clear, but only on the first stage. On any other stage it destroys
 * its object at once. On the first stage it shows the image at full alpha, starts the fade 0.7 s
 * later, and destroys the object once alpha drops below 0.02.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaFade : MonoBehaviour {

public Image myImage;
float tmpAlpha;
float refe;
bool doAnim;
Color myColor = Color.black;
float delay = 0.7f;
float duration = 1.6f;


void Awake () {
doAnim = false;
myColor = myImage.color;
myColor.a = 0f;
myImage.color = myColor;

if (GeneralManager.Instance.getCurrentStageIndex() != 0) {
	Destroy();

} else {

tmpAlpha = 1f;
myColor.a = tmpAlpha;
myImage.color = myColor;

Invoke ("Anim", delay);
}

}



void Anim (){

doAnim = true;
}



// Update is called once per frame
void Update () {

if (!doAnim) {
return;
}

// SmoothDamp eases toward zero with a smoothing time of 1.6 s, so alpha never reaches 0 exactly
// and the 0.02 cutoff is what ends the fade.
tmpAlpha =  Mathf.SmoothDamp (tmpAlpha, 0f, ref refe, duration);

myColor.a = tmpAlpha;

myImage.color = myColor;

if (tmpAlpha < 0.02f){
Destroy( );
}
}




/// <summary>
/// This has no parameters, so the call inside resolves to Object.Destroy and removes the whole
/// GameObject.
/// </summary>
void Destroy (){
Destroy (this.gameObject);
}

}
