using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Draws a sequence of explosions on given position
// play all effects before self-destruct
public class MultiExplosion : MonoBehaviour {
	
    public GameObject[] explosions;
    public float delay = 0.6f;
    public float area = 10f;
    private Vector3 wantedPos = Vector3.zero;
	
	IEnumerator MasterExploder(){
		for(int i=0;i<explosions.Length;i++){
            // Offset only in x and z, up to area either way; y stays zero so every explosion sits
            // at this object's height.
            wantedPos.x = Random.Range(-area,area);
            wantedPos.z = Random.Range(-area,area);
            Instantiate(explosions[i],transform.position+wantedPos,Quaternion.identity);
            // The wait also follows the last explosion, so 3 explosions at 0.6 s end with
            // destruction at 1.8 s.
            yield return new WaitForSeconds(delay);
		}
        Destroy(transform.gameObject);
	}

	// Use this for initialization
	void Start () {
        // With no explosions the object removes itself at once.
        if(explosions.Length>0){
    		StartCoroutine(MasterExploder());
        } else Destroy(this.gameObject);
	}
}
