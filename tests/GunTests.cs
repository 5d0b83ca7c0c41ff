/*
 * Checks player guns, bullet flight, enemy movement and firing, and the boss by placing objects in
 * the game scene and stepping time. Every test starts from Play.Game with waves off, so no spawned
 * waves interfere, and the player's own AutoGun is disabled. Any player bullet counted therefore
 * comes from a gun or helper built in the test. Time moves only through Play.Frames and
 * Play.Seconds at a fixed 1/60 s step, rounded up to whole frames. Random is seeded in Play.Setup,
 * so each run repeats.
 */
using UnityEngine;
using Xunit;

// Player guns, bullet flight, enemies and the boss.
public class GunTests
{
    /// <summary>
    /// Play.Make sets these fields before Awake. Targeting is forced to forward, so the gun fires
    /// with no target present, and maxBullets stays -1 unless a test passes a limit.
    /// </summary>
    static AutoGun Gun(FireMode mode, BulletType type = BulletType.standard, int maxBullets = -1)
    {
        return Play.Make<AutoGun>(g => { g.myFireMode = mode; g.myBulletType = type; g.maxBullets = maxBullets; g.myTargetingMode = AutoGun.TargetingMode.forward; });
    }

    [Theory]
    [InlineData(FireMode.single, 1)]
    [InlineData(FireMode.doubleFire, 2)]
    [InlineData(FireMode.triple, 3)]
    [InlineData(FireMode.sides, 2)]
    [InlineData(FireMode.oneEighty, 7)]
    [InlineData(FireMode.threeSixty, 12)]
    [InlineData(FireMode.loop, 1)]
    [InlineData(FireMode.yShape, 3)]
    public void EachFireModeFiresItsVolleyWithOneSound(FireMode mode, int bullets)
    {
        Play.Game(waves: false);
        Gun(mode);
        Play.Frames(1);
        // FindObjectsOfType skips inactive objects, so pooled bullets not yet fired add nothing to
        // Active.
        Assert.Equal(bullets, Play.Active<BulletMovement>());
        Assert.Equal("standard", Play.LastSfx.name);
    }

    /// <summary>
    /// Play.Make with no settings keeps the gun's own targeting mode, unlike the Gun helper, so
    /// this gun has to wait for a target.
    /// </summary>
    [Fact]
    public void AutoTargetFiresOnlyAtATargetInRange()
    {
        GameManager game = Play.Game(waves: false);
        AutoGun gun = Play.Make<AutoGun>();
        Play.Seconds(0.5f);
        Assert.Equal(0, Play.Active<BulletMovement>());
        Stage.Enemy(new Vector3(100f, 0f, 0f));
        Play.Seconds(0.15f);
        // The enemy lies along +x from the origin. Indexing [0] throws when nothing fired, and the
        // first bullet found must point that way.
        BulletMovement shot = (BulletMovement)Object.FindObjectsOfType(typeof(BulletMovement))[0];
        Assert.True(shot.transform.forward.x > 0.99f);
    }

    [Fact]
    public void MaxBulletsEndsTheGunAfterItsVolleyButEmptyPoolsCountNothing()
    {
        Play.Game(waves: false);
        // A limit of 5 does not cut a threeSixty volley short: all 12 bullets fly, then the gun is
        // destroyed, which Unity's overloaded == reports as null.
        AutoGun gun = Gun(FireMode.threeSixty, maxBullets: 5);
        Play.Frames(1);
        Assert.Equal(12, Play.Active<BulletMovement>());
        Assert.True(gun == null);

        // Limited to one bullet, the homing gun must still exist after 30 frames although its clip
        // played, so that shot did not use up the limit.
        AutoGun homing = Gun(FireMode.single, BulletType.homing, 1);
        Play.Seconds(0.5f);
        Assert.True(homing != null);
        Assert.Equal("homing", Play.LastSfx.name);
    }

