// The example's scenes and assets: what the Unity project's scene files and Resources folder held,
// cut down to the objects, components and fields the scripts look up.
using UnityEngine;

/// <summary>
/// Each builder creates its objects directly when called. Register has to run before any level is
/// built, since Level copies the banners array it fills.
/// </summary>
public static class Scenes
{
    // Every sound name a script in src/ plays (MgrAudio loads "Audio/NAME").
    public static readonly string[] Sounds =
    {
        "truck_pass", "car_falldown_hit", "car_brake", "loop4_you-got-this", "play_press_truckstart",
        "loop9_you-got-this", "engine_start_2", "loop10_you-got-this", "touch_blinking",
        "engine_loop_low", "monster_truck_go_1", "monster_truck_go_2", "monster_truck_go_loop",
        "car_truck_lading", "engine_stop", "end_cheers", "coin_magic", "camera-shot", "photo_slide",
        "photo_disapear", "button_press",
        "loop2_the-right-call", "loop3_the-right-call", "loop4_the-right-call", "loop5_the-right-call",
        "loop6_the-right-call", "loop7_the-right-call",
        "engine_rev", "rocks_hit", "touch_rocks", "car_impact_1", "car_impact_2", "car_impact_3",
        "car_impact_4", "car_impact_5", "tire_impact_1", "tire_impact_2", "cartoon_squash_hit",
        "fireworks_1", "fireworks_2", "fireworks_3", "magic-hit-1", "magic-hit-2", "magic-hit-3",
        "gasoline_smash", "wind_begin", "wind_loop", "spring_boing", "ball_clip_1", "ball_clip_2",
        "ball_clip_3", "wooden_damage_1", "wooden_damage_2", "wooden_damage_3", "water_splash_4",
        "water_fall_loop", "release_air",
    };

    /// <summary>
    /// Both levels put the camera and StartPoint at this x; the photo zones, the finish and most of
    /// the ground lie to its right.
    /// </summary>
    public const float LevelStartX = -120;
    static GameObject[] banners;

    public static void Register()
    {
        // Silent clips: 1 s for effects, 20 s for the music tracks ("loop..." names).
        foreach (string s in Sounds)
            Host.RegisterAsset("Audio/" + s, AudioClip.Create(s, (s.StartsWith("loop") ? 20 : 1) * 44100, 1, 44100, false));
        // car is declared inside the loop, so each pass has its own variable and each lambda
        // builds its own truck, e.g. the second pass gives Car2 and AutoCar2.
        for (int i = 1; i <= 4; i++)
        {
            string car = "Car" + i;
            Host.RegisterAsset(car, Host.MakePrefab(() => PlayerTruck(car)));
            Host.RegisterAsset("Auto" + car, Host.MakePrefab(() => ComputerTruck("Auto" + car)));
        }
        banners = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // place is a fresh copy each pass. A for loop's i is one variable shared by every
            // pass, so a lambda run after the loop would read 3 from it. Pass 0 makes Victory1
            // with Num 1.
            int place = i + 1;
            banners[i] = Host.MakePrefab(() => Banner(place));
        }

