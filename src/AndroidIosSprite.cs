/*
 * On Start, shows the first entry of sprites on the image; an empty array throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidIosSprite : MonoBehaviour {

public Image myImage;
public Sprite[] sprites;

void Start () {

myImage.sprite = sprites [0];


}


}
