/*
 * Drives damage and special attacks through the game's scripts on the Unity stubs and checks what
 * remains afterwards. Each test starts a game without enemy waves and places objects through the
 * Stage and Play helpers. It then advances simulated time with Play.Seconds or Play.Frames and
 * asserts which objects are still active, destroyed or cloned. Still pins an enemy where it was
 * placed: setting isKinematic clears the rigidbody's velocity in the stub, and the stub's physics
 * step moves no kinematic body.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Damage and specials.
public class DamageTests
{
    static NPC Still(Vector3 pos)
    {
        NPC enemy = Stage.Enemy(pos);
        enemy.GetComponent<Rigidbody>().isKinematic = true;
        return enemy;
    }

    [Fact]
    public void BulletsOnTheMaskWearDownAnEnemyAndADeadPlayerEndsTheGame()
    {
        GameManager game = Play.Game(waves: false);
        NPC enemy = Still(new Vector3(0f, 0f, 40f));
        enemy.disableGuns = true;
        // Each round puts an enemy bullet at z 25, between a shot fired from z 20 and the enemy at
        // z 40; the shot is expected to be gone within 0.3 s, and the enemy survives both rounds.
        for (int i = 0; i < 2; i++)
        {
            Object.Instantiate(Stage.EnemyBullet, new Vector3(0f, 0f, 25f), Quaternion.identity).SetActive(true);
            GameObject shot = Stage.Shoot(new Vector3(0f, 0f, 20f), Vector3.forward);
            Play.Seconds(0.3f);
            Assert.False(shot.activeSelf);
        }
        Assert.True(enemy.gameObject.activeSelf);
        // With no enemy bullet placed in front of it, this third shot is expected to bring the
        // enemy down, after which FindClosestEnemy finds none.
        Stage.Shoot(new Vector3(0f, 0f, 20f), Vector3.forward);
        Play.Seconds(0.3f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Null(game.FindClosestEnemy());

        // Twenty points of damage to the player are expected to end the game as a loss.
        game.player.GetComponent<Hitpoints>().GotHit(20, "test");
        Assert.True(game.isGameOver());
        Assert.False(game.didPlayerWon());
    }

    [Fact]
    public void ThePreparedBombHitsWhatIsInItsRadius()
    {
        Play.Game(waves: false);
        Stage.Pool("flash");
        GameObject bomb = Engine.Prefab("Bomb");
        Bomb settings = bomb.AddComponent<Bomb>();
        // Each layer sets its own bit: the enemy layer plus layer 11, which alone contributes 1 <<
        // 11 = 2048.
        settings.mask = (1 << Scenes.EnemyLayer) | (1 << 11);
        settings.delay = 0.2f;
        settings.radius = 50f;
        // Measured from the prepared bomb at z 100, the layer-11 part is 10 away, hit 30, plain 10
        // and far 200, so only far lies outside the radius of 50.
        BombPrepare prepare = Play.Make<BombPrepare>(p => { p.bomb = bomb; p.transform.position = new Vector3(0f, 0f, 100f); });
        GameObject part = Play.Make<SphereCollider>(c => { c.gameObject.layer = 11; c.transform.parent = new GameObject("Body").transform; c.transform.position = new Vector3(0f, 0f, 110f); }).gameObject;
        NPC hit = Still(new Vector3(0f, 0f, 130f));
        NPC far = Still(new Vector3(0f, 0f, -100f));
        GameObject plain = Play.Make<SphereCollider>(c => { c.gameObject.layer = Scenes.EnemyLayer; c.transform.position = new Vector3(0f, 0f, 90f); }).gameObject;
        // The prepare object is expected to last past 0.6 s and be gone by 0.8 s. The enemy in
        // range is still standing then and gone by 1.05 s, while the layer-11 part, though within
        // 50, stays active.
        Play.Seconds(0.6f);
        Assert.True(prepare.gameObject.activeSelf);
        Play.Seconds(0.2f);
        Assert.False(prepare.gameObject.activeSelf);
        Assert.True(hit.gameObject.activeSelf);
        Play.Seconds(0.25f);
        Assert.False(hit.gameObject.activeSelf);
        Assert.False(plain.activeSelf);
        Assert.True(far.gameObject.activeSelf);
        Assert.True(part.activeSelf);
        Assert.Equal(2, Stage.Count("flash(Clone)"));
    }

    [Fact]
    public void ElectroShockHitsWhenTheBeamEndsUnlessItIsOffFirst()
    {
        Play.Game(waves: false);
        NPC enemy = Still(new Vector3(0f, 0f, 100f));
        Salama beam = Play.Make<Salama>(s => s.line = s.gameObject.AddComponent<LineRenderer>());
        ElectroShock shock = Play.Make<ElectroShock>(e => { e.teslaBeam = beam; e.damage = 3; });
        // The beam is expected to be on at once with its second point on the enemy; the hit lands
        // between 0.2 s and 0.3 s, when the beam goes off.
        Assert.True(beam.line.enabled);
        Assert.Equal(enemy.transform.position, beam.line.positions[1]);
        Play.Seconds(0.2f);
        Assert.True(enemy.gameObject.activeSelf);
        Play.Seconds(0.1f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.False(beam.line.enabled);

        NPC second = Still(new Vector3(0f, 0f, 100f));
        // Turning the shock off, on and off again before its beam ends is expected to leave the
        // second enemy standing.
        shock.gameObject.SetActive(false);
        shock.gameObject.SetActive(true);
        shock.gameObject.SetActive(false);
        Play.Seconds(0.5f);
        Assert.True(second.gameObject.activeSelf);
    }

    [Fact]
    public void MultiBulletAndMultiExplosionSpawnTheirSequencesThenGo()
    {
        Play.Game(waves: false);
        Stage.Pool("strong");
        MultiBullet multi = Play.Make<MultiBullet>(m => m.gameObject.AddComponent<Rigidbody>());
        GameObject[] booms = { Engine.Prefab("BoomA"), Engine.Prefab("BoomB") };
        MultiExplosion explosion = Play.Make<MultiExplosion>(m => m.explosions = booms);
        MultiExplosion empty = Play.Make<MultiExplosion>(m => m.explosions = new GameObject[0]);
        // These == null checks use the stub rule that a destroyed Object compares equal to null,
        // so they test destruction. The empty explosion list is expected to be destroyed after one
        // frame.
        Play.Frames(1);
        Assert.Equal(390f, multi.GetComponent<Rigidbody>().velocity.z, 1);
        Assert.Equal(1, Stage.Count("BoomA(Clone)"));
        Assert.Equal(0, Stage.Count("BoomB(Clone)"));
        Assert.True(empty == null);
        // Within 0.2 s the multi bullet is expected to spawn five strong clones and be destroyed.
        // BoomB then appears by 0.7 s, and the explosion object is gone by 1.3 s.
        Play.Seconds(0.2f);
        Assert.Equal(5, Stage.Count("strong(Clone)"));
        Assert.True(multi == null);
        Play.Seconds(0.5f);
        Assert.Equal(1, Stage.Count("BoomB(Clone)"));
        Assert.True(explosion != null);
        Play.Seconds(0.6f);
        Assert.True(explosion == null);
    }

    [Fact]
    public void CleanseClearsTheBulletsWithTheBigOne()
    {
        GameManager game = Play.Game(waves: false);
        GameObject shot = Stage.Shoot(Vector3.zero, Vector3.forward);
        Stage.Pool("bigOne");
        CleanseSettings cleanse = Play.Make<CleanseSettings>();
        Play.Frames(1);
        Assert.False(shot.activeSelf);
        Assert.Equal(1, Stage.Count("bigOne(Clone)"));
        Assert.True(cleanse == null);
    }

    [Fact]
    public void MissilesChargeShowTheirButtonAndParticlesAndLaunch()
    {
        GameManager game = Play.Game(waves: false);
        ButtonMissiles button = Play.Make<ButtonMissiles>(b => { b.myImage = b.gameObject.AddComponent<Image>(); b.myButton = b.gameObject.AddComponent<Button>(); });
        ParticleSystem particles = Play.Make<ChargingParticle>(c => c.myParticles = c.gameObject.AddComponent<ParticleSystem>()).myParticles;
        // After one frame the button and the particle emission are expected to be off. At 5 s
        // emission runs at 0.25 × 180 = 45 per second, give or take 0.5, while the image is still
        // hidden. At 10 s the missiles are ready and both image and button are on.
        Play.Frames(1);
        Assert.False(button.myButton.enabled);
        Assert.False(particles.emission.enabled);
        Play.Seconds(5f);
        Assert.True(particles.emission.enabled);
        Assert.Equal(0.25f * 180f, particles.emission.rateOverTime.constantMax, 0.5f);
        Assert.False(button.myImage.enabled);
        Play.Seconds(5f);
        Assert.True(game.MissilesReady());
        Assert.True(button.myImage.enabled && button.myButton.enabled);
        // Launching is expected to spawn one Missile clone within a frame and disable the button
        // again.
        game.LaunchMissile();
        Play.Frames(1);
        Assert.Equal(1, Stage.Count("Missile(Clone)"));
        Assert.False(button.myButton.enabled);
    }

    [Fact]
    public void AmokAndAutoTargetFollowTheirObjects()
    {
        GameManager game = Play.Game(waves: false);
        AmokWhenActive amok = Play.Make<AmokWhenActive>();
        AutoTargetWhenActive auto = Play.Make<AutoTargetWhenActive>();
        // Both flags are expected to follow their objects' active state at once, with no frame in
        // between.
        Assert.True(game.isAmok() && game.isAutoTarget());
        amok.gameObject.SetActive(false);
        auto.gameObject.SetActive(false);
        Assert.False(game.isAmok() || game.isAutoTarget());
    }
}
