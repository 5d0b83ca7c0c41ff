/*
 * Tests player control, debug helpers and small effect scripts running on the Unity stubs. Most
 * tests start a game or the title, build a script on a new object with Play.Make, press keys with
 * Input.SetKey and advance time with Play.Seconds or Play.Frames. They then assert on positions,
 * angles, colours, enabled flags and whether objects were destroyed. Input.SetKey keeps a key held
 * until it is set up again, so later steps of a test still see the keys pressed earlier.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// Control, helpers and effects.
public class EffectTests
{
    [Fact]
    public void ThePlayerFliesAlongItsHeadingTurnsWithTheKeysAndStopsWithBoth()
    {
        GameManager game = Play.Game(waves: false);
        Vector3 start = game.getPlayerPos();
        // Moving 15 units forward in half a second makes the expected speed 30 units per second;
        // since 30 × 30 = 900, the dot product with the velocity after the turn must exceed 890.
        Play.Seconds(0.5f);
        Assert.Equal(start + Vector3.forward * 15f, game.getPlayerPos());
        Input.SetKey(KeyCode.LeftArrow, true);
        Play.Seconds(0.5f);
        float yaw = game.player.rotation.eulerAngles.y;
        Assert.InRange(yaw, 20f, 180f);
        Assert.True(Vector3.Dot(game.player.forward * 30f, game.getPlayerVelocity()) > 890f);
        Input.SetKey(KeyCode.RightArrow, true);
        // start is taken one frame after both keys go down, so the following 0.5 s is measured
        // with both keys held; neither yaw nor position is expected to change.
        Play.Frames(1);
        start = game.getPlayerPos();
        Play.Seconds(0.5f);
        Assert.Equal(yaw, game.player.rotation.eulerAngles.y, 0.01f);
        Assert.Equal(start, game.getPlayerPos());
        // Releasing left leaves only right held, and the yaw is expected to fall by 1 to 100
        // degrees in 0.25 s.
        Input.SetKey(KeyCode.LeftArrow, false);
        Play.Seconds(0.25f);
        Assert.InRange(game.player.rotation.eulerAngles.y, yaw - 100f, yaw - 1f);
    }

    [Fact]
    public void HelpersFollowThePlayerAndTheInput()
    {
        GameManager game = Play.Game(waves: false);
        game.player.position = new Vector3(10f, 0f, 20f);
        GameObject enemy = new GameObject("Enemy") { layer = Scenes.EnemyLayer };
        FollowPlayer follow = Play.Make<FollowPlayer>(f => { f.followRotation = true; f.followVelocity = true; f.rb = f.gameObject.AddComponent<Rigidbody>(); });
        DebugInputRotate rotate = Play.Make<DebugInputRotate>();
        DebugAvgPos avg = Play.Make<DebugAvgPos>();
        Play.Make<DebugEnemyPool>();
        // After 0.5 s with the right arrow held, the follower is expected at height 74 over the
        // player's x, with the player's yaw and speed. The rotator should be near 70 degrees, and
        // the bare object on the enemy layer should be found as the closest enemy.
        Input.SetKey(KeyCode.RightArrow, true);
        Play.Seconds(0.5f);
        Assert.Same(enemy, game.FindClosestEnemy());
        Assert.Equal(74f, follow.transform.position.y);
        Assert.Equal(game.getPlayerPos().x, follow.transform.position.x, 0.2f);
        Assert.Equal(game.player.rotation.eulerAngles.y, follow.transform.rotation.eulerAngles.y, 0.01f);
        Assert.Equal(game.playerSpeed, follow.rb.velocity.magnitude, 0.01f);
        Assert.Equal(70f, rotate.transform.rotation.eulerAngles.y, 2f);
        Assert.InRange(avg.transform.position.z, 0.5f, 3f);
    }

    [Fact]
    public void DebugGunFiresSingleOrTripleByTheChosenSlot()
    {
        Play.Game(waves: false);
        // Both prefab slots are null. Active bullet counts are expected to run 1, 4, 5: one after
        // the first frame, three more once Alpha2 is held, then one more once Alpha3 is also held.
        Play.Make<DebugPlayerGun>(g => g.bulletPrefabs = new GameObject[2]);
        Play.Frames(1);
        Assert.Equal(1, Play.Active<BulletMovement>());
        Input.SetKey(KeyCode.Alpha2, true);
        Play.Seconds(0.42f);
        Assert.Equal(4, Play.Active<BulletMovement>());
        Input.SetKey(KeyCode.Alpha3, true);
        Play.Seconds(0.42f);
        Assert.Equal(5, Play.Active<BulletMovement>());
    }

    [Fact]
    public void AlphaFadeShowsOnlyOnTheFirstStageAndFadesOut()
    {
        Play.Game(waves: false);
        AlphaFade fade = Play.Make<AlphaFade>(f => f.myImage = f.gameObject.AddComponent<Image>());
        // The fade is expected to start fully opaque, be partly faded at 1.5 s and be destroyed by
        // 11.5 s.
        Assert.Equal(1f, fade.myImage.color.a);
        Play.Seconds(1.5f);
        Assert.InRange(fade.myImage.color.a, 0.02f, 0.99f);
        Play.Seconds(10f);
        Assert.True(fade == null);

        // With StageIndex 1 saved, a new fade is expected to remove itself within one frame.
        PlayerPrefs.SetInt("StageIndex", 1);
        AlphaFade other = Play.Make<AlphaFade>(f => f.myImage = f.gameObject.AddComponent<Image>());
        Play.Frames(1);
        Assert.True(other == null);
    }

    [Fact]
    public void BlinkersBlinkAndEmptyTextKeepsItsColour()
    {
        Play.Title();
        BlinkingColor empty = Play.Make<BlinkingColor>(b => b.myText = b.gameObject.AddComponent<Text>());
        BlinkingColor both = Play.Make<BlinkingColor>(b =>
        {
            b.blinkTarget = BlinkingColor.BlinkTarget.Both;
            b.myText = b.gameObject.AddComponent<Text>();
            b.myText.text = "x";
            b.myImage = b.gameObject.AddComponent<Image>();
        });
        Blinky blinky = Play.Make<Blinky>(b => b.visibleMesh = b.gameObject.AddComponent<Renderer>());
        // The mesh is expected to be hidden before any frame, shown at 0.1 s and hidden at 0.25 s,
        // and to be shown again once its object is deactivated.
        Assert.False(blinky.visibleMesh.enabled);
        Play.Frames(1);
        // A text with no content keeps the black that the UI stub gives every new Text.
        Assert.Equal(Color.black, empty.myText.color);
        Assert.Equal(MyUtils.BlinkingColor(), both.myText.color);
        Assert.Equal(MyUtils.BlinkingColor(), both.myImage.color);
        Play.Seconds(0.1f);
        Assert.True(blinky.visibleMesh.enabled);
        Play.Seconds(0.15f);
        Assert.False(blinky.visibleMesh.enabled);
        blinky.gameObject.SetActive(false);
        Assert.True(blinky.visibleMesh.enabled);
    }

    [Fact]
    public void AnObjectSeenThenHiddenLongEnoughIsRemoved()
    {
        Play.Title();
        CurrentVisibility seen = Play.Make<CurrentVisibility>(c => c.removeNotVisible = true);
        // An object seen and then hidden is expected to stay active at first and be deactivated
        // within 4.1 s.
        seen.gameObject.SendMessage("OnBecameVisible");
        seen.gameObject.SendMessage("OnBecameInvisible");
        Assert.True(seen.gameObject.activeSelf);
        Play.Seconds(4.1f);
        Assert.False(seen.gameObject.activeSelf);
    }

    [Fact]
    public void SmallEffectsDoTheirOneThing()
    {
        GameManager game = Play.Game(waves: false);
        MuteGameOver early = Play.Make<MuteGameOver>(m => m.myAudio = m.gameObject.AddComponent<AudioSource>());
        // Only the audio source made after the player died is expected to be muted.
        game.PlayerDied();
        MuteGameOver late = Play.Make<MuteGameOver>(m => m.myAudio = m.gameObject.AddComponent<AudioSource>());
        Assert.Equal(1f, early.myAudio.volume);
        Assert.Equal(0f, late.myAudio.volume);

        Sprite first = new Sprite();
        AndroidIosSprite sprite = Play.Make<AndroidIosSprite>(a => { a.myImage = a.gameObject.AddComponent<Image>(); a.sprites = new[] { first, new Sprite() }; });
        Play.Make<FPSDisplay>();
        DontDestroy kept = Play.Make<DontDestroy>();
        Play.Seconds(1f);
        Assert.Same(first, sprite.myImage.sprite);
        // GUI.labels gathers the label texts passed to the stub's GUI.Label, which lets
        // FPSDisplay's text be checked here.
        Assert.Contains("60 FPS", GUI.labels);
        // Loading another scene is expected to keep the DontDestroy object and destroy the sprite
        // object.
        Play.Load("select");
        Assert.True(kept != null);
        Assert.True(sprite == null);
    }

    [Fact]
    public void WheelSpinsUpAndDrivesTheClampedMotionAmount()
    {
        Play.Title();
        Material material = new Material(null);
        Play.Make<ExampleWheelController>(w => { w.gameObject.AddComponent<Rigidbody>(); w.acceleration = 600f; w.motionVectorRenderer = w.gameObject.AddComponent<Renderer>(); w.motionVectorRenderer.material = material; });
        int id = Shader.PropertyToID("_MotionAmount");
        Input.SetKey(KeyCode.UpArrow, true);
        Play.Frames(1);
        // With the up arrow held, the _MotionAmount float is expected to read 0.1 after one frame
        // and exactly 0.25 after a further second.
        Assert.Equal(0.1f, material.floats[id], 0.001f);
        Play.Seconds(1f);
        Assert.Equal(0.25f, material.floats[id]);
    }

    [Fact]
    public void MaterialFactoryCachesByShaderAndDestroysOnDispose()
    {
        Play.Title();
        Engine.shaders.Add("Hidden/Post FX/Bloom");
        MaterialFactory factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        // The same shader name returns the same material, and an unknown name throws
        // ArgumentException. After Dispose the material is destroyed by the next frame, which the
        // stub's null rule shows as == null.
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        Play.Frames(1);
        Assert.True(bloom == null);
    }
}
