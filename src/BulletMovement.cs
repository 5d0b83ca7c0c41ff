/*
 * Drives a pooled projectile's flight each frame through its Rigidbody. OnEnable re-arms the shot
 * on every activation: it resets flags and timers, picks a random cruise speed, applies spread,
 * and either launches the shot with an impulse or, for homing shots, schedules ActivateHoming
 * after homingDelay. Update then chooses one steering mode (homing turn, sine weave, plain spin,
 * or an enemy turn toward the player), sets the target speed, and hands off to Move, which eases
 * the velocity toward forward times speed. SetHoming and Freeze are called from outside; Freeze
 * halts all Update work until the next enable.
 */
using UnityEngine;

public class BulletMovement : MonoBehaviour
{
    #region variables
    // BULLET TYPE & MOVEMENT

    BulletType myBulletType;
    public Rigidbody rb;
    /// <summary>
    /// Starting turn rate for homing. OnEnable and SetHoming reset homingSpeed to this value, and
    /// Update eases it toward maxHomingSpeed while homing is active.
    /// </summary>
    float initHomingSpeed = 3f;
    public float maxHomingSpeed = 10f;
    float homingSpeed = 3.5f;
    public float homingDelay = 0.5f;
    /// <summary>
    /// Maximum spread in degrees around the up axis, applied on enable; zero or less turns spread
    /// off.
    /// </summary>
    public float unsharpness = 4f;
    /// <summary>
    /// Target speed that Move steers toward. SetHoming drops it to 0 so a homing shot eases up from
    /// standstill.
    /// </summary>
    float speed = 1;
    /// <summary>
    /// Bounds for fullSpeed. The int overload of Random.Range excludes the upper bound, so 50 and
    /// 70 give a whole number from 50 to 69. maxSpeed is also the launch impulse and the sine-wave
    /// forward speed.
    /// </summary>
    public int minSpeed = 50;
    public int maxSpeed = 70;
    float fullSpeed = 50;
    /// <summary>
    /// Shared rate that scales both the homing speed ease in Update and the velocity blend in Move.
    /// </summary>
    float acceleration = 10;
    public Transform myTransform;
    public bool enemy;
    public bool missile;
    public bool homing;
    public bool removeTargetless;
    public bool justRotate;
    /// <summary>
    /// Set only after the Invoke delay; until then a homing shot flies without steering.
    /// </summary>
    public bool homingActivated = false;
    Transform myTarget;
    Quaternion targetRotation;

    bool isDeactivated;
    BulletDestroyScript bulletScript;

    public bool useSinWave;
    public float waveAmplitude = 15;
    public float waveSpeed = 20;

    public bool laser;

    public bool slowDown;
    float refe;
    public float slowDownDuration = 0.4f;
    bool frozen = false;

    /// <summary>
    /// Start of the sine phase, so each shot's weave begins with zero sideways offset.
    /// </summary>
    float birthTime;

    public TrailRenderer myTrail;
    #endregion



    #region unity methods

    void OnEnable()
    {
        // Only player bullets that are not missiles consult myBulletType. The laser type spawns
        // laserTemp in place of this bullet and deactivates it at once.
        if (!missile && !enemy)
        {
            switch (myBulletType)
            {
                case BulletType.fast:
                    break;
                case BulletType.homing:
                    homing = true;
                    if (enemy)
                    {
                        SetHoming(GameManager.Instance.getPlayerTransform());
                    }
                    else
                    {
                        GameObject found = GameManager.Instance.FindClosestEnemy();
                        if (found != null)
                        {
                            SetHoming(found.transform);
                        }
                    }
                    break;
                case BulletType.laser:
                    laser = true;
                    homing = false;
                    Instantiate(PoolManager.Instance.laserTemp, transform.position, transform.rotation);
                    gameObject.SetActive(false);
                    return;
                case BulletType.hyper:
                    break;
                case BulletType.wanderer:
                    break;
                default:
                    break;
            }
        }

        // The object is reused, so per-shot state is reset here rather than at creation.
        birthTime = Time.time;
        frozen = false;

        if (laser)
        {
            Instantiate(PoolManager.Instance.laserTemp, transform.position, transform.rotation);
            gameObject.SetActive(false);
            return;
        }

        isDeactivated = false;
        fullSpeed = Random.Range(minSpeed, maxSpeed);
        // Enemy shots home on the player and player shots on the closest enemy. If no enemy is
        // found, the shot stays in homing mode with no target, and RotateTowardsTarget keeps
        // retrying the search.
        if(homing)
        {
            if (enemy)
            {
                SetHoming(GameManager.Instance.getPlayerTransform());
            }
            else
            {
                if (GameManager.Instance != null)
                {
                    GameObject found = GameManager.Instance.FindClosestEnemy();
                    if (found != null)
                    {
                        SetHoming(found.transform);
                    }
                }
            }

        }

        // The component is looked up once and kept for later activations.
        if (!bulletScript)
        {
            bulletScript = gameObject.GetComponent<BulletDestroyScript>();
        }

        homingSpeed = initHomingSpeed;

        homingActivated = false;

        if (unsharpness > 0)
        {
            // The spread swings with the clock, so shots fired in a row fan out by up to
            // unsharpness degrees.
            myTransform.Rotate(Vector3.up * (Mathf.Sin(Time.time * 15) * unsharpness));
        }
        rb.isKinematic = true;
        rb.isKinematic = false;
        rb.useGravity = false;
        
        
        // Non-homing shots get an immediate kick of maxSpeed. Homing shots get no impulse; they
        // gain speed in Update and start turning only after homingDelay.
        if (!homing)
        {
            rb.AddForce(myTransform.forward * maxSpeed, ForceMode.Impulse);
        }
        else
        {
            Invoke("ActivateHoming", homingDelay);
        }
        
        // Clear drops trail points left over from the bullet's previous flight.
        if(myTrail != null)
        {
            myTrail.enabled = true;
            myTrail.Clear();
        }
        // Slow-down shots start at fullSpeed and decay toward zero in Update.
        if (slowDown)
        {
            speed = fullSpeed;
            refe = 0f;
        }
        
    }

