using UnityEngine;

// Fires either always or while the master NPC is close to the player
public class NPCGun : MonoBehaviour {
    public NPC master;       // tells when the player is close
    public GameObject myBullet;             // prefab
	private float nextFire;
	public float fireRate = 0.3f;			// added on top of gun postfire rate
    public float timeOffset = 0f;           // for multiguns - initial lag
    public NPCFiringType firingType;
    private bool firstBulletDone = false;



	void Update(){
        switch(firingType){
            case NPCFiringType.onCloseDistance:
                // onCloseDistance without a master never fires.
                if(!master){
                    return;
                }
                if(master.isClose()){                  // depends on master NPC distance to player
                    // Only the first time firing is allowed does the shot wait timeOffset, so guns
                    // offset by 0, 0.1 and 0.2 s fire in a stagger; later close periods fire as
                    // soon as fireRate allows.
                    if(!firstBulletDone){
                        nextFire = Time.time + timeOffset;
                    }
                    firstBulletDone = true;
                    Fire();
                }
                break;
            case NPCFiringType.always:
                if(!firstBulletDone){
                    nextFire = Time.time + timeOffset;
                }
                firstBulletDone = true;
                Fire();
                break;
        }
    }

	void Fire(){
        // No shots after game over; each gun keeps its own cooldown.
        if(Time.time < nextFire || GameManager.Instance.isGameOver()){
			return;
		}
		GameObject g = Instantiate(myBullet);
		Vector3 pos = transform.position;
		// Player's height, so bullets travel in the player's plane.
		pos.y = GameManager.Instance.getPlayerPos().y;
		g.transform.position = pos;      // Prefab has height -3.4
		g.transform.rotation = transform.rotation;
		g.SetActive (true);
		nextFire = Time.time+fireRate;
    }
}
