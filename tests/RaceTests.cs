/*
 * Exercises the race scene end to end through the GameTest driver. Each test starts a race and
 * drives it with scripted steps such as touch, lift, enter, exit and wait. It then checks the
 * player truck's CarMoveState, the rivals' AutoCarMoveState, the wheel bodies, the camera and the
 * sounds heard so far. The static helpers look up live objects on every call, so they always
 * reflect the scene after the latest step. Between waits, tests often set velocity, position or
 * rotation by hand so that one assertion isolates one threshold, and tuple tables walk values just
 * on either side of it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RaceTests : GameTest
{
    static CarParent Car() { return Object.FindObjectOfType<CarParent>(); }
    static AutoCar[] Rivals() { return Object.FindObjectsOfType<AutoCar>(); }
    static CameraFollowCar Cam() { return Camera.main.GetComponent<CameraFollowCar>(); }
    /// <summary>
    /// Returns each wheel's Rigidbody2D in the order CarParent.Wheels lists them, so spin and
    /// fixedAngle can be checked per wheel.
    /// </summary>
    static Rigidbody2D[] Wheels(CarParent p) { return p.Wheels.Select(w => w.GetComponent<Rigidbody2D>()).ToArray(); }
    /// <summary>
    /// Looks at AudioSources currently playing and matches the clip name exactly, so this is true
    /// only while the clip is audible, not merely once it has started.
    /// </summary>
    static bool Playing(string clip) { return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip); }

    /// <summary>
    /// Marks both wheel triggers as touching Ground and lets one 0.02 s step pass, so
    /// BackWheelInland and ForeWheelInland are set before driving checks.
    /// </summary>
    void Ground() { Do("enter Ground WheelTriggerLeft", "enter Ground WheelTriggerRight", "wait 0.02"); }

    [Theory]
    [InlineData("1", false)]
    [InlineData("2", true)]
    public void RaceStartsThreeDifferentTrucks(string level, bool floating)
    {
        // Seeding Unity's random generator fixes which rivals are picked, so the distinct-name
        // count and the IsLowCar order below are repeatable.
        Random.InitState(0);
        Race("Car2", level);
        var autos = Rivals();
        Assert.Equal("Car2(Clone)", Car().name);
        // With the player on Car2, two different rival names other than AutoCar2(Clone) must
        // appear.
        Assert.Equal(2, autos.Select(a => a.name).Distinct().Count(n => n != "AutoCar2(Clone)"));
        // Rivals are read in FindObjectsOfType order: the first is expected to be the normal car
        // and the second the low one.
        Assert.Equal(new[] { false, true }, autos.Select(a => a.IsLowCar));
        foreach (var go in autos.Select(a => a.gameObject).Append(Car().gameObject))
        {
            Assert.Equal(Scenes.LevelStartX, go.transform.position.x, 1);
            // Only level 2 gives every truck, rivals and player alike, a FloatingObject.
            Assert.Equal(floating, go.GetComponent<FloatingObject>() != null);
        }
    }

    [Fact]
    public void DriveRightLeftAndStop()
    {
        Race();
        // Searches the log only from the race scene line onward. The engine start sound must fall
        // at least one line after it and before the low engine loop.
        var race = Lines.Skip(Lines.IndexOf("scene MonsterEx1")).ToList();
        Assert.InRange(race.IndexOf("sound engine_start_2"), 1, race.IndexOf("sound engine_loop_low") - 1);
        var p = Car();
        Ground();
        Assert.True(p.BackWheelInland && p.ForeWheelInland);
        Do("touch 1500 540", "wait 0.02");
        Assert.Equal(CarMoveState.RightMove, p.carmovestate);
        // A right touch spins every wheel clockwise, below -(MinAngularVelocity + 50), with
        // rotation left free.
        Assert.All(Wheels(p), w => Assert.True(w.angularVelocity < -p.MinAngularVelocity - 50 && !w.fixedAngle));
        Assert.Equal(4, Cam()._Zoffset);
        Do("lift");
        Assert.Equal(CarMoveState.Normal, p.carmovestate);
        Assert.Equal(0, Cam()._Zoffset);
        // After lift, speed 1.1 keeps Normal but 1 gives Idle, so the idle switch lies between
        // those two speeds.
        p.CarBody.velocity = new Vector2(1.1f, 0);
        Do("wait 0.02");
        Assert.Equal(CarMoveState.Normal, p.carmovestate);
        p.CarBody.velocity = new Vector2(1, 0);
        Do("wait 0.02");
        Assert.Equal(CarMoveState.Idle, p.carmovestate);
        p.CarBody.velocity = Vector2.zero;
        Do("touch 400 540", "wait 0.02");
        Assert.Equal(CarMoveState.LeftMove, p.carmovestate);
        Assert.All(Wheels(p), w => Assert.True(w.angularVelocity > p.MinAngularVelocity + 50));
        // Ending the contact of only the left trigger clears BackWheelInland while ForeWheelInland
        // stays set.
        Do("lift", "exit Ground WheelTriggerLeft", "wait 0.02");
        Assert.False(p.BackWheelInland);
        Assert.True(p.ForeWheelInland);
        var bodies = Rivals().Select(a => a.CarBody).Append(p.CarBody).ToList();
        // Every body, rivals and player alike, is tilted to -30 degrees with no spin. After one
        // step each must spin counterclockwise, back toward level.
        bodies.ForEach(b => { b.transform.rotation = Quaternion.Euler(0, 0, -30); b.angularVelocity = 0; });
        Do("wait 0.02");
        Assert.All(bodies, b => Assert.True(b.angularVelocity > 0));
    }

    [Fact]
    public void TapOnTruckJumpsOncePerSecond()
    {
        Race();
        var p = Car();
        // Velocity from one jump impulse: UpMoveForce over mass gives acceleration for a single
        // fixed step; for example 500 / 10 * 0.02 = 1.
        float jump = p.UpMoveForce / p.CarBody.mass * Time.fixedDeltaTime;
        Do("touch 960 540 Car1(Clone)", "lift", "wait 0.02");
        Assert.Equal(jump, p.CarBody.velocity.y, 2);
        // Half a second after the first tap, a second tap still leaves velocity.y at one jump.
        Do("wait 0.5", "touch 960 540 Car1(Clone)", "lift", "wait 0.02");
        Assert.Equal(jump, p.CarBody.velocity.y, 2);
        // A tap on the WheelLeft child one second after the first tap brings velocity.y to two
        // jumps.
        Do("wait 0.5", "touch 960 540 WheelLeft", "lift", "wait 0.02");
        Assert.Equal(2 * jump, p.CarBody.velocity.y, 2);
    }

    [Fact]
    public void TouchAgainstMotionDriftsOnBothSidesAndAtTheBorder()
    {
        Race();
        var p = Car();
        Ground();
        // Each row sets a speed, touches one side and checks the state plus the car_brake sounds
        // that touch adds. Touching against motion drifts at speed 1 but drives at 0.9. At speed 8
        // and 8.1 a left touch drifts, and only 8.1 adds two brakes.
        foreach (var (vx, x, state, brakes) in new[] {
            (-1f, 1500, CarMoveState.DrafCar, 0), (-0.9f, 1500, CarMoveState.RightMove, 0),
            (1f, 400, CarMoveState.DrafCar, 0), (0.9f, 400, CarMoveState.LeftMove, 0),
            (8f, 400, CarMoveState.DrafCar, 0), (8.1f, 400, CarMoveState.DrafCar, 2) })
        {
            int before = Played("car_brake");
            p.CarBody.velocity = new Vector2(vx, 0);
            Do("touch " + x + " 540");
            Assert.Equal(state, p.carmovestate);
            Assert.Equal(brakes, Played("car_brake") - before);
        }
        Do("wait 0.02");
        // After drifting, all wheels are locked with fixedAngle.
        Assert.All(Wheels(p), w => Assert.True(w.fixedAngle));
        Do("lift");
        // At x -129 with speed -5, a left touch first gives LeftMove. One step later it becomes
        // DrafCar with x speed -4.4.
        p.transform.position = new Vector3(-129, 0, 0);
        Do("wait 0.02");
        p.CarBody.velocity = new Vector2(-5, 0);
        Do("touch 100 540");
        Assert.Equal(CarMoveState.LeftMove, p.carmovestate);
        Do("wait 0.02");
        Assert.Equal(CarMoveState.DrafCar, p.carmovestate);
        Assert.Equal(-4.4f, p.CarBody.velocity.x, 2);
    }

    [Fact]
    public void RivalsAreGhostsWithThePlayersLimitsAndWaitForThePlayer()
    {
        Play();
        // The limits are set on the loaded Car1 prefab before the race starts. The first rival
        // must copy them, while the second keeps 400, 1150, 40 and 35.
        var cp = ((GameObject)Resources.Load("Car1")).GetComponent<CarParent>();
        cp.MinAngularVelocity = 400; cp.MaxAngularVelocity = 1200; cp.MaxForce = 60; cp.MaxSpeed = 40;
        Do("click Intro", "wait 0.1", "click Button", "wait 1", "click Car1", "wait 1", "click 1", "wait 1");
        var autos = Rivals();
        var p = Car();
        // Every sprite of every rival is drawn at alpha 0.5.
        Assert.All(autos.SelectMany(a => a.GetComponentsInChildren<SpriteRenderer>()), s => Assert.Equal(0.5f, s.color.a));
        Assert.Equal(new[] { 400f, 1200, 60, 40 }, new[] { autos[0].MinAngularVelocity, autos[0].MaxAngularVelocity, autos[0].MaxForce, autos[0].MaxSpeed });
        Assert.Equal(new[] { 400f, 1150, 40, 35 }, new[] { autos[1].MinAngularVelocity, autos[1].MaxAngularVelocity, autos[1].MaxForce, autos[1].MaxSpeed });
        float x = autos[0].transform.position.x;
        // Each row resets the rivals to StartIdle, then sets the player's lead over the first
        // rival's x and the player's speed. Either a lead above 5 (5.1 against 4.9) or a speed
        // above 10 (10.1 against 10) must start them.
        foreach (var (lead, speed, started) in new[] { (4.9f, 0f, false), (5.1f, 0f, true), (0f, 10f, false), (0f, 10.1f, true) })
        {
            foreach (var a in autos) a.carmovestate = AutoCarMoveState.StartIdle;
            p.transform.position = new Vector3(x + lead, 0, 0);
            p.CarBody.velocity = new Vector2(speed, 0);
            Do("wait 0.02");
            Assert.All(autos, a => Assert.Equal(started ? AutoCarMoveState.Normal : AutoCarMoveState.StartIdle, a.carmovestate));
        }
    }

    [Fact]
    public void StuckRivalReversesAndFlippedRivalRightsItself()
    {
        Race();
        var autos = Rivals();
        var a = autos[0];
        // One step at speed 11 releases the rivals from their start wait, by the speed rule tested
        // above.
        Car().CarBody.velocity = new Vector2(11, 0);
        Do("wait 0.02");
        Car().CarBody.velocity = Vector2.zero;
        // With the player stopped, the first rival is still Normal at 2.9 s and has switched to
        // LeftMove by 3.02 s.
        Do("wait 2.9");
        Assert.Equal(AutoCarMoveState.Normal, a.carmovestate);
        Do("wait 0.12");
        Assert.Equal(AutoCarMoveState.LeftMove, a.carmovestate);
        int frames = 0;
        // Steps single physics frames, capped at 300, until the rival returns to Normal. That
        // reverse must last between 4.9 and 5.1 s.
        while (a.carmovestate != AutoCarMoveState.Normal && frames < 300) { Host.Step(); frames++; }
        Assert.InRange(frames * Time.fixedDeltaTime, 4.9f, 5.1f);

        var low = autos[1];
        // The low rival is turned to 150 degrees and stilled. After one step it is BreakDown,
        // still not spinning 1.1 s later, and spinning clockwise by 1.2 s.
        low.transform.rotation = Quaternion.Euler(0, 0, 150);
        low.CarBody.velocity = Vector2.zero;
        low.CarBody.angularVelocity = 0;
        Do("wait 0.02");
        Assert.Equal(AutoCarMoveState.BreakDown, low.carmovestate);
        Do("wait 1.1");
        Assert.Equal(0, low.CarBody.angularVelocity);
        Do("wait 0.1");
        Assert.Equal(AutoCarMoveState.BreakDown, low.carmovestate);
        Assert.True(low.CarBody.angularVelocity < 0);
    }

    [Fact]
    public void RivalStateFollowsDistanceToThePlayer()
    {
        Race();
        var p = Car();
        var a = Rivals()[0];
        a.carmovestate = AutoCarMoveState.Normal;
        a.CarBody.velocity = p.CarBody.velocity = new Vector2(10, 0);
        // Runs past 3 s with both trucks at speed 10 before states are forced by hand.
        Do("wait 3.02");
        // Each row places the rival d units from the player, forces the from state and expects to
        // after one step. For example, 23.1 behind turns Normal into AddSpeed while 22.9 behind
        // keeps ReduceSpeed. 50.1 ahead gives Idle while 49.9 gives ReduceSpeed. 20.1 ahead turns
        // AddSpeed into ReduceSpeed while 19.9 keeps it.
        foreach (var (d, from, to) in new[] {
            (10f, AutoCarMoveState.AddSpeed, AutoCarMoveState.Normal), (-10f, AutoCarMoveState.Idle, AutoCarMoveState.Normal),
            (-23.1f, AutoCarMoveState.Normal, AutoCarMoveState.AddSpeed), (-22.9f, AutoCarMoveState.ReduceSpeed, AutoCarMoveState.ReduceSpeed),
            (50.1f, AutoCarMoveState.Normal, AutoCarMoveState.Idle), (49.9f, AutoCarMoveState.Normal, AutoCarMoveState.ReduceSpeed),
            (20.1f, AutoCarMoveState.AddSpeed, AutoCarMoveState.ReduceSpeed), (19.9f, AutoCarMoveState.AddSpeed, AutoCarMoveState.AddSpeed),
            (-10.1f, AutoCarMoveState.Idle, AutoCarMoveState.Idle) })
        {
            a.carmovestate = from;
            a.transform.position = p.transform.position + new Vector3(d, 0, 0);
            Do("wait 0.02");
            Assert.Equal(to, a.carmovestate);
        }
    }

    [Fact]
    public void CameraFollowsStopsAtLeftLimitZoomsAndChangesMusic()
    {
        Race();
        var cam = Cam();
        // LINQ Where is deferred, so this query is re-read at each assertion and its count grows
        // as the track is played again.
        var music = Sounds.Where(s => s.EndsWith("_the-right-call"));
        Assert.Equal(new[] { cam.backMusicName }, music);
        var p = Car();
        p.transform.position = new Vector3(-100, 2, 0);
        Do("touch 1500 540", "wait 19");
        // While driving right, the camera is centred on the truck at (-100, 2), with z between -14
        // and -13.9.
        Assert.Equal(new Vector3(-100, 2, 0), new Vector3(cam.transform.position.x, cam.transform.position.y, 0));
        Assert.InRange(cam.transform.position.z, -14, -13.9f);
        Assert.Single(music);
        // By 20 s the music has been started a second time and is playing.
        Do("wait 1");
        Assert.Equal(2, music.Count());
        Assert.True(Playing(cam.backMusicName));
        // Moving the truck to x -140 leaves the camera held at x -129.
        p.transform.position = new Vector3(-140, 0, 0);
        Do("lift", "wait 0.02");
        Assert.Equal(-129, cam.transform.position.x);
    }

    [Theory]
    [InlineData("1", false, false)]
    [InlineData("2", false, true)]
    [InlineData("2", true, false)]
    public void LockedLevelStopsTheRaceUnlessPaid(string level, bool paid, bool stopped)
    {
        Play();
        Store.SellForTest(paid);
        // The menu path clicks Car3 before Car1 and then the chosen level, then holds a right
        // touch.
        Do("click Intro", "wait 0.1", "click Button", "wait 1", "click Car3", "wait 0.1", "click Car1", "wait 1",
            "click " + level, "wait 1", "touch 1500 540", "wait 2.4");
        var p = Car();
        Assert.Equal(CarMoveState.RightMove, p.carmovestate);
        Do("wait 0.2");
        // Only unpaid level 2 stops the race between 2.4 and 2.6 s. The truck switches to DrafCar,
        // the low engine loop starts a second time and every rival is LoseControl.
        Assert.Equal(stopped ? CarMoveState.DrafCar : CarMoveState.RightMove, p.carmovestate);
        Assert.Equal(stopped ? 2 : 1, Played("engine_loop_low"));
        Assert.All(Rivals(), a => Assert.Equal(stopped, a.carmovestate == AutoCarMoveState.LoseControl));
    }

    [Fact]
    public void FinishCountsPlacesAndShowsTheBanner()
    {
        Race();
        var p = Car();
        var rival = Rivals()[0];
        string music = Cam().backMusicName;
        Assert.True(Playing(music));
        // A rival crosses Finish first, then the player. The player goes AutoMove at once and
        // LoseControl after 0.32 s.
        Do("enter Finish AutoPlayer", "enter Finish Car1(Clone)");
        Assert.Equal(CarMoveState.AutoMove, p.carmovestate);
        Do("wait 0.32");
        Assert.Equal(CarMoveState.LoseControl, p.carmovestate);
        Do("wait 1");
        Assert.Equal(1, Played("engine_stop"));
        Assert.Equal(1, Played("end_cheers"));
        // The victory banner is parented to the main camera at local position (0, 0, 10).
        var banner = Find("Victory2(Clone)").transform;
        Assert.Equal(Camera.main.transform, banner.parent);
        Assert.Equal(new Vector3(0, 0, 10), banner.localPosition);
        Assert.False(Playing(music));
        Do("wait 3.9");
        // Three coin_magic sounds play by 5.22 s after the finish. The scene is still MonsterEx1
        // then and is SelectCar by 6.42 s.
        Assert.Equal(3, Played("coin_magic"));
        Assert.Equal(AutoCarMoveState.LoseControl, rival.carmovestate);
        Assert.Equal("MonsterEx1", ActiveScene);
        Do("wait 1.2");
        Assert.Equal("SelectCar", ActiveScene);
    }

    [Fact]
    public void PhotoIsTakenShownAndThrownAway()
    {
        Race();
        Do("enter PhotoZone Car1(Clone)", "wait 0.02");
        Assert.True(Find<TweenAlpha>("Flash").enabled);
        Assert.Equal(1, Played("camera-shot"));
        // The photo zone object is gone after one shot.
        Assert.Null(Find("PhotoZone"));
        Do("wait 2.5");
        var slots = Find("Pictures").transform;
        // Only the first picture slot receives a texture.
        Assert.NotNull(slots.GetChild(0).GetComponent<UITexture>().mainTexture);
        Assert.Null(slots.GetChild(1).GetComponent<UITexture>().mainTexture);
        // After Finish, photo_slide plays between 6.7 and 7.0 s. The empty second slot is then
        // hidden and the strip sits at y 0.
        Do("enter Finish Car1(Clone)", "wait 6.7");
        Assert.Equal(0, Played("photo_slide"));
        Do("wait 0.3");
        Assert.Equal(1, Played("photo_slide"));
        Assert.False(slots.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, slots.localPosition.y);
        // Clicking the picture scales it away with one photo_disapear sound. The scene changes
        // between 0.2 and 0.4 s later.
        Do("click Picture1");
        Assert.True(Find<TweenScale>("Picture1").enabled);
        Assert.Equal(1, Played("photo_disapear"));
        Do("wait 0.2");
        Assert.Equal("MonsterEx1", ActiveScene);
        Do("wait 0.2");
        Assert.Equal("SelectCar", ActiveScene);
    }

    [Fact]
    public void AutoCarNameSkipsUsedNames()
    {
        Race();
        // Seeding after the race makes the two picks below repeatable.
        Random.InitState(3);
        var used = new List<string> { "Car2", "AutoCar3" };
        var gc = Find<GameController>("GameController");
        // Each call returns a name absent from used and appends it. The two calls therefore give
        // two different names, and used grows from 2 to 4.
        var names = new[] { gc.getAutoCarName(used), gc.getAutoCarName(used) };
        Assert.Equal(new[] { "AutoCar1", "AutoCar4" }, names.OrderBy(n => n));
        Assert.Equal(4, used.Count);
    }
}
