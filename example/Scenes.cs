// The engine's part of the start: fills each scene as its scene file would hold it. Art is blank
// placeholders.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Bullet and collision masks are built as 1 &lt;&lt; layer; for example the enemy layer 9
    /// gives 512.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, BulletLayer = 10, EnemyBulletLayer = 12;

    /// <summary>Starts the engine afresh with this game's build list and scenes.</summary>
    public static void Setup()
    {
        Engine.Reset();
        // Scene names in build order, the same names the handler below switches on.
        Engine.buildScenes = new[] { "title", "blankLoader", "select", "game" };
        // A scene name not listed in this switch loads with nothing in it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            switch (scene.name)
            {
                case "title": Title(); break;
                case "blankLoader": new GameObject("BlankLoader").AddComponent<BlankLoader>(); break;
                case "select": Select(); break;
                case "game": Game(); break;
            }
        };
    }

    /// <summary>
    /// An empty object of type T with only the given name set.
    /// </summary>
    static T Clip<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static void Title()
    {
        // Made on every title load; GeneralManager.Awake lets only the first survive, so a return
        // to the title keeps the earlier one.
        GeneralManager general = new GameObject("GeneralManager").AddComponent<GeneralManager>();
        // Two names to match the two stages built in Game; StageCompleted never unlocks past the
        // last name's index.
        general.stageNames = new[] { "Stage 1", "Stage 2" };
        general.heliNames = new[] { "Scout", "Gunship" };
        general.powerupData = new PowerupData[3];
        string[] powerups = { "Shield", "Bomb", "Missiles" };
        for (int i = 0; i < powerups.Length; i++)
        {
            general.powerupData[i] = new PowerupData { name = powerups[i], icon = Clip<Sprite>(powerups[i]), audio = Clip<AudioClip>(powerups[i]) };
        }

        GameObject soundObject = new GameObject("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.sfxSource = soundObject.AddComponent<AudioSource>();
        sound.musicSource = soundObject.AddComponent<AudioSource>();
        sound.ambientSource = soundObject.AddComponent<AudioSource>();
        // Fifteen clips, one per BulletType member; casting the index gives the member's name, so
        // clip 0 is named standard.
        sound.gunClips = new AudioClip[15];
        for (int i = 0; i < sound.gunClips.Length; i++) sound.gunClips[i] = Clip<AudioClip>(((BulletType)i).ToString());
        sound.menuClick = Clip<AudioClip>("click");
        sound.stageClear = Clip<AudioClip>("stageClear");
        // ChangeTrack advances before it plays, so its first call plays track2 and the next
        // track1.
        sound.musicTracks = new[] { Clip<AudioClip>("track1"), Clip<AudioClip>("track2") };

        new GameObject("FirstBootSettings").AddComponent<FirstBootSettings>();
        new GameObject("GPManager").AddComponent<GPManager>();
        new GameObject("MainosManager").AddComponent<MainosManager>();
        GameObject black = new GameObject("CameraBlack");
        // The camera sits on the same object as CameraBlack.
        black.AddComponent<CameraBlack>().myCam = black.AddComponent<Camera>();
        GameObject buttons = new GameObject("Buttons");
        buttons.AddComponent<ButtonHelper>();
        buttons.AddComponent<ConfirmExit>();
        buttons.AddComponent<MyMenuPhase>().myPhase = MenuPhase.title;
    }

    static void Select()
    {
        GameObject buttons = new GameObject("Buttons");
        ButtonHelper helper = buttons.AddComponent<ButtonHelper>();
        helper.unavailMat = new Material(null) { name = "unavailable" };
        helper.heliName = new GameObject("HeliName").AddComponent<Text>();
        // Two meshes, one per helicopter name set in Title.
        helper.meshes = new GameObject[2];
        for (int i = 0; i < helper.meshes.Length; i++)
        {
            helper.meshes[i] = new GameObject("Heli" + i);
            helper.meshes[i].AddComponent<Renderer>().material = new Material(null) { name = "heli" };
        }
        buttons.AddComponent<MyMenuPhase>().myPhase = MenuPhase.select;
        buttons.AddComponent<DebugShowWhenLocked>().obj = new GameObject("LockedIcon");

        StageIcons icons = new GameObject("StageIcons").AddComponent<StageIcons>();
        // One icon per stage; StageIcons dims those above the highest unlocked index.
        icons.icons = new Image[2];
        for (int i = 0; i < icons.icons.Length; i++) icons.icons[i] = new GameObject("StageIcon" + i).AddComponent<Image>();
        icons.gameObject.AddComponent<CloudLoader>().icons = icons;
    }

    /// <summary>A prefab with a body and a sphere collider on the given layer.</summary>
    static GameObject Body(string name, int layer, float radius, bool active)
    {
        // Without gravity a body keeps its height; bullets are made inactive, as the pool's copies
        // wait switched off.
        GameObject g = Engine.Prefab(name);
        g.layer = layer;
        g.SetActive(active);
        g.AddComponent<Rigidbody>().useGravity = false;
        g.AddComponent<SphereCollider>().radius = radius;
        return g;
    }

    static GameObject Bullet(string name, int layer, int hitMask, bool enemy, int speed)
    {
        GameObject g = Body(name, layer, 1.5f, false);
        BulletMovement move = g.AddComponent<BulletMovement>();
        move.rb = g.GetComponent<Rigidbody>();
        move.myTransform = g.transform;
        move.enemy = enemy;
        // The speed fields span 10 units: 60 to 70 for the player's bullet, 30 to 40 for an
        // enemy's.
        move.minSpeed = speed;
        move.maxSpeed = speed + 10;
        BulletDestroyScript destroy = g.AddComponent<BulletDestroyScript>();
        // The layers whose touch returns this bullet to the pool.
        destroy.mask = hitMask;
        return g;
    }

    static void Game()
    {
        // Awake sets GameManager.Instance; the fields filled below are read later in its Start.
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();

        GameObject player = new GameObject("Player");
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<SphereCollider>().radius = 4f;
        Hitpoints playerHp = player.AddComponent<Hitpoints>();
        // Twenty hitpoints, refilled each time the player is enabled.
        playerHp.hitpoints = 20;
        MyCollision playerHits = player.AddComponent<MyCollision>();
        // Enemies and enemy bullets hurt the player: 1 << 9 | 1 << 12 is 512 + 4096 = 4608.
        playerHits.mask = 1 << EnemyLayer | 1 << EnemyBulletLayer;
        playerHits.myHp = playerHp;
        player.AddComponent<DroneCtrl>();
        player.AddComponent<AutoGun>();
        // Hitpoints compares against this transform to tell the player's death from an enemy's.
        manager.player = player.transform;

        PoolManager pool = new GameObject("PoolManager").AddComponent<PoolManager>();
        // The pool is keyed by the prefab's name, so this bullet is fetched as "standard".
        pool.prefabs = new[] { Bullet("standard", BulletLayer, 1 << EnemyLayer, false, 60) };
        pool.poolSize = 40;

        GameObject marker = Engine.Prefab("BorderMarker");
        marker.AddComponent<Renderer>();
        GameObject borderObject = new GameObject("Border");
        Border border = borderObject.AddComponent<Border>();
        border.borderMarker = marker;
        // The ring starts where the waves spawn, so a helicopter flying straight out meets it in the first wave
        border.radius = 140;
        border.lineRenderer = borderObject.AddComponent<LineRenderer>();
        manager.border = border;

        // Enemy bullets end on the player's layer and fly slower than the player's.
        GameObject enemyBullet = Bullet("EnemyBullet", EnemyBulletLayer, 1 << PlayerLayer, true, 30);
        GameObject enemy = Body("Enemy", EnemyLayer, 6f, true);
        Hitpoints enemyHp = enemy.AddComponent<Hitpoints>();
        MyCollision enemyHits = enemy.AddComponent<MyCollision>();
        // Only the bullet layer hurts enemies, and the missile below shares that layer.
        enemyHits.mask = 1 << BulletLayer;
        enemyHits.myHp = enemyHp;
        NPC npc = enemy.AddComponent<NPC>();
        npc.myBullet = enemyBullet;
        npc.fireRate = 1.5f;

        // One stage a stage name, each waiting inactive until the GameManager plays it.
        StageLibrary library = new GameObject("StageLibrary").AddComponent<StageLibrary>();
        // GameManager picks one of these by the saved StageIndex.
        library.stages = new Transform[2];
        for (int i = 0; i < library.stages.Length; i++)
        {
            GameObject stage = new GameObject("Stage" + (i + 1));
            // Start activates only the chosen stage, so the other one never spawns.
            stage.SetActive(false);
            SpawnWavesMaster spawner = stage.AddComponent<SpawnWavesMaster>();
            // Three enemies in the first wave, four in the second; after the second is cleared
            // GameManager's wave count equals waves.Length and the stage is cleared.
            spawner.waves = new[] { new WaveList { enemyPrefab = new[] { enemy, enemy, enemy } }, new WaveList { enemyPrefab = new[] { enemy, enemy, enemy, enemy } } };
            GameObject circle = new GameObject("CirclePos");
            circle.transform.parent = stage.transform;
            // SpawnWave moves this point with NextPos before placing each enemy.
            spawner.circlePos = circle.AddComponent<CirclePos>();
            library.stages[i] = stage.transform;
        }
        manager.stageLibrary = library;

        GameObject missile = Body("Missile", BulletLayer, 2f, true);
        BulletMovement missileMove = missile.AddComponent<BulletMovement>();
        missileMove.rb = missile.GetComponent<Rigidbody>();
        missileMove.myTransform = missile.transform;
        missileMove.missile = true;
        missileMove.homing = true;
        // The missile ends only on the enemy layer.
        missile.AddComponent<BulletDestroyScript>().mask = 1 << EnemyLayer;
        manager.missilePrefab = missile;

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.AddComponent<CameraZoom>().cameras = new[] { cameraObject.AddComponent<Camera>() };
        // ShakeCamera moves this transform, the same object the camera is on.
        manager.cameraShake = cameraObject.transform;
        new GameObject("Menu").AddComponent<MyMenuPhase>().myPhase = MenuPhase.game;
    }
}
