/*
 * Drives a player-controlled 2D truck made of a body Rigidbody2D and wheel Rigidbody2Ds, switching
 * its physics behaviour by the value of carmovestate. Finger-down and finger-up handlers set that
 * state from where the touch lands relative to the car on screen and from the car's horizontal
 * velocity. FixedUpdate then applies the state each physics step through CarMove, optionally after
 * a tilt correction. Trigger callbacks on two wheel-trigger objects keep the BackWheelInland and
 * ForeWheelInland flags, which most movement and correction routines read. Camera zoom and engine
 * audio are switched with each state change, and InitCarData, run from Start, fills the wheel
 * arrays every later step indexes.
 */
using UnityEngine;
using System.Collections;

public class CarParent : MonoBehaviour
{
    public EnviormentState enviormentstate;

    /// <summary>
    /// Its local position becomes the body's centre of mass in InitCarData, and WaterMove restores
    /// it when the car leaves water.
    /// </summary>
    public Transform MassCenter;

    public Rigidbody2D CarBody;

    [Tooltip("wheel[0] 为左轮胎 Wheel[1] 为右轮胎")]
    public GameObject[] Wheels;
    /// <summary>
    /// Parallel to Wheels and filled in InitCarData; each radius divides the drive torque for its
    /// wheel.
    /// </summary>
    protected float[] WheelRadius;
    protected Rigidbody2D[] WheelRg;

    /// <summary>
    /// Set while carUpMove is pushing, so a second call made during a push does nothing.
    /// </summary>
    private bool IsUp = false;

    /// <summary>
    /// Read every physics step by CarMove; written by the touch handlers, by NormalMove, LeftMove,
    /// BreakDown and AngelControl, and read by WaterMove.
    /// </summary>
    public CarMoveState carmovestate = CarMoveState.Normal;

    public Transform ForwardPoint;
    public Transform BackPoint;

    /// <summary>
    /// Both are in degrees per second, like Rigidbody2D.angularVelocity: driving raises a slower
    /// wheel to at least MinAngularVelocity and stops adding torque once a wheel passes
    /// MaxAngularVelocity.
    /// </summary>
    public float MinAngularVelocity = 360;
    public float MaxAngularVelocity = 1000;

    private Collider2D[] Collider2Ds;

    /// <summary>
    /// Camera Z offset used while accelerating; braking, releasing and stopping all reset it to 0.
    /// </summary>
    private float zDis = 4;

    private float Zsmooth = 2;

    public float MaxForce = 50;
    public float MaxSpeed = 30;

    public float ForwardForce = 10;
    public float BackForce = 10;

    /// <summary>
    /// Scales the braking and idle settling forces, which are opposite pairs on the body and one
    /// wheel.
    /// </summary>
    public float DragForceSmooth = 10;

    /// <summary>
    /// When true, FixedUpdate runs the land tilt correction; WaterMove clears it while the car is
    /// in water.
    /// </summary>
    public bool LandAngleSumlate = true;
    /// <summary>
    /// Cap on the correction torque while both wheels are in the air.
    /// </summary>
    public float reviseAngleForce = 50;
    [HideInInspector]
    public float reviseMaxAngel = 85;
    /// <summary>
    /// Strength of the push along the car's own down axis once it is past 90 degrees.
    /// </summary>
    public float Forcre = 100;

    public float UpMoveForce = 3500;

    /// <summary>
    /// Timers for the recovery rules in AngelControl; each counts only while its condition keeps
    /// holding.
    /// </summary>
    public float BreakCartimer = 0;
    public float IdleCarTime = 0;
    private float drafCarTime = 0;

    public float AlreadyBreakTime = 0;

    protected GameObject LeftWheelTrigger;
    protected GameObject RightWheelTrigger;

    public bool BackWheelInland = false;
    public bool ForeWheelInland = false;

