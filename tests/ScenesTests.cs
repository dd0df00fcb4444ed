/*
 * Exercises the scene flow and the gameplay level manager. Each test builds the component's fields
 * by hand on fresh objects, advances the shared Host clock, and asserts on scene names, active
 * flags, camera targets and story text at chosen times. Scene names must be registered through
 * Scenes before code under test loads them. lm and cam are rewired on every Level call, while
 * missionAI, manager and Preferences.Instance come from the SceneTest base. Most timed checks
 * bracket an event, with one assertion just before it and one just after.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class ScenesTests : SceneTest
{
    /// <summary>
    /// Rebuilt by Level; the music and tour tests read its fields after stepping the clock.
    /// </summary>
    LevelManager lm;
    /// <summary>
    /// The free-look camera on lm.freeRegCam; the tour tests follow its Target.
    /// </summary>
    FreeLookCam cam;

    /// <summary>
    /// Registers each name with a setup action that adds nothing, so these scenes load empty.
    /// </summary>
    static void Scenes(params string[] names)
    {
        foreach (string n in names)
            Host.RegisterScene(n, () => { });
    }

    // The GamePlay scene's LevelManager on a saved level, its eleven level roots off.
    void Level(int level)
    {
        Game(level);
        lm = Make<LevelManager>();
        // Index is level - 1, which is how LevelStartActivatesTheLevelAndItsLight finds the active
        // root.
        lm.Levels = new GameObject[11];
        for (int i = 0; i < 11; i++)
            lm.Levels[i] = Make("Level" + i, null, false);
        lm.freeRegCam = Make("FreeCam");
        cam = lm.freeRegCam.AddComponent<FreeLookCam>();
        lm.freeRegCam.AddComponent<ProtectCameraFromWallClip>();
        lm.position1 = Make("P1");
        lm.position2 = Make("P2");
        lm.position3 = Make("P3");
        lm.position4 = Make("P4");
        lm.position101 = Make("Hall1");
        lm.position102 = Make("Hall2");
        lm.musicPlayer = Make("Music", null, false);
        lm.audioSource = lm.musicPlayer.AddComponent<AudioSource>();
        // Three clips, so both wraps (0 back to 2, and 2 on to 0) can be checked.
        lm.musics = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        // One dancer per set: Music checks characters on level 6 and characters1 on any other
        // level.
        lm.characters = new[] { Make<Animation>() };
        lm.characters1 = new[] { Make<Animation>() };
    }

    /// <summary>
    /// Twice 0 marks a first start and must open GamePlay; 1 must open MainMenu.
    /// </summary>
    [Theory, InlineData(0, "GamePlay"), InlineData(1, "MainMenu")]
    public void SplashOpensGamePlayOnTheFirstStartElseMainMenu(int twice, string scene)
    {
        Scenes("GamePlay", "MainMenu");
        Preferences.Instance.Twice = twice;
        Make<SplashScene>();
        // The first frame starts the activity indicator; the scene switch must land between 2.9
        // and 3.1 seconds.
        Host.Step();
        Assert.True(Handheld.activityIndicatorRunning);
        Host.Run(2.9f);
        Assert.Null(Host.SceneName);
        Host.Run(0.2f);
        Assert.Equal(scene, Host.SceneName);
    }

    [Fact]
    public void LoadingHoldsGamePlayWhileTheBarFillsThenActivatesIt()
    {
        Scenes("GamePlay");
        Loading l = Make<Loading>();
        l.fillImage = Make<Image>();
        l.fillImage.fillAmount = 0;
        l.imgs1 = new[] { Make<Image>(), Make<Image>() };
        // The first frame shows the native view, and it is hidden again once GamePlay activates.
        Host.Step();
        Assert.True(ZalrefenSdk.Instance.NativeShown);
        // The bar is past half at 2.6 s and still under 1 at 6.4 s while the scene is held.
        // Activation lands by 7.2 s.
        Host.Run(2.6f);
        Assert.InRange(l.fillImage.fillAmount, 0.5f, 0.9f);
        Host.Run(3.8f);
        Assert.Null(Host.SceneName);
        Assert.InRange(l.fillImage.fillAmount, 0.9f, 0.999f);
        Host.Run(0.8f);
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.False(ZalrefenSdk.Instance.NativeShown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadingSceneResumesTimeAndLoadsGamePlay()
    {
        Scenes("GamePlay");
        // Starts paused so the test can show LoadingScene puts time back to 1.
        Time.timeScale = 0;
        Make<LoadingScene>();
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Handheld.activityIndicatorRunning);
        Assert.Equal("GamePlay", Host.SceneName);
    }

    /// <summary>
    /// Row one: testLevel forces testLevelNum 7 over the saved 2. Row two: Twice 0 with saved 2
    /// opens level 11. Rows three and four keep the saved level. Ambient green is .4 for levels 6
    /// and 7 and .9 for 8 and 11; Twice always ends at 1.
    /// </summary>
    [Theory]
    [InlineData(true, 1, 2, 7, .4f)]
    [InlineData(false, 0, 2, 11, .9f)]
    [InlineData(false, 1, 6, 6, .4f)]
    [InlineData(false, 1, 8, 8, .9f)]
    public void LevelStartActivatesTheLevelAndItsLight(bool test, int twice, int saved, int level, float green)
    {
        Level(saved);
        Preferences.Instance.Twice = twice;
        lm.testLevel = test;
        lm.testLevelNum = 7;
        Host.Step();
        // The first active root must be Levels[level - 1], for example Levels[6] for level 7.
        Assert.Equal(level - 1, System.Array.FindIndex(lm.Levels, g => g.activeSelf));
        Assert.Equal(level, Preferences.Instance.Level);
        Assert.Equal(1, Preferences.Instance.Twice);
        Assert.Equal(green, RenderSettings.ambientLight.g);
    }

    /// <summary>
    /// Timeline: 7.1 s reaches P2 and the briefing. After StartMission, 7.1 s reaches P1 and 7 more
    /// reach P2. A second StartMission gives P3 within 2 s, then P4 and the first-floor brief 7 s
    /// later. A third completes within 3.1 s, and 6 s after that the panel is closed with time
    /// running.
    /// </summary>
    [Fact]
    public void Level7CameraTourEndsInLevelComplete()
    {
        Level(7);
        Host.Run(7.1f);
        Assert.Same(lm.position2.transform, cam.Target);
        Assert.StartsWith("We have to update the party club", missionAI.txtStory.text);
        Assert.True(missionAI.missionPanel.activeSelf);
        missionAI.StartMission();
        Host.Run(7.1f);
        Assert.Same(lm.position1.transform, cam.Target);
        Host.Run(7);
        Assert.Same(lm.position2.transform, cam.Target);
        missionAI.StartMission();
        Host.Run(2);
        Assert.Same(lm.position3.transform, cam.Target);
        Host.Run(7);
        Assert.Same(lm.position4.transform, cam.Target);
        Assert.Equal("You have to construct first floor now.", missionAI.txtStory.text);
        Assert.False(manager.levelCompletePanel.activeSelf);
        missionAI.StartMission();
        Host.Run(3.1f);
        Assert.True(manager.levelCompletePanel.activeSelf);
        Host.Run(6);
        Assert.True(!missionAI.missionPanel.activeSelf && Time.timeScale == 1);
    }

    /// <summary>
    /// dwell is the time spent per hall: 20 s on level 10 and 8 s on level 11. Between dwell+1.9
    /// and dwell+2.1 s the blink shows with no target, then Hall1 is targeted, and Hall2 dwell+2 s
    /// later. Setting isCompleted stops the alternation, so Hall2 stays.
    /// </summary>
    [Theory, InlineData(10, 20), InlineData(11, 8)]
    public void HallTourBlinksBetweenHallsUntilCompleted(int level, float dwell)
    {
        Level(level);
        Host.Run(dwell + 1.9f);
        Assert.True(manager.blinkingImage.gameObject.activeSelf);
        Assert.Null(cam.Target);
        Host.Run(0.2f);
        Assert.Same(lm.position101.transform, cam.Target);
        Host.Run(dwell + 2);
        Assert.Same(lm.position102.transform, cam.Target);
        lm.isCompleted = true;
        Host.Run(dwell + 4);
        Assert.Same(lm.position102.transform, cam.Target);
    }

    /// <summary>
    /// Checks that clip index track is loaded and playing, and that the level's dancer set plays
    /// dance.
    /// </summary>
    void Music(int track, string dance)
    {
        Assert.Same(lm.musics[track], lm.audioSource.clip);
        Assert.True(lm.audioSource.isPlaying);
        Animation[] dancers = Preferences.Instance.Level == 6 ? lm.characters : lm.characters1;
        Assert.True(dancers[0].IsPlaying(dance));
    }

    /// <summary>
    /// From track 0: next gives 1, previous gives 0, previous wraps to 2, and next wraps back to 0.
    /// The other dancer set must stay idle.
    /// </summary>
    [Theory, InlineData(6), InlineData(10)]
    public void MusicStepsAndWrapsBothWaysAndTheDancersFollow(int level)
    {
        Level(level);
        Host.Step();
        lm.StartMusics();
        Assert.True(lm.musicPlayer.activeSelf);
        lm.NextMusic();
        Music(1, "robot");
        lm.PreviousMusic();
        Music(0, "norther");
        lm.PreviousMusic();
        Music(2, "snamk");
        lm.NextMusic();
        Music(0, "norther");
        Assert.False((level == 6 ? lm.characters1 : lm.characters)[0].IsPlaying("norther"));
    }

    /// <summary>
    /// Previous from 0 gives 2. Four nexts then go 0, 1, 2, 0, crossing the wrap a second time.
    /// </summary>
    [Fact]
    public void PreviousFromTheFirstTrackGoesToTheLastAndLaterPressesNeverThrow()
    {
        Level(6);
        Host.Step();
        lm.StartMusics();
        lm.PreviousMusic();
        Music(2, "snamk");
        for (int i = 0; i < 4; i++)
            lm.NextMusic();
        Music(0, "norther");
    }

    [Fact]
    public void ReverseButtonMovesToTheBottomLeftAndBack()
    {
        // Needs no Level setup; only the two fields these methods use are set.
        lm = Make<LevelManager>();
        lm.btnLeftRigh = Make("LeftRight");
        RectTransform button = (RectTransform)new GameObject("Reverse", typeof(RectTransform)).transform;
        lm.reversButton = button;
        // Change hides the left/right buttons and anchors Reverse bottom-left at (-439,-178).
        // Reset shows them again and anchors it bottom-right at (301,-178).
        lm.ChangeButtonsPositions();
        Assert.False(lm.btnLeftRigh.activeSelf);
        Assert.Equal(new Vector2(0, 0), button.anchorMax);
        Assert.Equal(new Vector2(-439, -178), button.anchoredPosition);
        lm.ResetButtonsPositions();
        Assert.True(lm.btnLeftRigh.activeSelf);
        Assert.Equal(new Vector2(1, 0), button.anchorMin);
        Assert.Equal(new Vector2(301, -178), button.anchoredPosition);
    }

    [Fact]
    public void AfterEnteringStartsMusicThenTheStageCameraFollowsTheStage()
    {
        Level(6);
        lm.myCame = Make("StageCam", null, false);
        RCC_Camera stage = lm.myCame.AddComponent<RCC_Camera>();
        lm.TargetInsideTheStage = Make("Stage");
        Host.Step();
        // Music starts at once. The stage camera replaces the free camera between 11.4 and 11.6 s
        // and follows TargetInsideTheStage.
        lm.AfterEntering();
        Assert.True(lm.audioSource.isPlaying);
        Host.Run(11.4f);
        Assert.False(lm.myCame.activeSelf);
        Host.Run(0.2f);
        Assert.True(lm.myCame.activeSelf);
        Assert.False(lm.freeRegCam.activeSelf);
        Assert.Same(lm.TargetInsideTheStage.transform, stage.playerCar);
    }

    [Theory, InlineData(Mission.Mission1), InlineData(Mission.Mission4)]
    public void MissionSetUpThenStartMissionClosesTheBriefing(Mission mission)
    {
        Game(1);
        MissionAI ai = missionAI;
        ai.enabled = true;
        ai.mission = mission;
        ai.buttonSound = new AudioClip();
        // The free camera starts in the opposite state to the one expected, so the assertion below
        // shows set-up switches it either way.
        ai.freeRegCamera = Make("FreeCam", null, mission != Mission.Mission1);
        FreeLookCam free = ai.freeRegCamera.AddComponent<FreeLookCam>();
        // A non-zero angle, so the reset to 0 for Mission1 can be seen.
        free.m_LookAngle = 45;
        ProtectCameraFromWallClip clip = ai.freeRegCamera.AddComponent<ProtectCameraFromWallClip>();
        ai.playerCamera = Make("RccCam", null, false);
        RCC_Camera rcc = ai.playerCamera.AddComponent<RCC_Camera>();
        ai.cameraPosition = Make("CamPos").transform;
        ai.playerPosition = Make("Start").transform;
        ai.playerPosition.position = new Vector3(1, 2, 3);
        ai.Loader = Make("Loader", null, false);
        ai.mobileCran = Make("MobileCrane", null, false);
        ai.mobileCranFreak = Make("Freak", null, false);
        ai.mCranControlls = Make("Controls", null, false);
        Host.Step();
        // Mission1 uses the free camera and puts the mobile crane at playerPosition. Other
        // missions use the player camera aimed at cameraPosition.
        Assert.Equal(mission == Mission.Mission1, ai.freeRegCamera.activeSelf);
        if (mission == Mission.Mission1)
        {
            Assert.True(ai.mobileCran.activeSelf && ai.mCranControlls.activeSelf);
            Assert.True(ai.mobileCran.transform.position == ai.playerPosition.position);
            Assert.Equal(0, free.m_LookAngle);
            Assert.Same(ai.cameraPosition, free.Target);
            Assert.Equal(20, clip.closestDistance);
            Assert.StartsWith("Load the pillars in loader", ai.txtStory.text);
        }
        else
        {
            Assert.True(ai.playerCamera.activeSelf);
            Assert.Same(ai.cameraPosition, rcc.playerCar);
            Assert.Equal("Place music instruments", ai.txtStory.text);
        }
        // Instructions first, so StartMission has a pause to end.
        manager.ShowInstructions();
        // StartMission plays the button sound once, restores time and shows the controls. Within
        // 0.52 s the panel slides to x -1601 and hides.
        ai.StartMission();
        Assert.Equal(ai.buttonSound, Assert.Single(ai.audioSource.oneShots));
        Assert.Equal(1, Time.timeScale);
        Assert.True(manager.freakPanels.activeSelf);
        Host.Run(0.52f);
        Assert.Equal(-1601, ai.panelChild.transform.localPosition.x);
        Assert.False(ai.missionPanel.activeSelf);
    }

    /// <summary>
    /// The first ending wins: completing first keeps game over hidden, game over first keeps
    /// completion hidden, and either one hides the controls.
    /// </summary>
    [Theory, InlineData(true), InlineData(false)]
    public void OnlyTheFirstEndOfTheLevelCounts(bool completeFirst)
    {
        Game(1);
        if (completeFirst)
            manager.LevelComplete();
        manager.GameOver();
        manager.LevelComplete();
        Assert.Equal(completeFirst, manager.levelCompletePanel.activeSelf);
        Assert.Equal(!completeFirst, manager.gameOverPanel.activeSelf);
        Assert.False(manager.freakPanels.activeSelf);
    }

    [Fact]
    public void InstructionsPausePlayUntilStartMissionWhileTheBlinkRunsThrough()
    {
        Game(1);
        Host.Step();
        manager.ShowInstructions();
        manager.BlinkingScreen();
        // Time.time must not move during the 1.5 s under instructions. The blink keeps running
        // anyway: alpha is 1 at 1.5 s and 2.0 s, and the image is gone by 3.1 s.
        float t = Time.time;
        Host.Run(1.5f);
        Assert.Equal(t, Time.time);
        Assert.True(missionAI.missionPanel.activeSelf);
        Assert.Equal(1, manager.blinkingImage.color.a, 3);
        Host.Run(.5f);
        Assert.True(manager.blinkingImage.gameObject.activeSelf);
        Assert.Equal(1, manager.blinkingImage.color.a, 3);
        Host.Run(1.1f);
        Assert.False(manager.blinkingImage.gameObject.activeSelf);
        missionAI.StartMission();
        Host.Step();
        Assert.True(Time.time > t);
    }

    [Fact]
    public void FirstDontDestroyOnLoadSurvivesASceneLoadASecondDestroysItself()
    {
        // Clears the private static created flag so an earlier test cannot make the first instance
        // here look like a second.
        typeof(DontDestroyOnLoad).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Scenes("Next");
        DontDestroyOnLoad first = Make<DontDestroyOnLoad>();
        DontDestroyOnLoad second = Make<DontDestroyOnLoad>();
        GameObject other = Make("Other");
        Host.Step();
        // The second instance destroys itself on the first frame. Loading Next keeps the first one
        // and destroys the ordinary object.
        Assert.True(second == null);
        Host.LoadScene("Next");
        Assert.True(first);
        Assert.True(other == null);
    }
}
