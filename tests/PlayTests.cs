using System.IO;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// Each test plays one thing the player does, through Main as the example plays it.
public class PlayTests : GameTest
{
    [Fact]
    public void StartScreenShowsTitleAndBestAndClickStartsTheRun()
    {
        // Set before Launch because the start screen is already filled when Launch returns.
        PlayerProfile.maxScore = 7;
        Launch();
        Assert.Equal("TURNPLATE", Text("BattleStartUI", "panelMain/txtTitle"));
        Assert.Equal("TAP TO START", Text("BattleStartUI", "panelMain/txtTips"));
        Assert.Equal("BEST", Text("BattleStartUI", "panelMain/txtBestTitle"));
        Assert.Equal("7", Text("BattleStartUI", "panelMain/txtBest"));

        // Player.Click also flushes destroys asked for by the click handlers, so the checks below
        // see the screens as they stand after the click, with no extra frame.
        Player.Click(UI("BattleStartUI"));

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        Assert.True(GameObject.Find("FrontSight").activeInHierarchy);
        Assert.NotNull(UI("BattleUI"));
        Assert.Empty(GameObject.Find("Canvas").GetComponentsInChildren<BattleStartUI>());
    }

    [Fact]
    public void TutorialStartsTheRunOnceSteeredToTheCentre()
    {
        Launch(tutorial: true);
        Frames(1);
        Assert.Equal("Move to steer", Text("TutorialUI", "guideText"));
        Assert.Equal("Fly to the centre to start", Text("TutorialUI", "guideText2"));
        // Ordered by z, the first plate is the nearest one ahead.
        Assert.Equal("Turnplate_help", Plates().OrderBy(p => p.transform.position.z).First().name);
        Assert.Equal(Battle.BattleState.Ready, Battle.instance.state);

        // Each frame feeds a mouse move opposite to the current look offset, for example look
        // (1.5, -0.5) gives Look(-1.5, 0.5), steering back toward the centre; the loop stops once
        // the run is Playing, after ten frames at most.
        for (int i = 0; i < 10 && Battle.instance.state != Battle.BattleState.Playing; i++)
        {
            Vector3 look = GameObject.Find("CameraLook").transform.localPosition;
            Player.Look(-look.x, -look.y);
            Player.Frame();
        }

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        Assert.False(PlayerProfile.needTutorial);
        Assert.NotNull(UI("BattleUI"));
        Fly(10, 0, 0);
        Assert.Equal(0, Battle.instance.score);
    }

    [Fact]
    public void MouseOrMovingTouchSteersTheCameraWithinMax()
    {
        Launch();
        Transform look = GameObject.Find("CameraLook").transform;
        Vector3 start = look.localPosition;
        // With a touch held Stationary, the mouse x of 1 does not steer; the same x with a Moved
        // touch does, and with no touch at all the mouse steers alone, as the loop below relies
        // on.
        Player.Look(1, 0, TouchPhase.Stationary);
        Player.Frame();
        Assert.Equal(start.x, look.localPosition.x);

        Player.Look(1, 0, TouchPhase.Moved);
        Player.Frame();
        Assert.True(look.localPosition.x > start.x);

        for (int i = 0; i < 20; i++)
        {
            Player.Look(10, -10);
            Player.Frame();
        }
        // Twenty frames of input far past the limit leave each axis between 2.4 and 2.5 in size,
        // so the look offset is held to about 2.5.
        Assert.InRange(look.localPosition.x, 2.4f, 2.5f);
        Assert.InRange(look.localPosition.y, -2.5f, -2.4f);
    }

    [Fact]
    public void ARunQueuesPlatesAheadAndScoresEachPlatePassed()
    {
        StartRun();
        float z = CameraZ();
        FlyTo(3);

        Assert.Equal(3, Battle.instance.score);
        Assert.True(CameraZ() > z);
        Assert.True(Battle.instance.moveSpeed < cs.DEFAULT_MOVE_SPEED);
        Assert.Equal("3", Text("BattleUI", "panelMain/panelScore/txtScore"));
        Assert.Equal("3", Text("BattleUI", "panelMain/panelBest/txtBest"));
        Assert.Contains("AudioSource: play Music/", output.ToString());
        // Exactly cs.TURNPLATE_COUNT plates lie ahead of the camera, and texts and halos number
        // the same in the whole scene, so those of passed plates do not pile up.
        Assert.Equal(cs.TURNPLATE_COUNT, Plates().Count(p => p.transform.position.z > CameraZ()));
        Assert.Equal(cs.TURNPLATE_COUNT, Player.objects.Count(g => g.GetComponent<TurnplateText>() != null));
        Assert.Equal(cs.TURNPLATE_COUNT, Player.objects.Count(g => g.GetComponent<TurnplateHalo>() != null));

        // A score screen without its optional red panel keeps updating.
        BattleUI prefab = Resources.Load<GameObject>("UI/BattleUI").GetComponent<BattleUI>();
        // The cached prefab would keep the null panel in every later test, so finally restores it
        // even when FlyTo throws.
        GameObject red = prefab.panelRed;
        prefab.panelRed = null;
        try
        {
            // ShowUI opens a new BattleUI from the altered prefab; UI() returns the newest screen
            // of a name, so the score below is read from this copy.
            UIManager.ShowUI(UIID.BattleUI);
            FlyTo(4);
        }
        finally
        {
            prefab.panelRed = red;
        }
        Assert.Equal("4", Text("BattleUI", "panelMain/panelScore/txtScore"));
    }