    /// <summary>
    /// Multipliers on the grounded correction torque and push. They start at 0.6, rise to 1.5 after
    /// a tap while upside down, and drop to 0.7 once a grounded tilt falls between 15 and 55
    /// degrees.
    /// </summary>
    private float NiuXihsu = 0.6f;
    private float UpXishu = 0.6f;

    private ParticleSystem LeftPs;
    private ParticleSystem RightPs;

    private CameraFollowCar CameraFllow;

    public Transform leftBorder;

    /// <summary>
    /// Tap cooldown flag for the hop; PointCar sets it back after one second.
    /// </summary>
    private bool mCanPointCar = true;

    /// <summary>
    /// Captured in Start before InitCarData applies MassCenter, so it keeps the body's earlier
    /// centre of mass; WaterMove offsets from it.
    /// </summary>
    public Vector3 DefaultCenter;

    /// <summary>
    /// One of these clips is picked at random on each acceleration start.
    /// </summary>
    private string[] AddSpeedAudio = new string[2] { "monster_truck_go_2", "monster_truck_go_1" };

    public void Start()
    {
        // This read happens before InitCarData overrides the centre of mass; reversing the order
        // would make DefaultCenter equal MassCenter.
        DefaultCenter = CarBody.centerOfMass;
        leftBorder = GameObject.Find("LeftBorder").transform;
        CameraFllow = FindObjectOfType<CameraFollowCar>();
        CameraFllow.Target = this.transform;
        InitCarData();
        App.MgrAudio.MultPlay("engine_start_2", 1,1);
        // 30f/100 gives 0.3 as the delay argument before the low engine loop starts after the
        // start sound.
        App.MgrTool.YieldMethod(30f/100, () =>
        {
            App.MgrAudio.Play("engine_loop_low", true, 1, 1);
        });         
    }

    public void FixedUpdate()
    {
        // The correction runs before CarMove, so torque from both is added within the same physics
        // step.
        if (LandAngleSumlate)
            AngelComeback();
        CarMove();
    }

