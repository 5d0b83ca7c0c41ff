/*
 * Checks menu flow, scene loading, saved settings and debug tools by loading the title, select,
 * blankLoader and game scenes and stepping frames. Each test starts from Play.Title, Play.Setup or
 * Play.Game, writes the PlayerPrefs keys it needs, then calls ButtonHelper, GeneralManager,
 * MySceneLoader and other menu components as their buttons would. Loads routed through blankLoader
 * are checked with Play.ThroughBlankLoaderTo: blankLoader appears on the next frame and the target
 * 0.1 s later. Direct loads are checked one frame after the call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

// Menus and flow.
public class MenuTests
{
    /// <summary>
    /// With no stage past the first unlocked, start overwrites a stored StageIndex of 1 with 0 and
    /// opens the game. Once HighestStage is 1, it opens select instead.
    /// </summary>
    [Fact]
    public void TitleStartPlaysTheFirstStageUntilOneIsUnlocked()
    {
        Play.Title();
        PlayerPrefs.SetInt("StageIndex", 1);
        Play.Find<ButtonHelper>("Buttons").TitleScreenStartButton();
        Assert.Equal(0, PlayerPrefs.GetInt("StageIndex"));
        Play.Seconds(0.2f);
        Assert.Equal("game", Play.Scene);

        Play.Title();
        PlayerPrefs.SetInt("HighestStage", 1);
        Play.Find<ButtonHelper>("Buttons").TitleScreenStartButton();
        Play.Seconds(0.2f);
        Assert.Equal("select", Play.Scene);
    }

    /// <summary>
    /// The black camera is on from the LoadLevel call until blankLoader has brought in the target
    /// scene. Reload takes the same route back to the current scene.
    /// </summary>
    [Fact]
    public void LoadLevelGoesThroughBlankLoaderBehindTheBlackCamera()
    {
        Play.Title();
        Camera black = Play.Find<Camera>("CameraBlack");
        Assert.False(black.enabled);
        MySceneLoader.LoadLevel("select");
        Assert.True(black.enabled);
        Play.ThroughBlankLoaderTo("select");
        Assert.False(black.enabled);

        MySceneLoader.Reload();
        Play.ThroughBlankLoaderTo("select");
    }

    /// <summary>
    /// LoadLevel with a build index, unlike the name form, lands on the scene a frame later without
    /// blankLoader; index 0 is title.
    /// </summary>
    [Fact]
    public void DirectLoadsSkipBlankLoader()
    {
        Play.Title();
        MySceneLoader.LoadLevelDirectly("select");
        Play.Frames(1);
        Assert.Equal("select", Play.Scene);
        MySceneLoader.LoadLevel(0);
        Play.Frames(1);
        Assert.Equal("title", Play.Scene);
        MySceneLoader.LoadLevelAsync("select");
        Play.Frames(1);
        Assert.Equal("select", MySceneLoader.loadedLevelName());
    }

    /// <summary>
    /// blankLoader resets a timeScale of 0 to 1 as it loads, and with NextLevel set to x it ends on
    /// title within 0.1 s.
    /// </summary>
    [Fact]
    public void BlankLoaderFallsBackToTitleAndRestartsTime()
    {
        Play.Title();
        PlayerPrefs.SetString("NextLevel", "x");
        Time.timeScale = 0f;
        Play.Load("blankLoader");
        Assert.Equal(1f, Time.timeScale);
        Play.Seconds(0.1f);
        Assert.Equal("title", Play.Scene);
    }

    [Fact]
    public void SelectChoosesOnlyAnUnlockedStageAndStartsOnlyAnUnlockedHelicopter()
    {
        Play.Title();
        Play.Load("select");
        StageIcons icons = Play.Find<StageIcons>("StageIcons");
        // Selecting locked stage 1 only plays the click and leaves StageIndex at 0. Once
        // HighestStage reaches 1, the same call stores 1.
        icons.SelectStage(1);
        Assert.Equal(0, PlayerPrefs.GetInt("StageIndex"));
        Assert.Equal("click", Play.LastSfx.name);
        PlayerPrefs.SetInt("HighestStage", 1);
        icons.SelectStage(1);
        Assert.Equal(1, PlayerPrefs.GetInt("StageIndex"));
        ButtonHelper helper = Play.Find<ButtonHelper>("Buttons");
        GameObject lockIcon = helper.GetComponent<DebugShowWhenLocked>().obj;
        Assert.False(lockIcon.activeSelf);

        // Browsing to heli 1 shows only its mesh, with the unavailable material and the lock icon,
        // while it is still locked.
        helper.BrowseHeli(1);
        Play.Frames(1);
        Assert.Equal("Gunship", helper.heliName.text);
        Assert.False(helper.meshes[0].activeSelf);
        Assert.True(helper.meshes[1].activeSelf);
        Assert.Same(helper.unavailMat, helper.meshes[1].GetComponent<Renderer>().material);
        Assert.True(lockIcon.activeSelf);

        // A locked heli keeps start on select with just a click. After UnlockHelis, music starts
        // at once and the game shows stage 1 with stage 0 hidden.
        helper.StartGame();
        Play.Seconds(0.2f);
        Assert.Equal("select", Play.Scene);
        Assert.Equal("click", Play.LastSfx.name);

        GeneralManager.Instance.UnlockHelis();
        helper.StartGame();
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
        Play.Seconds(0.2f);
        Assert.Equal("game", Play.Scene);
        Assert.True(GameManager.Instance.stageLibrary.stages[1].gameObject.activeSelf);
        Assert.False(GameManager.Instance.stageLibrary.stages[0].gameObject.activeSelf);
    }

    [Fact]
    public void BrowsingWrapsRoundTheHelicoptersAndAnOutOfRangeChoiceShowsTheFirst()
    {
        Play.Title();
        // From heli 0, browsing back wraps to the last one, Gunship, and forward wraps again to 0.
        // A saved ChosenHeli of 5 is outside the list, so select shows the first, Scout.
        GeneralManager.Instance.BrowseHeli(-1);
        Assert.Equal("Gunship", GeneralManager.Instance.getHeliName());
        GeneralManager.Instance.BrowseHeli(1);
        Assert.Equal(0, GeneralManager.Instance.getChosenHeli());
        PlayerPrefs.SetInt("ChosenHeli", 5);
        Play.Load("select");
        Assert.Equal("Scout", Play.Find<ButtonHelper>("Buttons").heliName.text);
    }

    [Fact]
    public void RetryReloadsTheGameAndLeavingEndsIt()
    {
        GameManager first = Play.Game();
        ButtonHelper helper = Play.Make<ButtonHelper>();
        // Retry reloads game with a new GameManager. RemoveGameManager deactivates pooled bullets
        // at once, but the manager reads as null only a frame later.
        helper.Retry();
        Play.Seconds(0.2f);
        Assert.Equal("game", Play.Scene);
        Assert.NotSame(first, GameManager.Instance);

        helper = Play.Make<ButtonHelper>();
        GameObject bullet = PoolManager.Instance.GetPrefab("standard");
        bullet.SetActive(true);
        helper.RemoveGameManager();
        Assert.False(bullet.activeSelf);
        Play.Frames(1);
        Assert.True(GameManager.Instance == null);
        helper.GoTo("title");
        Play.Seconds(0.2f);
        Assert.Equal("title", Play.Scene);
    }

    [Fact]
    public void QuitWithoutSignInStopsAutomaticLoginAndCancelGoesToTitle()
    {
        Play.Title();
        ConfirmExit exit = Play.Find<ConfirmExit>("Buttons");
        // Quitting while signed out sets CancelAutomaticLogin to 1. After SignIn, Quit writes no
        // such key, and Cancel returns to title through blankLoader.
        exit.Quit();
        Assert.True(Application.quitRequested);
        Assert.Equal(1, PlayerPrefs.GetInt("CancelAutomaticLogin"));

        PlayerPrefs.DeleteKey("CancelAutomaticLogin");
        GPManager.Instance.SignIn();
        exit.Quit();
        Assert.False(PlayerPrefs.HasKey("CancelAutomaticLogin"));

        exit.Cancel();
        Play.ThroughBlankLoaderTo("title");
    }

    [Fact]
    public void RateMarksTheRatingDoneAndOpensTheStore()
    {
        Play.Title();
        Play.Find<ButtonHelper>("Buttons").Rate();
        Assert.Equal(999, PlayerPrefs.GetInt("BootCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("RatingDone"));
        Assert.StartsWith("market://details?id=", Application.openedURL);
    }

    [Fact]
    public void SignInAndOutAndTheIconsAfterTheCloudLoad()
    {
        Play.Title();
        ButtonHelper helper = Play.Find<ButtonHelper>("Buttons");
        helper.SignIn();
        Assert.True(GPManager.Instance.IsUserAuthenticated());
        helper.ShowLeaderboards();
        helper.SignOut();
        Assert.False(GPManager.Instance.IsUserAuthenticated());

        Play.Load("select");
        Image second = Play.Find<StageIcons>("StageIcons").icons[1];
        Assert.Equal(0.3f, second.color.a, 3);
        // Stage 2's icon stays at alpha 0.3 for a second after HighestStage is set and is fully
        // lit by 1.3 s. The unlock therefore shows only after a delay, not at once.
        PlayerPrefs.SetInt("HighestStage", 1);
        Play.Seconds(1f);
        Assert.Equal(0.3f, second.color.a, 3);
        Play.Seconds(0.3f);
        Assert.Equal(1f, second.color.a);
    }

    [Fact]
    public void RewardedContinueSendsStageAndWaveAndClosingReturnsToGame()
    {
        Play.Game();
        Play.Seconds(1.1f);
        // After 1.1 s of the first stage, the continue event already reports wave 1. Its stage
        // name counts from 1 while StageIndex is 0.
        Play.Make<ButtonHelper>().RewardedAd();
        var sent = Analytics.events.Last();
        Assert.Equal("ContinueClicked", sent.Key);
        Assert.Equal("Stage 1", sent.Value["Stage"]);
        Assert.Equal(1, sent.Value["Wave"]);

        SoundManager.Instance.PlayAmbient(true);
        // Closing the ad stops the ambient sound at once and leaves through blankLoader on the
        // next frame.
        Play.Make<DebugMainosScene>().CloseAd();
        Assert.False(SoundManager.Instance.ambientSource.isPlaying);
        Play.Frames(1);
        Assert.Equal("blankLoader", Play.Scene);
    }

    [Fact]
    public void EachSceneSetsItsMenuPhase()
    {
        Play.Title();
        Assert.Equal(MenuPhase.title, GeneralManager.Instance.getMenuPhase());
        Play.Load("select");
        Assert.Equal(MenuPhase.select, GeneralManager.Instance.getMenuPhase());
    }

    [Fact]
    public void FirstBootClearsTheSessionFlagsAndFillsOnlyMissingSettings()
    {
        Play.Setup();
        PlayerPrefs.SetInt("StageWasCompleted", 0);
        PlayerPrefs.SetInt("StageWasUnlocked", 1);
        PlayerPrefs.SetFloat("CameraOrtho", 120f);
        QualitySettings.SetQualityLevel(2, true);
        // Loading title deletes the session flags and writes defaults only where a key is missing,
        // so the saved CameraOrtho of 120 survives. VideoFX, though present after the first load,
        // is set again from the quality level: true at level 2, false at level 0.
        Play.Load("title");
        Assert.False(PlayerPrefs.HasKey("StageWasCompleted"));
        Assert.False(PlayerPrefs.HasKey("StageWasUnlocked"));
        Assert.True(PlayerPrefsX.GetBool("VideoFX"));
        Assert.Equal(0, PlayerPrefs.GetInt("StageIndex", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("OrthoID"));
        Assert.Equal(120f, PlayerPrefs.GetFloat("CameraOrtho"));
        Assert.Equal(0, PlayerPrefs.GetInt("VideoFXSetting", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("UseDoubleTap", -1));

        QualitySettings.SetQualityLevel(0, true);
        Play.Load("title");
        Assert.False(PlayerPrefsX.GetBool("VideoFX"));
    }

    /// <summary>
    /// Fills the indicator's public fields by reflection before Awake. Every T must have a myImage
    /// field, because GetField returns null otherwise and the call then throws; mySprites is set
    /// only where it exists. The Image also sits on the object, so Alpha can read it back.
    /// </summary>
    static T Indicator<T>(System.Action<T> set = null) where T : Component
    {
        return Play.Make<T>(c =>
        {
            typeof(T).GetField("myImage").SetValue(c, c.gameObject.AddComponent<Image>());
            typeof(T).GetField("mySprites")?.SetValue(c, new[] { new Sprite(), new Sprite(), new Sprite() });
            set?.Invoke(c);
        });
    }

    static float Alpha(Component c) { return c.GetComponent<Image>().color.a; }

    [Fact]
    public void SettingsIndicatorsFollowTheSavedSettings()
    {
        Play.Title();
        PlayerPrefs.SetFloat("SfxVolume", 0.5f);
        PlayerPrefs.SetInt("VideoFXSetting", 1);
        ButtonAlpha sfx = Indicator<ButtonAlpha>(b => b.sfx = true);
        ButtonAlpha vfx = Indicator<ButtonAlpha>(b => b.vfx = true);
        ButtonCamera camera = Indicator<ButtonCamera>();
        ButtonDoubleTap doubleTap = Indicator<ButtonDoubleTap>();
        ButtonVFX videoFx = Indicator<ButtonVFX>();
        Play.Frames(1);
        // A saved sfx volume of 0.5 shows as alpha 0.7 on the sfx indicator.
        Assert.Equal(0.7f, Alpha(sfx), 3);
        Assert.Equal(0.3f, Alpha(vfx), 3);
        Assert.Same(camera.mySprites[1], camera.myImage.sprite);
        Assert.Equal(0.3f, Alpha(doubleTap), 3);
        Assert.Same(videoFx.mySprites[1], videoFx.myImage.sprite);
        Assert.Equal(0.7f, Alpha(videoFx), 3);

        // Indicators already built follow changed PlayerPrefs a frame later. VideoFXSetting 2
        // lights videoFx fully and 0 dims it to 0.2, while VideoFX and UseDoubleTap set true light
        // their indicators fully.
        PlayerPrefs.SetFloat("MusicVolume", 0f);
        PlayerPrefsX.SetBool("VideoFX", true);
        PlayerPrefsX.SetBool("UseDoubleTap", true);
        PlayerPrefs.SetInt("VideoFXSetting", 2);
        ButtonAlpha music = Indicator<ButtonAlpha>();
        Play.Frames(1);
        Assert.Equal(0.3f, Alpha(music), 3);
        Assert.Equal(1f, Alpha(vfx));
        Assert.Equal(1f, Alpha(doubleTap));
        Assert.Equal(1f, Alpha(videoFx));
        PlayerPrefs.SetInt("VideoFXSetting", 0);
        Play.Frames(1);
        Assert.Equal(0.2f, Alpha(videoFx), 3);
    }

    [Fact]
    public void CameraZoomUsesTheSavedSizeAndEasesOutAtTheEnd()
    {
        GameManager game = Play.Game();
        Camera camera = Play.Find<Camera>("Main Camera");
        Assert.Equal(155f, camera.orthographicSize);
        Play.Seconds(0.5f);
        Assert.Equal(155f, camera.orthographicSize);
        game.PlayerDied();
        // The orthographic size stays at its start value during play and grows only after
        // PlayerDied, still short of 189 a second later.
        Play.Seconds(1f);
        Assert.InRange(camera.orthographicSize, 155.5f, 189f);
    }

    [Fact]
    public void APersistentManagerLoadedAgainKeepsTheFirst()
    {
        Play.Title();
        CameraBlack black = CameraBlack.Instance;
        GeneralManager general = GeneralManager.Instance;
        // Loading title again keeps the first CameraBlack and GeneralManager; the copies from the
        // new load do not survive.
        Play.Load("title");
        Assert.Same(black, CameraBlack.Instance);
        Assert.Same(general, GeneralManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(CameraBlack)));
        Assert.Single(Object.FindObjectsOfType(typeof(GeneralManager)));
    }

    [Fact]
    public void PowerupBrowserAndStartItemFollowTheUnlockedPowerups()
    {
        Play.Title();
        DebugPowerupUI ui = Play.Make<DebugPowerupUI>(u => { u.teksti = u.gameObject.AddComponent<Text>(); u.ikoni = u.gameObject.AddComponent<Image>(); });
        DebugStartItem item = Play.Make<DebugStartItem>(i => i.buttonText = i.gameObject.AddComponent<Text>());
        Play.Frames(1);
        Assert.Equal("1/3\nShield", ui.teksti.text);
        Assert.Equal("Shield", ui.ikoni.sprite.name);
        // Browsing back from the first of three powerups wraps to the third, Missiles.
        ui.Browse(-1);
        Assert.Equal("3/3\nMissiles", ui.teksti.text);
        ui.PlayAudio();
        Assert.Equal("Missiles", Play.LastSfx.name);

        // The start item offers nothing until powerups are unlocked. Then Next cycles through
        // none, Shield and the two other powerups, so four steps return to none. Choosing none
        // deletes DebugStartPowerup rather than storing a name.
        Assert.Equal("START WITH\n-", item.buttonText.text);
        item.Next();
        Assert.Equal("START WITH\n-", item.buttonText.text);
        Play.Find<ButtonHelper>("Buttons").UnlockPowerups();
        item.Next();
        Assert.Equal("START WITH\nShield", item.buttonText.text);
        Assert.Equal("Shield", PlayerPrefs.GetString("DebugStartPowerup"));
        item.Next();
        item.Next();
        item.Next();
        Assert.Equal("START WITH\n-", item.buttonText.text);
        Assert.False(PlayerPrefs.HasKey("DebugStartPowerup"));
    }

    [Fact]
    public void DebugUnlocksResetsAndEnemyFollow()
    {
        Play.Title();
        ButtonHelper helper = Play.Find<ButtonHelper>("Buttons");
        DebugUnlocker unlocker = Play.Make<DebugUnlocker>();
        Text follow = Play.Make<DebugTextEnemyFollow>(d => d.gameObject.AddComponent<Text>()).GetComponent<Text>();
        Play.Frames(1);
        // The unlocker needs seven clicks: after six the highest stage is still 0, and the seventh
        // raises it to 1 with the stageClear sound.
        for (int i = 0; i < 6; i++) unlocker.Click();
        Assert.Equal(0, GeneralManager.Instance.getHighestStageUnlocked());
        unlocker.Click();
        Assert.Equal(1, GeneralManager.Instance.getHighestStageUnlocked());
        Assert.Equal("stageClear", Play.LastSfx.name);

        helper.UnlockPowerups();
        helper.ResetUnlocks();
        Assert.Equal(0, GeneralManager.Instance.getHighestStageUnlocked());
        Assert.Empty(GeneralManager.Instance.getPowerupList());
        helper.ResetEverything();
        Assert.False(PlayerPrefs.HasKey("StageIndex"));

        // HeliSettings.enemyFollowPlayer is static and outlives the scenes, so it is read first
        // and toggled twice to hand it back unchanged. The text shows the value after the first
        // toggle.
        bool before = HeliSettings.enemyFollowPlayer;
        helper.ToggleEnemyFollow();
        Play.Frames(1);
        Assert.Equal("ENEMIES\nFOLLOW:\n" + !before, follow.text);
        helper.ToggleEnemyFollow();
    }

    [Fact]
    public void WaveExtractorMergesTheMiddleStages()
    {
        Play.Title();
        GameObject enemy = Engine.Prefab("Enemy");
        Transform[] stages = new Transform[4];
        for (int i = 0; i < stages.Length; i++)
        {
            // Copying i into waves gives each lambda its own count even if it runs after the loop
            // moves on.
            int waves = i + 1;
            stages[i] = Play.Make<SpawnWavesMaster>(s => s.waves = Enumerable.Range(0, waves).Select(w => new WaveList { enemyPrefab = new[] { enemy, null } }).ToArray()).transform;
        }
        StageLibrary library = Play.Make<StageLibrary>(l => l.stages = stages);
        SpawnWavesMaster merged = Play.Make<SpawnWavesMaster>();
        Play.Make<DebugWaveExtractor>(d => { d.myStageLibrary = library; d.mySpawnWavesMaster = merged; });
        Play.Frames(1);
        // Four stages hold 1, 2, 3 and 4 waves. The extractor merges only the two middle stages,
        // giving 2 + 3 = 5 waves, and keeps references, so the first merged wave is stage 1's own
        // first wave.
        Assert.Equal(2 + 3, merged.waves.Length);
        Assert.Same(stages[1].GetComponent<SpawnWavesMaster>().waves[0], merged.waves[0]);
    }
}
