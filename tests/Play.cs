using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is global: the tests run one at a time, each from Scenes.Setup.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes frame by frame, as the start does.</summary>
public static class Play
{
    public static void Frames(int count = 1) { for (int i = 0; i < count; i++) Engine.Step(1f / 60f); }
    public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The example's scenes afresh, with a repeatable Random.</summary>
    public static void Setup()
    {
        Scenes.Setup();
        UnityEngine.Random.InitState(1);
    }

    public static void Title()
    {
        Setup();
        Load("title");
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    /// <summary>The game scene of that stage, entered from the title; its player's gun is off, and without waves none come.</summary>
    public static GameManager Game(int stage = 0, bool waves = true)
    {
        Title();
        PlayerPrefs.SetInt("StageIndex", stage);
        Load("game");
        GameManager.Instance.player.GetComponent<AutoGun>().enabled = false;
        if (!waves) GameManager.Instance.CancelInvoke();
        return GameManager.Instance;
    }

    /// <summary>The next frame shows blankLoader, which then loads scene.</summary>
    public static void ThroughBlankLoaderTo(string scene)
    {
        Frames(1);
        Assert.Equal("blankLoader", Scene);
        Seconds(0.1f);
        Assert.Equal(scene, Scene);
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>A new scene object with the component, its fields set before Awake as a scene file would.</summary>
    public static T Make<T>(Action<T> set = null) where T : Component
    {
        T c = null;
        Engine.Build(() => { c = new GameObject(typeof(T).Name).AddComponent<T>(); set?.Invoke(c); });
        return c;
    }

    public static int Active<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length; }
    public static AudioClip LastSfx { get { return SoundManager.Instance.sfxSource.clip; } }
}

/// <summary>Objects of the example's game scene, as its scene file holds them.</summary>
public static class Stage
{
    public static GameObject EnemyPrefab { get { return GameManager.Instance.stageLibrary.stages[0].GetComponent<SpawnWavesMaster>().waves[0].enemyPrefab[0]; } }
    public static GameObject EnemyBullet { get { return EnemyPrefab.GetComponent<NPC>().myBullet; } }

    /// <summary>An enemy at pos facing the player, registered as a target as a wave would.</summary>
    public static NPC Enemy(Vector3 pos, NPCMovement movement = NPCMovement.homing)
    {
        GameObject g = Object.Instantiate(EnemyPrefab, pos, Quaternion.LookRotation(GameManager.Instance.getPlayerPos() - pos));
        GameManager.Instance.AddEnemyTarget(g);
        NPC npc = g.GetComponent<NPC>();
        npc.movement = movement;
        return npc;
    }

    /// <summary>A still enemy target at pos.</summary>
    public static GameObject Target(Vector3 pos)
    {
        GameObject g = new GameObject("Target");
        g.transform.position = pos;
        GameManager.Instance.AddEnemyTarget(g);
        return g;
    }

    /// <summary>A pooled player bullet fired from pos along dir.</summary>
    public static GameObject Shoot(Vector3 pos, Vector3 dir)
    {
        GameObject b = PoolManager.Instance.GetPrefab("standard");
        b.transform.position = pos;
        b.transform.rotation = Quaternion.LookRotation(dir);
        b.SetActive(true);
        return b;
    }

    /// <summary>A pool of plain prefabs of these names; it becomes PoolManager.Instance.</summary>
    public static PoolManager Pool(params string[] names)
    {
        GameObject[] prefabs = names.Select(n => { GameObject p = Engine.Prefab(n); p.SetActive(false); return p; }).ToArray();
        return Play.Make<PoolManager>(p => { p.prefabs = prefabs; p.poolSize = 10; });
    }

    public static int Count(string name)
    {
        return Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == name);
    }
}