    [Fact]
    public void ACrashEndsTheRunAndShowsTheFailedScreen()
    {
        // A stored best of 1 is below the 3 this run reaches, so the failed screen shows NEW
        // RECORD and the best rises to 3.
        PlayerProfile.maxScore = 1;
        StartRun();
        FlyTo(2);
        // Below the axis the half-wall plate is hit, so this loop ends on Lost; the target of 100
        // only keeps FlyTo from stopping first.
        FlyTo(100, 1, -1);

        Assert.Equal(Battle.BattleState.Lost, Battle.instance.state);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(GameObject.Find("FrontSight"));
        Assert.Contains("AudioSource: play Music/die", output.ToString());
        Assert.True(PoolManager.Pools["battle"].transform.Find("impact_fx").gameObject.activeSelf);
        // Forty frames let the loss play out until the battle screen is gone and the failed screen
        // is open.
        Frames(40);
        Assert.Empty(GameObject.Find("Canvas").GetComponentsInChildren<BattleUI>());
        Assert.Equal("3", Text("BattleFailedUI", "panelMain/txtScore"));
        Assert.Equal("3", Text("BattleFailedUI", "panelMain/txtBest"));
        Assert.Equal("NEW RECORD", Text("BattleFailedUI", "panelMain/txtScoredTips"));
        Assert.Equal(3, PlayerProfile.lastScore);
        Assert.Equal(3, PlayerProfile.maxScore);
    }

    [Fact]
    public void RetryRewindsTheCameraAndResumesOnCountDownPlates()
    {
        StartRun();
        Crash();
        float lostZ = CameraZ();
        // Clicking the failed screen's root asks for a retry; one frame later the run is in
        // Restart with time at normal speed.
        Player.Click(UI("BattleFailedUI"));
        Player.Frame();
        Assert.Equal(Battle.BattleState.Restart, Battle.instance.state);
        Assert.Equal(1f, Time.timeScale);

        for (int i = 0; i < 600 && Battle.instance.state == Battle.BattleState.Restart; i++) Fly(1);

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        // For example, lost at z 100 with 3 restart plates 10 apart, rewound is 70 and the camera
        // must end between 70 and 70 plus cs.RESTART_DISTANCE_TO_0.
        float rewound = lostZ - cs.RESTART_TURNPLATE_COUNT * cs.TURNPLATE_DELTA_Z;
        Assert.InRange(CameraZ(), rewound, rewound + cs.RESTART_DISTANCE_TO_0);
        Assert.NotNull(UI("BattleUI"));
        var tubes = PoolManager.Pools["battle"].gameObject.GetComponentsInChildren<Transform>().Where(t => t.name == "tube");
        Assert.True(tubes.Min(t => t.position.z) < CameraZ());
        // Each count-down plate has its number at its own z, and its halo just behind.
        var plateZ = Plates().Select(p => p.transform.position.z).ToList();
        // Only objects at x 0 are checked; a halo matches when its z is a plate's z plus
        // cs.HALO_DELTA, within 0.01.
        foreach (GameObject g in Player.objects.Where(g => g.transform.position.x == 0))
        {
            if (g.GetComponent<TurnplateText>() != null) Assert.Contains(g.transform.position.z, plateZ);
            if (g.GetComponent<TurnplateHalo>() != null) Assert.Contains(plateZ, z => Mathf.Abs(z + cs.HALO_DELTA - g.transform.position.z) < 0.01f);
        }
        // The nearest plate is judged first: three plates on, the camera is far short of where it was lost.
        FlyTo(3);
        Assert.Equal(3, Battle.instance.score);
        Assert.True(CameraZ() < rewound + 25);
    }

