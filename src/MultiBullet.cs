/*
 * Launches this object forward with one impulse, then every freq seconds places a pooled "strong"
 * prefab at its current position, so the bullets trace its flight path; each takes wantedRot,
 * which Start copies from the player unless testing is on.
 */
using UnityEngine;

// Spawns a sequence of bullets which follow the forward path of the parent.
public class MultiBullet : MonoBehaviour {
    private Rigidbody rb;
    private Transform myTransform;
    public int count = 5;
    private int index;
    private int speed = 390;
    private bool testing = false;
    private float freq = 0.027f;
    private Quaternion wantedRot = Quaternion.identity;

    private void Start(){
        rb = GetComponent<Rigidbody>();
        myTransform = transform;

        rb.isKinematic = true;
        rb.isKinematic = false;
		rb.useGravity = false;

        rb.AddForce (myTransform.forward * speed, ForceMode.Impulse);

        if(!testing){
            SetRot(GameManager.Instance.getPlayerTransform().rotation);
        }

        // With count 5 and freq 0.027, calls fall near 0.027 s through 0.135 s before the object
        // destroys itself.
        InvokeRepeating("MetaBullet",freq,freq);
    }

    public void SetRot(Quaternion r){
        wantedRot = r;
    }

    void MetaBullet(){
        index++;
        if(testing){
            GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
            g.transform.position = transform.position;
            g.transform.rotation = wantedRot;
            g.name = "Metabullet_" + index;
        } else {                                    // no testmode
            GameObject g = PoolManager.Instance.GetPrefab("strong");
            if(g!=null){
                g.transform.position = transform.position;
                g.transform.rotation = wantedRot;
                g.SetActive (true);
            }
        }
        // index counts calls, not spawns, so a null from the pool still uses up one of count.
        if(index>=count){
            CancelInvoke();
            Destroy(this.gameObject);
        }
    }

}
