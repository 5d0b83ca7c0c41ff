using UnityEngine;

// Think of this as a master class formoving more complex NPC structures.
// Currently held by one AnimRotor: 4 subnetics, a ballschain, black with red and white ball

public class NPCBoss : MonoBehaviour {
    public AnimRotator animRot;
    public AnimMover moveAnim;
    public BossMovementPhase bossMovement;
    public BossFireType bossFireType;
    public BossRotationType bossRotationType;
    public BossRotationTarget bossRotationTarget;
    public Transform[] boss;        // Bosses all transforms
    public Transform origo;
    public Transform target;
    private bool reverse = false;       // for animrotator Animation reverse state
    public float movingDuration = 3f;   // After this, change speed and direction - Infinite time menas no regular changes
    public float pauseDuration = 2f;
    public float reverseProbability = 0.5f; // 50/50 reverse / or not
    public float moveProbability = 0.07f;   // At the end of stopping movement,
    public bool spawnIntoOrigo = true;  // Game started, does the boss benign in origo:
    private bool firing = false;
    private bool isChangingSide = false;    // no target for moveAnim usage - true if currently in other position
    private int rotSpeed = 10;

    /// <summary>
    /// Cancels the whole move/pause chain; Start does not run again on re-enable, so the chain is
    /// not restarted.
    /// </summary>
    private void OnDisable(){
        CancelInvoke();
    }

    private Quaternion wantedRot;
    private Vector3 wantedEuler;

    /// <summary>
    /// Schedule: stopped for 1 s, then moving for movingDuration and stopped for pauseDuration in
    /// turn; each step invokes the next, so only one chain runs.
    /// </summary>
    private void Start(){
        bossMovement = BossMovementPhase.Stopped;
        // Falls back to the player transform when no target is assigned.
        if(!target){
            target = GameManager.Instance.getPlayerTransform();
        }

        if(GameManager.Instance!=null){
            for(int i=0;i<boss.Length;i++){ 
                GameManager.Instance.AddEnemyTarget(boss[i].gameObject);
                GameManager.Instance.RemoveEnemyTarget(gameObject);         // This isnt enemy, it is the bosszone - not to be seen as target
            }
        }

        if(spawnIntoOrigo){
            // Places the zone on the current origo.
            transform.position = GameManager.Instance.getCurrentOrigo();
        }

		Invoke("DelayStart",1f);		// give a sec before spawn en move the NPCs
    }

    private void DelayStart(){
        bossMovement = BossMovementPhase.Moving;
        animRot.Play();
        Invoke("Pause",movingDuration);
    }

    private void Pause(){
        // Pause is only reached while moving, so this always stops the boss.
        ToggleMovement();
        Invoke ("Play",pauseDuration);
    }

    private void Play(){
        // Each resume picks its direction afresh: 0.5 plays backwards half the time, 0 always
        // forwards.
        if(reverseProbability > 0 && Random.value<reverseProbability){
            animRot.PlayBackwards();
        } else {
            animRot.Play();
        }
        bossMovement = BossMovementPhase.Moving;
        Invoke("Pause",movingDuration);
    }

	void Update(){
        switch(bossMovement){
            // firing is recomputed every frame from the current phase, so guns stop as soon as the
            // phase no longer allows it.
            case BossMovementPhase.Moving:
                Movement();
                break;
            case BossMovementPhase.Stopped:
                Still();
                break;
        }
	}

    private void ToggleMovement(){
        if(bossMovement==BossMovementPhase.Stopped){
            bossMovement = BossMovementPhase.Moving;
            animRot.Play();
        } else {
            bossMovement = BossMovementPhase.Stopped;
            animRot.Pause();
            // With 0.07, about one pause in fourteen also plays the side swap animation and flips
            // isChangingSide.
            if(moveAnim!=null && Random.value<moveProbability){         // moveanim model swoosh, 100% when the move chance succeeds
                moveAnim.Play();
                isChangingSide = !isChangingSide;           // bosses side in game view changes every time
            }
        }
    }

    private void ChangeDirection(){
        reverse = !reverse;     // only for animrotator script

        if(reverse){
            animRot.PlayBackwards();
        } else {
            animRot.Play();
        }
    }

    private void LookAt(){
        switch(bossRotationTarget){
            case BossRotationTarget.Origo:
                for(int i=0;i<boss.Length;i++){
                    // Needs origo assigned; euler x and z are zeroed so parts turn only around the
                    // vertical axis.
                    wantedRot = Quaternion.LookRotation(origo.position-boss[i].position);
                    // Dont allow to rotate on i or k axle
                    wantedEuler = wantedRot.eulerAngles;
                    wantedEuler.x = 0f;
                    wantedEuler.z = 0f;
                    wantedRot = Quaternion.Euler(wantedEuler);
                    // Eases toward the wanted rotation at rotSpeed per second, e.g. about 17% of
                    // the gap per frame at 60 fps.
                    boss[i].rotation = Quaternion.Slerp(boss[i].rotation,wantedRot,Time.deltaTime * rotSpeed);
                }
                break;
            case BossRotationTarget.Target:
                for(int i=0;i<boss.Length;i++){
                    // Needs target; the player fallback from Start applies when none was set.
                    wantedRot = Quaternion.LookRotation(target.position-boss[i].position);
                    // Dont allow to rotate on i or k axle
                    wantedEuler = wantedRot.eulerAngles;
                    wantedEuler.x = 0f;
                    wantedEuler.z = 0f;
                    wantedRot = Quaternion.Euler(wantedEuler);
                    boss[i].rotation = Quaternion.Slerp(boss[i].rotation,wantedRot,Time.deltaTime * rotSpeed);
                }
                break;
        }
    }

    private void Still(){
        // Stopped fires only during pauses, Moving only while moving, Both always, None never.
        switch(bossFireType){
            case BossFireType.None:
                firing = false;
                break;
            case BossFireType.Stopped:
                firing = true;
                break;
            case BossFireType.Both:
                firing = true;
                break;
            default:
                firing = false;
                break;
        }
        switch(bossRotationType){
            case BossRotationType.None:
                break;
            case BossRotationType.Stopped:
                LookAt();
                break;
            case BossRotationType.Both:
                LookAt();
                break;
        }
    }

    private void Movement(){
        switch(bossFireType){
            case BossFireType.None:
                firing = false;
                break;
            case BossFireType.Moving:
                firing = true;
                break;
            case BossFireType.Both:
                firing = true;
                break;
            default:
                firing = false;
                break;
        }
        switch(bossRotationType){
            case BossRotationType.None:
                break;
            case BossRotationType.Moving:
                LookAt();
                break;
            case BossRotationType.Both:
                LookAt();
                break;
        }
    }
    
    void Fire(){
        // Not fire here...
        // Guns poll isFiring, so this only tells whether the boss wants to fire
    }

    /// <summary>
    /// Polled by every NPCBossGun each frame; shot timing lives in the guns.
    /// </summary>
    public bool isFiring(){
        return firing;
    }
 
    public enum BossFireType {None, Stopped, Moving, Both}
    public enum BossMovementPhase {Stopped, Moving}
     public enum BossRotationType {None, Stopped, Moving, Both}
     public enum BossRotationTarget { Origo, Target}
}
