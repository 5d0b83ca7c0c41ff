using UnityEngine; 

// Slave class for NPC enemies
public class NPC : MonoBehaviour {       
    public NPCMovement movement;
    private bool aboutToDash = false;
    private float nextDashPossible;
    private float nextStopPossible = 0f;
    public bool moveToOrigo = false;       // to false, NPC moves toward player; to true, NPC moves toward current origo
    [Header("Homing movement")]
    public float homingSpeed = 3f; 
    [Header("Sin movement")]
    public float sinSpeed = 1.5f,maxAngle = 50f; // for NPCMovement.sin only
    [Header("Circle movement")]
    public float maxCircleSpeed = 50f,circleShrinkSpeed = 0.4f;      // for NPCMovement.circle only
    private float circleSpeed = 10f;    
    [Header("Dasher movement")]
    public int dashLength = 60;         // Only for dasher NPCs
    public float dashUnsharp = 0.25f;    // Sets sharpness of dash; 0 = wall hit; up to 0.25 plausible, after that ridicously soft and visually inapropriate
    public float dashWait = 0.85f;      //Time gap between dash and subsequent stop
    private float dashFrequence = 2.7f;     //Time between two dash
    [Space(10)]
    [Header("General")]
    public float minSpeed = 30f, maxSpeed = 50f;
    private float speed = 30f;
    public int closeDistance = 70;
    private bool close = false;         // switched on NPCs distance from player
    public bool stopWhenClose = true;   // NPC stops when close to player
    public float acceleration = 3f;     // Acceleration and slow down rate
    [Header("Guns")]
    public bool disableGuns = false;    // All guns setting off - in prefab also set off gunspawns or remove them to disable timers
    public float fireRate = 0.3f;       // added on top of gun postfire rate
    private float nextFire;
    public GameObject myBullet;         // master bullet, set to null to disable firing
    public Transform bulletStartPoint;  // muzzle, set to NPC transform if null
    private bool stasis = false;        // If NPC is stopped outside Update, preventing all actions

    private bool externalCtrl = false;  // when NPCSpawner sets this on, no activity within this class
    private bool followPlayer = false;
    private float birthTime;
    private Rigidbody rb;
    private Quaternion targetRotation;  // Used for movement and slerping
    private Vector3 startDir = Vector3.forward;   // for sin movement, the original forward vector
    private float freq = 0.024f;			// for dasher short movement
    private Vector3 stoppedPos;         //  As Implementation is Random position, no way to rest without this
    private float maxAmplitude = 3f;
    private Vector3[] randomPos;
    private float updateShakeAt;
    private int posIndex;

    /// <summary>
    /// Stays on until the component is disabled; OnDisable clears it so a re-enabled NPC runs its
    /// own logic again.
    /// </summary>
    public void ExternalCtrl(){
        externalCtrl = true;
    }
    void OnDisable(){
        externalCtrl = false;
    }

    void OnEnable(){
        // Reset on every enable so the sin weave restarts at angle zero around the current facing.
        birthTime = Time.time;
        startDir = transform.forward;
        // A negative closeDistance means never close: no stopping, and Update fires without any
        // distance check.
        if(closeDistance < 0){
            stopWhenClose = false;          // regardless of initial wishes, if distance -1, no stop from any checking
            close = false;
        }
    }

    /// <summary>
    /// Start runs once per object, so these settings and the circle turn are not reapplied when the
    /// NPC is re-enabled.
    /// </summary>
    void Start(){
    // movements
        switch(movement){
            case NPCMovement.homing:
                followPlayer = true;
                // Homing and dasher need a positive turn rate; anything below 1 is raised to 1.
                if(homingSpeed < 1f){
                                    homingSpeed = 1f;
                }
                break;
            case NPCMovement.direct:
                // A zero turn rate and no Rotate case leave direct NPCs on their spawn heading.
                homingSpeed = 0f;
                followPlayer = false;
                stopWhenClose = false;
                break;
            case NPCMovement.sin:
                followPlayer = false;
                stopWhenClose = false;
                break;
            case NPCMovement.circle:
                followPlayer = false;
                stopWhenClose = false;
                // changing view direction to match target view
                transform.Rotate(-90f*Vector3.up);
                break;
            case NPCMovement.dasher:
                stopWhenClose = true;
                followPlayer = true;
                if(homingSpeed < 1f){
                    homingSpeed = 1f;
                }
                break;
        }
    // guns
        if(myBullet==null){            // if no bullets, disabling the guns
            disableGuns = true;
        }
        stasis = false;
        if(bulletStartPoint==null){
            bulletStartPoint = transform;
        }
	    rb = GetComponent<Rigidbody>();
        rb.useGravity = false;

        // Picked once per object within minSpeed..maxSpeed.
        speed = Random.Range(minSpeed,maxSpeed);
        // Turns once before the first Update so the first frame already faces the target.
        Rotate();
    }