    [Fact]
    public void MissileGunLaunchesAtTheClosestEnemyAndEmptiesTheCharge()
    {
        GameManager game = Play.Game(waves: false);
        // Five seconds fill the charge to about half, and precision 1 compares it after rounding
        // to one decimal. The missile must then drain it below 0.01.
        Play.Seconds(5f);
        // Placing the target relative to the player keeps it along -x wherever the player starts.
        Stage.Target(game.getPlayerPos() + new Vector3(-100f, 0f, 0f));
        Assert.Equal(0.5f, game.getChargePercent(), 1);
        Gun(FireMode.single, BulletType.missile, 1);
        Play.Frames(1);
        BulletMovement missile = Play.Find<BulletMovement>("Missile(Clone)");
        Assert.True(missile.transform.forward.x < -0.99f);
        Assert.True(game.getChargePercent() < 0.01f);
    }

    /// <summary>
    /// Builds an inactive bullet with the Rigidbody, cached transform and BulletDestroyScript it
    /// uses, then applies the test's settings. Only after that is it activated, so enabling runs
    /// once, after every field is set.
    /// </summary>
    static BulletMovement Bullet(System.Action<BulletMovement> set)
    {
        BulletMovement b = Play.Make<BulletMovement>(m =>
        {
            m.gameObject.SetActive(false);
            m.rb = m.gameObject.AddComponent<Rigidbody>();
            m.myTransform = m.transform;
            m.gameObject.AddComponent<BulletDestroyScript>();
            set(m);
        });
        b.gameObject.SetActive(true);
        return b;
    }

    [Fact]
    public void StraightBulletsFlyAheadAndDieAtGameOver()
    {
        GameManager game = Play.Game(waves: false);
        GameObject shot = Stage.Shoot(Vector3.zero, Vector3.right);
        Rigidbody rb = shot.GetComponent<Rigidbody>();
        Assert.Equal(70f, rb.velocity.magnitude, 2);
        Assert.True(rb.velocity.x > 69.8f);
        Play.Seconds(1f);
        // After 60 frames the ranges allow the bullet to have slowed from 70 to 59 and to have
        // covered 55 to 70 units.
        Assert.InRange(rb.velocity.x, 59f, 70f);
        Assert.InRange(shot.transform.position.x, 55f, 70f);
        game.PlayerDied();
        Play.Frames(1);
        Assert.False(shot.activeSelf);
    }

    [Fact]
    public void HomingBulletsTurnToTheTargetAfterTheirDelay()
    {
        Play.Game(waves: false);
        Stage.Target(new Vector3(100f, 0f, 0f));
        // The bullet keeps a new GameObject's identity rotation, so it starts facing +z while the
        // target lies along +x. It still faces +z at 24 frames, so turning waits for its delay.
        BulletMovement b = Bullet(m => m.homing = true);
        Play.Seconds(0.4f);
        Assert.True(b.transform.forward.z > 0.99f);
        Play.Seconds(1f);
        Assert.True(Vector3.Dot(b.transform.forward, (new Vector3(100f, 0f, 0f) - b.transform.position).normalized) > 0.99f);
        Assert.True(b.rb.velocity.magnitude > 20f);
    }

    [Fact]
    public void SineSlowingLaserAndFrozenBullets()
    {
        Play.Game(waves: false);
        BulletMovement wave = Bullet(m => { m.useSinWave = true; m.unsharpness = 0f; });
        BulletMovement slow = Bullet(m => m.slowDown = true);
        Play.Seconds(0.1f);
        float side = wave.rb.velocity.x, speed = slow.rb.velocity.magnitude;
        // The sine bullet drifts toward +x at 0.1 s and toward -x 0.15 s later, while its z speed
        // stays 70, so the wave adds only a sideways part.
        Assert.True(side > 5f);
        Play.Seconds(0.15f);
        Assert.True(wave.rb.velocity.x < -5f);
        Assert.Equal(70f, wave.rb.velocity.z, 1);
        Play.Seconds(0.3f);
        Assert.True(slow.rb.velocity.magnitude < speed);

        slow.Freeze();
        Vector3 at = slow.transform.position;
        Play.Frames(10);
        Assert.Equal(Vector3.zero, slow.rb.velocity);
        Assert.Equal(at, slow.transform.position);

        // A laser bullet needs the pool's laserTemp set before it is built. The bullet itself ends
        // inactive and a single Laser clone appears.
        PoolManager.Instance.laserTemp = Engine.Prefab("Laser");
        BulletMovement laser = Bullet(m => m.laser = true);
        Assert.False(laser.gameObject.activeSelf);
        Assert.Equal(1, Stage.Count("Laser(Clone)"));
    }

