using UnityEngine;

// NPCBoss object must be parented in hierarchy to boss anims and this must be a child object.
// Regulates fire depending on the total state of main animRotor boss
public class NPCBossGun : MonoBehaviour {
    public NPCBoss master;       // tells when to fire
    public GameObject myBullet;             // prefab
	private float nextFire;
	public float fireRate = 0.3f;			// added on top of gun postfire rate



	void Update(){
        // Without a master the gun never fires.
        if(!master){
            return;
        }
        if(master.isFiring()){                  // depends on rotor fire settings
            Fire();
        }
    }

	void Fire(){
        // fireRate sets the minimum gap; there is no game-over check, and the bullet takes the
        // gun's own position, height included, and rotation.
        if(Time.time < nextFire){
			return;
		}
		GameObject g = Instantiate(myBullet);
		g.transform.position = transform.position;      // Prefab has height -3.4
		g.transform.rotation = transform.rotation;
		g.SetActive (true);
		nextFire = Time.time+fireRate;
    }
}
