/*
 * Drives the menu flow with the text commands GameTest sends (click, wait, drag) and checks
 * scenes, sounds, strip positions and tints at set times after each step. ToCars plays from the
 * intro through the title to the truck row, optionally selling the unlock first, and clicking a
 * truck then opens the level strip. Sounds are counted from the clip names GameTest records, and
 * scene loads from the "scene" lines written to Out, so a double load shows up as two lines.
 * ManagerTests drives MgrAudio and MgrUnlock directly and checks that an intro tap drops the timed
 * title load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// A paid run sells before the title's button is clicked. As
    /// MgrUnlock_RefusedThenBoughtThenNoLongerAsks shows, a selling store answers CheckUnlock only
    /// on the next Host.Step, so that step lets the purchase land before SelectCar is built.
    /// </summary>
    void ToCars(bool paid = false)
    {
        Play();
        Do("click Intro", "wait 0.1");
        if (paid)
        {
            Store.SellForTest(true);
            App.MgrUnlock.CheckUnlock(null);
            Host.Step();
        }
        Do("click Button", "wait 1");
    }

    /// <summary>
    /// Counts exact "scene X" output lines, so a result of 1 proves the scene loaded once even
    /// after a second tap.
    /// </summary>
    int Loads(string scene) { return Lines.Count(l => l == "scene " + scene); }

    static Color Tint(string name) { return Find<SpriteRenderer>(name).color; }

    /// <summary>
    /// Times add up from Play: by 1.08 s only truck_pass has played, car_falldown_hit has played by
    /// 1.14, car_brake plays after 1.34 but by 1.40, Start is still active at 2.44 and Title is
    /// active by 2.54.
    /// </summary>
    [Fact]
    public void Intro_SoundsThenTitleAfter2_5s()
    {
        Play();
        Do("wait 1.08");
        Assert.Equal(new[] { "truck_pass" }, Sounds);
        Do("wait 0.06");
        Assert.Equal(1, Played("car_falldown_hit"));
        Do("wait 0.2");
        Assert.Equal(0, Played("car_brake"));
        Do("wait 0.06");
        Assert.Equal(1, Played("car_brake"));
        Do("wait 1.04");
        Assert.Equal("Start", ActiveScene);
        Do("wait 0.1");
        Assert.Equal("Title", ActiveScene);
    }

    /// <summary>
    /// LC_ALL picks which title object exists. It is set only around Play and the intro tap, where
    /// the title is built, and restored in finally so later tests keep the machine's locale.
    /// </summary>
    [Theory]
    [InlineData("zh_CN.UTF-8", "ChineseTitle", "EnglishTitle")]
    [InlineData("en_US.UTF-8", "EnglishTitle", "ChineseTitle")]
    public void Title_LanguageThenOneTapLoadsSelectCar(string lang, string shown, string hidden)
    {
        string old = System.Environment.GetEnvironmentVariable("LC_ALL");
        System.Environment.SetEnvironmentVariable("LC_ALL", lang);
        try
        {
            Play();
            Do("click Intro", "wait 0.1");
        }
        finally { System.Environment.SetEnvironmentVariable("LC_ALL", old); }
        Assert.Equal(1, Played("loop4_you-got-this"));
        Assert.NotNull(Find(shown));
        Assert.Null(Find(hidden));
        // Seed 1 makes the press's Random draws repeat on every run; the check only asks that the
        // button has left (0, -2, 0).
        Random.InitState(1);
        Do("click Button", "wait 0.1");
        Assert.NotEqual(new Vector3(0, -2, 0), Find("Button").transform.localPosition);
        Assert.Equal(1, Played("play_press_truckstart"));
        // Counting from the first press, the second press at 0.3 s changes nothing: Title is still
        // active at 0.46 s, SelectCar is active at 0.52 s, and both the load and the press sound
        // happen once.
        Do("wait 0.2", "click Button", "wait 0.16");
        Assert.Equal("Title", ActiveScene);
        Do("wait 0.06");
        Assert.Equal("SelectCar", ActiveScene);
        Do("wait 0.5");
        Assert.Equal(1, Loads("SelectCar"));
        Assert.Equal(1, Played("play_press_truckstart"));
    }

    /// <summary>
    /// The GameTest default PosInfo of -50 gives a start that depends on width. At 1920×768 the
    /// truck row starts at 5.5 with border 6, and the levels start at 7.5 with border 9.5. At 1024
    /// both strips sit on their borders, 8.5 and 10.5. A saved value of 3 puts both strips at 3,
    /// while the borders keep their 1920 values.
    /// </summary>
    [Theory]
    [InlineData(1920, -50, 5.5f, 6, 7.5f, 9.5f)]
    [InlineData(1024, -50, 8.5f, 8.5f, 10.5f, 10.5f)]
    [InlineData(1920, 3, 3, 6, 3, 9.5f)]
    public void TruckRowAndLevelStrip_StartPlace(int width, float left, float carsX, float carsBorder, float levelsX, float levelsBorder)
    {
        Screen.SetResolution(width, 768, false);
        DragCar.PosInfo = SelectScene.PosInfo = left;
        ToCars();
        Assert.Equal(carsX, Find("Cars").transform.position.x, 3);
        Assert.Equal(carsBorder, Find<DragCars>("Cars").Border);
        Do("click Car1", "wait 1");
        Assert.Equal(levelsX, Find("Levels").transform.position.x, 3);
        Assert.Equal(levelsBorder, Find<Selectback>("Levels").Border);
    }

    [Fact]
    public void TruckRow_DragClampsTweensBackAndTrucksHop()
    {
        ToCars();
        Assert.Equal(1, Played("loop9_you-got-this"));
        var car = Find("Car1").transform;
        float carX = car.position.x;
        // Dragging 2000 holds the row at 10, four past border 6, and Car1 moves 4.5 with it; 0.4 s
        // later the row has tweened back to 6.
        Do("drag Cars 2000");
        Assert.Equal(10, Find("Cars").transform.position.x, 3);
        Assert.Equal(carX + 4.5f, car.position.x, 1);
        Do("wait 0.4");
        Assert.Equal(6, Find("Cars").transform.position.x, 3);
        Do("wait 1");
        // A second later some truck has upward velocity. Keeping only Cars[0] checks that within 3
        // s the hop still reaches the one truck left in the array.
        Assert.Contains(Find<DragCars>("Cars").Cars, c => c.GetComponent<Rigidbody2D>().velocity.y > 0);
        var row = Find<DragCars>("Cars");
        row.Cars = row.Cars.Take(1).ToArray();
        Do("wait 3");
        Assert.True(row.Cars[0].GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    /// <summary>
    /// Car2 and level 1 are open either way. Car3 and level 2 are grey (0.4) with a Lock child
    /// unless the unlock was sold; then they are white with no lock.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TruckAndLevelLocks(bool paid)
    {
        ToCars(paid);
        var grey = paid ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
        Assert.Equal(Color.white, Tint("Car2"));
        Assert.Null(Find("Car2/Lock"));
        Assert.Equal(grey, Tint("Car3"));
        Assert.Equal(!paid, Find("Car3/Lock") != null);
        Do("click Car1", "wait 1");
        Assert.Equal(Color.white, Tint("1"));
        Assert.Null(Find("1/Lock"));
        Assert.Equal(grey, Tint("2"));
        Assert.Equal(!paid, Find("2/Lock") != null);
    }

    [Fact]
    public void ChooseTruck_LockedAsksStoreFreeLoadsSelectScene()
    {
        ToCars();
        // Car3 is locked and the store refuses, so the scene stays SelectCar and Car1 stays
        // chosen.
        Do("click Car3", "wait 1");
        Assert.Equal("SelectCar", ActiveScene);
        Assert.Equal("Car1", App.MgrData.Getcarname);
        Store.SellForTest(true);
        // With the store selling, a tap on locked Car4 unlocks the trucks within 0.02 s, Car3's
        // lock included.
        Do("click Car4", "wait 0.02");
        Assert.Equal(Color.white, Tint("Car4"));
        Assert.Null(Find("Car3/Lock"));
        Do("click Car2");
        // engine_start_2 is expected three times for the three truck taps. Choosing Car2 saves the
        // row's x in DragCar.PosInfo, and SelectScene follows between 0.76 and 0.82 s.
        Assert.Equal(3, Played("engine_start_2"));
        Assert.Equal("Car2", App.MgrData.Getcarname);
        Assert.Equal(Find("Cars").transform.position.x, DragCar.PosInfo);
        Do("wait 0.76");
        Assert.Equal("SelectCar", ActiveScene);
        Do("wait 0.06");
        Assert.Equal("SelectScene", ActiveScene);
    }

    /// <summary>
    /// A 540 drag moves the strip only to 10.4, 0.9 past border 9.5. 0.4 s later it is back on 9.5,
    /// and a 5000 drag stops at 12.5, three past the border.
    /// </summary>
    [Fact]
    public void LevelStrip_DragSlowsClampsTweensBack()
    {
        ToCars();
        Do("click Car1", "wait 1");
        Assert.Equal(1, Played("loop10_you-got-this"));
        var strip = Find("Levels").transform;
        Do("drag Levels 540");
        Assert.Equal(10.4f, strip.position.x, 2);
        Do("wait 0.4");
        Assert.Equal(9.5f, strip.position.x, 2);
        Do("drag Levels 5000");
        Assert.Equal(12.5f, strip.position.x, 2);
    }

    [Fact]
    public void ChooseLevel_DraggedPressChoosesNothingTapLoads()
    {
        ToCars();
        // A drag on level 2 ends without a choice: touch_blinking does not play and SelectScene
        // stays active.
        Do("click Car1", "wait 1", "drag 2 20", "wait 1");
        Assert.Equal(0, Played("touch_blinking"));
        Assert.Equal("SelectScene", ActiveScene);
        Random.InitState(1);
        // A tap on level 1 moves it off (-9, 0, 0) under seed 1, plays touch_blinking and saves
        // the strip's x in SelectScene.PosInfo. MonsterEx1 loads between 0.46 and 0.52 s after the
        // tap.
        Do("click 1", "wait 0.1");
        Assert.NotEqual(new Vector3(-9, 0, 0), Find("1").transform.localPosition);
        Assert.Equal(1, Played("touch_blinking"));
        Assert.Equal(Find("Levels").transform.position.x, SelectScene.PosInfo);
        Do("wait 0.36");
        Assert.Equal("SelectScene", ActiveScene);
        Do("wait 0.06");
        Assert.Equal("MonsterEx1", ActiveScene);
    }

    [Fact]
    public void Clouds_DriftFadePastRightBorderAndReturnLeft()
    {
        ToCars();
        Do("click Car1", "wait 1");
        Random.InitState(1);
        Transform c1 = Find("Cloud1").transform, c2 = Find("Cloud2").transform;
        // Cloud1 starts just short of 12. After 1.2 s it is expected at -12 to -11.9 with alpha
        // 0.01 to 0.5, and opaque again a second later; Cloud2 has only drifted to 3.06 to 3.18.
        c1.localPosition = new Vector3(11.99f, 0, 0);
        Wait(1.2f);
        Assert.InRange(c2.localPosition.x, 3.06f, 3.18f);
        Assert.InRange(c1.localPosition.x, -12f, -11.9f);
        Assert.InRange(Tint("Cloud1").a, 0.01f, 0.5f);
        Wait(1);
        Assert.Equal(1, Tint("Cloud1").a, 2);
    }
}

public class ManagerTests : GameTest
{
    [Fact]
    public void MgrAudio_OneSourcePerNameMultPlayOverlapsEndedStoppedAndLeftLoopsGo()
    {
        MgrAudio a = App.MgrAudio;
        // Play with a name already playing returns the same AudioSource: the second call only sets
        // the volume to 0.5 and does not play truck_pass again.
        AudioSource s = a.Play("truck_pass", false);
        Wait(0.5f);
        Assert.Same(s, a.Play("truck_pass", 0.5f));
        Assert.Equal(0.5f, s.volume);
        Assert.Equal(1, Played("truck_pass"));
        // MultPlay makes a new playing source on each call, so two car_brake sources run at once.
        a.MultPlay("car_brake");
        a.MultPlay("car_brake");
        Assert.Equal(2, Played("car_brake"));
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Count(x => x.clip.name == "car_brake" && x.isPlaying));
        AudioSource loop = a.Play("loop4_you-got-this", true);
        Wait(0.6f);
        // By 1.1 s the one-shot source is destroyed, and Unity objects then compare equal to null.
        // The looping source plays on until Stop destroys it.
        Assert.True(s == null);
        Assert.True(loop.isPlaying);
        a.Stop("loop4_you-got-this");
        Assert.True(loop == null);
        AudioSource shot = a.Play("truck_pass", false), music = a.Play("loop9_you-got-this", true);
        Assert.Equal(2, Played("truck_pass"));
        // Loading Start drops the looping music source but leaves the playing one-shot.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
        Assert.True(music == null && shot.isPlaying);
    }

    /// <summary>
    /// Answers arrive only on Host.Step. A refusing store calls the cancel action. A selling store
    /// makes CheckUnlock return false at once and calls the unlock action on the next step. Once
    /// unlocked, CheckUnlock returns true and calls no action.
    /// </summary>
    [Fact]
    public void MgrUnlock_RefusedThenBoughtThenNoLongerAsks()
    {
        bool un = false, cancel = false;
        Assert.False(App.MgrUnlock.CheckUnlock(() => un = true, () => cancel = true));
        Host.Step();
        Assert.True(cancel && !un);
        Store.SellForTest(true);
        cancel = false;
        Assert.False(App.MgrUnlock.CheckUnlock(() => un = true, () => cancel = true));
        Assert.False(un);
        Host.Step();
        Assert.True(un && !cancel);
        un = false;
        Assert.True(App.MgrUnlock.CheckUnlock(() => un = true));
        Host.Step();
        Assert.False(un);
    }

    /// <summary>
    /// The intro tap loads Title at once. 3 s later, past the 2.5 s timed load, Title has still
    /// been loaded only once.
    /// </summary>
    [Fact]
    public void IntroTap_LoadsTitleAtOnceAndMgrToolDropsTheTimedLoad()
    {
        Play();
        Do("click Intro", "wait 0.1");
        Assert.Equal("Title", ActiveScene);
        Do("wait 3");
        Assert.Equal(1, Lines.Count(l => l == "scene Title"));
    }
}