    [Fact]
    public void HomingEnemiesCloseInStopAndFire()
    {
        GameManager game = Play.Game(waves: false);
        // With the player held still and its collider off, only the enemy's own movement changes
        // the distance.
        game.player.GetComponent<SphereCollider>().enabled = false;
        game.playerSpeed = 0f;
        NPC enemy = Stage.Enemy(new Vector3(0f, 0f, 130f));
        Play.Seconds(1f);
        float dist = enemy.transform.position.magnitude;
        Assert.True(dist < 125f);
        Assert.Equal(0, Stage.Count("EnemyBullet(Clone)"));
        Play.Seconds(4f);
        Assert.True(enemy.isClose());
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.magnitude < 1f);
        Assert.InRange(Stage.Count("EnemyBullet(Clone)"), 1, 4);
    }

    [Fact]
    public void DirectSinAndCircleMovesKeepTheirOwnHeadings()
    {
        Play.Game(waves: false);
        NPC direct = Stage.Enemy(new Vector3(100f, 0f, 0f), NPCMovement.direct);
        NPC sin = Stage.Enemy(new Vector3(-100f, 0f, 0f), NPCMovement.sin);
        NPC circle = Stage.Enemy(new Vector3(0f, 0f, -100f), NPCMovement.circle);
        Quaternion heading = direct.transform.rotation;
        Play.Frames(1);
        Assert.InRange(circle.transform.rotation.eulerAngles.y, 270f, 271f);
        Play.Seconds(1f);
        Assert.Equal(heading, direct.transform.rotation);
        float yaw1 = sin.transform.rotation.eulerAngles.y;
        Play.Seconds(2f);
        // Precision 0 compares whole degrees, so the sine mover must turn by roughly a degree or
        // more over two seconds.
        Assert.NotEqual(yaw1, sin.transform.rotation.eulerAngles.y, 0);
        Assert.InRange(circle.transform.rotation.eulerAngles.y, 280f, 360f);
    }

    [Fact]
    public void DashersWaitShakeAndJumpForward()
    {
        Play.Game(waves: false);
        NPC dasher = Stage.Enemy(new Vector3(0f, 0f, 60f), NPCMovement.dasher);
        // Two frames let the dasher stop before its position is taken. It may then shake within 6
        // units for 0.4 s, and must have jumped over 50 units toward smaller z by 1 s.
        Play.Frames(2);
        Vector3 stopped = dasher.transform.position;
        Play.Seconds(0.4f);
        Assert.True((dasher.transform.position - stopped).magnitude <= 6f);
        Play.Seconds(0.6f);
        Assert.True(dasher.transform.position.z < stopped.z - 50f);
    }

    [Fact]
    public void AnEnemyInStasisOutsideTheBorderDies()
    {
        GameManager game = Play.Game(waves: false);
        // Both enemies lie on the z axis. A frame after stasis, only the one 60 units out is
        // deactivated, and the closest-enemy search then returns the other.
        NPC inside = Stage.Enemy(new Vector3(0f, 0f, 2f));
        NPC outside = Stage.Enemy(new Vector3(0f, 0f, 60f));
        Play.Frames(1);
        inside.Stasis(true);
        outside.Stasis(true);
        Play.Frames(1);
        Assert.True(inside.gameObject.activeSelf);
        Assert.False(outside.gameObject.activeSelf);
        Assert.Same(inside.gameObject, game.FindClosestEnemy());
    }

    [Fact]
    public void NPCGunsFireAlwaysOrOnlyWhileTheirMasterIsClose()
    {
        Play.Game(waves: false);
        NPC far = Stage.Enemy(new Vector3(0f, 0f, 130f));
        far.movement = NPCMovement.direct;
        far.disableGuns = true;
        // The always gun starts 0.5 s late, so nothing exists at 0.4 s and one bullet exists at
        // 0.6 s. The other gun's master starts 130 away with guns disabled, and that gun adds
        // none.
        NPCGun always = Play.Make<NPCGun>(g => { g.myBullet = Stage.EnemyBullet; g.transform.position = new Vector3(50f, 0f, 0f); g.firingType = NPCFiringType.always; g.timeOffset = 0.5f; g.fireRate = 10f; });
        NPCGun close = Play.Make<NPCGun>(g => { g.transform.position = new Vector3(-50f, 0f, 0f); g.myBullet = Stage.EnemyBullet; g.master = far; });
        Play.Seconds(0.4f);
        Assert.Equal(0, Stage.Count("EnemyBullet(Clone)"));
        Play.Seconds(0.2f);
        Assert.Equal(1, Stage.Count("EnemyBullet(Clone)"));
    }

    [Fact]
    public void TheBossMovesPausesSwapsSidesAndFiresWhileMoving()
    {
        GameManager game = Play.Game(waves: false);
        NPCBoss boss = null;
        Transform part = null;
        // Engine.Build sets every boss field before Awake. moveProbability 1 and
        // reverseProbability 0 fix its random choices, and its gun sits on a part 30 units to the
        // side, listed in boss.boss.
        Engine.Build(() =>
        {
            boss = new GameObject("Boss").AddComponent<NPCBoss>();
            boss.animRot = boss.gameObject.AddComponent<AnimRotator>();
            boss.moveAnim = boss.gameObject.AddComponent<AnimMover>();
            boss.bossFireType = NPCBoss.BossFireType.Moving;
            boss.bossRotationType = NPCBoss.BossRotationType.Stopped;
            boss.bossRotationTarget = NPCBoss.BossRotationTarget.Target;
            boss.reverseProbability = 0f;
            boss.moveProbability = 1f;
            part = new GameObject("Part").transform;
            part.parent = boss.transform;
            part.localPosition = new Vector3(30f, 0f, 0f);
            NPCBossGun gun = part.gameObject.AddComponent<NPCBossGun>();
            gun.master = boss;
            gun.myBullet = Stage.EnemyBullet;
            gun.fireRate = 10f;
            boss.boss = new[] { part };
        });
        game.AddEnemyTarget(boss.gameObject);
        Play.Frames(1);
        Assert.Same(part.gameObject, game.FindClosestEnemy());
        Assert.Equal(0, Stage.Count("EnemyBullet(Clone)"));
        // By 1.1 s the boss moves and has fired one bullet. Over the next second its yaw grows by
        // 30 degrees, to within half a degree.
        Play.Seconds(1.1f);
        Assert.True(boss.isFiring());
        Assert.Equal(1, Stage.Count("EnemyBullet(Clone)"));
        float yaw = boss.transform.rotation.eulerAngles.y;
        Play.Seconds(1f);
        Assert.Equal(yaw + 30f, boss.transform.rotation.eulerAngles.y, 0.5f);

        // Two seconds later it has stopped firing. Its yaw then holds for 1.5 s, it sits at x =
        // 40, and the part aims at the player within a dot of 0.95.
        Play.Seconds(2f);
        Assert.False(boss.isFiring());
        yaw = boss.transform.rotation.eulerAngles.y;
        Play.Seconds(1.5f);
        Assert.Equal(yaw, boss.transform.rotation.eulerAngles.y, 0.01f);
        Assert.Equal(40f, boss.transform.position.x, 1);
        Vector3 toPlayer = (game.getPlayerPos() - part.position).normalized;
        Assert.True(Vector3.Dot(part.forward, toPlayer) > 0.95f);
    }
}
