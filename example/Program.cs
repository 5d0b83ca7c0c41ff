// The start: loads the title, presses its start button as a player would, plays the stage at 60
// frames a second while the helicopter flies straight out until it first hits the border, then turns
// left for a moment every two seconds so that it stays near, and prints what happened.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// One engine step; the 180-second loop below thus runs at most about 10,800 steps.
    /// </summary>
    const float Frame = 1f / 60f;

    public static void Main()
    {
        // A fixed seed makes Random's draws, such as the camera shake offsets, repeat from run to
        // run.
        UnityEngine.Random.InitState(7);
        Scenes.Setup();
        // Subscribed after Scenes.Setup's handler, so each scene is filled before its name is
        // printed.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[" + Time.time.ToString("F2") + "s] scene loaded: " + scene.name);
        SceneManager.LoadScene("title");
        // Half a second of frames lets the title scene's components start before its button is
        // pressed.
        for (int i = 0; i < 30; i++) Engine.Step(Frame);

        Console.WriteLine("Pressing the title start button");
        // Relies on Scenes.Title naming its button holder "Buttons".
        GameObject.Find("Buttons").GetComponent<ButtonHelper>().TitleScreenStartButton();

        int wave = 0, shots = 0, enemyShots = 0, destroyed = 0;
        bool hitBorder = false;
        HashSet<Object> bullets = new HashSet<Object>(), enemies = new HashSet<Object>();
        float end = Time.time + 180f;
        while (Time.time < end)
        {
            // Left is held only after the first border hit, for the first 0.3 s of each two
            // seconds: at 10.2 s, 10.2 % 2 = 0.2, so the key is down; at 10.5 s it is up.
            Input.SetKey(KeyCode.LeftArrow, hitBorder && Time.time % 2f < 0.3f);
            Engine.Step(Frame);
            GameManager game = GameManager.Instance;
            // Null until the game scene's GameManager wakes.
            if (game == null) continue;
            if (game.getCurrentWave() != wave)
            {
                wave = game.getCurrentWave();
                Console.WriteLine("[" + Time.time.ToString("F2") + "s] wave " + wave + " started");
            }
            if (game.didPlayerHitBorder() && !hitBorder)
            {
                hitBorder = true;
                Console.WriteLine("[" + Time.time.ToString("F2") + "s] the player hit the border at " + game.getPlayerPos());
            }
            // Find returns only active objects, so a pooled bullet counts as a new shot each time
            // it is reactivated after being absent a frame.
            HashSet<Object> nowBullets = new HashSet<Object>(Object.FindObjectsOfType(typeof(BulletMovement)));
            foreach (Object b in nowBullets)
            {
                if (bullets.Contains(b)) continue;
                if (((BulletMovement)b).enemy) enemyShots++;
                else shots++;
            }
            bullets = nowBullets;
            HashSet<Object> nowEnemies = new HashSet<Object>(Object.FindObjectsOfType(typeof(NPC)));
            // An enemy seen last frame and missing now counts as destroyed; Hitpoints deactivates
            // dead enemies, which drops them from the find.
            foreach (Object e in enemies) if (!nowEnemies.Contains(e)) destroyed++;
            enemies = nowEnemies;
            if (game.isGameOver())
            {
                Console.WriteLine("[" + Time.time.ToString("F2") + "s] stage " + (game.didPlayerWon() ? "cleared" : "lost"));
                break;
            }
        }
        Console.WriteLine("Waves: " + wave + ", enemies destroyed: " + destroyed + ", shots fired: " + shots + " by the player and " + enemyShots + " by enemies");
        // Also true when the game scene never loaded.
        if (GameManager.Instance == null || !GameManager.Instance.isGameOver()) Console.WriteLine("The stage did not end in time");
        Console.WriteLine("Highest stage unlocked: " + GeneralManager.Instance.getHighestStageUnlocked());
    }
}