    void ActivateHoming()
    {
        homingActivated = true;
    }

    /// <summary>
    /// Makes the shot home on homingTarget, with speed dropped to 0. Steering waits until
    /// homingActivated is set again, which in this class happens only through the ActivateHoming
    /// invoke in OnEnable.
    /// </summary>
    public void SetHoming(Transform homingTarget)
    {
        homingSpeed = initHomingSpeed;
        homing = true;
        myTarget = homingTarget;
        speed = 0f;
        homingActivated = false;
    }

    /// <summary>
    /// Writes velocity directly and bypasses Move: forward at maxSpeed plus a sideways sine of
    /// height waveAmplitude. Example: with waveSpeed 20, one full swing takes 2π/20 ≈ 0.31 s.
    /// </summary>
    void SinWave()
    {
        rb.velocity = (myTransform.forward * maxSpeed) + (myTransform.right * waveAmplitude * Mathf.Sin((Time.time - birthTime) * waveSpeed));
    }

    void Update()
    {
        // Frozen or laser shots do nothing. Once the game is over, each moving bullet removes
        // itself through its destroy script.
        if (laser || frozen || !rb)
        {
            return;
        }
        else if (GameManager.Instance.isGameOver())
        {
            bulletScript.SelfDestruction();
            return;
        }

        // Homing steering takes precedence. A sine-wave shot returns straight after SinWave and
        // never reaches Move.
        if (homingActivated)
        {
            homingSpeed = Mathf.Lerp(homingSpeed, maxHomingSpeed, Time.deltaTime);
            RotateTowardsTarget();
        }
        else if (useSinWave)
        {
            SinWave();
            return;
        }

        if (homing)
        {
            // Example: acceleration 10 at 60 fps gives t ≈ 0.17, so speed closes about a sixth of
            // the remaining gap to fullSpeed each frame.
            speed = Mathf.Lerp(speed, fullSpeed, Time.deltaTime * acceleration);
        }
        else if (slowDown)
        {
            // refe holds SmoothDamp's velocity between frames; OnEnable resets it for each shot.
            speed = Mathf.SmoothDamp(speed, 0, ref refe, slowDownDuration);
        }
        else
        {
            speed = fullSpeed;
        }

        if (justRotate)
        {
            JustRotate();
        }

        // While either GameManager mode is on, enemy shots also turn toward the player at up to 20
        // degrees per second.
        if (enemy && (GameManager.Instance.Both() || GameManager.Instance.GoingCircles()))
        {
            if (!GameManager.Instance.isGameOver())
            {
                Quaternion lookRot = Quaternion.LookRotation(GameManager.Instance.getPlayerTransform().position - transform.position);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRot, 20 * Time.deltaTime);
            }
            
        }
        Move();
    }
    #endregion


    /// <summary>
    /// Retargets when the target is missing or inactive, and self-destructs only when no enemy is
    /// found and removeTargetless is set. Enemy shots turn at most homingSpeed degrees per second.
    /// Player shots instead slerp by the fraction homingSpeed·deltaTime (3.5 at 60 fps ≈ 0.058 of
    /// the angle per frame), which turns far faster for the same value.
    /// </summary>
    void RotateTowardsTarget()
    {
        if (GameManager.Instance == null)
        {
            bulletScript.SelfDestruction();
        }
        else if (myTarget == null || !myTarget.gameObject.activeSelf)
        {
            GameObject found = GameManager.Instance.FindClosestEnemy();
            if (found != null)
            {
                myTarget = found.transform;
            }
            else if (removeTargetless)
            {
                if (bulletScript)
                {
                    bulletScript.SelfDestruction();
                }
                
            }

        }
        else if (enemy)
        {
            if (!GameManager.Instance.isGameOver())
            {
                Quaternion lookRot = Quaternion.LookRotation(myTarget.position - transform.position);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRot, homingSpeed * Time.deltaTime);
            }
        }
        else
        {
            targetRotation = Quaternion.LookRotation(myTarget.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, homingSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Spins at a constant maxHomingSpeed degrees per second around up. The homingSpeed ease here
    /// only affects later homing turns.
    /// </summary>
    void JustRotate()
    {
        homingSpeed = Mathf.Lerp(homingSpeed, maxHomingSpeed, Time.deltaTime * 5);
        transform.Rotate(Vector3.up * maxHomingSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Blends velocity toward forward·speed instead of setting it, so turns and speed changes show
    /// gradually. With acceleration 10, the blend factor reaches 1 (an instant snap) once a frame
    /// lasts 0.1 s.
    /// </summary>
    void Move()
    {
        rb.velocity = Vector3.Lerp(rb.velocity, transform.forward * speed, Time.deltaTime * acceleration);
    }

    /// <summary>
    /// Zeroes velocity and sets frozen, so Update skips this shot until OnEnable clears the flag.
    /// isKinematic is restored to its previous value.
    /// </summary>
    public void Freeze()
    {
        frozen = true;
        bool tmp = rb.isKinematic;
        rb.isKinematic = true;
        rb.isKinematic = tmp;
        rb.velocity = Vector3.zero;
    }
}
