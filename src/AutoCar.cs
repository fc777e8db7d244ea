/*
 * Drives a computer-controlled car that keeps pace with the CarParent found in the scene, using
 * carmovestate as a state machine that each physics step may change. Start reads the rigidbody,
 * wheels, wheel triggers and smoke emitters, then copies speed and force limits from the
 * CarParent. Each FixedUpdate runs three steps in order. ThroughThing picks or keeps a state from
 * speed, timers and the horizontal gap to the CarParent. When LandAngleSumlate is on,
 * upright-correcting torque is applied next. AutoCarMove then applies the motion for the current
 * state. BackWheelInland and ForeWheelInland are set by trigger callbacks and gate most of the
 * forces.
 */
using UnityEngine;
using System.Collections;

public class AutoCar : MonoBehaviour
{
    public AutoEnviormentState enviormentstate;
    /// <summary>
    /// Starting state. StartIdleMove holds the car here until the CarParent's body moves faster
    /// than 10 on x, or until this car is more than 5 units to the CarParent's left.
    /// </summary>
    public AutoCarMoveState carmovestate = AutoCarMoveState.StartIdle;
    [HideInInspector]
    public Transform MassCenter;
    [HideInInspector]
    public Rigidbody2D CarBody;
    [Tooltip("wheel[0] 为左轮胎 Wheel[1] 为右轮胎")]
    public GameObject[] Wheels;
    private CarParent mCp;
    private Transform mCpTs;
    protected float[] WheelRadius;
    protected Rigidbody2D[] WheelRg;
    private bool IsUp;

