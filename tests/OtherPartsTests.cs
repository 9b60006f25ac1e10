/*
 * Tests parts that run outside the game's main flow: the old shop, the scroll map, the cool-down
 * overlay, path building and path movement, projectiles, screenshots, the pay sample, the Spine
 * samples and particles. Each test calls Scene with a builder that makes only the objects it needs
 * through Build helpers. The helpers set component fields by name from (name, value) pairs. Scene
 * resets the engine, registers and loads a "Parts" scene and runs one frame. The test then drives
 * time with Host.Wait and input with Engine setters, and checks transforms, colours, textures,
 * files and logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using Spine.Unity.Examples;
using UnityEngine;
using Xunit;
using static Build;

// The parts the engine starts or other code calls: each test builds its few objects as a scene.
public class OtherPartsTests : HostTest
{
    /// <summary>
    /// Tab text colours given to ShopManager; the tint checks compare against these two values.
    /// </summary>
    static readonly Color Choose = new Color(1f, 1f, 0f), Default = new Color(0.5f, 0.5f, 0.5f);

    // A fresh engine with the game's scenes and a "Parts" scene from the builder, loaded and run a frame.
    static void Scene(Action build)
    {
        // The reset comes first, so objects and scenes from an earlier test are gone before
        // "Parts" is registered.
        Host.Reset();
        Engine.RegisterScene("Parts", build);
        Engine.LoadScene("Parts");
        // The zero wait runs the loaded scene's first frame before the test acts.
        Host.Wait(0f);
    }

    /// <summary>
    /// The camera sits at z -10, in front of the objects at z 0.
    /// </summary>
    static GameObject Cam(float x = 0f, float y = 0f) => Build.Obj("Main Camera", null, x, y, -10f).Add<Camera>().gameObject;

    static void OldShop()
    {
        GameObject cam = Cam();
        GameObject shop = Build.Obj("ShopOld");
        // BoxPet starts inactive, so only the hero box shows until TabPet is clicked.
        GameObject hero = Build.Obj("BoxHero", shop), pet = Build.Obj("BoxPet", shop, 0f, 0f, 0f, false);
        GameObject area = Button("ScrollArea", shop, 0f, -1f, 8f, 5f);
        GameObject scroll = Build.Obj("ScrollView", shop);
        // The scroll starts by moving the hero box and is bounded by yMin -6 and yMax 1.
        scroll.Add<ScrollViewVertical>(("boxColider", area), ("cameraControl", cam), ("view", hero), ("friction", 0.1f),
            ("forceLimit", 20f), ("yMin", -6f), ("yMax", 1f));
        GameObject[] tabs = { Button("TabHero", shop, -4f, 3f, 2f, 1f), Button("TabPet", shop, 0f, 3f, 2f, 1f) };
        foreach (GameObject tab in tabs)
        {
            tab.tag = "ButtonChange";
            // Each tab's LableManager gets the box it shows and its own Name text, which Tint
            // reads.
            tab.Add<shopOld.LableManager>(("boxItems", tab.name == "TabHero" ? hero : pet), ("nameMesh", Build.Text("Name", tab)));
        }
        // The starting colours match buttonDefault, the hero tab, being the chosen one.
        tabs[0].GetComponentInChildren<TextMesh>().color = Choose;
        tabs[1].GetComponentInChildren<TextMesh>().color = Default;
        Button("ButtonBack", shop, 6f, 3f).tag = "Button";
        // The Choose highlight starts at TabHero's x and y, with z -1.
        shop.Add<shopOld.ShopManager>(("scrollView", scroll), ("choose", Build.Obj("Choose", shop, -4f, 3f, -1f)), ("buttonDefault", tabs[0]),
            ("colorChoose", Choose), ("colorDefault", Default));
    }

    [Fact]
    public void J24_OldShopOpensSwitchesTabsScrollsAndGoesBack()
    {
        Scene(OldShop);
        Assert.False(Active("ShopOld"));
        shopOld.ShopManager.instance.OpenShop();
        Do("click TabPet");
        Assert.True(Active("BoxPet") && !Active("BoxHero"));
        // The drag is made after the switch, so it moves BoxPet instead of the hero box.
        Do("drag ScrollArea 0 2", "wait 0.5");
        Assert.Equal(-3f, Obj("BoxPet").transform.localPosition.y, 2);
        Do("click ButtonBack", "wait 0.1");
        Assert.Empty(Engine.errors);
        // ButtonBack leaves the shop for the Menu scene without errors.
        Assert.Equal("Menu", Engine.scene);
    }

    static Color Tint(string tab) => Obj(tab + "/Name").GetComponent<TextMesh>().color;

    [Fact]
    public void OldShop_CurrentTabDoesNothingANewTabRecoloursBothAndMovesTheHighlight()
    {
        Scene(OldShop);
        shopOld.ShopManager.instance.OpenShop();
        Do("click TabHero");
        // Clicking the tab that is already chosen leaves both tints and the highlight as they
        // were.
        Assert.Equal((Choose, Default, new Vector3(-4f, 3f, -1f)), (Tint("TabHero"), Tint("TabPet"), Obj("Choose").transform.position));
        Do("click TabPet");
        // A new tab swaps the two tints and moves the highlight to that tab's x and y, keeping z
        // -1.
        Assert.Equal((Default, Choose, new Vector3(0f, 3f, -1f)), (Tint("TabHero"), Tint("TabPet"), Obj("Choose").transform.position));
    }

    [Theory]
    [InlineData(8f, 1f, 1f)]
    [InlineData(-6f, 1f, -6f)]
    [InlineData(8f, 0f, 0f)]
    public void OldShop_ScrollSpringsBackPastItsLimits(float drag, float yMax, float limit)
    {
        Scene(OldShop);
        shopOld.ShopManager.instance.OpenShop();
        // yMax is changed after the shop opens and before the drag, and the row with yMax 0 shows
        // the scroll reads the new value.
        Obj("ScrollView").GetComponent<ScrollViewVertical>().yMax = yMax;
        Do("wait 0.1", $"drag ScrollArea 0 {drag}");
        // Right after the drag the box is past the limit; only after the 2 s wait has it settled
        // back on yMax or yMin.
        Assert.NotEqual(limit, Obj("BoxHero").transform.localPosition.y, 2);
        Do("wait 2");
        Assert.Equal(limit, Obj("BoxHero").transform.localPosition.y, 3);
    }

    [Theory]
    [InlineData(6f, 2f)]
    [InlineData(-12f, -6f)]
    public void MapBoard_FlungPastABoundSettlesOnIt(float drag, float bound)
    {
        Scene(() =>
        {
            // The board starts at (0, 1) with z -1.
            GameObject map = Build.Obj("ScrollMap", null, 0f, 1f, -1f);
            Button("Land", map, 0f, 0f);
            map.Add<ScrollMap>(("cameraControl", Cam()), ("yMax", 2f), ("yMin", -6f));
        });
        // The drag is diagonal, so the board moves the same distance in x as in y.
        Do("wait 3", $"drag Land {drag} {drag}", "wait 5");
        Vector3 board = Obj("ScrollMap").transform.position;
        Assert.Equal(bound, board.y, 2);
        // x equals y - 1 because of that equal travel from the start at (0, 1).
        Assert.Equal(board.y - 1f, board.x, 2);
    }

    // ---- cool-down overlay ----

    static readonly Color Blue = new Color(0f, 0f, 1f), Red = new Color(1f, 0f, 0f, 0.5f), Blended = new Color(0.5f, 0f, 0.5f);

    static CoolDownEffect Overlay(float progress)
    {
        Texture2D tex = new Texture2D(4, 4);
        // All 16 pixels of the 4 x 4 texture are blue.
        for (int i = 0; i < 16; i++) tex.SetPixel(i % 4, i / 4, Blue);
        CoolDownEffect effect = null;
        // Red at half alpha over blue gives Blended (0.5, 0, 0.5).
        Scene(() => effect = Build.Obj("CoolDown").Add<CoolDownEffect>(("tex", tex), ("progress", progress), ("color", Red)));
        return effect;
    }

    /// <summary>
    /// progTex is private, so reflection reads the texture the overlay shows.
    /// </summary>
    static Texture2D Shown(CoolDownEffect effect) => (Texture2D)typeof(CoolDownEffect).GetField("progTex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);

    [Fact]
    public void J25_CoolDownOverlayFollowsProgress()
    {
        CoolDownEffect effect = Overlay(0.5f);
        Texture2D shown = Shown(effect);
        // At progress 0.5 pixel (3, 3) is covered and pixel (1, 3) is not.
        Assert.Equal((Blended, Blue), (shown.GetPixel(3, 3), shown.GetPixel(1, 3)));
        Host.Wait(0.5f);
        // With progress unchanged, waiting keeps the same texture.
        Assert.Same(shown, Shown(effect));
        effect.progress = 1f;
        Host.Wait(0f);
        Assert.Equal(Blended, Shown(effect).GetPixel(1, 3));
        // Unity's == reports a destroyed object as null, so the old texture was destroyed when
        // progress changed.
        Assert.True(shown == null);
    }

    // ---- paths ----

    static readonly Vector3[] Arch = { new Vector3(0f, 0f, 0.25f), new Vector3(2f, 1f, 0.25f), new Vector3(4f, 0f, 0.25f) };

    static RoundController Paths(bool racing, float smoot, int variants, params Vector3[][] paths)
    {
        // Each point array becomes a Path child with one Point child per point and a DrawPath;
        // epsilon 0.3 and smootPoitMove are passed to the controller.
        GameObject round = Build.Obj("Round");
        foreach (Vector3[] path in paths)
        {
            GameObject p = Build.Obj("Path", round);
            foreach (Vector3 point in path) Build.Obj("Point", p, point.x, point.y, point.z);
            p.Add<DrawPath>();
        }
        return round.Add<RoundController>(("isMoveRacing", racing), ("numberRoadRandom", variants), ("epsilon", 0.3f), ("smootPoitMove", smoot));
    }

    [Fact]
    public void J26_AnObjectMovesAlongAPathScaledAndTintedByDepth()
    {
        ObjMove bat = null;
        Scene(() =>
        {
            Paths(false, 0.1f, 0, Arch);
            GameObject b = Build.Obj("Bat");
            Build.Obj("Body", b).Add<SpriteRenderer>();
            // alPhaByScale ties the body's colour to the scale.
            bat = b.Add<ObjMove>(("speedRotate", 8f), ("alPhaByScale", true));
        });
        bat.Move(0, 1f, 0, false);
        Host.Wait(6f);
        // After 6 s the bat sits exactly on the last arch point, and its scale equals that point's
        // z of 0.25.
        Assert.Equal(Arch[2], bat.transform.position);
        Assert.Equal(new Vector3(0.25f, 0.25f, 0.25f), bat.transform.localScale);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1.5f), Obj("Body").GetComponent<SpriteRenderer>().color);
        bat.alPhaByScale = false;
        bat.SetSpeed(2f);
        Host.Wait(0.8f);
        float x = bat.transform.position.x;
        Assert.True(x < 2f);
        // With alPhaByScale off the colour becomes (1, 1, 1, 3).
        Assert.Equal(new Color(1f, 1f, 1f, 3f), Obj("Body").GetComponent<SpriteRenderer>().color);
        bat.SetSpeed(0f);
        Host.Wait(0.5f);
        // A speed of 0 holds the bat where it was.
        Assert.Equal(x, bat.transform.position.x);
    }

    [Fact]
    public void Paths_CurvePassesThroughItsPointsAndAClosedPathLoops()
    {
        Vector3[] square = { Vector3.zero, new Vector3(2f, 0f), new Vector3(2f, 2f), new Vector3(0f, 2f), Vector3.zero };
        RoundController round = null;
        Scene(() => round = Paths(false, 0.1f, 0, Arch, square));
        List<Vector3> arch = round.GetPointOnRoad(0);
        // Every control point shows up exactly among the sampled points.
        Assert.All(Arch, p => Assert.Contains(arch, q => q == p));
        List<float> loop = round.GetRotateZ(1);
        // Closed, it leaves and comes back along the same tangent (from the last corner to the first), not along its sides.
        Assert.InRange(loop[0], -55f, -35f);
        Assert.InRange(loop[loop.Count - 1], -55f, -35f);
        // The square's first and last points are equal, so the closed path ends where it began.
        Assert.Equal(Vector3.zero, round.GetPointOnRoad(1).Last());
    }

    [Fact]
    public void Paths_FewerThanTwoPointsGetTwoVariantsStayWithinEpsilonAndNoPathGivesNothing()
    {
        RoundController round = null;
        Scene(() => round = Paths(false, 0.1f, 2, Arch, new Vector3[0]));
        Transform t = round.transform;
        // The path built from an empty array is given two points, named Point1 and Point2.
        Assert.Equal("Point1 Point2", t.GetChild(1).GetChild(0).name + " " + t.GetChild(1).GetChild(1).name);
        for (int i = 0; i < 6; i++)
        {
            // With two variants, children 2 and 3 each copy the arch with three points, i / 3
            // picking the copy and i % 3 the point.
            Vector3 d = t.GetChild(2 + i / 3).GetChild(i % 3).position - Arch[i % 3];
            // Each copied point moves at most epsilon 0.3 in x and y, and its z stays equal to the
            // arch's.
            Assert.True(Mathf.Abs(d.x) <= 0.3f && Mathf.Abs(d.y) <= 0.3f && d.z == 0f);
        }
        Assert.NotEmpty(round.GetPointOnRoad(3));
        // Index 3 is the last path, so 4 gives an empty list.
        Assert.Empty(round.GetPointOnRoad(4));
    }

    [Theory]
    [InlineData(false, 120)]
    [InlineData(true, 240)]
    public void Paths_PlainStepsBySizeRacingByCountPerSection(bool racing, int points)
    {
        RoundController round = null;
        // The straight path is 4 long.
        Scene(() => round = Paths(racing, 0.05f, 0, new[] { Vector3.zero, new Vector3(4f, 0f) }));
        // 40 sections of 0.1: plain steps of 0.05 (2 a section), racing 0.05 x 100 = 5 a section; each section adds its start.
        Assert.Equal(points, round.GetPointOnRoad(0).Count);
    }

    // ---- projectiles ----

    [Fact]
    public void J27_AStoneAndAnArrowFlyOnTheirArcs()
    {
        PhysicProperties stone = null;
        SkillEnemy7 arrow = null;
        Scene(() =>
        {
            // A force of (3, 3) on mass 1 with normal gravity.
            stone = Build.Obj("Stone").Add<PhysicProperties>(("mass", 1f), ("gravityScale", 1f), ("timeScale", 1f));
            arrow = Build.Obj("Arrow").Add<SkillEnemy7>();
        });
        stone.AddForce(new Vector3(3f, 3f));
        arrow.MoveArrow(Build.Obj("Archer"), 45f, 10f, 1f, 1f);
        Vector3 old = Vector3.zero;
        for (int i = 0; i < 90; i++)
        {
            Host.Wait(0f);
            // old starts at zero, so the first step is measured from the origin.
            Vector3 step = arrow.transform.position - old;
            old = arrow.transform.position;
            // The arrow points along its last step.
            Assert.Equal(0f, (arrow.transform.eulerAngles.z - Mathf.Atan2(step.y, step.x) * Mathf.Rad2Deg + 540f) % 360f - 180f, 2);
            // By frame 20 both the stone and the arrow are still rising.
            if (i == 20) Assert.True(stone.transform.position.y > 0.5f && old.y > 1f);
        }
        // After 90 frames both have come back down.
        Assert.True(stone.transform.position.y < 0f && old.y < 1f);
    }

    [Fact]
    public void Projectiles_ArcHeightAndRangeComeFromForceMassAndGravity()
    {
        const float mass = 2f, gravity = 0.5f;
        PhysicProperties stone = null;
        Scene(() => stone = Build.Obj("Stone").Add<PhysicProperties>(("mass", mass), ("gravityScale", gravity), ("timeScale", 1f)));
        stone.AddForce(new Vector3(3f, 3f));
        // v0^2 = 2 |F|^2 / m at 45 degrees: height v0^2 / (4 g), range v0^2 / g.
        float v2 = 2f * 18f / mass, g = 9.8f * gravity, top = 0f;
        Vector3 pos = Vector3.zero;
        // The loop stops at the first frame below ground, and the time check caps it at 10 s.
        while (pos.y >= 0f && Time.time < 10f)
        {
            Host.Wait(0f);
            pos = stone.transform.position;
            top = Mathf.Max(top, pos.y);
        }
        Assert.Equal(v2 / (4f * g), top, 1);
        // The upper tolerance allows one frame of 1/60 s at a horizontal speed of sqrt(18 / 2) =
        // 3, which is 0.05.
        Assert.InRange(pos.x, v2 / g - 0.01f, v2 / g + Mathf.Sqrt(v2 / 2f) / 60f);
    }

    // ---- screenshot, Facebook pay sample ----

    [Fact]
    public void J28_ScreenshotIsSavedAndFlashedOneAtATime()
    {
        Scene(() => Cam(3f, 2f));
        // A 32 x 18 screen keeps the capture small.
        Engine.SetScreen(32, 18);
        string file = Application.streamingAssetsPath + "/screenShort.png";
        File.Delete(file);
        TakeScreenShort.Take(Color.white, 0.5f);
        // Calling it twice in a row still makes a single flash object.
        TakeScreenShort.Take(Color.white, 0.5f);
        Host.Wait(0f);
        // The file begins with the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
        Assert.Single(Engine.Objects, o => o.name == "Take Photo");
        // The flash is placed at the camera's x and y, with z 10.
        Assert.Equal(new Vector3(3f, 2f, 10f), Obj("Take Photo").transform.position);
        Host.Wait(0.6f);
        Assert.False(Active("Take Photo"));
        TakeScreenShort.Take(Color.white, 0.5f);
        Host.Wait(0f);
        // Once the first flash has ended, a new Take shows it again.
        Assert.True(Active("Take Photo"));

        // A folder it can't write to: the failure is logged and the flash still ends.
        Host.Wait(0.6f);
        File.Delete(file);
        // A folder at the file's path makes the write fail.
        Directory.CreateDirectory(file);
        try
        {
            TakeScreenShort.Take(Color.white, 0.5f);
            Host.Wait(0.6f);
            // The failure goes to the log with the file name and is not recorded as an error.
            Assert.True(Logged("screenShort.png") && Engine.errors.Count == 0);
            Assert.False(Active("Take Photo"));
        }
        finally
        {
            // Deleting the folder lets later runs write the file again.
            Directory.Delete(file);
        }
    }

    [Fact]
    public void J29_TypedProductIsSentToPayAndTheUnpaidResultShown()
    {
        const string product = "coins100";
        // Pay is looked up by name in the game's assembly and added as a component.
        Type pay = typeof(GameManager).Assembly.GetType("Facebook.Unity.Example.Pay");
        Scene(() => Build.Obj("Pay").AddComponent(pay));
        // The product is typed in one frame and the button pressed in the next.
        Engine.typedText = product;
        Host.Wait(0f);
        Engine.pressedButton = "Call Pay";
        Host.Wait(0f);
        string shown = ((MenuBase)Obj("Pay").GetComponent(pay)).LastResponse;
        Assert.StartsWith("Cancelled Response", shown);
        // The cancelled response still carries the product as JSON.
        Assert.Contains("\"product\":\"" + product + "\"", shown);
    }

    // ---- Spine samples, particles ----

    static Transform Follow(Vector3 target)
    {
        // The camera follows Hero with an offset of z -10, clamped to x in [-5, 5] and y in [-2,
        // 2].
        Scene(() => Build.Obj("Camera").Add<ConstrainedCamera>(("target", Build.Obj("Hero", null, target.x, target.y)), ("offset", new Vector3(0f, 0f, -10f)),
            ("min", new Vector3(-5f, -2f, -10f)), ("max", new Vector3(5f, 2f, -10f))));
        // Three seconds let the camera settle before its position is read.
        Host.Wait(3f);
        return Obj("Camera").transform;
    }

    [Fact]
    public void J30_CameraFollowsItsTargetAndInputDrivesTheModel()
    {
        // (3, 1) lies inside the limits, so the camera sits on the target.
        Assert.True(Follow(new Vector3(3f, 1f)).position == new Vector3(3f, 1f, -10f));
        SpineboyBeginnerModel model = Build.Obj("Spineboy").Add<SpineboyBeginnerModel>();
        model.gameObject.Add<SpineboyBeginnerInput>(("model", model));
        Engine.SetAxis("Horizontal", -1f);
        Engine.SetButton("Fire1", true);
        Engine.SetButton("Jump", true);
        Host.Wait(0.05f);
        // One held left axis, fire and jump give move -1, facing left, 3 shots and 1 jump.
        Assert.Equal((-1f, true, 3, 1), (model.move, model.facingLeft, model.shots, model.jumps));
    }

    [Theory]
    [InlineData(20f, 9f, 5f, 2f)]
    [InlineData(-20f, -9f, -5f, -2f)]
    public void SpineSamples_CameraClampsToItsLimits(float x, float y, float cx, float cy)
    {
        // A target beyond the limits leaves the camera on the nearest corner of the box.
        Assert.True(Follow(new Vector3(x, y)).position == new Vector3(cx, cy, -10f));
    }

    [Fact]
    public void SpineSamples_InputWithoutAModelDoesNothing()
    {
        // The input component is added with no model set.
        Scene(() => Build.Obj("Spineboy").Add<SpineboyBeginnerInput>());
        Engine.SetAxis("Horizontal", 1f);
        Engine.SetButton("Jump", true);
        Host.Wait(0.1f);
        Assert.Empty(Engine.errors);
    }

    static void Fireworks()
    {
        GameObject root = Build.Obj("Fireworks");
        // P2 and P3 start inactive.
        root.Add<PlayPaticle>(("particle1", Build.Obj("P1", root).Add<ParticleSystem>()), ("particle2", Build.Obj("P2", root, 0f, 0f, 0f, false).Add<ParticleSystem>()),
            ("particle3", Build.Obj("P3", root, 0f, 0f, 0f, false).Add<ParticleSystem>()));
        GameObject spark = Build.Obj("Spark");
        spark.Add<ParticleSystem>();
        spark.Add<ParticleSystemRenderer>();
        // Spark carries the Particles component whose sorting is checked below.
        spark.Add<Particles>();
    }

    [Fact]
    public void J31_ParticlesPlayOnUnscaledTimeOnlyOnceTriggeredAndSortOnForce()
    {
        Scene(Fireworks);
        Host.Wait(0.5f);
        ParticleSystem p1 = Obj("P1").GetComponent<ParticleSystem>();
        // Before the trigger, P1 has not played even after 0.5 s, and P2 and P3 stay off.
        Assert.False(p1.isPlaying || p1.time > 0f || Active("P2") || Active("P3"));
        Obj("Fireworks").SendMessage("PlayPaticle1");
        Host.Wait(0.5f);
        // The trigger stops game time with timeScale 0.
        Assert.True(p1.isPlaying && Active("P2") && Active("P3") && Time.timeScale == 0f);
        // P1 still advanced 0.5 s while time was stopped, so it plays on unscaled time.
        Assert.Equal(0.5f, p1.time, 1);
        Renderer spark = Obj("Spark").GetComponent<Renderer>();
        // The Particles component puts the renderer on sorting layer "Force" at order 20.
        Assert.Equal(("Force", 20), (spark.sortingLayerName, spark.sortingOrder));
    }
}
