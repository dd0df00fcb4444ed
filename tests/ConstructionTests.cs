/*
 * Drives each construction-level script through a scripted scene. A test picks a level with Game,
 * builds the objects and fields the script reads with Make, and advances simulated time with
 * Host.Step and Host.Run. It fires trigger, collision or SendMessage events, then asserts on
 * progress bars, active flags, poses and the manager's panels. Shared helpers build rows of
 * objects (G, Pick), a follow camera (Cam) and the progress-bar trio (Bar), and drive scripts that
 * fill a bar per hit (Fill) or place groups per button press (Press). Bar must run before Fill,
 * since Fill checks the objects Bar stores in bar, txt and fill.
 */
using System.Linq;
using TouchScript;
using TouchScript.Examples.Checkers;
using TouchScript.Examples.Colors;
using TouchScript.Examples.Cube;
using TouchScript.Gestures;
using TouchScript.InputSources;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class ConstructionTests : SceneTest
{
    /// <summary>
    /// Set by Bar and checked by Fill, so they always belong to the script most recently passed to
    /// Bar.
    /// </summary>
    GameObject bar;
    Text txt;
    Image fill;
    /// <summary>
    /// A level counts as complete exactly when the manager's level-complete panel is active.
    /// </summary>
    bool Done => manager.levelCompletePanel.activeSelf;

    /// <summary>
    /// Builds n objects in a column at the given x, one unit apart in y: G(3, 5) puts them at
    /// (5,0,0), (5,1,0) and (5,2,0). Each gets the same name and tag.
    /// </summary>
    static GameObject[] G(int n, float x = 0, string name = "o", string tag = "Untagged")
    {
        var a = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = Make(name);
            a[i].tag = tag;
            a[i].transform.position = new Vector3(x, i, 0);
        }
        return a;
    }

    /// <summary>
    /// Five objects tagged PickAble, each with a C component, stacked at x 0; Fill hits them in
    /// index order.
    /// </summary>
    static GameObject[] Pick<C>(string name) where C : Component
    {
        var a = G(5, 0, name, "PickAble");
        foreach (var o in a)
            o.AddComponent<C>();
        return a;
    }

    /// <summary>
    /// Passing false builds the camera switched off, which LimousineArrival needs so it can check
    /// that the script turns it on.
    /// </summary>
    static FreeLookCam Cam(bool active = true)
    {
        var c = Make("Cam", null, active).AddComponent<FreeLookCam>();
        c.gameObject.AddComponent<ProtectCameraFromWallClip>();
        return c;
    }

    /// <summary>
    /// Takes the script as dynamic, so any script with progressBar, progressCount and fillImage
    /// members can be wired up. A script without one of them fails at run time, not at compile
    /// time. The bar starts inactive, so Fill's first check proves that the script switches it on.
    /// </summary>
    void Bar(dynamic s)
    {
        s.progressBar = bar = Make("Bar", null, false);
        s.progressCount = txt = Make<Text>();
        s.fillImage = fill = Make<Image>();
    }

    // Five PickAble objects; each hit fills 20% of the bar; done() turns true at the 4th (80%).
    void Fill(MonoBehaviour s, GameObject[] o, System.Func<bool> done, System.Action<GameObject> hit = null)
    {
        // One step lets the script's start-up code run before the bar, text and fill are checked.
        Host.Step();
        Assert.True(bar.activeSelf);
        Assert.Equal("0%", txt.text);
        Assert.Equal(0, fill.fillAmount);
        for (int i = 0; i < 4; i++)
        {
            Assert.False(done());
            Trigger(s, o[i]);
            hit?.Invoke(o[i]);
            // 5.1 s of simulated time must be enough for the hit object to be destroyed; the next
            // line relies on a destroyed GameObject converting to false.
            Host.Run(5.1f);
            Assert.False(o[i]);
            // After hit i (counting from 0) the fill is 0.2·(i+1) to three decimals: the third
            // hit, i = 2, gives 0.6.
            Assert.Equal(.2f * i + .2f, fill.fillAmount, 3);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Seed 2 must end with the rain switched on and seed 1 with it off, so the rain choice depends
    /// on Random after InitState.
    /// </summary>
    [Theory, InlineData(2, true), InlineData(1, false)]
    public void GrassCutter(int seed, bool rain)
    {
        Game(2);
        Random.InitState(seed);
        var g = Make<GrassCutter>();
        Bar(g);
        g.rainParitcles = Make("Rain", null, false);
        g.grassParticles = Make("Bits");
        // Each hit must leave a Bits(Clone) at exactly the position of the grass that was cut.
        Fill(g, Pick<BoxCollider>("Grass"), () => Done, x => Assert.True(GameObject.Find("Bits(Clone)").transform.position == x.transform.position));
        Assert.Equal(rain, g.rainParitcles.activeSelf);
    }

    [Fact]
    public void RoadCreatorTakesOver()
    {
        // Here completion means the road creator is switched on, not the level panel. It must then
        // sit at creatorPosition, be the camera's target and swap the old road for the new one,
        // with no errors logged.
        Game(9);
        var cam = Cam();
        var r = Make<RoadCreator>();
        Bar(r);
        r.rainParitcles = Make("Rain");
        r.dustParticles = Make("Dust");
        r.rotatingPart = Make("Rot");
        r.roadCreator = Make("Creator", null, false);
        r.roadToActive = Make("New", null, false);
        r.roadToDeactive = Make("Old");
        r.creatorPosition = Make("At");
        r.creatorPosition.transform.position = new Vector3(5, 1, 2);
        Fill(r, Pick<BoxCollider>("Quad"), () => r.roadCreator.activeSelf);
        Assert.True(r.roadCreator.transform.position == new Vector3(5, 1, 2));
        Assert.Equal(r.roadCreator.transform, cam.Target);
        Assert.False(r.roadToDeactive.activeSelf);
        Assert.True(r.roadToActive.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoadPainter()
    {
        Game(9);
        var p = Make<RoadPainter>();
        Bar(p);
        // Each road gets its own material, so the fade on one road cannot show up on another.
        var o = Pick<MeshRenderer>("Road");
        foreach (var x in o)
            x.GetComponent<MeshRenderer>().sharedMaterial = new Material();
        Fill(p, o, () => Done, x =>
        {
            // 0.1 s after a hit, the alpha lies strictly between 0.01 and 0.99: the fade has
            // started but has not finished.
            Host.Run(.1f);
            Assert.InRange(x.GetComponent<MeshRenderer>().sharedMaterial.color.a, .01f, .99f);
        });
    }

    [Theory, InlineData(true), InlineData(false)]
    public void RoadRoller(bool trigger)
    {
        Game(5);
        var r = Make<RoadRoller>();
        Bar(r);
        r.rainParitcles = Make("Rain");
        var s = Pick<MeshCollider>("Stone");
        // Trigger hits must sink each stone below y 0 within 0.5 s. Collision hits must remove
        // each stone within 1.1 s and complete the level after the fifth, while the fill stays at
        // 0.
        if (trigger)
        {
            Fill(r, s, () => Done, x =>
            {
                Host.Run(.5f);
                Assert.True(x.transform.position.y < 0);
            });
            return;
        }
        Host.Step();
        foreach (var x in s)
        {
            Assert.False(Done);
            Collide(r, x);
            Host.Run(1.1f);
            Assert.False(x);
        }
        Assert.True(Done);
        Assert.Equal(0, fill.fillAmount);
    }

    [Fact]
    public void TreeTransplant()
    {
        Game(1);
        var t = Make<TreeTransplant>();
        t.instantiatPoint = Make("From");
        t.tree = Make("Tree");
        // Fifteen spots at x 3 with y 0 to 14, each with a Pos child one unit above it. Every
        // trigger must remove its spot within 0.6 s.
        var p = G(15, 3, "TreePosition");
        foreach (var x in p)
            Make("Pos", x.transform).transform.localPosition = Vector3.up;
        Host.Step();
        foreach (var x in p)
        {
            Assert.False(Done);
            Trigger(t, x);
            Host.Run(.6f);
            Assert.False(x);
        }
        Assert.True(Done);
        var b = GameObject.Find("Tree(Clone)").transform;
        // (3,1,0) is the Pos child of the first spot: (3,0,0) plus one unit up.
        Assert.True(b.position == new Vector3(3, 1, 0));
        Assert.Equal(.674f, b.localScale.x, 3);
    }

    [Fact]
    public void TreeTransplantFallEndsGame()
    {
        Game(1);
        // Starting at y -115 must count as a fall and show the game-over panel after a single
        // step.
        Make<TreeTransplant>().transform.position = new Vector3(0, -115, 0);
        Host.Step();
        Assert.True(manager.gameOverPanel.activeSelf);
    }

    /// <summary>
    /// Part i sits at (i,2,0), is turned 10·i degrees about y and is scaled (1, i+1, 2). Each part
    /// has its own material and mesh, so copies can be matched to their sources. The helper ends
    /// with one trigger on the well, so callers start mid-task.
    /// </summary>
    WellConstruction Well(int level, int parts, out Transform piece)
    {
        Game(level);
        Cam();
        Make("Blink").tag = "Blinking";
        Make("Load").tag = "PickAble";
        var w = Make<WellConstruction>();
        w.gameObject.AddComponent<MeshRenderer>();
        w.gameObject.AddComponent<Hook>().isPick = true;
        Make("H0", w.transform);
        Make("H1", w.transform);
        w.isAllow = true;
        w.timeSpeed = .1f;
        w.level1NewCamTarget = Make("Target");
        w.placingPrefab = Make("Part");
        w.placingPrefab.AddComponent<MeshRenderer>();
        w.placingPrefab.AddComponent<MeshFilter>();
        w.placingRoofPart = Make("RoofPart", null, false);
        w.roof = Make("Roof", null, false);
        w.highLighter = Make("Light", null, false);
        w.cameOldPosition = Make("Old");
        var g = Make("Well");
        g.tag = "Well";
        piece = g.transform;
        for (int i = 0; i < parts; i++)
        {
            var c = Make("c", piece).transform;
            c.position = new Vector3(i, 2, 0);
            c.rotation = Quaternion.Euler(0, 10 * i, 0);
            c.localScale = new Vector3(1, i + 1, 2);
            c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            c.gameObject.AddComponent<MeshFilter>().mesh = new Mesh();
        }
        Host.Step();
        Trigger(w, g);
        return w;
    }

    [Fact]
    public void WellLevel1CompletesAfterEighthPart()
    {
        Well(1, 20, out var piece);
        // Level 1 must complete between 3.7 s and 4.1 s. One second later the well holds 28
        // children: the 20 parts built here plus 8 placed.
        Host.Run(3.7f);
        Assert.False(Done);
        Host.Run(.4f);
        Assert.True(Done);
        Host.Run(1);
        Assert.Equal(20 + 8, piece.childCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WellLevel2RebuildsThenStartsRoofTask()
    {
        var w = Well(2, 18, out var piece);
        // A second trigger on level 2 starts the rebuild. 0.16 s later two pieces have been added
        // (18 to 20), and by 4.66 s there are 17 copies after the 18 originals.
        Trigger(w, piece.gameObject);
        Host.Run(.16f);
        Assert.Equal(20, piece.childCount);
        Host.Run(4.5f);
        Assert.Equal(18 + 17, piece.childCount);
        for (int i = 0; i < 17; i++)
        {
            // Copy i is child 18+i and must share its mesh, material, pose and scale with original
            // i; only the first 17 originals get copies.
            Transform c = piece.GetChild(i), b = piece.GetChild(18 + i);
            Assert.Equal(c.GetComponent<MeshFilter>().mesh, b.GetComponent<MeshFilter>().mesh);
            Assert.Equal(c.GetComponent<MeshRenderer>().sharedMaterial, b.GetComponent<MeshRenderer>().sharedMaterial);
            Assert.True(b.position == c.position && b.rotation == c.rotation && b.localScale == c.localScale);
        }
        Assert.True(w.roof.activeSelf && w.placingRoofPart.activeSelf);
        Assert.Equal("Pick roof pieces and place them", missionAI.txtStory.text);
        // A time scale of 0 shows that the roof task pauses the game.
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    // Each press places one group (items then positions, as the script declares them) item by item.
    void Press(MonoBehaviour s, GameObject button, Button b)
    {
        // Every GameObject[] field is filled with two fresh objects: even-indexed fields at x 0
        // and odd-indexed ones at x 5. Fields are then paired in the order reflection returns
        // them, as items followed by their positions. An odd number of such fields would index
        // past the end at f[i + 1].
        var f = s.GetType().GetFields().Where(x => x.FieldType == typeof(GameObject[])).ToArray();
        for (int i = 0; i < f.Length; i++)
            f[i].SetValue(s, G(2, i % 2 * 5));
        Host.Step();
        Assert.True(button.activeSelf);
        for (int i = 0; i < f.Length; i += 2)
        {
            var o = (GameObject[])f[i].GetValue(s);
            var at = (GameObject[])f[i + 1].GetValue(s);
            Assert.False(Done);
            s.gameObject.SendMessage("Placing");
            Assert.False(b.enabled);
            Host.Run(.3f);
            // 0.3 s after a press the second item is still at x 0, so items move one after
            // another; by 1.3 s both must sit on their positions.
            Assert.Equal(0, o[1].transform.position.x);
            Host.Run(1);
            Assert.True(o[0].transform.position == at[0].transform.position && o[1].transform.position == at[1].transform.position);
            // The button must be enabled again after every group except the last.
            Assert.Equal(i < f.Length - 2, b.enabled);
        }
        Assert.True(Done);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void Furnicher()
    {
        Game(5);
        var f = Make<Furnicher>();
        f.button = Make("Button", null, false);
        f.mButton = f.button.AddComponent<Button>();
        f.speed = .5f;
        Press(f, f.button, f.mButton);
    }

    [Fact]
    public void SecondInternalFloor()
    {
        Game(9);
        var f = Make<SecondInternalFloor>();
        f.button = Make("Button", null, false);
        f.mButton = f.button.AddComponent<Button>();
        f.speed = .5f;
        Press(f, f.button, f.mButton);
    }

    /// <summary>
    /// every is the press count from which the first parent object jumps from x 9 to x 0, with 0
    /// meaning never. Level 4 also moves the instrument set to z ≈ 3.727 from the fourth press, and
    /// level 6 never completes.
    /// </summary>
    [Theory, InlineData(3, 6), InlineData(4, 4), InlineData(5, 7), InlineData(6, 0)]
    public void MusicalInstrument(int level, int every)
    {
        Game(level);
        var m = Make<MusicalInstrument>();
        m.instruments = Make("Set");
        var o = m.placingObjects = G(8);
        foreach (var x in o)
        {
            x.AddComponent<BoxCollider>();
            x.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            x.AddComponent<AnimatObjects>();
        }
        // Two parent objects at x 9, so that a move to x 0 can be seen.
        m.placingObjectsParent = G(2, 9);
        Host.Step();
        // StartBlinking(1) must enable only object 1's collider and, on every level but 6, turn
        // its renderer off.
        m.StartBlinking(1);
        Assert.True(o[1].GetComponent<BoxCollider>().enabled);
        Assert.False(o[0].GetComponent<BoxCollider>().enabled);
        Assert.Equal(level == 6, o[1].GetComponent<MeshRenderer>().enabled);
        Assert.True(o[0].GetComponent<MeshRenderer>().enabled);
        for (int i = 1; i <= 8; i++)
        {
            m.Instruments();
            // 2.1 s per press; count must equal the number of presses so far.
            Host.Run(2.1f);
            Assert.Equal(i, m.count);
            Assert.Equal(every > 0 && i >= every ? 0 : 9, m.placingObjectsParent[0].transform.position.x);
            Assert.Equal(level == 4 && i >= 4 ? 3.727f : 0, m.instruments.transform.position.z, 3);
            Assert.Equal(level != 6 && i == 8, Done);
        }
    }

    [Fact]
    public void LimousineArrival()
    {
        Game(6);
        var l = Make<Limosine>();
        l.gameObject.AddComponent<Rigidbody>();
        var cam = Cam(false);
        l.freeReg = cam.gameObject;
        l.myCame = Make<RCC_Camera>().gameObject;
        l.driveControlls = Make("Drive");
        l.arrows = Make("Arrows");
        l.characters = Make("Guests", null, false);
        l.TargetFrontDesko = Make("Desk");
        l.TargetInsideTheDoor = Make("Door");
        l.internalLights = Make("In", null, false);
        l.externalLights = Make("Out");
        l.door1 = Make("D1");
        l.door2 = Make("D2");
        var a = new[] { Make<Animation>(), Make<Animation>() };
        foreach (var x in a)
            x.gameObject.AddComponent<FollowWayPoints>().enabled = false;
        l.character1 = a[0].gameObject;
        l.character2 = a[1].gameObject;
        var lm = Make<LevelManager>();
        lm.enabled = false;
        lm.musicPlayer = Make("Music", null, false);
        lm.audioSource = Make<AudioSource>();
        lm.musics = new[] { new AudioClip() };
        lm.freeRegCam = cam.gameObject;
        lm.myCame = l.myCame;
        lm.TargetInsideTheStage = Make("Stage");
        Host.Step();
        var d = Make("Dest");
        d.tag = "Destination";
        Trigger(l, d);
        Host.Step();
        // Reaching the Destination must remove it, set the car's drag to 200 and show the blinking
        // image within one step.
        Assert.False(d);
        Assert.Equal(200, l.GetComponent<Rigidbody>().drag);
        Assert.True(manager.blinkingImage.gameObject.activeSelf);
        // Timeline from the trigger: cameras switch by 1.98 s; the doors are still at z 0 at 4.88
        // s and have moved by 7.58 s; the internal lights are off at 13.38 s and on at 13.58 s,
        // with the music playing.
        Host.Run(1.98f);
        Assert.True(cam.gameObject.activeSelf && l.characters.activeSelf);
        Assert.False(l.myCame.activeSelf || l.driveControlls.activeSelf || l.arrows.activeSelf);
        Assert.Equal(l.TargetFrontDesko.transform, cam.Target);
        Assert.Equal(180, cam.m_LookAngle);
        Host.Run(2.9f);
        Assert.Equal(0, l.door1.transform.position.z);
        Host.Run(2.7f);
        Assert.Equal(1.414f, l.door1.transform.position.z, 3);
        Assert.Equal(.903f, l.door2.transform.position.z, 3);
        Host.Run(5.8f);
        Assert.False(l.internalLights.activeSelf);
        Host.Run(.2f);
        Assert.True(l.internalLights.activeSelf && lm.musicPlayer.activeSelf && lm.audioSource.isPlaying);
        Assert.False(l.externalLights.activeSelf);
        Assert.Equal(l.TargetInsideTheDoor.transform, cam.Target);
        foreach (var anim in new[] { "Idle", "belly" })
        {
            // Idle must start between 47.88 s and 48.08 s and belly between 54.88 s and 55.08 s,
            // on both guests.
            Host.Run(anim == "Idle" ? 34.3f : 6.8f);
            Assert.False(a[0].IsPlaying(anim));
            Host.Run(.2f);
            Assert.True(a[0].IsPlaying(anim) && a[1].IsPlaying(anim));
            // While the guests animate, the second guest's FollowWayPoints speed must be 0.
            Assert.Equal(0, a[1].GetComponent<FollowWayPoints>().speed);
        }
        Assert.Empty(Host.Errors);
    }

    [Theory, InlineData(1), InlineData(2)]
    public void WayPoints(int level)
    {
        Game(level);
        var w = Make<WayPoints>();
        var p = new[] { Make("A", w.transform).transform, Make("B", w.transform).transform };
        p[0].position = new Vector3(0, 0, 10);
        p[1].position = new Vector3(10, 0, 10);
        // OnDrawGizmos is sent by hand; after it, paht_objs must list the children A and B in
        // order.
        w.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(p, w.paht_objs);
        var f = Make<FollowWayPoints>();
        f.pathToFollow = w;
        f.speed = 10;
        // A and B are 10 units apart and the speed is 10. After 1 s the follower targets point 1;
        // after 2 s it has wrapped back to point 0 and lies within 2 units of B.
        Host.Run(1);
        Assert.Equal(1, f.currentWayPointID);
        Host.Run(1);
        Assert.Equal(0, f.currentWayPointID);
        Assert.InRange(Vector3.Distance(f.transform.position, p[1].position), 0, 2);
        var d = Make("Dest");
        d.tag = "Destination";
        Trigger(f, d);
        // A Destination trigger stops the follower only on level 1.
        Assert.Equal(level == 1 ? 0 : 10, f.speed);
    }

    [Fact]
    public void LightShows()
    {
        var l = Make<Lighting>();
        l.redColored = new Material();
        l.blueColored = new Material();
        l.emptyGameObject = Make("Timer");
        var c = l.cubes = new[] { Make<MeshRenderer>(), Make<MeshRenderer>() };
        var s = Make<LightingCircular>();
        s.circularLight = Make("Stage");
        s.thisLigh = Make<Light>();
        Host.Step();
        // The cubes alternate: cube 0 is red at once while cube 1 has no material; at 0.14 s cube
        // 0 is blue and cube 1 red; 0.1 s later they swap again.
        Assert.Equal(l.redColored, c[0].sharedMaterial);
        Assert.Null(c[1].sharedMaterial);
        Host.Run(.14f);
        Assert.Equal(l.blueColored, c[0].sharedMaterial);
        Assert.Equal(l.redColored, c[1].sharedMaterial);
        Host.Run(.1f);
        Assert.Equal(l.redColored, c[0].sharedMaterial);
        Assert.Equal(l.blueColored, c[1].sharedMaterial);
        // The stage light must go through red, green and white, with the stage tilted 100, 60 and
        // 90 degrees about x. Each colour gets up to 30 steps to appear.
        foreach (var (col, angle) in new[] { (Color.red, 100f), (Color.green, 60f), (Color.white, 90f) })
        {
            for (int i = 0; i < 30 && !s.thisLigh.color.Equals(col); i++)
                Host.Step();
            Assert.Equal(col, s.thisLigh.color);
            Assert.True(s.circularLight.transform.rotation == Quaternion.Euler(angle, 0, 0));
        }
    }

    [Fact]
    public void Ambience()
    {
        var sky = Make<SkyboxChanger>();
        sky.Skyboxes = new[] { new Material(), new Material() };
        foreach (var m in sky.Skyboxes)
            m.SetFloat("_Rotation", 5);
        var h = Make<PlayAudio>();
        h.isHorse = true;
        var a = Make<PlayAudio>();
        h.t = a.t = .5f;
        var r = Make<MeshRenderer>();
        r.sharedMaterial = new Material();
        r.gameObject.AddComponent<MoveOfset>();
        var w = Make<WheelMover>();
        w.X = true;
        w.direction = -1;
        var p = Make<Ponit>();
        p.Assigned = true;
        // After one step the skybox must be one of the two given, with its _Rotation reset to 0.
        // The wheel must be turned -10 degrees about x, and Assigned must be cleared.
        Host.Step();
        Assert.Contains(RenderSettings.skybox, sky.Skyboxes);
        Assert.Equal(0, RenderSettings.skybox.GetFloat("_Rotation"));
        Assert.True(w.transform.localRotation == Quaternion.Euler(-10, 0, 0));
        Assert.False(p.Assigned);
        var hs = h.GetComponent<AudioSource>().oneShots;
        var s = a.GetComponent<AudioSource>().oneShots;
        // With t 0.5 the horse plays once on the first step and again by 0.58 s, while the other
        // source first plays by then. Setting isOver must stop any further shots.
        Assert.Single(hs);
        Assert.Empty(s);
        Host.Run(.58f);
        Assert.Equal(2, hs.Count);
        Assert.Single(s);
        h.isOver = a.isOver = true;
        Host.Run(1);
        Assert.Equal(2, hs.Count);
        Assert.Single(s);
        // The texture's x offset must track half the elapsed time, to four decimals.
        Assert.Equal(Time.time * .5f, r.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
    }

    [Theory, InlineData(11), InlineData(15)]
    public void SandParticles(int level)
    {
        Game(level);
        var s = Make<SandParticles>();
        var t = Make<WaterTank>();
        t.btnPlay = Make("Play");
        t.waterPipes = Make("Pipes", null, false);
        t.upComingWater = Make("Up");
        var f = G(2, 0, "Bump", "Finish");
        Host.Step();
        // Each Finish bump hit by sand must rise to y ≈ 0.158 within 3.1 s. Two bumps complete
        // level 11 but not level 15.
        foreach (var x in f)
        {
            Assert.False(Done);
            s.gameObject.SendMessage("OnParticleCollision", x);
            Host.Run(3.1f);
            Assert.Equal(.158f, x.transform.position.y, 3);
        }
        Assert.Equal(level == 11, Done);
        // An untagged hit then completes level 15, switches its pipes on and moves the rising
        // water to z ≈ 1.22; on level 11 neither pipes nor water change.
        s.gameObject.SendMessage("OnParticleCollision", Make("Water"));
        Host.Run(6.1f);
        Assert.Equal(level == 15, t.waterPipes.activeSelf);
        Assert.Equal(level == 15 ? 1.22f : 0, t.upComingWater.transform.position.z, 3);
        Assert.True(Done);
    }

    [Theory, InlineData(3), InlineData(4)]
    public void PickObjects(int level)
    {
        Game(level);
        var p = Make<PickObjects>();
        Host.Step();
        // A Final trigger completes both levels. A Destroyer collision must remove the picker only
        // on level 3.
        Trigger(p, Make("Final"));
        Assert.True(Done);
        Collide(p, Make("Destroyer"));
        Host.Step();
        Assert.Equal(level != 3, (bool)p);
    }

    [Fact]
    public void BoardTurns()
    {
        var g = Make<PinnedTransformGesture>();
        g.RotationAxis = Vector3.up;
        g.gameObject.AddComponent<Board>();
        Host.Step();
        // Turns of 30 and 15 degrees about the up axis must add up to a local rotation of 45
        // degrees.
        g.Turn(30);
        g.Turn(15);
        Assert.True(g.transform.localRotation == Quaternion.AngleAxis(45, Vector3.up));
    }

    [Fact]
    public void ColorsScattersCopies()
    {
        var c = Make<Colors>();
        var box = Make("Container", c.transform).transform;
        var r = Make<MeshRenderer>();
        r.sharedMaterial = new Material();
        c.Prefab = r.transform;
        c.Total = 30;
        Host.Step();
        // 30 copies under Container, each at whole-number local x and y within -100 to 99 and z 0.
        // Each has its own material with a colour from the nine listed.
        Assert.Equal(30, box.childCount);
        var list = new[] { Color.blue, Color.cyan, Color.gray, Color.green, Color.magenta, Color.red, Color.white, Color.yellow, Color.black };
        for (int i = 0; i < 30; i++)
        {
            var t = box.GetChild(i);
            var p = t.localPosition;
            Assert.True(p.x == (int)p.x && p.y == (int)p.y && p.z == 0);
            Assert.InRange(p.x, -100, 99);
            Assert.InRange(p.y, -100, 99);
            var m = t.GetComponent<Renderer>().sharedMaterial;
            Assert.NotEqual(r.sharedMaterial, m);
            Assert.Contains(m.color, list);
        }
    }

    [Theory, InlineData(Gesture.GestureState.Changed), InlineData(Gesture.GestureState.Began), InlineData(Gesture.GestureState.Idle)]
    public void CircleAbsorbsWhileDragged(Gesture.GestureState state)
    {
        var root = Make("Root").transform;
        Circle C(string n, float s, Color col)
        {
            var g = Make(n, root);
            g.transform.localScale = new Vector3(s, 1, s);
            g.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = col };
            g.AddComponent<TransformGesture>();
            g.AddComponent<Collider2D>();
            return g.AddComponent<Circle>();
        }
        var a = C("A", 3, Color.red);
        var b = C("B", 4, Color.blue);
        a.GetComponent<TransformGesture>().State = state;
        a.transform.localPosition = new Vector3(1, 2, 0);
        Host.Step();
        a.gameObject.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        Host.Step();
        // Only while A's gesture is Began or Changed does touching B destroy both and create
        // A(Clone). The clone sits under the same root at A's local position, with scale 5 from
        // scales 3 and 4, and a colour halfway between red and blue.
        bool drag = state != Gesture.GestureState.Idle;
        Assert.Equal(drag, !a);
        Assert.Equal(drag, !b);
        var n = GameObject.Find("A(Clone)");
        Assert.Equal(drag, (bool)n);
        if (drag)
        {
            Assert.Equal(root, n.transform.parent);
            Assert.True(n.transform.localPosition == new Vector3(1, 2, 0));
            Assert.True(n.transform.localScale == new Vector3(5, 1, 5));
            Assert.Equal(new Color(.5f, 0, .5f), n.GetComponent<Renderer>().sharedMaterial.color);
        }
    }

    [Fact]
    public void CubeRoutesRedirectedTouches()
    {
        var sc = Make<CameraLayer>("Scene Camera");
        var cam = Make<CameraLayer>("Camera");
        var d = Make<LayerDelegate>();
        d.gameObject.AddComponent<Init>();
        d.Source = Make<RedirectInput>();
        d.RenderTextureLayer = sc;
        var px = Make<CustomTouchProxy>();
        Host.Step();
        TouchPoint r = new TouchPoint(d.Source), o = new TouchPoint(Make<InputSource>());
        // Touches from the RedirectInput source must reach only the Scene Camera layer and other
        // touches only the Camera layer. The proxy must show only the touch that was not
        // redirected.
        Assert.True(sc.TakesTouch(r) && cam.TakesTouch(o));
        Assert.False(sc.TakesTouch(o) || cam.TakesTouch(r));
        px.Show(r);
        Assert.False(px.gameObject.activeSelf);
        px.Show(o);
        Assert.True(px.gameObject.activeSelf);
    }
}