    /// <summary>
    /// GetPlayerData overwrites this and the next three limits from the CarParent in Start, so
    /// values set here are replaced once the car starts.
    /// </summary>
    public float MinAngularVelocity = 360;
    public float MaxAngularVelocity = 1000;
    public float MaxForce = 50;
    public float MaxSpeed = 30;
    public float ForwardForce = 10;
    public float BackForce = 10;
    /// <summary>
    /// Scales the paired pushes in StartIdleMove, IdleMove and DrafCar. Each pair pushes the body
    /// one way at a point and a wheel the opposite way.
    /// </summary>
    public float DragForceSmooth = 10;
    public bool LandAngleSumlate = true;
    /// <summary>
    /// Caps the corrective torque applied while both wheels are off the ground.
    /// </summary>
    public float reviseAngleForce = 50;
    [HideInInspector]
    public float reviseMaxAngel = 85;
    public float Forcre = 100;
    public bool IsLowCar;
    public float UpMoveForce = 3500;
    Transform ForwardPoint;
    Transform BackPoint;
    float NiuXihsu = 0.6f;
    Collider2D[] Collider2Ds;
    public float BreakCartimer = 0;
    public float IdleCarTime = 0;
    float drafCarTime = 0;
    public float AlreadyBreakTime = 0;
    /// <summary>
    /// mAutoDargrTime counts time spent nearly stopped, and mAutoBackTime counts time spent moving.
    /// ThroughThing resets each one while the other runs.
    /// </summary>
    float mAutoDargrTime = 0;
    float mAutoBackTime = 0;
    float mLeftMoveTime = 0;
    protected GameObject LeftWheelTrigger;
    protected GameObject RightWheelTrigger;
    /// <summary>
    /// BackWheelInland follows the left wheel trigger and ForeWheelInland follows the right one.
    /// Both are updated in callbacks registered by InitCarData.
    /// </summary>
    public bool BackWheelInland = false;
    public bool ForeWheelInland = false;
    ParticleSystem LeftPs;
    ParticleSystem RightPs;
    /// <summary>
    /// Holds the rigidbody's own centre of mass, read before InitCarData replaces it with the
    /// Masscenter position.
    /// </summary>
    public Vector3 DefaultCenter;
    public bool InSpring = false;
    private AudioSource carmoveaudio;
    /// <summary>
    /// The order matters. DefaultCenter must be read before InitCarData moves the centre of mass,
    /// and GetPlayerData needs the CarParent that FixedUpdate later uses through mCpTs and mCp.
    /// </summary>
    public void Start()
    {
        CarBody = GetComponent<Rigidbody2D>();
        DefaultCenter = CarBody.centerOfMass;
        InitCarData();
        // Every child sprite gets half alpha, so the car draws semi-transparent.
        SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < sr.Length; i++)
        {
            sr[i].color = new Color(1, 1, 1, 0.5f);
        }
        GetPlayerData();
    }
    /// <summary>
    /// Requires a CarParent in the scene. FindObjectOfType returns null when there is none, and the
    /// next line would then throw.
    /// </summary>
    private void GetPlayerData()
    {
        mCp = FindObjectOfType<CarParent>();
        mCpTs = mCp.transform;
        MinAngularVelocity = mCp.MinAngularVelocity;
        // Example: with CarParent limits 1000, 50 and 30, a low car gets 950 angular velocity, 30
        // force and 25 speed.
        if (IsLowCar)
        {
            MaxAngularVelocity = mCp.MaxAngularVelocity - 50;
            MaxForce = mCp.MaxForce - 20;
            MaxSpeed = mCp.MaxSpeed - 5;

        }
        else
        {
            MaxAngularVelocity = mCp.MaxAngularVelocity;
            MaxForce = mCp.MaxForce;
            MaxSpeed = mCp.MaxSpeed;
        }
    }
    /// <summary>
    /// GameObject.Find searches the whole scene by name, while transform.Find only looks at this
    /// car's direct children. Each name must exist, or the later GetComponent and event calls
    /// throw.
    /// </summary>
    protected void InitCarData()
    {
        LeftWheelTrigger = GameObject.Find("WheelTriggerLeft");
        RightWheelTrigger = GameObject.Find("WheelTriggerRight");
        MassCenter = transform.Find("Masscenter");
        ForwardPoint = transform.Find("Forward");
        BackPoint = transform.Find("Backward");

        // Stay sets the flag again on every physics step while anything not tagged SkyMove touches
        // the trigger, and Exit clears it. If two colliders overlap and one leaves, the flag reads
        // false until the next Stay callback.
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerStay2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove")
            {
                BackWheelInland = true;
            }
        };
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerExit2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove")
            {
                BackWheelInland = false;
            }
        };
        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerStay2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove")
            {
                ForeWheelInland = true;
            }
        };
        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerExit2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove")
            {
                ForeWheelInland = false;
            }
        };
        Collider2Ds = GetComponentsInChildren<Collider2D>();
        CarBody = GetComponent<Rigidbody2D>();
        // Moves the body's centre of mass to the Masscenter child's local position.
        CarBody.centerOfMass = MassCenter.localPosition;
        WheelRadius = new float[Wheels.Length];
        WheelRg = new Rigidbody2D[Wheels.Length];
        for (int i = 0; i < WheelRadius.Length; i++)
        {
            WheelRadius[i] = Wheels[i].GetComponent<CircleCollider2D>().radius;
            WheelRg[i] = Wheels[i].GetComponent<Rigidbody2D>();
            // Wheels start with rotation locked. CarNormalMove and LeftMove unlock it, and DrafCar
            // sets it from its argument.
            WheelRg[i].fixedAngle = true;
        }
        LeftPs = transform.Find("LeftSmoke").GetComponent<ParticleSystem>();
        RightPs = transform.Find("RightSmoke").GetComponent<ParticleSystem>();
    }


    /// <summary>
    /// The state is decided first, so the angle correction and AutoCarMove act on this step's
    /// state.
    /// </summary>
    private void FixedUpdate()
    {
        ThroughThing();
        if (LandAngleSumlate)
        {
            AngleBackMothod(GetAngel());
        }
        AutoCarMove();
    }
    private void AutoCarMove()
    {
        // Example with MaxSpeed 30 and MaxForce 50: Normal caps x speed at 25 with force 50,
        // AddSpeed caps at 38 with 70, and ReduceSpeed caps at 22 with 30. States without a case
        // apply no drive.
        switch (carmovestate)
        {
            case AutoCarMoveState.Normal:
                CarNormalMove(MaxSpeed - 5,MaxForce);
                break;
            case AutoCarMoveState.AddSpeed:
                CarNormalMove(MaxSpeed+8, MaxForce + 20);
                break;
            case AutoCarMoveState.ReduceSpeed:
                CarNormalMove(MaxSpeed-8, MaxForce - 20);
                break;
            case AutoCarMoveState.BreakDown:
                BreakDown();
                break;
            case AutoCarMoveState.Idle:
                IdleMove();
                break;
            case AutoCarMoveState.StartIdle:
                StartIdleMove();
                break;
            case AutoCarMoveState.LoseControl:
                DrafCar();
                break;
            case AutoCarMoveState.LeftMove:
                LeftMove();
                break;
            default:
                break;
        }
    }
    private void StartIdleMove()
    {
        // drafCarTime is shared with IdleMove, so one pulse fires per 0.5 s of accumulated fixed
        // time across both states.
        drafCarTime += Time.fixedDeltaTime;
        if (drafCarTime >= 0.5f)
        {
            drafCarTime = 0;
            CarBody.AddForceAtPosition(-transform.up * 8 * DragForceSmooth, BackPoint.position);
            WheelRg[0].AddForce(transform.up * 8 * DragForceSmooth);
        }

        if (mCp.CarBody.velocity.x > 10 || GetDistance() < -5)
        {
            carmovestate = AutoCarMoveState.Normal;
        }
    }
    /// <summary>
    /// Drives toward +x with negative (clockwise) wheel torque. It adds nothing once wheel 0 spins
    /// past -MaxAngularVelocity or the body's x speed reaches Maxspeed. With both wheels airborne,
    /// the force is halved.
    /// </summary>
    private void CarNormalMove(float Maxspeed,float MaxForce)
    {
        float force = MaxForce;
        if (WheelRg[0].angularVelocity < -MaxAngularVelocity)
        {
            return;
        }
        if (CarBody.velocity.x >= Maxspeed)
        {
            return;
        }
        if (BackWheelInland == false && ForeWheelInland == false)
        {
            force = MaxForce / 2;
        }
        // A wheel turning slower than the minimum, or backwards, is snapped to the minimum
        // clockwise speed. Example: with MinAngularVelocity 360, a wheel at -100 becomes -360, and
        // so does the other wheel.
        if (WheelRg[0].angularVelocity > -MinAngularVelocity)
        {
            WheelRg[0].angularVelocity = -MinAngularVelocity;
            WheelRg[1].angularVelocity = -MinAngularVelocity;
        }
        
        // When the front wheel is grounded, it pushes the body at ForwardPoint along its up axis
        // and wheel 1 the opposite way.
        if (ForeWheelInland)
        {
            CarBody.AddForceAtPosition(transform.up * ForwardForce, ForwardPoint.position);
            WheelRg[1].AddForce(-transform.up * ForwardForce);
        }
        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = false;
            // Torque is force divided by radius. Example: force 50 on a wheel of radius 0.5 gives
            // -100.
            WheelRg[i].AddTorque(-force / WheelRadius[i]);
            WheelRg[i].angularDrag = 0;
        }
    }
    /// <summary>
    /// Mirrors CarNormalMove toward -x. It uses wheel 1 for the spin checks and the back wheel for
    /// the paired push. The timer is updated before the early returns, so it keeps counting even
    /// while no drive is applied.
    /// </summary>
    protected virtual void LeftMove()
    {
        mLeftMoveTime += Time.fixedDeltaTime;
        // After more than 5 s of accumulated time, the state returns to Normal. CarStateDecide
        // also resets this timer whenever it runs.
        if (mLeftMoveTime > 5)
        {
            mLeftMoveTime = 0;
            carmovestate = AutoCarMoveState.Normal;
        }
        float force = MaxForce;
        if (WheelRg[1].angularVelocity > MaxAngularVelocity)
        {
            return;
        }
        if (CarBody.velocity.x <= -MaxSpeed)
        {
            return;
        }
        if (BackWheelInland == false && ForeWheelInland == false)
        {
            force = MaxForce / 2;
        }
        if (WheelRg[1].angularVelocity < MinAngularVelocity)
        {
            WheelRg[0].angularVelocity = MinAngularVelocity;
            WheelRg[1].angularVelocity = MinAngularVelocity;
        }
        if (BackWheelInland)
        {
            CarBody.AddForceAtPosition(transform.up * BackForce, BackPoint.position);
            WheelRg[0].AddForce(-transform.up * BackForce); ;
        }
        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = false;
            WheelRg[i].AddTorque(force / WheelRadius[i]);
            WheelRg[i].angularDrag = 0;
        }
    }
    protected virtual void IdleMove()
    {
        // Only acts when the car is nearly stopped (|x speed| ≤ 0.5) with both wheels grounded.
        if (Mathf.Abs(CarBody.velocity.x) <= 0.5f && BackWheelInland == true && ForeWheelInland == true)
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
    private void CarStateDecide()
    {
        // These three states are never changed here.
        if (carmovestate == AutoCarMoveState.StartIdle || carmovestate == AutoCarMoveState.LoseControl || carmovestate == AutoCarMoveState.BreakDown)
        {
            return;
        }

        // Bands by gap to the CarParent: -10 to 10 gives Normal, below -23 gives AddSpeed, above
        // 50 gives Idle, and above 20 gives ReduceSpeed. Gaps of -23 to -10 or 10 to 20 keep the
        // current state. Example: -15 keeps the state, and 30 gives ReduceSpeed.
        float distance = GetDistance();
        if (distance >= -10 && distance <= 10)
        {
            carmovestate = AutoCarMoveState.Normal;
        }
        else if (distance < -23)
        {
            carmovestate = AutoCarMoveState.AddSpeed;
        }
        else if (distance > 50)
        {
            carmovestate = AutoCarMoveState.Idle;
        }
        else if (distance > 20)
        {
            carmovestate = AutoCarMoveState.ReduceSpeed;
        }
        mLeftMoveTime = 0;
    }

    public void PlayGragPs()
    {
        // Each smoke emitter starts only when its side is grounded and it has stopped, so repeated
        // calls do not restart a playing emitter.
        if (Mathf.Abs(CarBody.velocity.x) > 8)
        {
            if (BackWheelInland)
            {
                if (LeftPs.isStopped)
                {
                    LeftPs.Play();
                }
            }
            if (ForeWheelInland)
            {
                if (RightPs.isStopped)
                {
                    RightPs.Play();
                }
            }
        }
    }
    void ThroughThing()
    {
        // Only the driving states (Normal, AddSpeed, ReduceSpeed, LeftMove) use the stuck and
        // moving timers. Every other state goes straight to CarStateDecide on each step.
        if (carmovestate != AutoCarMoveState.Idle && carmovestate != AutoCarMoveState.BreakDown && carmovestate != AutoCarMoveState.LoseControl && carmovestate != AutoCarMoveState.StartIdle)
        {
            // An x speed between -5 and 2 counts as stuck. After 3 s of this, the car switches to
            // LeftMove unless enviormentstate is UpRode.
            if (CarBody.velocity.x < 2 && CarBody.velocity.x > -5)
            {
                mAutoBackTime = 0;
                mAutoDargrTime += Time.fixedDeltaTime;
                if (mAutoDargrTime >= 3)
                {
                    if (enviormentstate != AutoEnviormentState.UpRode)
                    {
                        carmovestate = AutoCarMoveState.LeftMove;
                    }
                }
            }
            else
            {
                mAutoDargrTime = 0;
                mAutoBackTime += Time.fixedDeltaTime;
                // After 3 s of continuous movement, the state is re-decided on every following
                // step until the car slows again.
                if (mAutoBackTime >= 3)
                {
                    CarStateDecide();
                }
            }
        }
        else
        {
            CarStateDecide();
        }
    }

    /// <summary>
    /// Positive when this car is to the right of the CarParent. Example: car at x 40 and parent at
    /// 25 gives 15.
    /// </summary>
    private float GetDistance()
    {
        return transform.position.x - mCpTs.position.x;
    }

    /// <summary>
    /// Leaves BreakDown for Normal once the tilt is back within plus or minus 30 degrees.
    /// </summary>
    protected virtual void BreakDown()
    {
        float angle = GetAngel();
        if (angle <= 30 & angle >= -30)
        {
            carmovestate = AutoCarMoveState.Normal;
        }
    }
    /// <summary>
    /// Sets wheel rotation lock from IsDraf, then brakes against the direction of travel. The push
    /// grows with speed: x speed -6 with DragForceSmooth 10 gives 60 at BackPoint.
    /// </summary>
    protected virtual void DrafCar(bool IsDraf = true)
    {
        for (int i = 0; i < WheelRg.Length; i++)
        {
            WheelRg[i].fixedAngle = IsDraf;
        }
        if (CarBody.velocity.x <= -2 && BackWheelInland)
        {
            float drag = Mathf.Abs(CarBody.velocity.x);
            CarBody.AddForceAtPosition(-transform.up * drag * DragForceSmooth, BackPoint.position);
            WheelRg[0].AddForce(transform.up * drag * DragForceSmooth);
        }
        else if (CarBody.velocity.x >= 2 && ForeWheelInland)
        {
            float drag = Mathf.Abs(CarBody.velocity.x);
            CarBody.AddForceAtPosition(-transform.up * drag * DragForceSmooth, ForwardPoint.position);
            WheelRg[1].AddForce(transform.up * drag * DragForceSmooth);
        }
    }

    /// <summary>
    /// Applies to every pair of this car's colliders (captured by InitCarData) and the given
    /// colliders, so it only works after Start. Passing false restores the collisions.
    /// </summary>
    public void IgnoreCollider(bool Ignore = true, params Collider2D[] collider)
    {
        for (int i = 0; i < Collider2Ds.Length; i++)
        {
            for (int j = 0; j < collider.Length; j++)
            {
                Physics2D.IgnoreCollision(Collider2Ds[i], collider[j], Ignore);
            }
        }
    }
    /// <summary>
    /// Coroutine that pushes the body with force once per fixed step until timer passes Maxtime.
    /// IsUp stops a second call from pushing while one is running.
    /// </summary>
    public IEnumerator carUpMove(float Maxtime, Vector2 force)
    {
        if (IsUp == false)
        {
            float timer = 0f;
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
    void AngelComeback()
    {
        float angle = GetAngel();
        AngleBackMothod(angle);
    }
    /// <summary>
    /// Maps the 0 to 360 local z rotation to -180 to 180. Example: 350 becomes -10 and 190 becomes
    /// -170.
    /// </summary>
    public float GetAngel()
    {

        float angle = transform.localEulerAngles.z;
        if (angle > 180)
        {
            angle -= 360;
        }
        return angle;
    }
    //超过一定角度破平

    protected void AngelControl(float angle)
    {
        //实现倒立破平
        if ((angle > 120 || angle <= -120) && Mathf.Abs(CarBody.velocity.x) <= 1.5f && BackWheelInland == false && ForeWheelInland == false)
        {
            if (carmovestate != AutoCarMoveState.BreakDown)
            {
                carmovestate = AutoCarMoveState.BreakDown;
            }
            AlreadyBreakTime = 0;
            BreakCartimer += Time.deltaTime;
            if (BreakCartimer >= 1.2f)
            {
                if (angle > 25 || angle < -25)
                {
                    CarBody.AddForce(Vector2.up * CarBody.mass * 15);
                    CarBody.AddTorque(-angle * 1.2f);
                }
            }
        }
        else if ((angle > 120 || angle <= -120) && Mathf.Abs(CarBody.velocity.x) <= 1.5f)
        {
            if (carmovestate != AutoCarMoveState.BreakDown)
            {
                carmovestate = AutoCarMoveState.BreakDown;
            }
            AlreadyBreakTime = 0;
            BreakCartimer += Time.deltaTime;
            if (BreakCartimer >= 1.2f)
            {
                if (angle > 25 || angle < -25)
                {
                    CarBody.AddForce(Vector2.up * CarBody.mass * 15);
                    CarBody.AddTorque(-angle * 1.2f);
                }
            }
        }
        //实现车轮粘死
        else if ((angle > 80 || angle < -80) && Mathf.Abs(CarBody.velocity.x) < 0.8f && (BackWheelInland == true || ForeWheelInland == true))
        {
            BreakCartimer = 0;
            AlreadyBreakTime += Time.deltaTime;
            if (AlreadyBreakTime >= 1.5f)
            {
                if (angle > 25 || angle < -25)
                {
                    CarBody.AddForce(Vector2.up * CarBody.mass * 15);
                    CarBody.AddTorque(-angle * 1.2f);
                }
            }
        }
        else if (angle > 50 && BackWheelInland == true && Mathf.Abs(CarBody.velocity.x) > 1.5f && ForeWheelInland == false)
        {
            IdleCarTime += Time.deltaTime;
            if (IdleCarTime >= 0.5f)
            {
                CarBody.AddTorque(-angle * 5);
            }
        }
        else if (angle < -50 && BackWheelInland == false && Mathf.Abs(CarBody.velocity.x) > 1.5f && ForeWheelInland == true)
        {
            IdleCarTime += Time.deltaTime;
            if (IdleCarTime >= 0.5f)
            {
                CarBody.AddTorque(-angle * 5);
            }
        }
        else
        {
            AlreadyBreakTime = 0;
            IdleCarTime = 0;
            BreakCartimer = 0;
        }
    }
    /// <summary>
    /// Called for tilts of 120 degrees or more either way. At x speed of 1.5 or less, it enters
    /// BreakDown. After 1.2 s of accumulated time, it lifts with 15 × mass each step and turns
    /// back. Example: angle 150 gives torque -180.
    /// </summary>
    void AutoCarBreak(float angle)
    {
        if ((Mathf.Abs(CarBody.velocity.x) <= 1.5f))
        {
            if (carmovestate != AutoCarMoveState.BreakDown)
            {
                carmovestate = AutoCarMoveState.BreakDown;
            }
            BreakCartimer += Time.deltaTime;
            if (BreakCartimer >= 1.2f)
            {
                CarBody.AddForce(Vector2.up * CarBody.mass * 15);
                CarBody.AddTorque(-angle * 1.2f);
            }
        }
    }
    void DropAudio()
    {
        Collider2DEvent.Get(LeftWheelTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove" || other.name!="Start" || GetComponent<Renderer>().isVisible == false)
            {
                if (!ForeWheelInland)
                {
                    App.MgrAudio.Play("car_truck_lading", false, 1, 1);
                }
                return;
            }
        };
        Collider2DEvent.Get(RightWheelTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag != "SkyMove" || other.name != "Start" || GetComponent<Renderer>().isVisible == false)
            {
                if (!BackWheelInland)
                {
                    App.MgrAudio.Play("car_truck_lading", false, 1, 1);
                }
                return;
            }
        };
    }
    void AngleBackMothod(float angle, bool isMethod1)
    {
        //移动角度回正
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
            //倒置防护
            if (angle > 90 || angle < -90)
            {
                CarBody.AddRelativeForce(-Vector3.up * Forcre);
            }
        }
    }
    /// <summary>
    /// Tilts beyond plus or minus 120 go to AutoCarBreak. Inside that range, BreakCartimer is
    /// reset, and torque opposes any tilt beyond the 15 degree dead band.
    /// </summary>
    void AngleBackMothod(float angle)
    {
        if (angle <= -120 || angle >= 120)
        {
            AutoCarBreak(angle);
        }
        else
        {
            BreakCartimer = 0;
            //移动角度回正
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
                // Grounded or steep tilts of 15 to 55 degrees get a fixed 15. Above 55, torque
                // follows the angle up to 80. Example: 70 gives -70 and 100 gives -80.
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
                        // NiuXihsu starts at 0.6 and becomes 0.5 the first time this band is
                        // reached. Later steep negative tilts then cap at 40 instead of 48.
                        NiuXihsu = 0.5f;
                        CarBody.AddTorque(15);
                    }
                    else
                    {
                        CarBody.AddTorque(-Mathf.Max(-80 * NiuXihsu, angle));
                    }
                }
                //倒置防护
                if (angle > 90 || angle < -90)
                {
                    // For tilts past 90 degrees, pushes along the body's own down axis. Example:
                    // Forcre 100 with NiuXihsu 0.5 gives 50.
                    CarBody.AddRelativeForce(-Vector3.up * Forcre * NiuXihsu);
                }
            }
        }
    }

}