    [Fact]
    public void PassingThroughAnItemStartsItsBuff()
    {
        cs.itemEnable = true;
        StartRun();
        Turnplate carrier = null;
        // Flies until some plate carries an item more than 3 units ahead of the camera, leaving
        // room to steer onto it.
        for (int i = 0; i < 3000 && carrier == null; i++)
        {
            Fly(1);
            carrier = Plates().FirstOrDefault(p => p.itemGameObject != null && p.transform.position.z > CameraZ() + 3);
        }
        string item = carrier.itemGameObject.name;
        // Each frame undoes plate turns and puts the look on the item's x and y so the camera
        // flies through it; the loop ends when the item or its plate is gone, with == treating a
        // destroyed one as null, or after 600 frames.
        for (int i = 0; i < 600 && carrier != null && carrier.itemGameObject != null; i++)
        {
            foreach (Turnplate plate in Plates()) plate.transform.angle = 0;
            Vector3 at = carrier.itemGameObject.transform.position;
            GameObject.Find("CameraLook").transform.localPosition = new Vector3(at.x, at.y, 0);
            Player.Frame();
        }

        Assert.Equal(Battle.BattleState.Playing, Battle.instance.state);
        // The item's name picks the static that shows its buff began; any name other than the
        // three listed is taken to be a rush.
        bool started = item == "Shield" ? cs.shieldCount == 1
            : item == "Frozen" ? cs.globleTurnplateRotationSpeedRate == 0
            : item == "DoubleScore" ? cs.globleScoreRate == 2
            : cs.isRushing;
        Assert.True(started, item);
    }

    [Fact]
    public void RushChanceStartsARushWorthMostOfTheLastScore()
    {
        // A full chance starts the run in a rush and is used up; with a last score of 5 the rush
        // is still on at score 2 and off one frame after score 3.
        PlayerProfile.rushChance = 1;
        PlayerProfile.lastScore = 5;
        StartRun();

        Assert.True(cs.isRushing);
        Assert.Equal(0, PlayerProfile.rushChance);
        Assert.True(Camera.main.GetComponent<Animator>().GetBool("rush"));
        FlyTo(2);
        Assert.True(cs.isRushing);
        FlyTo(3);
        Frames(1);
        Assert.False(cs.isRushing);
    }

    [Fact]
    public void RelaxBeforeEachColourChangeThenTheColoursChange()
    {
        StartRun();
        ColorGroup first = ColorManager.instance.newColorGroup;
        // Relaxing is off at score 7 and on at 8 while the colour group is still the first; thirty
        // frames later a plate sits disabled at x 100.
        FlyTo(7);
        Assert.False(cs.isRelaxing);
        FlyTo(8);
        Assert.True(cs.isRelaxing);
        Assert.Same(first, ColorManager.instance.newColorGroup);
        Fly(30);
        Assert.Contains(Plates(), p => !p.enable && p.transform.position.x == 100);

        FlyTo(9);
        ColorGroup next = ColorManager.instance.newColorGroup;
        // By score 9 a new group is in place, and one frame moves the fog's red toward the new
        // group's fog red.
        Assert.NotSame(first, next);
        Color fog = RenderSettings.fogColor;
        Fly(1);
        Assert.True(Mathf.Abs(RenderSettings.fogColor.r - next.fog.r) < Mathf.Abs(fog.r - next.fog.r));
    }

    [Fact]
    public void TunnelTubesRecycleLinesTurnAndEffectsPlay()
    {
        StartRun();
        Fly(2);
        // The object named "0" is a tunnel line whose x must have changed by score 25.
        Transform line = GameObject.Find("0").transform;
        Vector3 lineAt = line.position;
        var pool = PoolManager.Pools["battle"];
        Assert.Equal(cs.TUBE_COUNT, pool.gameObject.GetComponentsInChildren<Transform>().Count(t => t.name == "tube"));
        // Score 25 takes the camera past cs.TUBE_COUNT times cs.TUBE_DELTA_Z, yet the tube count
        // is unchanged and none lies more than 20 behind, so the same tubes are carried forward.
        FlyTo(25);

        Assert.True(CameraZ() > cs.TUBE_COUNT * cs.TUBE_DELTA_Z);
        Assert.Equal(cs.TUBE_COUNT, Player.objects.Count(g => g.name == "tube"));
        Assert.True(pool.gameObject.GetComponentsInChildren<Transform>().Where(t => t.name == "tube").All(t => t.position.z > CameraZ() - 20));
        Assert.NotEqual(lineAt.x, line.position.x);
        Assert.Equal(CameraZ(), GameObject.Find("BlockPlane").transform.position.z);

        BuffManager.instance.AddBuff((int)BuffType.Rush, 1);
        Assert.True(GameObject.Find("FX").GetComponent<Animator>().GetBool("rush"));
        Assert.Equal("rush", GameObject.Find("HoleEffect").GetComponent<Animator>().state);
        // One frame past score 26 the rush added above is over and the hole effect is back to
        // normal; the crash below switches it to impact.
        FlyTo(26);
        Frames(1);
        Assert.Equal("normal", GameObject.Find("HoleEffect").GetComponent<Animator>().state);
        FlyTo(100, 1, -1);
        Assert.Equal("impact", GameObject.Find("HoleEffect").GetComponent<Animator>().state);
    }

