/*
 * Builds each prop by hand from bare GameObjects, or clones the Car1 and AutoCar1 prefabs, and
 * runs one Host.Step. It then sends contacts through Host.BeginContact and EndContact and moves
 * time on with Wait. Checks read the recorded sound names, particle emission, sprite alpha,
 * collider state, destroyed objects and Physics2D ignore pairs. Body makes whatever touches a
 * prop, chosen by tag and layer: the props react to the Player, Wheel, AutoWheel and layer-9
 * AutoPlayer bodies used here, but ignore an Untagged one. Cam stays at x 0, so props placed at x
 * 50 or beyond test the off-screen path.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Props (jobs 23-29); the main camera at x 0 sees |x| <= 8.9.
public class PropTests : GameTest
{
    /// <summary>
    /// A body tagged and named MainCamera on layer 0 that holds only a Camera, moved to z -10 in
    /// front of the z 0 plane where Prop places everything.
    /// </summary>
    static GameObject Cam()
    {
        var c = Body("MainCamera", 0, typeof(Camera));
        c.transform.position = Vector3.back * 10;
        return c;
    }

    // A truck, or another tagged body.
    static GameObject Body(string tag = "Player", int layer = 8, params Type[] s)
    {
        // With no types given, a body gets Rigidbody2D, BoxCollider2D and SpriteRenderer. The tag
        // is also its name, and the layer defaults to 8.
        var t = Make(tag, s.Length > 0 ? s : new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer) });
        t.tag = tag; t.layer = layer;
        return t;
    }

    static GameObject Prop(string name, float x, bool trigger, params Type[] s)
    {
        // The sprite and box collider exist before the extra types are added; trigger sets the
        // box's isTrigger.
        var go = Make(name, typeof(SpriteRenderer), typeof(BoxCollider2D));
        K(go).isTrigger = trigger;
        go.transform.position = new Vector3(x, 0, 0);
        foreach (var t in s) go.AddComponent(t);
        return go;
    }

    static GameObject Kid(Object parent, string name, params Type[] s)
    {
        var go = Make(name, s);
        // worldPositionStays false keeps the child's zero local position, so the child sits on its
        // parent.
        go.transform.SetParent(T(parent), false);
        return go;
    }

    static GameObject Barrel(string name, params Type[] s)
    {
        // A solid prop at x 0 with a TweenAlpha to 0 that starts disabled, so it fades only once
        // something enables the tween.
        var ta = Prop(name, 0, false, s).AddComponent<TweenAlpha>();
        ta.enabled = false; ta.to = 0;
        return ta.gameObject;
    }

    /// <summary>
    /// as gives null for a Component, so ?? falls back to the cast; any other Object type throws
    /// InvalidCastException.
    /// </summary>
    static Transform T(Object o) => (o as GameObject)?.transform ?? ((Component)o).transform;
    static Collider2D K(Object o) => T(o).GetComponent<Collider2D>();
    static float Alpha(GameObject g) => g.GetComponent<SpriteRenderer>().color.a;
    /// <summary>
    /// Prefix match, for sounds that can come under several names sharing a start, such as
    /// car_impact_.
    /// </summary>
    static int Count(string prefix) => Sounds.Count(s => s.StartsWith(prefix));
    static bool Ig(Object a, Object b) => Physics2D.GetIgnoreCollision(K(a), K(b));
    static ParticleSystem Ps(GameObject g) => g.GetComponent<ParticleSystem>();
    /// <summary>
    /// In only begins a contact and leaves it open; Hit also ends it.
    /// </summary>
    static void In(Object a, Object b) => Host.BeginContact(K(a), K(b));
    static void Hit(Object a, Object b) { In(a, b); Host.EndContact(K(a), K(b)); }

    static CarParent Player()
    {
        // The left border at -128 and a camera with CameraFollowCar are placed before Car1 is
        // cloned.
        Make("LeftBorder").transform.position = new Vector3(-128, 0, 0);
        Cam().AddComponent<CameraFollowCar>();
        return New("Car1").GetComponent<CarParent>();
    }

    /// <summary>
    /// The cast throws if the loaded resource is not a GameObject.
    /// </summary>
    static GameObject New(string prefab) => (GameObject)Object.Instantiate(Resources.Load(prefab));
    static AutoCar Rival() => New("AutoCar1").GetComponent<AutoCar>();

    // Flames and exhaust on a truck's children.
    static GameObject[] Fires(Object car)
    {
        // MaxFire's Ps array is set by hand to the Fire child's own system; Puff carries
        // PaoPaoFire with its own system.
        var f = Kid(car, "Fire", typeof(ParticleSystem), typeof(MaxFire));
        f.GetComponent<MaxFire>().Ps = new[] { Ps(f) };
        return new[] { f, Kid(car, "Puff", typeof(ParticleSystem), typeof(PaoPaoFire)) };
    }

    [Fact]
    public void RockfallAndSnow()
    {
        Cam();
        var rock = Make("Rock").AddComponent<Rigidbody2D>();
        rock.isKinematic = true;
        var snow = Make("Snow").AddComponent<TweenScale>();
        snow.enabled = false;
        var zone = Prop("Zone", 0, true).AddComponent<Stone>();
        zone.StoneRigiBodys.Add(rock);
        zone.SnowTws.Add(snow);
        var ps = Ps(Make("SnowPs", typeof(ParticleSystem), typeof(SnowShows)));
        Host.Step();
        // An AutoWheel touch releases the rock (no longer kinematic) and disables the zone's
        // collider. After 4 s the snow is at scale 1.5, snow emission is 150, and wind_loop has
        // played once.
        In(zone, Body("AutoWheel"));
        Assert.False(rock.isKinematic || K(zone).enabled);
        Wait(4);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), snow.transform.localScale);
        Assert.Equal(150, ps.emissionRate);
        Assert.True(Played("wind_begin") > 0 && Played("wind_loop") == 1);
        // Moved to x 300, far off screen, the snow ends within 4 s: emission is 0 and off, and the
        // wind_loop object is gone.
        ps.transform.position = Vector3.right * 300;
        Wait(4);
        Assert.True(ps.emissionRate == 0 && !ps.enableEmission && Find("wind_loop") == null);
    }

    [Fact]
    public void BalloonStarsAndFireworks()
    {
        Cam();
        var truck = Body();
        var balloon = Prop("Balloon", 2, true, typeof(QiqiuPS));
        var bps = Ps(Kid(balloon, "Ps", typeof(ParticleSystem)));
        var gifts = Prop("Gifts", 0, false).AddComponent<EndGift>();
        gifts.EndGiftGms = new[] { balloon.GetComponent<QiqiuPS>() };
        var pickup = Prop("Pickup", -3, true).AddComponent<startPs>();
        pickup.circleModel = Host.MakePrefab(() => new GameObject("Star", typeof(SpriteRenderer), typeof(CircleCollider2D)));
        var fire = Prop("Fire", 4, true, typeof(FinallyParticleUse));
        var fps = Ps(Kid(fire, "Fw", typeof(ParticleSystem)));
        fps.loop = false; fps.duration = 1;
        Host.Step();
        // Over two rounds of hits, the balloon and the fireworks each sound only once.
        for (int i = 0; i < 2; i++) { Hit(balloon, truck); Hit(fire, truck); }
        Assert.True(Count("magic-hit") == 1 && Count("fireworks") == 1 && fps.isPlaying);
        Assert.True(bps.isPlaying && gifts.EndGiftGms[0].IsPlay && !balloon.GetComponent<SpriteRenderer>().enabled);
        Wait(0.6f);
        Assert.False(bps.enableEmission);
        // After the EndGift holder moves to x 50 and a step runs, the next balloon hit plays
        // magic-hit again.
        gifts.transform.position = Vector3.right * 50;
        Host.Step();
        Hit(balloon, truck);
        Assert.Equal(2, Count("magic-hit"));

        // The pickup hides its sprite and spawns 24 stars under StartsParent. At 0.5 s the sixth
        // star is 8 to 12 from the origin, and by 2.5 s the pickup and every star are gone.
        In(pickup, truck);
        Assert.False(pickup.GetComponent<SpriteRenderer>().enabled);
        var ring = Find("StartsParent").transform;
        Assert.Equal(24, ring.childCount);
        Wait(0.5f);
        Assert.InRange(ring.GetChild(5).position.magnitude, 8, 12);
        Wait(2);
        Assert.True(pickup == null && ring.childCount == 0);
        // The one-second non-looping fireworks have stopped; a touch by a layer-9 AutoPlayer plays
        // the sound and starts them again.
        Assert.True(fps.isStopped);
        Hit(fire, Body("AutoPlayer", 9));
        Assert.True(Count("fireworks") == 2 && fps.isPlaying);
    }

    [Fact]
    public void BarrelsSmashAndFadeOutsideTong()
    {
        Cam();
        var truck = Body("Wheel");
        var tong = Prop("Tong", 0, true);
        var row = Make("Barrels").AddComponent<Tong>();
        row.Tong1 = Barrel("Tong1");
        var b2 = row.Tong2 = Barrel("Tong2");
        row.Tong3 = Barrel("Tong3");
        var single = Barrel("Single", typeof(SingTong));
        Host.Step();
        // The Wheel truck smashes Tong2 and the single barrel, one gasoline_smash each; the three
        // contacts with the Tong prop add only one more.
        In(b2, truck);
        In(single, truck);
        Assert.Equal(2, Played("gasoline_smash"));
        Hit(b2, tong);
        Hit(single, tong);
        Hit(row.Tong1, tong);
        Assert.Equal(3, Played("gasoline_smash"));
        // At 0.5 s Tong2 and the single barrel are half faded. At 0.92 s Tong1 is destroyed while
        // Tong2 is not. By 1.02 s both are gone, while Tong3, never touched, remains.
        Wait(0.5f);
        Assert.All(new[] { b2, single }, b => Assert.InRange(Alpha(b), 0.4f, 0.6f));
        Wait(0.42f);
        Assert.True(row.Tong1 == null && b2 != null);
        Wait(0.1f);
        Assert.True(b2 == null && single == null && row.Tong3 != null);
    }

    [Fact]
    public void ImpactPropsSound()
    {
        Cam();
        var car = Body();
        var ts = new[] { typeof(BrickAudio), typeof(zhuziAudio), typeof(CarBeDownAudio), typeof(WheelsAudio) };
        // i < 2 makes the BrickAudio and zhuziAudio props triggers. The four hits together are
        // expected to give two rocks_hit, one touch_rocks, one car_impact_ and one tire_impact_
        // sound.
        for (int i = 0; i < 4; i++) Hit(Prop("P", 0, i < 2, ts[i]), car);
        Assert.True(Played("rocks_hit") == 2 && Played("touch_rocks") == 1);
        Assert.True(Count("car_impact_") == 1 && Count("tire_impact_") == 1);
    }

    [Fact]
    public void PropsIgnoreOtherObjectsAndSoundOnlyOnScreen()
    {
        Cam();
        var car = Body("AutoPlayer", 9);
        var junk = Body("Untagged", 0);
        var ts = new[] { typeof(QiqiuPS), typeof(FinallyParticleUse), typeof(BrickAudio), typeof(zhuziAudio), typeof(Stone), typeof(CarBeDownAudio), typeof(WheelsAudio), typeof(SingTong) };
        // i < 5 makes the first five types triggers. Near props at x 0 meet only the Untagged
        // body, and far ones at x 50 meet only the AutoPlayer.
        var near = ts.Select((t, i) => Prop("N", 0, i < 5, typeof(ParticleSystem), t)).ToArray();
        var far = ts.Select((t, i) => Prop("F", 50, i < 5, typeof(ParticleSystem), t)).ToArray();
        Host.Step();
        foreach (var p in near) Hit(p, junk);
        foreach (var p in far) Hit(p, car);
        // Across all sixteen hits the only sound is one touch_rocks. The BrickAudio (index 2) and
        // Stone (index 4) colliders switch off only for the AutoPlayer, and the far balloon and
        // fireworks still play.
        Assert.Equal(new[] { "touch_rocks" }, Sounds);
        Assert.True(K(near[2]).enabled && K(near[4]).enabled && !K(far[2]).enabled && !K(far[4]).enabled);
        Assert.True(far[0].GetComponent<QiqiuPS>().IsPlay && Ps(far[1]).isPlaying);
        Assert.False(near[0].GetComponent<QiqiuPS>().IsPlay || Ps(near[1]).isPlaying);
    }

    [Fact]
    public void BalloonHitBodilyGoesAndStoneWheelsVary()
    {
        Cam();
        var car = Body("Wheel");
        var balloon = Prop("Balloon", 0, false, typeof(ParticleSystem), typeof(QiqiuPS));
        var tire = Prop("Tire", 0, false).AddComponent<WheelsAudio>();
        tire.IsReduceStone = true;
        Host.Step();
        // A solid balloon hit by a Wheel body turns its collider off at once and is destroyed
        // within 1 s.
        In(balloon, car);
        Assert.False(K(balloon).enabled);
        Wait(1);
        Assert.True(balloon == null);
        // Seed 5 makes the ten tire hits repeat on every run. With IsReduceStone, some but not all
        // of them are cartoon_squash_hit, and 11 sounds are expected in all.
        Random.InitState(5);
        for (int i = 0; i < 10; i++) Hit(tire, car);
        Assert.InRange(Played("cartoon_squash_hit"), 1, 9);
        Assert.Equal(11, Sounds.Count);
    }

    [Fact]
    public void PassThroughIgnoresAndRestores()
    {
        var cp = Player();
        var ac = Rival();
        var deck = K(Prop("Deck", 0, false));
        var bi = Make("BI").AddComponent<BridgeColliderIgnore>();
        bi.Colliders = new[] { deck };
        bi.ShowCollider = Prop("S", 0, true);
        bi.DontShowCollider = Prop("H", 0, true); bi.DontShowCollider2 = Prop("H2", 0, true);
        var pl = Make("PT").AddComponent<PlaneTrigger>();
        pl.LeftTrigger = Prop("L", 0, true); pl.RightTrigger = Prop("R", 0, true);
        pl.LeftTriggerShow = Prop("LS", 0, true); pl.RightTriggerShow = Prop("RS", 0, true);
        var plane = K(Prop("Plane", 0, false));
        pl.GmColliders = new[] { plane };
        var train = Make("Train", typeof(PolygonCollider2D)).AddComponent<EndTrain>();
        train.InCarGm = Prop("InCar", 0, true);
        train.ColliderName = "Mark"; train.LimitPos = new float[] { -5, 5 };
        var wheel = Prop("TrainWheel", 0, false, typeof(TrainWheelIgnore));
        var ctl = Prop("Ctl", 0, true).AddComponent<BridgeColliderControl>();
        var bridge = ctl.BridgeCollider = K(Prop("Bridge", 0, false));
        var up = Prop("Up", 0, true).AddComponent<WaterUpBridgeCollider>();
        var upper = up.Collider = K(Prop("UpBridge", 0, false));
        var pad = Kid(Make("AddSpeedBoard"), "Pad", typeof(BoxCollider2D));
        var box = Make("Box", typeof(BoxCollider2D), typeof(DownBox));
        // After one step, both trucks ignore the TrainWheelIgnore wheel, and DownBox ignores the
        // pad under AddSpeedBoard.
        Host.Step();
        var pw = cp.transform.Find("WheelLeft");
        var aw = ac.transform.Find("WheelRight");
        Assert.True(Ig(cp, wheel) && Ig(ac, wheel) && Ig(box, pad));

        // DontShowCollider and DontShowCollider2 make the deck ignored by the truck that enters.
        // ShowCollider brings the deck back for the player, the only truck sent there.
        In(bi.DontShowCollider, cp);
        In(bi.DontShowCollider2, ac);
        Assert.True(Ig(cp, deck) && Ig(ac, deck));
        In(bi.ShowCollider, cp);
        Assert.False(Ig(cp, deck));

        // LeftTrigger and RightTrigger, entered by single wheels, make each truck ignore the
        // plane; the opposite Show triggers undo it.
        In(pl.LeftTrigger, pw);
        In(pl.RightTrigger, aw);
        Assert.True(Ig(cp, plane) && Ig(ac, plane));
        In(pl.RightTriggerShow, pw);
        In(pl.LeftTriggerShow, aw);
        Assert.False(Ig(cp, plane) || Ig(ac, plane));

        // Once a collider named Mark (the train's ColliderName) is inside the train, the rival's
        // touch leaves both trucks ignoring the train. Touching InCarGm restores it for the
        // player.
        var mark = Prop("Mark", 0, true);
        In(train, mark);
        In(train, ac);
        Assert.True(Ig(cp, train) && Ig(ac, train));
        Hit(train.InCarGm, cp);
        Assert.False(Ig(cp, train));

        // Wheels entering the control trigger make both trucks ignore the bridge. Moving the
        // trigger to x 100 and stepping gives the player the bridge back.
        In(ctl, pw);
        In(ctl, aw);
        Assert.True(Ig(cp, bridge) && Ig(ac, bridge));
        ctl.transform.position = Vector3.right * 100;
        Host.Step();
        Assert.False(Ig(cp, bridge));

        // The ignore set by WaterUpBridgeCollider lasts less than 3 s after the wheel's touch.
        In(up, pw);
        Assert.True(Ig(cp, upper));
        Wait(3);
        Assert.False(Ig(cp, upper));

        // The train end: the player touching it inside LimitPos passes while the mark is in, not after.
        Hit(train, cp);
        Assert.True(Ig(cp, train));
        Hit(train.InCarGm, cp);
        // The InCarGm hit just before clears the ignore left by the previous touch, so the last
        // check sees only a touch made after the mark has gone.
        Host.EndContact(K(train), K(mark));
        Hit(train, cp);
        Assert.False(Ig(cp, train));
    }

    [Fact]
    public void Scenery()
    {
        Cam();
        Random.InitState(1);
        var sky = Make("Sky").AddComponent<TruckCloudMove>();
        sky.Clouds = new[] { Kid(sky, "Cloud").transform };
        // With Smooth 10 and borders 0.9 and -5, the single cloud is expected at -4.1 to -3.9
        // after 0.18 s.
        sky.Smooth = 10; sky.RightBorder = 0.9f; sky.LeftBorder = -5;
        var sp = Make("Spawn").AddComponent<SpwanCamera>();
        // Four spawn points sit at local x 0 to 3; with seed 1 the clones end up on three distinct
        // x positions.
        for (int i = 0; i < 4; i++) Kid(sp, "P").transform.localPosition = Vector3.right * i;
        sp.CamreaTss = new();
        sp.CameraPrefab = Host.MakePrefab(() => new GameObject("Cam"));
        var light = Prop("Light", 0, false, typeof(TweenAlpha), typeof(TweenScale), typeof(CameraLight));
        var ta = light.GetComponent<TweenAlpha>();
        ta.enabled = light.GetComponent<TweenScale>().enabled = false;
        // Both light tweens start off. The 300-step loops count the frames in which CameraLight
        // has switched the alpha tween on.
        ta.duration = 0.5f;
        var vol = Ps(Make("Volcano", typeof(ParticleSystem), typeof(FireMoutainMaterial)));
        var order = Make("Order", typeof(ParticleSystem)).AddComponent<ParTicleShowOrder>();
        order.Order = 7;
        var wheels = Prop("Wheels", 0, true, typeof(CarWheels));
        var rim = Barrel("Rim");
        rim.transform.parent = wheels.transform;
        Host.Step();
        // The Order component's renderer takes Order 7, and the volcano's renderer gets -36.
        Assert.Equal(3, sp.GetComponentsInChildren<Transform>().Where(t => t.name == "Cam(Clone)").Select(t => t.position.x).Distinct().Count());
        Assert.Equal(7, order.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(-36, vol.GetComponent<Renderer>().sortingOrder);
        Wait(0.18f);
        Assert.InRange(sky.Clouds[0].localPosition.x, -4.1f, -3.9f);
        // On a touch from a prop named CarWheels, the Rim child is half faded at 0.5 s; by 1 s
        // CarWheels is destroyed and the volcano is not playing.
        Hit(wheels, Prop("CarWheels", 0, true));
        Wait(0.5f);
        Assert.InRange(Alpha(rim), 0.4f, 0.6f);
        Wait(0.5f);
        Assert.True(wheels == null && !vol.isPlaying);
        int flashes = 0;
        // Within 300 steps the light flashes at least once and the volcano plays again; moved to x
        // 50, after a second's wait, the light never flashes.
        for (int i = 0; i < 300; i++) { Host.Step(); if (ta.enabled) flashes++; }
        Assert.True(flashes > 0 && vol.isPlaying);
        light.transform.position = Vector3.right * 50;
        Wait(1);
        for (int i = 0; i < 300; i++) { Host.Step(); Assert.False(ta.enabled); }
    }

    [Fact]
    public void TruckEffects()
    {
        var cp = Player();
        var f = Fires(cp);
        // Dust is a trigger circle on the truck; its emission is expected on while it touches a
        // layer-10 Ground body and the truck drives right.
        var dust = Kid(cp, "Dust", typeof(CircleCollider2D), typeof(ParticleSystem), typeof(CarMoveParticle));
        K(dust).isTrigger = true;
        var ground = Body("Ground", 10);
        var rf = Fires(Rival());
        Host.Step();
        // The rival's Fire and Puff start at alpha 0.5.
        Assert.True(Ps(rf[0]).startColor.a == 0.5f && Ps(rf[1]).startColor.a == 0.5f);
        var dps = Ps(dust);
        In(dust, ground);
        cp.carmovestate = CarMoveState.RightMove;
        cp.CarBody.velocity = new Vector2(10, 0);
        // After 1 s at speed 10, the flames are at scale 1.8 to 2, exhaust emission is 10 / 29 ×
        // 10 ≈ 3.448, and dust emission is 20.
        Wait(1);
        Assert.InRange(f[0].transform.localScale.x, 1.8f, 2);
        Assert.Equal(10f / 29 * 10, Ps(f[1]).emissionRate, 3);
        Assert.True(dps.enableEmission);
        Assert.Equal(20, dps.emissionRate, 3);
        // A Water touch turns the dust off on the next step, though the Ground contact is still
        // open.
        In(dust, Body("Water", 0));
        Host.Step();
        Assert.False(dps.enableEmission);
        // After 2 s idle and stopped, the flames shrink below 0.1 and the exhaust settles at 3.
        cp.carmovestate = CarMoveState.Idle;
        cp.CarBody.velocity = Vector2.zero;
        Wait(2);
        Assert.True(f[0].transform.localScale.x < 0.1f);
        Assert.Equal(3, Ps(f[1]).emissionRate, 1);
        // Near top speed the flames halve and the exhaust caps; the rivals start and flame up.
        cp.carmovestate = CarMoveState.RightMove;
        cp.CarBody.velocity = new Vector2(30, 0);
        // At speed 30 the exhaust is exactly 10, below the 30 / 29 × 10 ≈ 10.34 that the speed-10
        // ratio would give.
        Wait(2);
        Assert.InRange(f[0].transform.localScale.x, 0.9f, 1.05f);
        Assert.True(Ps(f[1]).emissionRate == 10 && rf[0].transform.localScale.x > 1.5f);
    }
}
