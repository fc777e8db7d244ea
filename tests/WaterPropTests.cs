/*
 * Builds small physics scenes from bare GameObjects and the Car1 and AutoCar1 prefabs to test
 * water, crate, spring bridge, boost pad and sky zone components. Contacts are injected with
 * Host.BeginContact and EndContact on the objects' colliders rather than produced by movement.
 * Time advances through Host.Step or Wait. Trucks differ by tag and layer: Player on layer 8 by
 * default, and AutoPlayer on layer 9 for rivals. Tests use x 50 for the off-camera case. Sound
 * checks count entries by exact clip name or by prefix.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WaterPropTests : GameTest
{
    /// <summary>
    /// Tagged MainCamera so Camera.main finds it. It is placed 10 units back, looking at the
    /// origin.
    /// </summary>
    static GameObject Cam()
    {
        var c = Make("Cam", typeof(Camera));
        c.tag = "MainCamera";
        c.transform.position = new Vector3(0, 0, -10);
        return c;
    }

    /// <summary>
    /// A minimal body with a collider and sprite. Tag and layer decide the role it plays for the
    /// zone components, and vx sets its starting horizontal speed.
    /// </summary>
    static Rigidbody2D Truck(string tag = "Player", int layer = 8, float x = 0, float vx = 0)
    {
        var t = Make(tag, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
        t.tag = tag;
        t.layer = layer;
        t.transform.position = At(x);
        var rb = t.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(vx, 0);
        return rb;
    }

    /// <summary>
    /// Each zone gets a trigger BoxCollider2D on top of the requested components.
    /// </summary>
    static GameObject Zone(params Type[] c)
    {
        var z = Make("Zone", c);
        z.AddComponent<BoxCollider2D>().isTrigger = true;
        return z;
    }

    /// <summary>
    /// Creates a LeftBorder at x -100 and a CameraFollowCar on a fresh main camera before
    /// instantiating Car1.
    /// </summary>
    static CarParent Player()
    {
        Make("LeftBorder").transform.position = At(-100);
        Cam().AddComponent<CameraFollowCar>();
        return Object.Instantiate(Resources.Load("Car1") as GameObject).GetComponent<CarParent>();
    }

    static AutoCar Rival()
    {
        var a = Object.Instantiate(Resources.Load("AutoCar1") as GameObject).GetComponent<AutoCar>();
        // One step lets the rival's startup run before its state is forced to Normal.
        Host.Step();
        a.carmovestate = AutoCarMoveState.Normal;
        return a;
    }

    static Vector3 At(float x, float y = 0) => new Vector3(x, y, 0);
    /// <summary>
    /// Accepts either a GameObject or a component and resolves to that object's Collider2D.
    /// </summary>
    static Collider2D Col(Object o) => (o as GameObject ?? ((Component)o).gameObject).GetComponent<Collider2D>();
    static void In(Object a, Object b) => Host.BeginContact(Col(a), Col(b));
    static void Leave(Object a, Object b) => Host.EndContact(Col(a), Col(b));
    /// <summary>
    /// Ends and then begins the contact, so enter logic runs again.
    /// </summary>
    static void Re(Object a, Object b) { Leave(a, b); In(a, b); }
    /// <summary>
    /// Maps Unity's 0 to 360 z angle onto -180 to 180; for example 350 becomes -10, so a clockwise
    /// tilt is negative.
    /// </summary>
    static float Ang(Component c) { float a = c.transform.eulerAngles.z; return a > 180 ? a - 360 : a; }
    static AudioClip Clip(string n) => Resources.Load<AudioClip>("Audio/" + n);
    static int Count(string p) => Sounds.Count(s => s.StartsWith(p));

    [Fact]
    public void WaterZone_PushesAndTiltsTheTruckItsWay_RocksASlowRival_LeavingRestores()
    {
        var cp = Player();
        var ac = Rival();
        var rb = cp.CarBody;
        // Mass 1000 makes the rival's speed swing slowly enough to sample its rise, fall and rise
        // below.
        ac.CarBody.mass = 1000;
        var water = Zone(typeof(WaterMove));
        cp.carmovestate = CarMoveState.RightMove;
        In(water, cp);
        In(water, ac);
        // Entering water clears LandAngleSumlate on both trucks.
        Assert.False(cp.LandAngleSumlate || ac.LandAngleSumlate);
        Wait(0.2f);
        // Moving right in water gives rightward speed, a tilt of 5 to 30 degrees and
        // counterclockwise spin, with the center of mass moved to (0.1, 0).
        Assert.True(rb.velocity.x > 0 && Ang(cp) > 5 && Ang(cp) < 30 && rb.angularVelocity > 0);
        Assert.Equal(new Vector2(0.1f, 0), rb.centerOfMass);
        float v = rb.velocity.x;
        // Levelling the truck and clearing its spin before switching to LeftMove isolates the new
        // direction's effect.
        cp.transform.rotation = Quaternion.identity;
        rb.angularVelocity = 0;
        cp.carmovestate = CarMoveState.LeftMove;
        Wait(0.2f);
        Assert.True(rb.velocity.x < v && Ang(cp) < -5);
        Assert.Equal(new Vector2(-0.1f, 0), rb.centerOfMass);

        Wait(1f);
        // Samples taken at 1.4, 2.9 and 4.0 s after entry: the speed is positive, then lower, then
        // higher again.
        float r1 = ac.CarBody.velocity.x;
        Wait(1.5f);
        float r2 = ac.CarBody.velocity.x;
        Wait(1.1f);
        Assert.True(r1 > 0 && r2 < r1 && ac.CarBody.velocity.x > r2);

        // Leaving sets LandAngleSumlate again and resets both centers of mass to (0, -0.4).
        Leave(water, cp);
        Leave(water, ac);
        Assert.True(cp.LandAngleSumlate && ac.LandAngleSumlate);
        Assert.Equal(new Vector2(0, -0.4f), rb.centerOfMass);
        Assert.Equal(new Vector2(0, -0.4f), ac.CarBody.centerOfMass);
    }

    [Fact]
    public void WaterZone_IdleLevelsOut_NoTorqueInBand_NoPushAtMaxSpeed()
    {
        var cp = Player();
        var ac = Rival();
        var rb = cp.CarBody;
        var water = Zone(typeof(WaterMove));
        // The rival is kept at x 60, apart from the player.
        ac.transform.position = At(60);
        cp.transform.rotation = Quaternion.Euler(0, 0, 20);
        ac.transform.rotation = Quaternion.Euler(0, 0, 20);
        ac.carmovestate = AutoCarMoveState.Idle;
        cp.carmovestate = CarMoveState.Idle;
        In(water, cp);
        In(water, ac);
        Host.Step(); Host.Step();
        // Idle trucks tilted 20 degrees spin clockwise back toward level and keep their
        // DefaultCenter.
        Assert.True(rb.angularVelocity < 0 && ac.CarBody.angularVelocity < 0);
        Assert.Equal(cp.DefaultCenter, (Vector3)rb.centerOfMass);
        Assert.Equal(ac.DefaultCenter, (Vector3)ac.CarBody.centerOfMass);

        // At 31 degrees and MaxSpeed driving right, once the spin is zeroed, no new torque appears
        // and the speed is not raised above MaxSpeed.
        cp.transform.rotation = Quaternion.Euler(0, 0, 31);
        rb.velocity = new Vector2(cp.MaxSpeed, 0);
        cp.carmovestate = CarMoveState.RightMove;
        Host.Step();
        rb.angularVelocity = 0;
        Host.Step(); Host.Step();
        Assert.Equal(0, rb.angularVelocity);
        Assert.Equal(cp.MaxSpeed, rb.velocity.x);
    }

    [Fact]
    public void WaterEffects_Splash_Fall_Puff_Clips_Buoyancy()
    {
        Cam();
        var truck = Truck();
        var full = Zone(typeof(WaterFull));
        var ps = Make("Splash").AddComponent<ParticleSystem>();
        full.GetComponent<WaterFull>().Ps = ps;
        // The splash particles play with one water_splash_4 sound on entry and stop on leave.
        In(full, truck);
        Assert.True(ps.isPlaying);
        Assert.Equal(1, Played("water_splash_4"));
        Leave(full, truck);
        Assert.True(ps.isStopped);

        // While in view, a WaterFullAudio creates an object named water_fall_loop and plays it
        // once. Moving it to x 50 removes that object.
        var fall = Make("Fall", typeof(SpriteRenderer), typeof(WaterFullAudio));
        Host.Step();
        Assert.Equal(1, Played("water_fall_loop"));
        Assert.NotNull(Find("water_fall_loop"));
        fall.transform.position = At(50);
        Host.Step();
        Assert.Null(Find("water_fall_loop"));

        var smoke = Zone(typeof(TweenPosition), typeof(WaterSmoke));
        var tp = smoke.GetComponent<TweenPosition>();
        // Disabled first, so the entry below is shown to enable it.
        tp.enabled = false;
        var puff = Make("Puff").AddComponent<ParticleSystem>();
        puff.transform.parent = smoke.transform;
        Host.Step();
        In(smoke, truck);
        Assert.True(tp.enabled && puff.isPlaying);
        // With the puff stopped, an immediate re-entry does not restart it. After 1.6 s a re-entry
        // plays it again, for two release_air sounds in total.
        puff.Stop();
        Re(smoke, truck);
        Assert.True(puff.isStopped);
        Wait(1.6f);
        Re(smoke, truck);
        Assert.True(puff.isPlaying);
        Assert.Equal(2, Played("release_air"));

        // ShowAudio plays its squash clip once, on the first entry. The random splash clip plays
        // on both entries, including the one after the zone moved to x 50.
        var w = Zone(typeof(SpriteRenderer), typeof(Water), typeof(ShowAudio), typeof(WaterSplashRandomAudio));
        var water = w.GetComponent<Water>();
        w.GetComponent<ShowAudio>().water = water;
        w.GetComponent<ShowAudio>().clip = Clip("cartoon_squash_hit");
        w.GetComponent<WaterSplashRandomAudio>().waters = new[] { water };
        w.GetComponent<WaterSplashRandomAudio>().watersplashaudios = new[] { Clip("tire_impact_1") };
        Host.Step();
        In(w, truck);
        w.transform.position = At(50);
        Host.Step();
        Re(w, truck);
        Assert.Equal(1, Played("cartoon_squash_hit"));
        Assert.Equal(2, Played("tire_impact_1"));

        // A zone tagged Water lifts an untagged FloatingObject body to vertical speed above 9
        // within 0.5 s. That speed is the same 0.5 s after leaving.
        var pool = Zone();
        pool.tag = "Water";
        var box = Truck("Untagged");
        box.gameObject.AddComponent<FloatingObject>();
        Host.Step();
        In(pool, box);
        Wait(0.5f);
        float vy = box.velocity.y;
        Leave(pool, box);
        Wait(0.5f);
        Assert.True(vy > 9);
        Assert.Equal(vy, box.velocity.y);
    }

    [Fact]
    public void WaterSplash_SilentOffScreen_OnlyTheEnteringCarStopsIt()
    {
        Cam();
        var far = Truck("AutoPlayer", 9, 50);
        var near = Truck();
        var full = Zone(typeof(WaterFull));
        var ps = Make("Splash").AddComponent<ParticleSystem>();
        full.GetComponent<WaterFull>().Ps = ps;
        // The off-screen rival enters first, then the near player enters and leaves. The splash
        // keeps playing but stays silent, and stops only when the rival leaves.
        In(full, far);
        In(full, near);
        Leave(full, near);
        Assert.True(ps.isPlaying);
        Assert.Equal(0, Played("water_splash_4"));
        Leave(full, far);
        Assert.True(ps.isStopped);
    }

    [Fact]
    public void Crates_LetTrucksThrough_BreakWithWood_ClinkAtMostEveryHalfSecond()
    {
        var cp = Player();
        var ac = Rival();
        var box = Make("Box", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(WaterBox));
        box.transform.position = At(2);
        Host.Step();
        // Contact makes the box ignore collisions with both trucks. After the box moves to x 50,
        // only the player's collision is restored.
        In(box, cp);
        In(box, ac);
        Assert.True(Physics2D.GetIgnoreCollision(Col(cp), Col(box)) && Physics2D.GetIgnoreCollision(Col(ac), Col(box)));
        box.transform.position = At(50);
        Host.Step();
        Assert.False(Physics2D.GetIgnoreCollision(Col(cp), Col(box)));
        Assert.True(Physics2D.GetIgnoreCollision(Col(ac), Col(box)));

        // A player hit breaks the crate. Its collider is removed, and each listed piece gets a
        // body of mass 0.5, a WaterBox and a running TweenAlpha. One wooden_damage sound plays,
        // and the crate is destroyed within 1.3 s.
        var crate = Make("Crate", typeof(BoxCollider2D), typeof(WaterBoxSuilie));
        var piece = Make("Piece", typeof(SpriteRenderer), typeof(TweenAlpha), typeof(TweenScale));
        piece.GetComponent<TweenAlpha>().enabled = false;
        crate.GetComponent<WaterBoxSuilie>().Bodys = new[] { piece };
        In(crate, cp);
        Assert.Null(crate.GetComponent<Collider2D>());
        Assert.Equal(0.5f, piece.GetComponent<Rigidbody2D>().mass);
        Assert.True(piece.GetComponent<WaterBox>() && piece.GetComponent<TweenAlpha>().enabled);
        Assert.Equal(1, Count("wooden_damage"));
        Wait(1.3f);
        Assert.True(crate == null);

        var ball = Make("Ball", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(WaterBoxAudio));
        // Two contacts at the same moment give one clink. A re-contact 0.6 s later gives a second
        // one.
        In(ball, cp);
        In(ball, ac);
        Assert.Equal(1, Count("ball_clip"));
        Wait(0.6f);
        Re(ball, ac);
        Assert.Equal(2, Count("ball_clip"));
    }

    [Fact]
    public void Crates_FloatingTurnsOff_RivalBreaks_TriggerClinkPaused_OffScreenSilent()
    {
        Cam();
        var rival = Truck("AutoPlayer", 9);
        var crate = Make("Crate", typeof(BoxCollider2D), typeof(WaterBoxSuilie), typeof(FloatingObject));
        // No pieces are listed, so only the crate itself is affected.
        crate.GetComponent<WaterBoxSuilie>().Bodys = new GameObject[0];
        In(crate, rival);
        Assert.Equal(1, Count("wooden_damage"));
        // With a FloatingObject the crate is not destroyed. It is still active at 1.5 s and
        // inactive by 2.1 s.
        Wait(1.5f);
        Assert.True(crate != null && crate.activeSelf);
        Wait(0.6f);
        Assert.False(crate.activeSelf);

        var ball = Make("Ball", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(WaterBoxAudio));
        // A trigger ball clinks once for both entries. A rival re-entry 0.6 s later at x 50 adds
        // nothing.
        Col(ball).isTrigger = true;
        In(ball, Truck());
        In(ball, rival);
        Assert.Equal(1, Count("ball_clip"));
        Wait(0.6f);
        ball.transform.position = At(50);
        Re(ball, rival);
        Assert.Equal(1, Count("ball_clip"));
    }

    /// <summary>
    /// Wires a SpringBridge with the plate 2 units above the base, a trigger test zone and four
    /// coil transforms per side. It then steps once so setup runs.
    /// </summary>
    SpringBridge Bridge(out GameObject up, out GameObject down, out GameObject test)
    {
        var sb = Make("Bridge").AddComponent<SpringBridge>();
        up = sb.UpBridge = Make("Up", typeof(BoxCollider2D));
        up.transform.position = At(0, -1);
        down = sb.DownBridge = Make("Down", typeof(BoxCollider2D), typeof(SpringJoint2D));
        down.transform.position = At(0, -3);
        test = sb.TestInGm = Zone();
        sb.LeftSpring = Enumerable.Range(0, 4).Select(i => Make("L").transform).ToArray();
        sb.RightSpring = Enumerable.Range(0, 4).Select(i => Make("R").transform).ToArray();
        Host.Step();
        return sb;
    }

    [Fact]
    public void SpringBridge_PlateHitsBase_PushesTruckUpOneSecond_CoilsFollow()
    {
        var cp = Player();
        var sb = Bridge(out var up, out var down, out var test);
        var spring = down.GetComponent<SpringJoint2D>();
        // A truck in the test zone plus plate-on-base contact starts a launch. The spring
        // frequency is 5 at first and 1.5 after 1.2 s. By then the truck has upward speed above 45
        // and forward speed above 0.5, with one boing. The velocity is unchanged 0.5 s later.
        In(test, cp);
        In(up, down);
        Assert.Equal(5, spring.frequency);
        Wait(1.2f);
        var v = cp.CarBody.velocity;
        Assert.True(v.y > 45 && v.x > 0.5f);
        Assert.Equal(1, Played("spring_boing"));
        Assert.Equal(1.5f, spring.frequency);
        Wait(0.5f);
        Assert.Equal(v, cp.CarBody.velocity);

        // With the plate at -2 and the base at -3, LeftSpring[0] sits a quarter of the way up at
        // -2.75 and RightSpring[2] three quarters up at -2.25. Coil angles alternate between 20
        // and 340 degrees.
        up.transform.position = At(0, -2);
        Host.Step();
        Assert.Equal(-2.75f, sb.LeftSpring[0].position.y, 3);
        Assert.Equal(-2.25f, sb.RightSpring[2].position.y, 3);
        Assert.Equal(20, sb.LeftSpring[0].eulerAngles.z, 2);
        Assert.Equal(340, sb.LeftSpring[1].eulerAngles.z, 2);
    }

    [Fact]
    public void SpringBridge_FastTruckNoSidewaysPush_RivalAboveLaunched_CarsBelowNot()
    {
        var cp = Player();
        var above = Rival();
        var below = Rival();
        // Placed under the plate, which sits at y -1.
        below.transform.position = At(0, -2);
        Bridge(out var up, out var down, out var test);
        cp.CarBody.velocity = new Vector2(8, 0);
        In(test, cp);
        In(test, above);
        In(test, below);
        In(up, down);
        Wait(0.5f);
        // A truck already at speed 8 keeps exactly 8 sideways. It and the rival above rise faster
        // than 20, while the rival below stays InSpring with no vertical speed.
        Assert.Equal(8, cp.CarBody.velocity.x);
        Assert.True(cp.CarBody.velocity.y > 20 && above.CarBody.velocity.y > 20);
        Assert.False(above.InSpring);
        Assert.True(below.InSpring);
        Assert.Equal(0, below.CarBody.velocity.y);
        Wait(0.7f);
        // Re-entering from below at rest after the launch gives no push at all.
        cp.transform.position = At(0, -2);
        cp.CarBody.velocity = Vector2.zero;
        Re(test, cp);
        Wait(0.5f);
        Assert.Equal(Vector2.zero, cp.CarBody.velocity);
    }

    [Fact]
    public void BoostPad_PushesTrucksGoingItsWay_EngineRevOnceATruck()
    {
        Cam();
        var pad = Zone(typeof(AddSpeeed));
        var fast = Truck(vx: 6);
        fast.mass = 15;
        fast.transform.rotation = Quaternion.Euler(0, 0, 30);
        var slow = Truck("AutoPlayer", 9, vx: 4);
        var back = Truck(vx: -6);
        In(pad, fast);
        In(pad, slow);
        In(pad, back);
        Wait(1);
        // Only the truck going right at 6 is pushed, past 6.6, with vertical speed held at 0. The
        // rival at 4 and the truck going left keep their speeds, and engine_rev plays once.
        Assert.True(fast.velocity.x > 6.6f && fast.velocity.y == 0);
        Assert.Equal(4, slow.velocity.x);
        Assert.Equal(-6, back.velocity.x);
        Assert.Equal(1, Played("engine_rev"));
    }

    [Fact]
    public void BoostPad_RightToLeft_HeavyCapped_OffScreenSilent_WrongWayNotPushed()
    {
        Cam();
        var pad = Zone(typeof(AddSpeeed));
        // Reversed pad: the mass-30 truck ends between -6.4 and -6.3, and the off-screen rival
        // passes -6.6 with no extra rev sound. The truck going right is untouched.
        pad.GetComponent<AddSpeeed>().speeddir = AddSpeeed.SpeedDir.RightToLeft;
        var heavy = Truck(vx: -6);
        heavy.mass = 30;
        var far = Truck("AutoPlayer", 9, 50, vx: -6);
        var right = Truck(vx: 6);
        In(pad, heavy);
        In(pad, far);
        In(pad, right);
        Wait(1);
        Assert.InRange(heavy.velocity.x, -6.4f, -6.3f);
        Assert.True(far.velocity.x < -6.6f);
        Assert.Equal(6, right.velocity.x);
        Assert.Equal(1, Played("engine_rev"));
    }

    [Fact]
    public void SkyZone_Allows135AndZoomsOutAtSpeed_UphillZoneKeepsRivalFromReversing()
    {
        var cp = Player();
        var ac = Rival();
        var cam = Camera.main.GetComponent<CameraFollowCar>();
        var sky = Zone(typeof(SkyMove));
        var hill = Zone(typeof(AutoCarUpRode));
        // One step so both zones run their setup before contact.
        Host.Step();
        cp.CarBody.velocity = new Vector2(12, 0);
        In(sky, cp);
        // Sky sets reviseMaxAngel to 135. At speed 12 the camera Z offset becomes 8 and z passes
        // -11. At speed 3 the offset drops to 0 with ZSmooth 1, and leaving restores 85 and
        // ZSmooth 2.
        Assert.Equal(135, cp.reviseMaxAngel);
        Wait(0.5f);
        Assert.Equal(8, cam._Zoffset);
        Assert.True(cam.transform.position.z < -11);
        cp.CarBody.velocity = new Vector2(3, 0);
        Host.Step();
        Assert.Equal(0, cam._Zoffset);
        Assert.Equal(1, cam.ZSmooth);
        Leave(sky, cp);
        Assert.Equal(85, cp.reviseMaxAngel);
        Assert.Equal(2, cam.ZSmooth);

        In(hill, ac);
        // On the uphill zone the rival stays Normal for 3.5 s. Once it leaves, its environment
        // reads Land, and one step later it switches to LeftMove.
        Wait(3.5f);
        Assert.Equal(AutoCarMoveState.Normal, ac.carmovestate);
        Leave(hill, ac);
        Assert.Equal(AutoEnviormentState.Land, ac.enviormentstate);
        Host.Step();
        Assert.Equal(AutoCarMoveState.LeftMove, ac.carmovestate);
    }
}