    void Update(){
        if(externalCtrl){           // Algorithms inactivated by NPCSpawner if external control in use
            return;
        }
        // In stasis the NPC does not turn, move or fire; it is held still and can still be killed
        // by the border check.
        if(stasis){         // held still, only checking the border distance
            rb.velocity = Vector3.zero;
            CheckBorderDistance();
            return;
        }

        Rotate();

        // closeDistance 0 also counts as never close, and since firing needs close or a negative
        // value, such an NPC never fires.
        if(closeDistance>0){       // no closeDistance object with -1
            // While a dash is pending, close keeps its last value, so Move stays in the dash
            // branch until the dash is done.
            if(!aboutToDash){           // If dasher is about to dash, no player distance checking here -> no postpone
                CheckDistance();
            }
        } else close = false;
        
        Move();

        if(!disableGuns){
            if(closeDistance<0 || close){     // if closedistance less than zero, always shooting
                Fire();
            }
        }
    }

    private void Rotate(){
        switch(movement){
            case NPCMovement.homing:
                if(moveToOrigo){
                    targetRotation = Quaternion.LookRotation(GameManager.Instance.getCurrentOrigo() - transform.position);
                } else {
                    // Homing aims at the predicted player position; the dasher below aims at the
                    // current one.
                    targetRotation = Quaternion.LookRotation(GameManager.Instance.getPlayerPredictedPos() - transform.position);      // Default, observed enemies only
                }
                // Dont allow to rotate on i or k axle
                targetRotation.x = 0f;
                targetRotation.z = 0f;
                if(homingSpeed > 0f){
                    // Eases a share of the remaining angle each frame, e.g. 3 × 0.016 s ≈ 5% at 60
                    // fps.
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, homingSpeed*Time.deltaTime);
                }
                break;
            case NPCMovement.direct:
                // No Direct movement control - handled in Move() method. transform.rotation remains initial direction
                break;
            case NPCMovement.sin:
                // One full swing takes 2π/sinSpeed seconds, about 4.2 s at 1.5, reaching ±maxAngle
                // around startDir.
                float frameAngle = Mathf.Sin((Time.time-birthTime)*sinSpeed)*maxAngle; // -maxAngle... +maxAngle degrees
                targetRotation = Quaternion.LookRotation(startDir)*Quaternion.Euler(0f,frameAngle,0f);
                // Dont allow to rotate on i or k axle
                targetRotation.x = 0f;
                targetRotation.z = 0f;
                // Set directly rather than eased, so the weave follows the sine exactly.
                transform.rotation = targetRotation;
                break;
            case NPCMovement.circle:
                // Turn rate eases from 10 toward maxCircleSpeed degrees per second; at constant
                // forward speed the radius shrinks, e.g. speed 30 at 50°/s (0.87 rad/s) circles at
                // about 34 units.
                circleSpeed = Mathf.Lerp(circleSpeed,maxCircleSpeed, Time.deltaTime*circleShrinkSpeed);
                transform.Rotate(circleSpeed*Vector3.up*Time.deltaTime);
                break;
            case NPCMovement.dasher:
                if(moveToOrigo){
                    targetRotation = Quaternion.LookRotation(GameManager.Instance.getCurrentOrigo() - transform.position);
                } else {
                    targetRotation = Quaternion.LookRotation(GameManager.Instance.getPlayerPos() - transform.position);
                }
                // Dont allow to rotate on i or k axle
                targetRotation.x = 0f;
                targetRotation.z = 0f;
                if(aboutToDash){
                    if(homingSpeed>0f){
                        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, homingSpeed*Time.deltaTime);
                    } else {
                        transform.rotation = targetRotation;
                    }
                } else {                        // normal rotating toward player as homing movement 
                    if(homingSpeed>0f){
                        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, homingSpeed*Time.deltaTime);
                    }
                }
                break;
        }
    }

    private void CheckDistance(){
        Vector3 direction = GameManager.Instance.getPlayerPos() - transform.position;
        float dist = direction.sqrMagnitude;
        // Squared distances avoid a square root; closeDistance 70 compares against 4900.
        if(dist < closeDistance*closeDistance){
            close = true;
        } else close = false;
    }

    // Kills this NPC if it is outside the current border zone
    private void CheckBorderDistance(){
        // Three units of margin beyond the border radius, compared squared.
        float wantedDistance = GameManager.Instance.getCurrentBorderRadius()+3;
        Vector3 direction = GameManager.Instance.getCurrentOrigo() - transform.position;
        float dist = direction.sqrMagnitude;
        if(dist > wantedDistance*wantedDistance){       // if this NPC is currently outside the current area
            // Needs Hitpoints on this object; the 999 damage repeats every frame the NPC stays
            // outside while in stasis.
            GetComponent<Hitpoints>().GotHit(999,"CheckBorderDistance");
        }
    }

    // Handles characters with constant forward speed and optional stops at close distance to player.
    // Dasher types charge forward after a short wait.
    private void Move(){
        // Dasher cycle while close: stop, shake for dashWait, jump dashLength forward, then stay
        // still until dashFrequence after the jump before stopping again; with defaults about 0.85
        // + 2.7 s per dash.
        if(stopWhenClose){
            switch(movement){
                case NPCMovement.dasher:
                    // The dasher branch does not check game over.
                    if(!close && !aboutToDash){
                        rb.velocity = Vector3.Lerp(rb.velocity, transform.forward*speed,Time.deltaTime*acceleration);
                    } else {
                        if(!aboutToDash){                       // stop NPC, and start shaking to the right direction 
                            if(Time.time>nextStopPossible){     // do it only once per dash cycle
                                aboutToDash = true;
                                // Velocity is zeroed here and left untouched until the NPC is no
                                // longer close, so it waits wherever it lands.
                                rb.velocity = Vector3.zero;
                                PrepareShake();
                                nextStopPossible = Time.time + dashFrequence;
                                nextDashPossible = Time.time + dashWait;
                            }
                        } else {                // aboutToDash on, keep still and dash after dashWait
                            if(Time.time>nextDashPossible){     
                                nextDashPossible = Time.time + dashWait;
                                nextStopPossible = Time.time + dashFrequence;
                                Dash();
                            } else {
                                if(Time.time > updateShakeAt){
                                    // One shake step every freq, 0.024 s, cycling through the ten
                                    // offsets.
                                    ShakeMe();
                                }
                            }
                        }
                    }
                    break;
                default:            // normal homing to player and stop when close, as default
                    if(!close && !GameManager.Instance.isGameOver()){
                        rb.velocity = Vector3.Lerp(rb.velocity, transform.forward*speed,Time.deltaTime*acceleration);
                    } else {
                        // Stopping uses the acceleration rate; the non-stopping branch below slows
                        // at rate 1 on game over.
                        rb.velocity = Vector3.Lerp(rb.velocity,Vector3.zero,Time.deltaTime*acceleration);
                    }
                    break;
            }
        } else {
            if(!GameManager.Instance.isGameOver()){
                rb.velocity = Vector3.Lerp(rb.velocity, transform.forward*speed,Time.deltaTime*acceleration);
            } else {
                rb.velocity = Vector3.Lerp(rb.velocity,Vector3.zero,Time.deltaTime);
            }
        }
    }

    private void PrepareShake(){
        stoppedPos = transform.position;
        Debug.Log("PrepareShake, YKoord: " + stoppedPos.y + " time: " + Time.time);
        // New offsets per stop; posIndex carries over but stays below 10 because the array length
        // never changes.
        randomPos = new Vector3[10];
        for(int i=0;i<randomPos.Length;i++){
            randomPos[i] = Random.insideUnitSphere*maxAmplitude;
            randomPos[i].y = stoppedPos.y;
        }
    }

    // Shakes the enemy around its stopped position
    private void ShakeMe(){
        Vector3 nextPos = stoppedPos + randomPos[posIndex];
        // randomPos y already holds stoppedPos.y, so without this the height would double.
        nextPos.y = stoppedPos.y;           // TWEAKED to fit the original prefab pivot point, not 3d center
        transform.position = nextPos;
        posIndex++;
        if(posIndex>=randomPos.Length){
            posIndex = 0;
        }
        updateShakeAt = Time.time + freq;
    }

    private void Dash(){
        // A dash only runs from the prepared, standing state.
        if(!aboutToDash){
            return;
        }
        if(dashUnsharp > 0f){       // target towards player direction again - may make little more sense 3d
            Vector3 target = GameManager.Instance.getPlayerPos();
            targetRotation = Quaternion.LookRotation(target - transform.position);
            targetRotation.y += Random.Range(-dashUnsharp,dashUnsharp);
            // Dont allow to rotate on i or k axle
            targetRotation.x = 0f;
            targetRotation.z = 0f;
            transform.rotation = targetRotation;
        }
        float y = transform.position.y;
        // Moved by setting position, so the jump of e.g. 60 units is instant and the body does not
        // travel the path in between.
        Vector3 pos = transform.position + transform.forward*dashLength;
        pos.y = y;                  // keep the thing in level - dont need y-component, but dont want it
        transform.position = pos;

        // Later shakes centre on the landing point.
        stoppedPos = pos;
        aboutToDash = false;
    }

// NPC object stop for observers or special confusions
    public void Stasis(bool status){
        stasis = status;
    }

    void Fire(){
        // No shots after game over; fireRate sets the minimum gap, e.g. 0.3 s, and the first shot
        // is not delayed since nextFire starts at zero.
        if(Time.time < nextFire || GameManager.Instance.isGameOver()){
			return;
		}
		GameObject g = Instantiate(myBullet);
		Vector3 pos = bulletStartPoint.position;
		// Muzzle x and z but the player's height, so bullets travel in the player's plane.
		pos.y = GameManager.Instance.getPlayerPos().y;
		g.transform.position = pos;      // Prefab has height -3.4
		g.transform.rotation = bulletStartPoint.rotation;
		g.SetActive (true);
		nextFire = Time.time+fireRate;
    }

    /// <summary>
    /// Read by NPCGun to decide close-range firing.
    /// </summary>
    public bool isClose(){
        return close;
    }

}

 public enum NPCMovement {homing, direct, sin, circle, dasher}         // In all type, the spawned forward =+z axis