    /// <summary>
    /// 初始化小车数据
    /// </summary>
    protected void InitCarData()
    {
        LeftWheelTrigger = GameObject.Find("WheelTriggerLeft");
        RightWheelTrigger = GameObject.Find("WheelTriggerRight");

        // Stay sets the flag on every physics step in which a collider not tagged SkyMove overlaps
        // the trigger. Exit clears it when any such collider leaves, even if another still
        // overlaps, until the next Stay sets it again.
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerStay2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
                BackWheelInland = true;
        };
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerExit2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
                BackWheelInland = false;
        };

        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerStay2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
                ForeWheelInland = true;
        };
        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerExit2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
                ForeWheelInland = false;
        };


        // Includes colliders on this object and its children; IgnoreCollider depends on this list.
        Collider2Ds = GetComponentsInChildren< Collider2D>();
        CarBody = GetComponent<Rigidbody2D>();
        // Moving the centre of mass to MassCenter changes how the car tips under the drive and
        // correction forces.
        CarBody.centerOfMass = MassCenter.localPosition;

        WheelRadius = new float[Wheels.Length];
        WheelRg = new Rigidbody2D[Wheels.Length];

        for (int i = 0; i < WheelRadius.Length; i++)
        {
            WheelRadius[i] = Wheels[i].GetComponent<CircleCollider2D>().radius;
            WheelRg[i] = Wheels[i].GetComponent<Rigidbody2D>();
            // Wheels start with rotation locked; RightMove and LeftMove unlock them and DrafCar
            // locks them again.
            WheelRg[i].fixedAngle = true;
        }

        LeftPs = transform.Find("LeftSmoke").GetComponent<ParticleSystem>();
        RightPs = transform.Find("RightSmoke").GetComponent<ParticleSystem>();

        // The smoke takes its colour from the camera follower found in Start, so Start must set
        // CameraFllow first.
        LeftPs.startColor = CameraFllow.moveSmokeColor;
        RightPs.startColor = CameraFllow.moveSmokeColor;

        gameObject.AddComponent<FingerDownDetector>();
        gameObject.AddComponent<FingerUpDetector>();

        // Must come after the triggers are found, because the landing sounds subscribe to the same
        // trigger objects.
        DropAudio();
    }

    /// <summary>
    /// 鼠标点在Wheel或者漫画上而且Ui 向上起跳
    /// </summary>
    /// <param name="finger"></param>
    public void OnFingerDown(FingerEvent finger)
    {
        // In automatic or lost-control states touches are ignored entirely.
        if (carmovestate == CarMoveState.AutoMove || carmovestate == CarMoveState.LoseControl) return;
        var go = UICamera.currentObject;

        // Touches on objects tagged UI never steer or hop.
        if (go.CompareTag("UI")) return;

        // Tapping the car or a wheel makes it hop instead of steering. If the car is beyond ±120
        // degrees, the multipliers go to 1.5: at 150 degrees the grounded correction torque
        // becomes -min(80·1.5, 150) = -120 instead of -min(80·0.6, 150) = -48.
        if (go.CompareTag(TagManager.Player) || go.CompareTag(TagManager.Wheel))
        {
            if (mCanPointCar)
            {
                mCanPointCar = false;
                StartCoroutine(PointCar());
                CarBody.AddForce(Vector2.up * UpMoveForce);
                if (GetAngel() > 120 || GetAngel() < -120)
                {
                    NiuXihsu = 1.5f;
                    UpXishu = 1.5f;
                }
                // Returning here keeps a hop from also changing the drive state; during the
                // cooldown the tap falls through to steering instead.
                return;
            }
        }

        // Compares the touch with the car's screen x in pixels: a touch right of the car means go
        // right, unless the car is already moving left at 1 unit/s or faster, in which case it
        // brakes.
        var ScreenCarPosX = CarPos2ScreenPos();
        if (finger.Position.x > ScreenCarPosX)
        {
            if (CarBody.velocity.x <= -1)
            {
                carmovestate = CarMoveState.DrafCar;
                App.MgrAudio.Play("engine_loop_low", true, 1, 1);
                PlayGragPs();
                CameraControl(0);
            }
            else
            {
                carmovestate = CarMoveState.RightMove;
                App.MgrAudio.Stop("engine_loop_low");
                // The coroutine is started by name so OnFingerUp and StopPlayLoopAudio can stop it
                // by the same string; it receives the AudioSource of the acceleration clip just
                // played.
                StartCoroutine("PlayCarLoopAudio", App.MgrAudio.Play(AddSpeedAudio[Random.Range(0, AddSpeedAudio.Length)], false, 1, 1));
                CameraControl(zDis);
            }
        }
        else
        {
            // Mirror of the right-side case: moving right at 1 unit/s or faster brakes, otherwise
            // the car drives left.
            if (CarBody.velocity.x >= 1)
            {
                carmovestate = CarMoveState.DrafCar;
                App.MgrAudio.Play("engine_loop_low", true, 1, 1);
                PlayGragPs();
                CameraControl(0);
            }
            else
            {
                carmovestate = CarMoveState.LeftMove;
                App.MgrAudio.Stop("engine_loop_low");
                StartCoroutine("PlayCarLoopAudio", App.MgrAudio.Play(AddSpeedAudio[Random.Range(0, AddSpeedAudio.Length)], false, 1, 1));
                CameraControl(zDis);
            }
        }

    }

    public void OnFingerUp(FingerEvent finger)
    {
        if (carmovestate == CarMoveState.AutoMove || carmovestate == CarMoveState.LoseControl) return;
        // Stopping the watcher coroutine first keeps it from starting the loop sound after
        // release.
        StopCoroutine("PlayCarLoopAudio");
        App.MgrAudio.Stop("monster_truck_go_loop");
        // Release always returns to Normal, where NormalMove lets the wheels coast and later
        // switches to Idle.
        carmovestate = CarMoveState.Normal;
        App.MgrAudio.Play("engine_loop_low", true, 1, 1);
        CameraControl(0);
    }

    /// <summary>
    /// 判断小车状态 进行匹配移动对应的状态
    /// </summary>
    protected void CarMove()
    {
        // Runs once per physics step; only the branch for the current state acts, and some
        // branches change the state for the next step.
        switch (carmovestate)
        {
            case CarMoveState.Idle:
                {
                    IdleMove();
                    break;
                }
            case CarMoveState.Normal:
                {
                    NormalMove();
                    break;
                }
            case CarMoveState.RightMove:
                {
                    RightMove();
                    break;
                }
            case CarMoveState.LeftMove:
                {
                    LeftMove();
                    break;
                }
            case CarMoveState.DrafCar:
                {
                    DrafCar();
                    break;
                }
            case CarMoveState.LoseControl:
                {
                    LoseControl();
                    break;
                }
            case CarMoveState.AutoMove:
                {
                    AutoMove();
                    break;
                }
            case CarMoveState.BreakDown:
                {
                    BreakDown(GetAngel());
                    break;
                }
        }
    }

    private void CameraControl(float zdis)
    {
        // Only sets targets; the camera follower does the easing.
        CameraFllow._Zoffset = zdis;
        CameraFllow.ZSmooth = Zsmooth;
    }

    protected virtual void IdleMove()
    {
        // While nearly stopped with both wheels down, every 0.5 s of physics time it applies an
        // opposite force pair: the body down at BackPoint and the back wheel up. With
        // DragForceSmooth 10 each force is 8·10 = 80, and at a 0.02 s step that happens every 25
        // steps.
        if (Mathf.Abs(CarBody.velocity.x) <= 0.2f && BackWheelInland && ForeWheelInland)
        {
            drafCarTime += Time.fixedDeltaTime;
            if (drafCarTime >= 0.5f)
            {
                drafCarTime = 0;
                CarBody.AddForceAtPosition(-transform.up * 8 * DragForceSmooth, BackPoint.position);
                WheelRg[0].AddForce(transform.up * 8 * DragForceSmooth);
            }
        }
    }

    /// <summary>
    /// 刹车时车的移动
    /// </summary>
    /// <param name="angle"></param>
    protected virtual void BreakDown(float angle)
    {
        // Stays in BreakDown until the tilt is within ±30 degrees, then hands control back to
        // Normal.
        if (angle <= 30 & angle >= -30)
        {
            carmovestate = CarMoveState.Normal;
        }
    }

    /// <summary>
    /// 右移
    /// </summary>
    protected virtual void RightMove()
    {
        // Driving right uses negative (clockwise) wheel spin. No drive is added once the back
        // wheel spins faster than MaxAngularVelocity or the body reaches MaxSpeed.
        float torque = MaxForce;
        if (WheelRg[0].angularVelocity < -MaxAngularVelocity)
            return;
        if (CarBody.velocity.x >= MaxSpeed)
        {
            return;
        }

        // With both wheels in the air, torque is halved.
        if (BackWheelInland == false && ForeWheelInland == false)
        {
            torque = MaxForce / 2;
        }

        // Kick-start: a wheel spinning slower than MinAngularVelocity is set straight to it, for
        // example -360, so acceleration does not begin from rest.
        if (WheelRg[0].angularVelocity > -MinAngularVelocity)
        {
            WheelRg[0].angularVelocity = -MinAngularVelocity;
            WheelRg[1].angularVelocity = -MinAngularVelocity;
        }

        // With the front wheel grounded, it lifts the body at ForwardPoint and presses the front
        // wheel down by the same amount.
        if (ForeWheelInland)
        {
            CarBody.AddForceAtPosition(transform.up * ForwardForce, ForwardPoint.position);
            WheelRg[1].AddForce(-transform.up * ForwardForce);
        }

        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = false;
            // Torque is divided by the radius: MaxForce 50 on a 0.5 radius wheel gives -100.
            WheelRg[i].AddTorque(-torque / WheelRadius[i]);

            // NormalMove sets angular drag to 10; clearing it here lets the wheels spin freely
            // while driving.
            WheelRg[i].angularDrag = 0;
        }
    }

    /// <summary>
    /// 左移
    /// </summary>
    protected virtual void LeftMove()
    {
        // At or past the left border, leftward speed beyond 0.5 is cut by 30·fixedDeltaTime per
        // step (0.6 at a 0.02 s step) and the state becomes DrafCar. The rest of this method still
        // runs for the current step.
        if (transform.position.x <= leftBorder.position.x)
        {
            if (CarBody.velocity.x <= -0.5f)
            {
                CarBody.velocity += new Vector2(30 * Time.fixedDeltaTime, 0);
            }
            carmovestate = CarMoveState.DrafCar;
        }

        float torque = MaxForce;
        // Mirror of RightMove: left driving uses positive spin, and the front wheel's spin is the
        // limit checked.
        if (WheelRg[1].angularVelocity > MaxAngularVelocity)
            return;
        if (CarBody.velocity.x <= -MaxSpeed)
        {
            return;
        }

        if (BackWheelInland == false && ForeWheelInland == false)
        {
            torque = MaxForce / 2;
        }

        if (WheelRg[1].angularVelocity < MinAngularVelocity)
        {
            WheelRg[0].angularVelocity = MinAngularVelocity;
            WheelRg[1].angularVelocity = MinAngularVelocity;
        }

        // With the back wheel grounded, it lifts the body at BackPoint and presses the back wheel
        // down.
        if (BackWheelInland)
        {
            CarBody.AddForceAtPosition(transform.up * BackForce, BackPoint.position);
            WheelRg[0].AddForce(-transform.up * BackForce);
        }

        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = false;
            WheelRg[i].AddTorque(torque / WheelRadius[i]);

            WheelRg[i].angularDrag = 0;

        }
    }

    /// <summary>
    /// 漂移
    /// </summary>
    protected virtual void DrafCar(bool IsDraf = true)
    {

        // Locking wheel rotation is the braking itself; called with false, it would release the
        // wheels without changing the force logic below.
        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = IsDraf;
        }

        // Only above 2 units/s toward the grounded wheel does it add a force pair scaled by speed:
        // at -5 units/s with DragForceSmooth 10 the body is pushed down at BackPoint by 50 and the
        // back wheel up by 50. Between -2 and 2 only the lock applies.
        if (CarBody.velocity.x <= -2 && BackWheelInland)
        {
            var vecX = Mathf.Abs(CarBody.velocity.x);
            CarBody.AddForceAtPosition(-transform.up * vecX * DragForceSmooth, BackPoint.position);
            WheelRg[0].AddForce(transform.up * vecX * DragForceSmooth);
        }
        else if (CarBody.velocity.x >= 2 && ForeWheelInland)
        {
            var vecX = Mathf.Abs(CarBody.velocity.x);
            CarBody.AddForceAtPosition(-transform.up * vecX * DragForceSmooth, ForwardPoint.position);
            WheelRg[1].AddForce(transform.up * vecX * DragForceSmooth);
        }
    }

    /// <summary>
    /// 自动运动状态
    /// </summary>
    protected virtual void AutoMove()
    {
        // Drives right every step exactly as a held right touch does, since touches are ignored in
        // this state.
        RightMove();
    }

    /// <summary>
    /// 失控状态
    /// </summary>
    protected virtual void LoseControl()
    {
        // Brakes with the wheels locked, with no touch able to leave the state.
        DrafCar();
    }

    /// <summary>
    /// 正常状态
    /// </summary>
    protected virtual void NormalMove()
    {
        for (int i = 0; i < WheelRg.Length; i++)
        {
            // High angular drag slows the free-spinning wheels once driving stops.
            WheelRg[i].angularDrag = 10;
        }

        // Below 1 unit/s the car settles into Idle and the camera zoom resets.
        if (Mathf.Abs(CarBody.velocity.x) <= 1)
        {
            carmovestate = CarMoveState.Idle;
            CameraControl(0);
        }
    }

    /// <summary>
    /// 播放尾气特效
    /// </summary>
    public void PlayGragPs()
    {
        // Smoke and the brake sound only fire above 8 units/s; with both wheels grounded the brake
        // sound is played twice.
        if (Mathf.Abs(CarBody.velocity.x) > 8)
        {
            if (BackWheelInland)
            {
                if (LeftPs.isStopped)
                {
                    LeftPs.Play();
                }
                App.MgrAudio.MultPlay("car_brake",1,1);
            }

            if (ForeWheelInland)
            {
                if (RightPs.isStopped)
                {
                    RightPs.Play();
                }
                App.MgrAudio.MultPlay("car_brake", 1,1);
            }
        }
    }

    /// <summary>
    /// 世界坐标转屏幕坐标
    /// </summary>
    /// <returns></returns>
    protected float CarPos2ScreenPos()
    {
        // Pixel x of the car's pivot on the main camera's screen, which is the same space as the
        // finger position.
        return Camera.main.WorldToScreenPoint(transform.position).x;
    }

    /// <summary>
    /// 角度控制
    /// </summary>
    /// <param name="angle"></param>
    protected void AngelControl(float angle)
    {
        // Checked in order, with the first match returning. First, a car flipped past 120 degrees,
        // nearly stopped and fully airborne is put in BreakDown. After 1.5 s of that, it is lifted
        // by 15 times its mass and turned by -0.8 times its angle: at 150 degrees that is a -120
        // torque.
        if (angle > 120 || angle <= -120)
        {
            if (Mathf.Abs(CarBody.velocity.x) <= 1.5f && !BackWheelInland && !ForeWheelInland)
            {
                if (carmovestate != CarMoveState.BreakDown)
                {
                    carmovestate = CarMoveState.BreakDown;
                }
                AlreadyBreakTime = 0;
                BreakCartimer += Time.deltaTime;
                if (BreakCartimer >= 1.5f)
                {

                    if (angle > 25f || angle < -25)
                    {
                        CarBody.AddForce(Vector2.up * CarBody.mass * 15, ForceMode2D.Force);
                        CarBody.AddTorque(-angle * 0.8f);
                    }
                }
                return;
            }
        }

        // Same flipped, slow case with a wheel touching: the same recovery applies without
        // changing the state.
        if ((angle > 120 || angle <= -120) && Mathf.Abs(CarBody.velocity.x) <= 1.5f)
        {
            AlreadyBreakTime = 0;
            BreakCartimer += Time.deltaTime;
            if (BreakCartimer >= 1.5f)
            {

                if (angle > 25f || angle < -25)
                {
                    CarBody.AddForce(Vector2.up * CarBody.mass * 15, ForceMode2D.Force);
                    CarBody.AddTorque(-angle * 0.8f);
                }
            }
            return;
        }

        // Tilted past 80 degrees, almost stopped and touching the ground, it waits 2 s before
        // lifting. Each branch clears the other recovery timer, so the timers never count
        // together.
        if ((angle > 80 || angle < -80) && Mathf.Abs(CarBody.velocity.x) < 0.8f && (BackWheelInland || ForeWheelInland))
        {
            BreakCartimer = 0;
            AlreadyBreakTime += Time.deltaTime;

            if (AlreadyBreakTime >= 2f)
            {
                if (angle > 25f || angle < -25)
                {
                    CarBody.AddForce(Vector2.up * CarBody.mass * 15, ForceMode2D.Force);
                    CarBody.AddTorque(-angle * 0.8f);
                }
            }
            return;
        }
        //当车与地面成90度 但是小车仍在移动
        if (angle > 50 && BackWheelInland && Mathf.Abs(CarBody.velocity.x) > 1.5f && !ForeWheelInland)
        {
            IdleCarTime += Time.deltaTime;
            if (IdleCarTime >= 0.5f)
            {
                CarBody.AddTorque(-angle * 5);
            }
            return;
        }
        else if (angle < -50 && !BackWheelInland && Mathf.Abs(CarBody.velocity.x) > 1.5f && ForeWheelInland)
        {
            IdleCarTime += Time.deltaTime;
            if (IdleCarTime >= 0.5f)
            {
                CarBody.AddTorque(-angle * 5);
            }
            return;
        }


        // None of the cases hold, so every delay restarts; each wait must be unbroken to trigger.
        AlreadyBreakTime = 0;
        IdleCarTime = 0;
        BreakCartimer = 0;
    }


    /// <summary>
    /// 回归 角度矫正
    /// </summary>
    private void AngelComeback()
    {
        float angle = GetAngel();
        AngleBackMothod(angle);
    }

    public float GetAngel()
    {
        // Maps the Euler z in [0, 360) to (-180, 180]: 350 becomes -10, while 180 stays 180.
        float angle = this.transform.localEulerAngles.z;
        if (angle > 180)
        {
            angle -= 360;
        }
        return angle;
    }

    public void IgnoreCollider(bool Ignore = true, params Collider2D[] collider)
    {
        // Toggles collision between every collider gathered in InitCarData and each given
        // collider; with no colliders passed it does nothing.
        for (int i = 0; i < Collider2Ds.Length; i++)
        {
            for (int j = 0; j < collider.Length; j++)
            {
                Physics2D.IgnoreCollision(Collider2Ds[i], collider[j], Ignore);
            }
        }
    }

    /// <summary>
    /// 自动跳跃
    /// </summary>
    /// <param name="Maxtime"></param>
    /// <param name="force"></param>
    /// <returns></returns>
    public IEnumerator carUpMove(float Maxtime, Vector2 force)
    {
        // Pushes with force on each physics step until Maxtime seconds of fixed time pass. With
        // Maxtime 0.5 and a 0.02 s step, that is roughly 25 pushes. A call made while a push runs
        // ends at once.
        if (!IsUp)
        {
            float timer = 0;
            while (timer <= Maxtime)
            {
                IsUp = true;
                timer += Time.fixedDeltaTime;
                CarBody.AddForce(force);
                yield return new WaitForFixedUpdate();
            }
            IsUp = false;
        }
    }

    private void CarAngleMoveBackMethod()
    {
        // Starts the upright routine only when the touched object is tagged Player and the car is
        // past ±80 degrees and slower than 1.5 units/s.
        var Go = UICamera.currentObject;
        if (Go.tag == TagManager.Player)
        {
            float angle = GetAngel();
            if (angle >= 80 || angle <= -80)
            {
                if (Mathf.Abs(CarBody.velocity.x) <= 1.5f)
                {
                    StartCoroutine(CarAngleMoveBack());
                }
            }
        }
    }

    private IEnumerator CarAngleMoveBack()
    {
        // Each step it lifts by the body's mass and turns by -0.5 times the angle, stopping once
        // within ±30 degrees. The push comes before the check, so the final step still pushes.
        while (true)
        {
            float angle = GetAngel();
            CarBody.AddForce(Vector2.up * CarBody.mass);
            CarBody.AddTorque(-angle * 0.5f);
            if (Mathf.Abs(angle) <= 30f)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator PointCar()
    {
        // Re-enables hopping one second after a tap.
        yield return new WaitForSeconds(1);
        if (!mCanPointCar)
        {
            mCanPointCar = true;
        }
    }

    private void DropAudio()
    {
        //落地音效
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
            {
                if (other.name != "Start" && !other.GetComponent<Collider2D>().isTrigger && !ForeWheelInland)
                {
                    App.MgrAudio.Play("car_truck_lading", false, 1, 1);
                }
            }
        };

        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag != TagManager.SkyMove)
            {
                if (other.name != "Start" && !other.GetComponent<Collider2D>().isTrigger && !BackWheelInland)
                {
                    App.MgrAudio.Play("car_truck_lading", false, 1, 1);
                }
            }
        };
    }

    /// <summary>
    /// 循环播放
    /// </summary>
    /// <param name="audio"></param>
    /// <returns></returns>
    private IEnumerator PlayCarLoopAudio(AudioSource audio)
    {
        while (true)
        {
            // Polls each physics step until the acceleration clip's AudioSource compares equal to
            // null under Unity's object equality, then starts the looping clip and ends.
            if (audio == null)
            {
                App.MgrAudio.Play("monster_truck_go_loop", true, 0.8f, 1);
                yield break;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    public void StopPlayLoopAudio()
    {
        // Same teardown as finger release, without changing the state or the camera.
        StopCoroutine("PlayCarLoopAudio");
        App.MgrAudio.Stop("monster_truck_go_loop");
    }

    private void AngleBackMothod(float angle, bool isMethod1)
    {
        // Same rules as the single-argument overload below, but with fixed magnitudes instead of
        // the NiuXihsu and UpXishu multipliers.
        if (!ForeWheelInland && !BackWheelInland && angle < reviseMaxAngel && angle > -reviseMaxAngel)
        {
            if (angle > 15)
            {
                CarBody.AddTorque(-Mathf.Min(reviseAngleForce, angle));
            }
            else if (angle < -15)
            {
                CarBody.AddTorque(-Mathf.Max(-reviseAngleForce, angle));
            }
        }
        else
        {
            if (angle > 15)
            {
                if (angle < 55)
                {
                    CarBody.AddTorque(-15);
                }
                else
                {
                    CarBody.AddTorque(-Mathf.Min(80, angle));
                }
            }
            else if (angle < -15)
            {
                if (angle > -55)
                {
                    CarBody.AddTorque(15);
                }
                else
                {
                    CarBody.AddTorque(-Mathf.Max(-80, angle));
                }
            }

            if (angle > 90 || angle < -90)
            {
                CarBody.AddRelativeForce(-Vector3.up * Forcre);
            }
        }
    }

    private void AngleBackMothod(float angle)
    {
        // When fully airborne within ±reviseMaxAngel, the torque toward level is capped by
        // reviseAngleForce: 40 degrees gives -40, and 70 gives -50 with the default 50. Within ±15
        // degrees nothing is applied.
        if (!ForeWheelInland && !BackWheelInland && angle < reviseMaxAngel && angle > -reviseMaxAngel)
        {
            if (angle > 15)
            {
                CarBody.AddTorque(-Mathf.Min(reviseAngleForce, angle));
            }
            else if (angle < -15)
            {
                CarBody.AddTorque(-Mathf.Max(-reviseAngleForce, angle));
            }
        }
        else
        {
            // When grounded or tilted past the airborne limit, tilts from 15 to 55 get a fixed 15
            // torque and reset the multipliers to 0.7. Steeper tilts get up to 80·NiuXihsu: at 100
            // degrees with 0.7 that is -56.
            if (angle > 15)
            {
                if (angle < 55)
                {
                    NiuXihsu = 0.7f;
                    UpXishu = 0.7f;
                    CarBody.AddTorque(-15);
                }
                else
                {
                    CarBody.AddTorque(-Mathf.Min(80 * NiuXihsu, angle));
                }
            }
            else if (angle < -15)
            {
                if (angle > -55)
                {
                    NiuXihsu = 0.7f;
                    UpXishu = 0.7f;
                    CarBody.AddTorque(15);
                }
                else
                {
                    CarBody.AddTorque(-Mathf.Max(-80 * NiuXihsu, angle));
                }
            }

            // Past 90 degrees the car's own down axis points partly upward in world space, so this
            // relative push, 100·0.7 = 70 by default, helps lift an overturned car.
            if (angle > 90 || angle < -90)
            {
                CarBody.AddRelativeForce(-Vector3.up * Forcre * UpXishu);
            }
        }
    }
}
