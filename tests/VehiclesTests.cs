/*
 * Drives each vehicle and crane component through its mission steps. Each test wires the
 * component's fields with throwaway objects, feeds it stick axes, triggers or collisions, and
 * advances Host time. Small helpers build the pieces: named objects, transforms placed at an x so
 * parking spots can be told apart, tagged objects, pickable loads and free-look cameras.
 * Level-dependent paths are chosen by Theory rows passed to Game(level). Outcomes are read from
 * the shared story text and the level-complete and game-over panels, and timed handovers are
 * bracketed just before and just after, mostly around two seconds.
 */
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class VehiclesTests : SceneTest
{
    /// <summary>
    /// O gives an object named o, active unless on is false.
    /// </summary>
    static GameObject O(string n = "o", bool on = true) => Make(n, null, on);
    /// <summary>
    /// T places a transform at (x,0,0), so a parked vehicle's x tells which spot it used, as in
    /// Assert.Equal(level, (int)position.x).
    /// </summary>
    static Transform T(float x = 0) { var t = Make("t").transform; t.position = new Vector3(x, 0); return t; }
    static GameObject Tag(string t) { var g = Make(t); g.tag = t; return g; }
    /// <summary>
    /// A PickAble with a box collider and a rigidbody. The hook test checks the collider is
    /// disabled and the rigidbody removed once the load is attached.
    /// </summary>
    static GameObject Load() { var p = Tag("PickAble"); p.AddComponent<BoxCollider>(); p.AddComponent<Rigidbody>(); return p; }
    /// <summary>
    /// Turns Unity's 0 to 360 Euler output into signed degrees, so 350 becomes -10 and 10 stays 10,
    /// and negative limits can be compared directly.
    /// </summary>
    static float Sg(float a) => a > 180 ? a - 360 : a;
    /// <summary>
    /// A free-look camera with a wall-clip guard; on sets its object's active state.
    /// </summary>
    static FreeLookCam Cam(bool on = true) { var c = Make<FreeLookCam>(); c.gameObject.AddComponent<ProtectCameraFromWallClip>(); c.gameObject.SetActive(on); return c; }
    /// <summary>
    /// Shortcuts for the story text and the two end panels that most tests finish on.
    /// </summary>
    string Story => missionAI.txtStory.text;
    bool Done => manager.levelCompletePanel.activeSelf;
    bool Over => manager.gameOverPanel.activeSelf;

    /// <summary>
    /// A FreakManager wired to five vehicle components, all on one object created inactive.
    /// </summary>
    static FreakManager Freak()
    {
        var o = O("v", false);
        var f = Make<FreakManager>();
        f.excavator = o.AddComponent<ExcavatorControl>();
        f.cranControlls = o.AddComponent<MobileCran>();
        f.Crane = o.AddComponent<CranController>();
        f.mobilerTowerCrane = o.AddComponent<MobileTowerCrane>();
        f.ropeTowerCrane = o.AddComponent<LogicRopeWithCoil>();
        return f;
    }

    /// <summary>
    /// Only full deflection moves a state. The ±1 axes give ±1, while .5, -.5, -.99 and .9 all give
    /// 0, as the expected array shows in the same order as the axis names.
    /// </summary>
    [Fact]
    public void SticksReachVehiclesAsWholeSteps()
    {
        var f = Freak();
        string[] n = { "ExcvatorHor", "ExcvatorVer", "ArmHandVer", "ArmHandHor", "CranBodyHor", "MCraneVer", "SCranRotateHor", "SCranRotateVer", "MobilerCranRH", "MobilerCraneRV", "MobilerCraneLH", "MobilerCraneLV" };
        float[] v = { 1, -1, .5f, -.5f, -1, 1, 1, -.99f, -1, 1, .9f, -1 };
        for (int i = 0; i < 12; i++)
            CF2Input.SetAxis(n[i], v[i]);
        Host.Step();
        var e = f.excavator; var m = f.cranControlls; var s = f.Crane; var t = f.mobilerTowerCrane;
        Assert.Equal(new[] { 1, -1, 0, 0, -1, 1, 1, 0, -1, 1, 0, -1 }, new[] { e.StateBody, e.StateLBow, e.StateArm, e.StateHand, m.StateBody, m.StateLBow, s.StateRotatPart, s.StateScroll, t.StateBody, t.StateLBow, t.StateExtexShrink, f.ropeTowerCrane.myState });
    }

    [Fact]
    public void ExcavatorDigsDropsOnceAndOnLevel8HandsOverToLoader()
    {
        Game(8);
        var x = Make<ExcavatorControl>();
        var rcc = x.gameObject.AddComponent<RCC_CarControllerV3>();
        var l = Make<RCC_CarControllerV3>("Loader");
        l.canControl = false;
        var lrb = l.gameObject.AddComponent<Rigidbody>();
        lrb.isKinematic = true;
        var cam = Make<RCC_Camera>();
        x.loader = l.gameObject; x.carCamera = cam.gameObject;
        x.body = T(); x.lBow = T(); x.arm = T(); x.hand = T();
        // Every joint limit is ±10 except the hand, whose minimum is -60.
        x.maxBody = x.maxLBow = x.maxArm = x.maxHand = 10;
        x.minBody = x.minLBow = x.minArm = -10; x.minHand = -60;
        // One active object stands in for all these references.
        x.rainParitcles = x.progressBar = x.excvatorFreak = x.freeRegCam = x.laoderControlls = x.level8Arrows = x.parentOfDrop = x.loaderLoadingObject = x.loaderLevel8Objects = x.animateObject = O();
        x.sandInhand = O("s", false);
        x.progressCount = Make<Text>(); x.fillImage = Make<Image>();
        var sand = x.pickObject = Tag("PickAble");
        sand.AddComponent<BoxCollider>();
        x.StateBody = x.StateLBow = x.StateArm = x.StateHand = 1;
        // After 1 s at state 1 the body, boom and arm sit at their maximum of 10, overshooting by
        // less than one step; the tolerance differs per joint.
        Host.Run(1);
        Assert.InRange(x.body.localEulerAngles.y, 10, 10.8f);
        Assert.InRange(x.lBow.localEulerAngles.z, 10, 10.6f);
        Assert.InRange(x.arm.localEulerAngles.z, 10, 10.4f);
        // A stay trigger against the pickable fills the hand.
        Trigger(x, sand, "OnTriggerStay");
        Assert.True(x.sandInhand.activeSelf);
        x.StateBody = x.StateLBow = x.StateArm = x.StateHand = -1;
        // Reversing for 3 s brings each joint to its minimum, the hand to -60. By then progress
        // reads 50%, and on level 8 the camera and control have moved to the loader while the
        // excavator's own control is off.
        Host.Run(3);
        Assert.InRange(Sg(x.body.localEulerAngles.y), -10.8f, -10);
        Assert.InRange(Sg(x.lBow.localEulerAngles.z), -10.6f, -10);
        Assert.InRange(Sg(x.arm.localEulerAngles.z), -10.4f, -10);
        Assert.InRange(Sg(x.hand.localEulerAngles.z), -62, -60);
        Assert.Equal("50%", x.progressCount.text);
        Assert.Equal(l.transform, cam.playerCar);
        Assert.True(l.canControl && !lrb.isKinematic && !rcc.canControl);
        missionAI.StartMission();
        Host.Run(3);
        Assert.False(missionAI.missionPanel.activeSelf);
        Assert.True(Time.timeScale == 1 && manager.freakPanels.activeSelf);
    }

    [Fact]
    public void ExcavatorStopsAtDestinationMarksBoxAndFalls()
    {
        Game(2);
        var x = Make<ExcavatorControl>();
        var rb = x.gameObject.AddComponent<Rigidbody>();
        var rcc = x.gameObject.AddComponent<RCC_CarControllerV3>();
        x.rainParitcles = O(); x.driveControlls = O();
        x.progressCount = Make<Text>(); x.fillImage = Make<Image>();
        x.greenTran = new Material(); x.redTrans = new Material();
        var box = Make<MeshRenderer>("Box");
        // The stay trigger turns the box green and the exit trigger turns it red again.
        Trigger(x, box.gameObject, "OnTriggerStay");
        Assert.Same(x.greenTran, box.sharedMaterial);
        Trigger(x, box.gameObject, "OnTriggerExit");
        Assert.Same(x.redTrans, box.sharedMaterial);
        var d = Tag("Destination");
        // Reaching Destination freezes the body, stops driving, hides the drive controls and
        // destroys the marker. Dropping to y -115 afterwards ends the game.
        Trigger(x, d);
        Host.Step();
        Assert.True(rb.isKinematic && !rcc.canControl && !x.driveControlls.activeSelf && !d);
        x.transform.position = new Vector3(0, -115);
        Host.Step();
        Assert.True(Over);
    }

    [Fact]
    public void MobileCraneTurnsExtendsAndWorksItsRope()
    {
        Game(2);
        var c = Make<MobileCran>();
        c.gameObject.AddComponent<RCC_CarControllerV3>();
        c.rainParitcles = c.SilencerParticles = c.hookParent = O();
        c.body = T(); c.cranRod = O("rod"); c.rope = O("rope"); c.position = c.hookPosition = T();
        c.maxBody = 10; c.minBody = -10;
        c.StateBody = c.StateLBow = 1;
        // Extending for 1 s stretches the rod to about 2.82 y scale; retracting for 3 s brings it
        // back near .3.
        Host.Run(1);
        var rod = c.cranRod.transform; var r = c.rope.transform;
        Assert.InRange(c.body.localEulerAngles.y, 10, 10.4f);
        Assert.Equal(2.82f, rod.localScale.y, 2);
        c.StateBody = c.StateLBow = -1;
        Host.Run(3);
        Assert.InRange(Sg(c.body.localEulerAngles.y), -10.4f, -10);
        Assert.InRange(rod.localScale.y, .27f, .33f);
        // With stopMove set, DownPointerDown leaves the rope at 1 through 1.9 s. By 3.9 s it has
        // grown to about 1.037, and UpPointerDown shortens it to .1 within 2 s.
        c.stopMove = true;
        c.DownPointerDown();
        Host.Run(1.9f);
        Assert.Equal(1, r.localScale.y);
        Host.Run(2);
        Assert.Equal(1.037f, r.localScale.y, 2);
        c.UpPointerDown();
        Host.Run(2);
        Assert.Equal(.1f, r.localScale.y, 2);
        // Touching Destroyer ends the game.
        Trigger(c, O("Destroyer"));
        Assert.True(Over);
    }

    [Theory, InlineData(1), InlineData(10)]
    public void TowerCraneMovesWithinLimitsAndParksByLevel(int level)
    {
        Game(level);
        var m = Make<MobileTowerCrane>();
        var rcc = m.gameObject.AddComponent<RCC_CarControllerV3>();
        var rb = m.gameObject.AddComponent<Rigidbody>();
        m.rainParitcles = O(); m.level1Position = T(5).gameObject;
        m.body = T(); m.lBow = T();
        var p1 = (m.extendPart1 = O()).transform; var p2 = (m.extendPart2 = O()).transform;
        m.maxBody = m.maxLBow = 10; m.minBody = m.minLBow = -10;
        m.StateBody = m.StateLBow = m.StateExtexShrink = 1;
        // Parking happens between 1.9 and 2.1 s. Level 1 moves the crane to level1Position (x 5)
        // and takes control away; level 10 keeps control but makes the body kinematic.
        Host.Run(1.9f);
        Assert.False(rb.isKinematic);
        Host.Run(.2f);
        Assert.Equal(level == 10, rb.isKinematic);
        Assert.Equal(level != 1, rcc.canControl);
        Assert.Equal(level == 1, m.transform.position.x == 5);
        Assert.InRange(m.body.localEulerAngles.y, 10, 10.4f);
        Assert.InRange(m.lBow.localEulerAngles.x, 10, 10.3f);
        // Both extend parts move together, to about -.91 z after extending and back to about 0
        // after shrinking.
        Assert.InRange(p1.localPosition.z, -.93f, -.89f);
        Assert.Equal(p1.localPosition.z, p2.localPosition.z);
        m.StateBody = m.StateLBow = m.StateExtexShrink = -1;
        Host.Run(2);
        Assert.InRange(Sg(m.body.localEulerAngles.y), -10.4f, -10);
        Assert.InRange(Sg(m.lBow.localEulerAngles.x), -10.3f, -10);
        Assert.InRange(p2.localPosition.z, -.01f, .03f);
    }

    [Fact]
    public void StaticCraneFollowsItsAxesAfterHold()
    {
        // With stopMove set the axes have no effect through 1.9 s. By 3.9 s the rotation and
        // trolley have reached their limit of 1.
        var c = Freak().Crane = Make<CranController>();
        c.rotatingPart = T(); c.trolley = T(); c.maxRotate = c.maxTrolley = 1; c.stopMove = true;
        CF2Input.SetAxis("SCranRotateHor", 1);
        CF2Input.SetAxis("SCranRotateVer", 1);
        Host.Run(1.9f);
        Assert.True(c.rotatingPart.localRotation == Quaternion.identity && c.trolley.localPosition.z == 0);
        Host.Run(2);
        Assert.InRange(c.rotatingPart.localEulerAngles.y, 1, 1.4f);
        Assert.InRange(c.trolley.localPosition.z, 1, 1.05f);
    }

    static Hook NewHook()
    {
        var h = Make<Hook>();
        // A child named m and an inactive WellConstruction are all the level-8 test needs to run
        // without errors.
        Make("m", h.transform);
        h.construction = O("w", false).AddComponent<WellConstruction>();
        return h;
    }

    [Fact]
    public void HookPlacesLoadsAndThirdHandsOverToLoader()
    {
        Game(1);
        var h = NewHook();
        var l = h.loaderRCC = Make<RCC_CarControllerV3>();
        l.canControl = false;
        l.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var cam = Make<RCC_Camera>();
        h.carCamera = cam.gameObject;
        h.parentLoader = O("L");
        h.animatedObj = h.mCranFreak = h.mCranControlls = h.driveControlls = h.freeRegCamera = h.craneM = h.level1Arrows = h.level5Arrows = O();
        h.level4Positions = new[] { T(1), T(2), T(3) };
        var cube = O("Cube"); var d = O("DestroyObj");
        // The Cube trigger keeps the cube shown and the DestroyObj trigger destroys it. A Box
        // trigger with nothing held must not raise an error.
        Trigger(h, cube);
        Trigger(h, d);
        Host.Step();
        Assert.True(cube.activeSelf && !d);
        Trigger(h, O("Box"));
        Assert.Empty(Host.Errors);
        // Each load is attached on collision, and a Cube trigger then hides the cube. After a Box
        // trigger it is placed within 4.1 s at level4Positions[i], so x = i + 1. The loader gets
        // control only after the third load.
        for (int i = 0; i < 3; i++)
        {
            var p = Load();
            Collide(h, p);
            Host.Step();
            Assert.True(p.transform.parent == h.transform && !p.GetComponent<BoxCollider>().enabled && !p.GetComponent<Rigidbody>());
            Trigger(h, cube);
            Assert.False(cube.activeSelf);
            Assert.False(l.canControl);
            Trigger(h, O("Box"));
            Host.Run(4.1f);
            Assert.Equal(i + 1f, p.transform.position.x, 3);
        }
        Assert.True(l.canControl);
        Assert.Equal(l.transform, cam.playerCar);
        Assert.Equal("Drive loader to the construction site", Story);
    }

    [Fact]
    public void HookOnLevel8CompletesOnSecondPlacement()
    {
        Game(8);
        var h = NewHook();
        Trigger(h, O("Box"));
        Assert.Empty(Host.Errors);
        // Level 8 needs only two placements, and Done must stay false before each one.
        for (int i = 0; i < 2; i++)
        {
            Assert.False(Done);
            Collide(h, Load());
            Trigger(h, O("Box"));
            Host.Run(2.1f);
        }
        Assert.True(Done);
    }

    static Loader NewLoader(out RCC_CarControllerV3 rcc, out Rigidbody rb)
    {
        var l = Make<Loader>();
        rcc = l.gameObject.AddComponent<RCC_CarControllerV3>();
        rb = l.gameObject.AddComponent<Rigidbody>();
        // Starts inactive so the gas test can see the particles switch on.
        l.SilencerParticles = O("ex", false);
        return l;
    }

    [Theory, InlineData(1), InlineData(4), InlineData(8)]
    public void LoaderParksAtLevelSpotAndUnloads(int level)
    {
        Game(level);
        var l = NewLoader(out var rcc, out var rb);
        l.level1Position = T(1); l.level4Positin = T(4); l.level8Position = T(8);
        l.animatObject = l.btnUnload = l.objToUnload = l.trailerDoor = l.sandParticles = l.excvator = l.level8 = l.level8Not = l.arrowsFinal = l.freeLookCamera = l.deActiveObjects = l.activatedObjects = l.allControlls = l.creditText = O();
        var tr = (l.trailer = O()).transform;
        l.animationCamera = O("a", false); l.creditScreen = O("c", false); l.finalScreen = O("f", false);
        // Parks between 1.9 and 2.1 s at the level's own spot, so x equals the level.
        Host.Run(1.9f);
        Assert.False(rb.isKinematic);
        Host.Run(.2f);
        Assert.True(rb.isKinematic && !rcc.canControl);
        Assert.Equal(level, (int)l.transform.position.x);
        // Unloading tilts the trailer to -40 on z by 3.1 s and back to 0 by 7.7 s. Only level 8
        // shows the animation camera, credits and final screen within the next 45 s.
        l.UnloadLoader();
        Host.Run(3.1f);
        Assert.True(tr.localRotation == Quaternion.Euler(0, 90, -40));
        Host.Run(4.6f);
        Assert.True(tr.localRotation == Quaternion.Euler(0, 90, 0));
        Host.Run(45);
        Assert.Equal(level == 8, l.animationCamera.activeSelf && l.creditScreen.activeSelf && l.finalScreen.activeSelf);
        l.transform.position = new Vector3(0, -115);
        Host.Step();
        Assert.True(Over);
    }

    [Fact]
    public void LoaderOnLevel1HandsOverToTowerCraneAtDestination()
    {
        Game(1);
        var l = NewLoader(out var rcc, out _);
        l.level1Position = T(); l.animatObject = l.driveControlls = l.myCame = l.arrows = l.pickObject = O();
        var cam = Cam(false);
        l.freeReg = cam.gameObject; l.newCamTarget3 = O("t"); l.mobileTowerCran = O("m", false); l.mobileTowerCraneFreak = O("f", false);
        // The particles stay off at zero gas and switch on once gasInput is 1.
        Host.Step();
        Assert.False(l.SilencerParticles.activeSelf);
        rcc.gasInput = 1;
        Host.Step();
        Assert.True(l.SilencerParticles.activeSelf);
        // Destroyer ends the game. A later Destination still hands over within 2.1 s to the tower
        // crane, with the camera on newCamTarget3 and the loader hidden.
        Trigger(l, O("Destroyer"));
        Assert.True(Over);
        Trigger(l, Tag("Destination"));
        Host.Run(2.1f);
        Assert.True(l.mobileTowerCran.activeSelf && l.mobileTowerCraneFreak.activeSelf && !l.gameObject.activeSelf);
        Assert.Equal(l.newCamTarget3.transform, cam.Target);
        Assert.Equal("Pick pillars and place on the marked area", Story);
    }

    [Theory, InlineData(1), InlineData(3)]
    public void MixerParksAndPoursToComplete(int level)
    {
        Game(level);
        var m = Make<Mixture>();
        m.gameObject.AddComponent<RCC_CarControllerV3>();
        m.gameObject.AddComponent<Rigidbody>();
        var x = Make<ExtraMixture>();
        x.mixturePivit = O(); x.unoadObject = O("xu", false); x.emptyGameObject = O();
        m.extraMixture1 = x.gameObject;
        m.SilencerParticles = m.driveControls = m.playerCam = m.extraMixutes = m.newPosition = m.allControlls = O();
        m.mixture = O("drum"); m.btnUnlod = O("b", false); m.unoadObject = O("u", false); m.mixturePivit = O("p"); m.bottomUp = O("bu"); m.newCamTarget = O("t");
        var cam = Cam(false);
        m.freeRegCam = cam.gameObject;
        // The drum turns about 10 degrees on x during the first second.
        Host.Run(1);
        Assert.Equal(10, m.mixture.transform.localEulerAngles.x, 1);
        // Destination shows the unload button within 2.1 s and points the camera at newCamTarget.
        Trigger(m, Tag("Destination"));
        Host.Run(2.1f);
        Assert.True(m.btnUnlod.activeSelf);
        Assert.Equal(m.newCamTarget.transform, cam.Target);
        Assert.Equal("Throw mixer in hole to make base", Story);
        missionAI.StartMission();
        // Unloading shows the pour within 2.1 s, plus the extra mixer's pour only on level 1. The
        // level completes by 5.1 s.
        m.UnloadMixture();
        Host.Run(2.1f);
        Assert.True(m.unoadObject.activeSelf);
        Assert.Equal(level == 1, x.unoadObject.activeSelf);
        Host.Run(3);
        Assert.True(Done);
    }

    [Theory, InlineData(2), InlineData(3)]
    public void TruckSetsUpLevelAndCompletesLevel2WithTrailer(int level)
    {
        Game(level);
        var t = Make<Truck>();
        t.gameObject.AddComponent<RCC_CarControllerV3>();
        t.gameObject.AddComponent<Rigidbody>();
        var cam = Cam(false);
        t.freeLookCam = cam.gameObject;
        t.rainParitcles = t.RaccCame = t.SilencerParticles = t.crane = t.panelChild = O();
        t.hook = O("hook"); t.level2Poistion = T(2); t.level3Posistion = T(3); t.cranPosition = t.trailPosition = T();
        t.missionBriefing = O("mb", false);
        // Level 2 aims the camera at the truck and level 3 at the hook; either way the truck parks
        // at x equal to the level.
        Host.Step();
        Assert.Equal(level == 2 ? t.transform : t.hook.transform, cam.Target);
        Assert.Equal(level, (int)t.transform.position.x);
        var box = O("Box"); Make("c", box.transform);
        // A Box trigger before any trailer is attached must not complete.
        Trigger(t, box);
        Assert.False(Done);
        var tr = O("TrailerPick"); Make("c", tr.transform);
        // Colliding with TrailerPick parents it to the truck within 2.1 s and shows the briefing.
        // A Box trigger then completes only on level 2.
        Collide(t, tr);
        Host.Run(2.1f);
        Assert.Equal(t.transform, tr.transform.parent);
        Assert.True(t.missionBriefing.activeSelf);
        Assert.Equal("Drive truck to the checkpoint", Story);
        Trigger(t, box);
        Assert.Equal(level == 2, Done);
    }

    [Fact]
    public void WaterTankSwitchesToCanalsAndFillsThem()
    {
        Game(8);
        var w = Make<WaterTank>();
        var rcc = w.gameObject.AddComponent<RCC_CarControllerV3>();
        var cam = Cam(false);
        w.freeRegCam = cam.gameObject;
        var play = (w.btnPlay = O("play")).transform;
        w.carCam = w.extraTankers = w.driveControls = w.level8Arrows = O();
        w.waterTnkControlls = O("c", false); w.newCamTarget = O("t"); w.waterPipes = O("p", false); w.upComingWater = O("w");
        // The play button pulses: about .9 scale at .2 s, 1 at .4 s, and .9 again at .6 s.
        Host.Run(.2f);
        Assert.InRange(play.localScale.x, .9f, .91f);
        Host.Run(.2f);
        Assert.InRange(play.localScale.x, .99f, 1);
        Host.Run(.2f);
        Assert.InRange(play.localScale.x, .9f, .91f);
        // Destination stops driving and shows the tank controls within 2.1 s.
        Trigger(w, Tag("Destination"));
        Host.Run(2.1f);
        Assert.True(!rcc.canControl && w.waterTnkControlls.activeSelf);
        Assert.Equal(w.newCamTarget.transform, cam.Target);
        Assert.Equal("Press button to fill canals with water", Story);
        missionAI.StartMission();
        // Filling completes between 5.9 and 6.1 s and leaves the water at z 1.22.
        w.FillingWater();
        Host.Run(5.9f);
        Assert.False(Done);
        Host.Run(.2f);
        Assert.True(Done);
        Assert.Equal(1.22f, w.upComingWater.transform.localPosition.z, 3);
    }

    [Fact]
    public void DriveButtonRaisesAndLowersInput()
    {
        var b = Make<RCC_UIController>();
        // Reads the private input field, since the button exposes no other value.
        var f = typeof(RCC_UIController).GetField("input", BindingFlags.NonPublic | BindingFlags.Instance);
        float I() => (float)f.GetValue(b);
        // Input rises at 2 per second (.4 after .2 s) and is capped at 1. On release it falls at
        // the same rate (.6 after .2 s) and stops at 0. Disabling the button resets it to 0
        // without another step.
        b.OnPointerDown(null);
        Host.Run(.2f);
        Assert.Equal(.4f, I(), 4);
        Host.Run(1);
        Assert.Equal(1, I());
        b.OnPointerUp(null);
        Host.Run(.2f);
        Assert.Equal(.6f, I(), 4);
        Host.Run(1);
        Assert.Equal(0, I());
        b.OnPointerDown(null);
        Host.Run(.2f);
        b.enabled = false;
        Assert.Equal(0, I());
    }

    [Fact]
    public void LifterRaisesThenShowsCraneControlsAndCameraReturns()
    {
        var l = Make<Lifter>();
        var cam = Cam();
        var lift = (l.lifter = O()).transform;
        l.moveButton = O("b"); l.oldCamPos = O("old"); l.camPos1 = O("c1"); l.mobiltTowerCranFreak = O("f", false);
        // Moving hides the button and sends the camera to camPos1. It returns to oldCamPos between
        // 7.9 and 8.1 s.
        l.MoveLifterUp();
        Assert.False(l.moveButton.activeSelf);
        Assert.Equal(l.camPos1.transform, cam.Target);
        Host.Run(7.9f);
        Assert.Equal(l.camPos1.transform, cam.Target);
        Host.Run(.2f);
        Assert.Equal(l.oldCamPos.transform, cam.Target);
        // The tower crane controls appear between 9.9 and 10.1 s, with the lift at y -100.
        Host.Run(1.8f);
        Assert.False(l.mobiltTowerCranFreak.activeSelf);
        Host.Run(.2f);
        Assert.True(l.mobiltTowerCranFreak.activeSelf);
        Assert.Equal(-100, lift.localPosition.y, 3);
    }
}