    [Fact]
    public void ShareCapturesTheScreenAndSharesTheScore()
    {
        StartRun();
        Crash();
        Click("BattleFailedUI", "btnShare");

        Assert.True(File.Exists(Application.persistentDataPath + "/Sceenshot.png"));
        Assert.Contains("share to WEIXIN (app YOUR_WECHAT_APP_ID): text \"I passed 3 plates in Turnplate!\"", output.ToString());
        Assert.Contains("分享成功", output.ToString());
    }

    [Fact]
    public void GameCenterButtonShowsTheLeaderboard()
    {
        StartRun();
        Crash();
        Click("BattleFailedUI", "btnGameCenter");
        Assert.Contains("Social: show the leaderboard", output.ToString());
    }

    [Fact]
    public void FacebookAndTwitterButtonsOpenTheGamesPages()
    {
        StartRun();
        Crash();
        Click("BattleFailedUI", "btnFacebook");
        Click("BattleFailedUI", "btnTwitter");
        Assert.Contains("Application: open https://www.facebook.com/pages/example-game/", output.ToString());
        Assert.Contains("Application: open https://twitter.com/example_game", output.ToString());
    }

    [Fact]
    public void AVideoAdIsRequestedOnceTheScoreReachesSix()
    {
        StartRun();
        FlyTo(5);
        // Assert.Single makes sure exactly one video request line is logged by score 8, not one
        // per plate passed.
        Assert.DoesNotContain("Ads:", output.ToString());
        FlyTo(8);
        Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("Ads: interstitial video requested for YOUR_VIDEO_AD_UNIT_ID"));
    }

    [Fact]
    public void AdConfigAnswersFromItsAsset()
    {
        Assert.Equal(3, AdConfig.GetAdFrom());
        Assert.Equal(5, AdConfig.GetAdInterval());
        Assert.Equal(10, AdConfig.GetVideoAdInterval());
        Assert.Equal("YOUR_BANNER_AD_UNIT_ID", AdConfig.GetAdUnitId(AdPlatform.AdNetwork, AdType.Banner));
        Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID", AdConfig.GetAdUnitId(AdPlatform.AdNetwork, AdType.InterstitialNormal));
        Assert.Equal("YOUR_VIDEO_AD_UNIT_ID", AdConfig.GetAdUnitId(AdPlatform.AdNetwork, AdType.InterstitialVideo));
        Assert.Null(AdConfig.GetAdUnitId(AdPlatform.AdNetwork, (AdType)99));
        Assert.Null(AdConfig.GetAdUnitId((AdPlatform)99, AdType.Banner));
    }

    [Fact]
    public void StringTableAnswersByIdIndexAndAll()
    {
        Assert.Equal("TAP TO START", Config.String.GetById(10102).text);
        // Lookups that miss, by id or by an index past the end, give null rather than throwing.
        Assert.Null(Config.String.GetById(1));
        Assert.Equal(10001, Config.String.GetByIndex(0).id);
        Assert.Null(Config.String.GetByIndex(Config.String.GetAll().Length));
        Assert.Equal(14, Config.String.GetAll().Length);
        Assert.Equal("I passed 4 plates in Turnplate! " + cs.url, Strings.Get(Strings.Common.SHARE_DESC, 4, cs.url));
    }

    [Fact]
    public void ShareDemoButtonsShareSignInAndShareDirectly()
    {
        // The share demo runs without Main; each Press is followed by a Frame, which answers it
        // and then clears the pressed labels, so each press acts once.
        new GameObject("SocialExample").AddComponent<SocialExample>();
        Player.Press("打开分享面板");
        Player.Frame();
        Player.Press("授权");
        Player.Frame();
        Player.Press("直接分享");
        Player.Frame();

        string log = output.ToString();
        Assert.Contains("UmengSocial: share to WEIXIN", log);
        Assert.Contains("分享成功", log);
        Assert.Contains("授权成功usid:QQ-YOUR_UMENG_APP_KEYtoken:token-YOUR_UMENG_APP_KEY-QQ", log);
        Assert.Contains("share to QQ: text \"Hello World\"", log);
        // Carriage returns are removed so the check holds whatever line ending the console writes.
        Assert.Contains("直接分享\n", log.Replace("\r", ""));
    }
}
