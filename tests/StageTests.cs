/*
 * Tests drive a GameManager through Play helpers that step time in seconds or frames, then check
 * what follows: spawned waves, the shrinking border, win or loss, saved progress, enemy targeting
 * and turn input. Each test starts its own game from Play.Game, which can take a stage index, and
 * reads enemies back from the scene.
 */
using UnityEngine;
using Xunit;

// A stage, and the rules of the GameManager that play rests on.
public class StageTests
{
    /// <summary>
    /// Enemies are found by scanning the scene for NPC components, so the scan also picks up any
    /// NPC made with Stage.Enemy.
    /// </summary>
    static NPC[] Enemies() { return (NPC[])Object.FindObjectsOfType(typeof(NPC)); }

    static void KillAll()
    {
        // Each enemy takes 99 damage, which the tests expect to kill it in one hit.
        foreach (NPC e in Enemies()) e.GetComponent<Hitpoints>().GotHit(99, "test");
    }

    [Fact]
    public void WavesSpawnOnTheRingAndTheLastClearsTheStage()
    {
        GameManager game = Play.Game();
        Assert.False(game.WavesStarted());
        Play.Seconds(1.1f);
        Assert.Equal(1, game.getCurrentWave());
        Assert.Equal(3, Enemies().Length);
        foreach (NPC e in Enemies())
        {
            Vector3 toPlayer = game.getCurrentOrigo() - e.transform.position;
            // Spawns are expected on a ring 135 to 140 units from origo, with each enemy facing
            // the player to within a dot product of 0.99.
            Assert.InRange(toPlayer.magnitude, 135f, 140.01f);
            Assert.True(Vector3.Dot(e.transform.forward, toPlayer.normalized) > 0.99f);
        }
        float radius = game.getCurrentBorderRadius();
        Play.Seconds(1f);
        // After one second the radius should be about 10 units smaller, so the border shrinks at
        // roughly 10 units per second.
        Assert.InRange(game.getCurrentBorderRadius(), radius - 11f, radius - 9f);

        KillAll();
        Play.Frames(2);
        // Clearing a wave hides the border line. About 2 seconds later wave 2 brings 4 enemies and
        // the border shows again.
        Assert.False(Play.Find<LineRenderer>("Border").enabled);
        Play.Seconds(2.1f);
        Assert.Equal(2, game.getCurrentWave());
        Assert.Equal(4, Enemies().Length);
        Assert.True(Play.Find<LineRenderer>("Border").enabled);
        Assert.False(game.isGameOver());

        KillAll();
        Play.Frames(1);
        // Clearing wave 2 wins the game. Winning stage 0 unlocks stage 1 and saves both indices in
        // PlayerPrefs.
        Assert.True(game.isGameOver());
        Assert.True(game.didPlayerWon());
        Assert.Equal(1, GeneralManager.Instance.getHighestStageUnlocked());
        Assert.Equal(0, PlayerPrefs.GetInt("StageWasCompleted", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("StageWasUnlocked"));
        Assert.Equal("stageClear", Play.LastSfx.name);
    }

    [Fact]
    public void ClearingTheLastStageUnlocksNothingMore()
    {
        GameManager game = Play.Game(1);
        Play.Seconds(1.1f);
        KillAll();
        Play.Seconds(2.2f);
        KillAll();
        Play.Frames(1);
        Assert.True(game.didPlayerWon());
        // Stage 1 is expected to be the last stage, so nothing above 0 is unlocked and no unlock
        // key is written.
        Assert.Equal(0, GeneralManager.Instance.getHighestStageUnlocked());
        Assert.False(PlayerPrefs.HasKey("StageWasUnlocked"));
    }

    [Fact]
    public void APlayerThatFliesOutOfTheBorderIsHitOrKilled()
    {
        GameManager game = Play.Game();
        Play.Seconds(1.1f);
        Vector3 start = game.getPlayerPos();
        // The player is given up to 600 frames to fly forward in z until it hits the border.
        for (int i = 0; i < 600 && !game.didPlayerHitBorder(); i++) Play.Frames(1);
        Assert.True(game.didPlayerHitBorder());
        Assert.True(game.getPlayerPos().z - start.z > 100f);
        Assert.False(game.isGameOver());

        Play.Find<Border>("Border").killPlayer = true;
        Play.Frames(1);
        Assert.True(game.isGameOver());
        Assert.False(game.didPlayerWon());
        Play.Frames(1);
        Assert.Equal(Vector3.zero, game.getPlayerVelocity());
    }

    [Fact]
    public void TargetsAreTheClosestActiveWithinTheSquaredDistance()
    {
        GameManager game = Play.Game();
        game.player.position = Vector3.zero;
        NPC far = Stage.Enemy(new Vector3(0f, 0f, 125f));
        // The thresholds are squared distances. The far enemy is 125 units away and 125² = 15625,
        // so 15000 leaves it out and 17000 finds it.
        Assert.Null(game.getEnemyTarget(15000));
        Assert.Same(far.transform, game.getEnemyTarget(17000));
        NPC near = Stage.Enemy(new Vector3(-50f, 0f, 0f));
        Assert.Same(near.gameObject, game.FindClosestEnemy());
        // The far enemy is 25 units from z=100, while the near one is about 111.8 units away.
        Assert.Same(far.transform, game.getEnemyTargetForNPC(Play.Make<Hitpoints>(h => h.transform.position = new Vector3(0f, 0f, 100f)).transform));
        // The expected value is the sum of the two enemy positions, (-50, 0, 125), divided by
        // three.
        Assert.Equal(new Vector3(-50f / 3f, 0f, 125f / 3f), game.AveragePos());
        near.gameObject.SetActive(false);
        Assert.Same(far.gameObject, game.FindClosestEnemy());
        game.RemoveEnemyTarget(far.gameObject);
        Assert.Null(game.FindClosestEnemy());
    }

    [Fact]
    public void TouchesAndKeysMakeTheTurnInput()
    {
        GameManager game = Play.Game();
        Input.touches = new[] { new Touch { position = new Vector2(100f, 500f) } };
        Assert.True(game.Left());
        Assert.False(game.Right());
        Input.SetKey(KeyCode.RightArrow, true);
        Assert.True(game.Both());
        Play.Seconds(1.5f);
        // GoingCircles needs more than 0.5 seconds of the right arrow held alone. The 1.5 seconds
        // with both inputs held did not count toward it.
        Assert.False(game.GoingCircles());
        Input.touches = new Touch[0];
        Play.Seconds(0.5f);
        Assert.False(game.GoingCircles());
        Play.Seconds(0.6f);
        Assert.True(game.GoingCircles());
    }
}