        Host.RegisterScene("Start", StartScene);
        Host.RegisterScene("Title", Title);
        Host.RegisterScene("SelectCar", SelectCar);
        // The scene named SelectScene is built by SelectLevel; MonsterEx1 has SceneIsFree true and
        // SceneNum 0, while MonsterEx2 has SceneIsFree false and SceneNum 1.
        Host.RegisterScene("SelectScene", SelectLevel);
        Host.RegisterScene("MonsterEx1", () => Level(true, 0));
        Host.RegisterScene("MonsterEx2", () => Level(false, 1));
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays is false, so the child keeps its local values. It also takes the
            // parent's layer at this moment, which is why Body sets its layer before any wheel is
            // added.
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        return go;
    }

    static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject MainCamera(float x)
    {
        var cam = Obj("Main Camera", null, 0, 0, "MainCamera");
        // z -10 sets the camera back from the sprites at z 0. The MainCamera tag is what
        // Camera.main looks for, as DragObject does, while commands find the camera by its name,
        // Main Camera.
        cam.transform.position = new Vector3(x, 0, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    static TweenScale Scale(GameObject go, Vector3 from, Vector3 to, float duration, bool enabled)
    {
        var t = go.AddComponent<TweenScale>();
        t.from = from; t.to = to; t.duration = duration; t.enabled = enabled;
        return t;
    }

    static TweenAlpha Alpha(GameObject go, float from, float to, float duration, bool enabled)
    {
        var t = go.AddComponent<TweenAlpha>();
        t.from = from; t.to = to; t.duration = duration; t.enabled = enabled;
        return t;
    }

    static TweenPosition Move(GameObject go, Vector3 from, Vector3 to, float duration)
    {
        var t = go.AddComponent<TweenPosition>();
        // Unlike Scale and Alpha, Move always leaves its tween disabled.
        t.from = from; t.to = to; t.duration = duration; t.enabled = false;
        return t;
    }

    // ---- trucks and banners (prefabs) ----

    static GameObject Wheel(GameObject car, string name, float x, string tag)
    {
        // The wheel's centre sits 0.8 below the body's and its radius is 0.7, so its bottom is at
        // -1.5 while the 1.2-high body ends at -0.6. The tag tells player wheels (Wheel) from
        // computer ones (AutoWheel).
        var w = Sprite(name, car, x, -0.8f);
        w.tag = tag;
        w.AddComponent<CircleCollider2D>().radius = 0.7f;
        w.AddComponent<Rigidbody2D>();
        return w;
    }

    static GameObject Body(string name, string tag, int layer)
    {
        var car = Obj(name, null, 0, 0, tag);
        car.layer = layer;
        car.AddComponent<Rigidbody2D>().mass = 10;
        car.AddComponent<BoxCollider2D>().size = new Vector2(3.6f, 1.2f);
        car.AddComponent<SpriteRenderer>();
        return car;
    }

    static GameObject PlayerTruck(string name)
    {
        var car = Body(name, "Player", 8);
        var cp = car.AddComponent<CarParent>();
        car.AddComponent<FloatingObject>();
        cp.CarBody = car.GetComponent<Rigidbody2D>();
        cp.Wheels = new[] { Wheel(car, "WheelLeft", -1.3f, "Wheel"), Wheel(car, "WheelRight", 1.3f, "Wheel") };
        cp.MassCenter = Obj("MassCenter", car, 0, -0.4f).transform;
        // ForwardPoint and BackPoint sit at plus and minus 1.8, the ends of the 3.6-wide box
        // collider.
        cp.ForwardPoint = Obj("ForwardPoint", car, 1.8f, 0).transform;
        cp.BackPoint = Obj("BackPoint", car, -1.8f, 0).transform;
        foreach (var (side, x) in new[] { ("Left", -1.3f), ("Right", 1.3f) })
        {
            // Each trigger, centred at -1.3 with radius 0.4, spans -1.7 to -0.9 under its wheel,
            // reaching 0.2 below the wheel's bottom.
            var trigger = Obj("WheelTrigger" + side, car, x, -1.3f).AddComponent<CircleCollider2D>();
            trigger.radius = 0.4f;
            trigger.isTrigger = true;
        }
        Obj("LeftSmoke", car, -1.3f, -1.4f).AddComponent<ParticleSystem>();
        Obj("RightSmoke", car, 1.3f, -1.4f).AddComponent<ParticleSystem>();
        return car;
    }

    static GameObject ComputerTruck(string name)
    {
        var car = Body(name, "AutoPlayer", 9);
        var ac = car.AddComponent<AutoCar>();
        car.AddComponent<FloatingObject>();
        ac.Wheels = new[] { Wheel(car, "WheelLeft", -1.3f, "AutoWheel"), Wheel(car, "WheelRight", 1.3f, "AutoWheel") };
        Obj("Masscenter", car, 0, -0.4f);
        Obj("Forward", car, 1.8f, 0);
        Obj("Backward", car, -1.8f, 0);
        Obj("LeftSmoke", car, -1.3f, -1.4f).AddComponent<ParticleSystem>();
        Obj("RightSmoke", car, 1.3f, -1.4f).AddComponent<ParticleSystem>();
        return car;
    }

    // The banner for a finishing place: a dark back fading in, the cup growing, then the animation.
    static GameObject Banner(int place)
    {
        var root = Obj("Victory" + place);
        var victory = root.AddComponent<Victory>();
        victory.Num = place;
        var back = Sprite("Back", root);
        // The back starts fully transparent and the cup at zero scale, matching each tween's from
        // value, so neither shows before its tween runs.
        back.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        victory.BackAlpha = Alpha(back, 0, 0.8f, 0.5f, true);
        var cup = Sprite("Jiangbei", root, 0, 1);
        cup.transform.localScale = Vector3.zero;
        victory.JiangbeiScal = Scale(cup, Vector3.zero, Vector3.one, 0.5f, true);
        Obj("Stars", root).AddComponent<Animator>().enabled = false;
        return root;
    }

    // ---- scenes ----

    static void StartScene()
    {
        MainCamera(0);
        var intro = Sprite("Intro");
        // The tap target is a 20 by 12 box at the camera's centre.
        intro.AddComponent<BoxCollider2D>().size = new Vector2(20, 12);
        intro.AddComponent<StartSceneControl>();
    }

    static void Title()
    {
        MainCamera(0);
        var button = Sprite("Button", null, 0, -2);
        button.AddComponent<BoxCollider2D>();
        var click = button.AddComponent<StartButtonClick>();
        // Both titles are made at the same spot, (0, 2).
        click.ChineseTitle = Sprite("ChineseTitle", null, 0, 2);
        click.EnglishTitle = Sprite("EnglishTitle", null, 0, 2);
    }

    static void SelectCar()
    {
        MainCamera(0);
        var row = Obj("Cars");
        var dragCars = row.AddComponent<DragCars>();
        Move(row, Vector3.zero, Vector3.zero, 0.3f);
        var mgr = row.AddComponent<Mgrcar>();
        dragCars.Cars = new Transform[4];
        mgr.cars = new CarIsFree[4];
        for (int i = 0; i < 4; i++)
        {
            // Cars stand 4.5 apart at x -9, -4.5, 0 and 4.5, and Isfree is true only for Car1 and
            // Car2. The names match MgrData's truck names.
            var car = Sprite("Car" + (i + 1), row, -9 + 4.5f * i, 0);
            car.AddComponent<Rigidbody2D>();
            car.AddComponent<BoxCollider2D>().size = new Vector2(3.6f, 2.4f);
            var drag = car.AddComponent<DragCar>();
            // Each DragCar lists only its own car; the full row is in DragCars.Cars.
            drag.Cars = new[] { car.transform };
            drag.Collider = Obj("Collider", car);
            drag.Collider.AddComponent<BoxCollider2D>().size = new Vector2(3.6f, 2.4f);
            Scale(car, Vector3.one, new Vector3(1.2f, 1.2f, 1), 0.2f, false);
            mgr.cars[i] = car.AddComponent<CarIsFree>();
            mgr.cars[i].Isfree = i < 2;
            Sprite("Lock", car, 0, 1.5f);
            dragCars.Cars[i] = car.transform;
        }
    }

    static void SelectLevel()
    {
        MainCamera(0);
        var strip = Obj("Levels");
        // A scale of (1, 0, 0) keeps only the horizontal part of a drag, so the strip moves
        // sideways only.
        strip.AddComponent<DragObject>()._DragScale = new Vector3(1, 0, 0);
        strip.AddComponent<Selectback>();
        Move(strip, Vector3.zero, Vector3.zero, 0.3f);
        strip.AddComponent<BoxCollider2D>().size = new Vector2(30, 8);
        var levels = Obj("LevelLocks").AddComponent<SelectSe>();
        levels.Scenefrees = new SceneisFree[2];
        for (int i = 0; i < 2; i++)
        {
            // The icons are named 1 and 2, at x -9 and -4; only the first is free.
            var icon = Sprite((i + 1).ToString(), strip, -9 + 5 * i, 0);
            icon.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
            icon.AddComponent<SelectScene>().Target = strip.transform;
            levels.Scenefrees[i] = icon.AddComponent<SceneisFree>();
            levels.Scenefrees[i].Isfree = i == 0;
            Sprite("Lock", icon, 0, -1.5f);
        }
        var sky = Obj("Clouds", null, 0, 3);
        var clouds = sky.AddComponent<SelectCloud>();
        clouds.Clouds = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Cloud1 sits at (-4, 0) and Cloud2 at (3, 1) inside Clouds, which is at y 3, so they
            // are at world y 3 and 4; both share the borders -12 and 12.
            var cloud = Sprite("Cloud" + (i + 1), sky, -4 + 7 * i, i);
            Alpha(cloud, 1, 0, 1, false);
            clouds.Clouds[i] = cloud.transform;
        }
        clouds.LeftBorder = new float[] { -12, -12 };
        clouds.RightBorder = new float[] { 12, 12 };
    }

    // A race level running right from x -125: start, photo zones at -100 and -80, finish at -60.
    static void Level(bool free, int sceneNum)
    {
        MainCamera(LevelStartX).AddComponent<CameraFollowCar>().moveSmokeColor = new Color(0.6f, 0.5f, 0.4f, 1);
        Obj("LeftBorder", null, -128, 0);
        Obj("Background", null, -90, 0);
        // The ground box, 80 wide around x -90 and 1 high around y -2.5, spans x -130 to -50 with
        // its top at y -2, under the start at -120 and the finish at -60.
        var ground = Obj("Ground", null, -90, -2.5f);
        ground.layer = 10;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(80, 1);
        var start = Obj("StartPoint", null, LevelStartX, 0);

        var game = Obj("GameController").AddComponent<GameController>();
        game.StartTs = start.transform;
        game.SceneNum = sceneNum;
        Obj("SceneLock").AddComponent<SceneIsLock>().SceneIsFree = free;

        foreach (var (name, x) in new[] { ("PhotoZone", -100f), ("PhotoZone2", -80f) })
        {
            // Two trigger strips, 1 wide and 12 high, at x -100 and -80, each with a disabled
            // scale tween from 1 to 1.2.
            var zone = Sprite(name, null, x, 0);
            Scale(zone, Vector3.one, new Vector3(1.2f, 1.2f, 1), 0.5f, false);
            var zoneCollider = zone.AddComponent<BoxCollider2D>();
            zoneCollider.size = new Vector2(1, 12);
            zoneCollider.isTrigger = true;
            zone.AddComponent<TakePictureCamera>();
        }

        var finish = Obj("Finish", null, -60, 0);
        var finishCollider = finish.AddComponent<BoxCollider2D>();
        finishCollider.size = new Vector2(1, 12);
        finishCollider.isTrigger = true;
        // Clone gives each level's EndMove its own array holding the same three banner prefabs, so
        // changes to that array leave banners untouched.
        finish.AddComponent<EndMove>().VictoryGm = (GameObject[])banners.Clone();

        // The photo UI, NGUI style: a root scaled to 2/screen height, children placed in pixels.
        var ui = Obj("UI Root");
        // One UI unit is 2/1080 world units, so 1080 pixels span 2 units; for example, 500 pixels
        // is about 0.93.
        ui.transform.localScale = Vector3.one * (2f / 1080);
        var photos = Obj("PhotoUI", ui);
        var jp = photos.AddComponent<jirping>();
        var image = Obj("Image", photos);
        jp.image = image.AddComponent<UITexture>();
        // The image tweens from the centre to (700, -380) pixels, about (1.30, -0.70) in world
        // units, while its scale tween shrinks it to a quarter.
        Move(image, Vector3.zero, new Vector3(700, -380, 0), 1);
        Scale(image, Vector3.one, new Vector3(0.25f, 0.25f, 1), 1, false);
        var frame = Obj("Kuang", image);
        frame.AddComponent<UITexture>();
        frame.SetActive(false);
        var flash = Sprite("Flash", photos);
        flash.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Alpha(flash, 1, 0, 0.5f, false);
        var slots = Obj("Pictures", photos, 0, -1000);
        jp.PictureContains = slots.transform;
        for (int i = 0; i < 3; i++)
        {
            // Three slots sit at -500, 0 and 500 pixels, 1000 pixels below the photo UI; each
            // collider is 400 by 225, a 16:9 shape.
            var slot = Obj("Picture" + (i + 1), slots, -500 + 500 * i, 0);
            slot.AddComponent<UITexture>();
            slot.AddComponent<DragPicture>();
            slot.AddComponent<BoxCollider2D>().size = new Vector2(400, 225);
            Scale(slot, Vector3.one, new Vector3(1.5f, 1.5f, 1), 0.3f, false);
            Obj("Border", slot).AddComponent<UITexture>();
        }
    }
}
