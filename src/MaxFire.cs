/*
 * Animates an exhaust flame by scaling this transform and by setting start size, start speed and
 * emission rate on each particle system in Ps. Start zeroes everything, then picks one loop. If
 * the root has an AutoCar, it halves the particles' alpha and runs AutoCarScalChange; otherwise it
 * reads the root CarParent and its rigidbody and runs NewScalChange. Both loops ease the values
 * each fixed step toward targets set by the car's state and speed. ScalChange, PsControl and
 * ShowFire read CarP and CarBody, which Start assigns only on the CarParent path.
 */
using UnityEngine;
using System.Collections;

public class MaxFire : MonoBehaviour {
    Rigidbody2D CarBody;//车的刚体
    CarParent CarP;//车的状态管理载体
    #region 
    //AutoCar
    AutoCar mAutoCar;
    Rigidbody2D mAutoCarBody;
    #endregion

    public ParticleSystem[] Ps;
    public float MaxScal = 2.0f;            //火的最大伸展
    public float MinScal = 0.7f;            //火的最小伸展量
    public float MaxPsScal = 0.15f;          //粒子最大伸展
    public float MinPsScal = 0.05f;          //粒子最小伸展量
    public float MaxPsSpeed = 4f;            //粒子最大运动速度
    public float MinPsSpeed = 2f;            //粒子最小运动速度
	public float MaxEmissate = 15f;			//发射器最大喷射速度
	public float MinEmissate = 5f;			//发射器最小喷射速度

    /// <summary>
    /// This is the lerp factor per fixed step. With a 0.02 s step it is 3 * 0.02 = 0.06, so each
    /// step closes 6% of the gap to the target.
    /// </summary>
    float Smooth = 3f;                       //平滑变速系数
    /// <summary>
    /// 初始化赋值
    /// </summary>
    void Start() {
        #region AutoCar
        mAutoCar = transform.root.GetComponent<AutoCar>();
        newInit();
        if (mAutoCar)//这里需要AutoCar赋值
        {
            mAutoCarBody = mAutoCar.CarBody;
            for (int i = 0; i < Ps.Length; i++)
            {
                // Auto car flames are drawn at half their start alpha.
                Ps[i].startColor = new Color(Ps[i].startColor.r, Ps[i].startColor.g, Ps[i].startColor.b, Ps[i].startColor.a * 0.5f);
            }
            StartCoroutine(AutoCarScalChange());
            // The return keeps the CarParent lookup from running on auto cars.
            return;
        }
        #endregion
        CarP = transform.root.GetComponent<CarParent>();
        CarBody = CarP.GetComponent<Rigidbody2D>();
        StartCoroutine(NewScalChange());
    }
    /// <summary>
    /// 火焰改变伸展
    /// </summary>
    /// <returns></returns>
    IEnumerator ScalChange() {
        while (true) {
            if (CarP.carmovestate == CarMoveState.LeftMove || CarP.carmovestate == CarMoveState.RightMove)//处于前进状态
            {
                PsControl(0, 0, 0);
                // Scale is speed over MaxSpeed - 2, times MaxScal, clamped to [MinScal, MaxScal].
                // With MaxSpeed 20 and x velocity 9 it is 9 / 18 * 2 = 1.0.
                float Scal = Mathf.Abs(CarBody.velocity.x) / (CarP.MaxSpeed - 2f) * MaxScal;
                if (Scal >= MaxScal) {
                    Scal = MaxScal;
                } else if (Scal <= MinScal) {
                    Scal = MinScal;
                }
                transform.localScale = new Vector3(Scal, Scal, 0);
            } else {
                // When the car is not moving, the flame eases down toward the minimums instead of
                // jumping, so it never disappears in this loop.
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(MinScal, MinScal, 0), Smooth * Time.fixedDeltaTime);
                for (int i = 0; i < Ps.Length; i++) {
                    Ps[i].startSize = Mathf.Lerp(Ps[i].startSize, MinPsScal, Smooth * Time.fixedDeltaTime);
                    Ps[i].startSpeed = Mathf.Lerp(Ps[i].startSpeed, MinPsSpeed, Smooth * Time.fixedDeltaTime);
                    Ps[i].emissionRate = Mathf.Lerp(Ps[i].emissionRate, MinEmissate, Smooth * Time.fixedDeltaTime);

                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    /// <summary>
    /// PS控制赋值
    /// </summary>
    void PsControl(float Scal = 0, float speed = 0, float EmitSpeed = 0) {
        // The three particle values share the same speed fraction and are clamped separately. With
        // MaxSpeed 20 and x velocity 9 the fraction is 0.5, giving speed 2, size 0.075 and
        // emission 7.5.
        speed = Mathf.Abs(CarBody.velocity.x) / (CarP.MaxSpeed - 2f) * MaxPsSpeed;
        Scal = Mathf.Abs(CarBody.velocity.x) / (CarP.MaxSpeed - 2f) * MaxPsScal;
		EmitSpeed = Mathf.Abs (CarBody.velocity.x) / (CarP.MaxSpeed - 2f) * MaxEmissate;
        if (speed >= MaxPsSpeed) {
            speed = MaxPsSpeed;
        } else if (speed <= MinPsSpeed) {
            speed = MinPsSpeed;
        }
        if (Scal >= MaxPsScal) {
            Scal = MaxPsScal;
        } else if (Scal <= MinPsScal) {
            Scal = MinPsScal;
        }
        if (EmitSpeed >= MaxEmissate) {
			EmitSpeed = MaxEmissate;
        }else if(EmitSpeed <= MinEmissate)
        {
			EmitSpeed = MinEmissate;
        }
        for (int i = 0; i < Ps.Length; i++) {
            Ps[i].startSize = Scal;//大小
            Ps[i].startSpeed = speed;//发射速度
            Ps[i].emissionRate = EmitSpeed;	//发射折射率
        }
    }
    /// <summary>
    /// 新的火焰控制方式
    /// </summary>
    /// <returns></returns>
    IEnumerator NewScalChange() {
        // This halving factor applies to every target while the car is near its top speed.
        float xishu = 1;
        while (true) {
            if (CarP.carmovestate == CarMoveState.RightMove || CarP.carmovestate == CarMoveState.LeftMove) {
                // At or above MaxSpeed - 8, for example 12 with MaxSpeed 20, the flame targets
                // drop to half their maximum.
                if (Mathf.Abs(CarBody.velocity.x) >= CarP.MaxSpeed - 8) {
                    xishu = 0.5f;
                } else {
                    xishu = 1;
                }
                // Lerping toward the target keeps the flame from snapping when the factor switches
                // between 1 and 0.5.
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(MaxScal * xishu, MaxScal * xishu, 0), Smooth * Time.fixedDeltaTime);
                for (int i = 0; i < Ps.Length; i++) {
                    Ps[i].startSize = Mathf.Lerp(Ps[i].startSize, MaxPsScal * xishu, Smooth * Time.fixedDeltaTime);
                    Ps[i].startSpeed = Mathf.Lerp(Ps[i].startSpeed, MaxPsSpeed * xishu, Smooth * Time.fixedDeltaTime);
                    Ps[i].emissionRate = Mathf.Lerp(Ps[i].emissionRate, MaxEmissate * xishu, Smooth * Time.fixedDeltaTime);
                }

            } else {
                // Any state other than left or right move fades the flame and all particle values
                // toward zero.
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), Smooth * Time.fixedDeltaTime);
                for (int i = 0; i < Ps.Length; i++) {
                    Ps[i].startSize = Mathf.Lerp(Ps[i].startSize, 0, Smooth * Time.fixedDeltaTime);
                    Ps[i].startSpeed = Mathf.Lerp(Ps[i].startSpeed, 0, Smooth * Time.fixedDeltaTime);
                    Ps[i].emissionRate = Mathf.Lerp(Ps[i].emissionRate, 0, Smooth * Time.fixedDeltaTime);

                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    /// <summary>
    /// AutoCar的方式
    /// </summary>
    /// <returns></returns>
    IEnumerator AutoCarScalChange()
    {
        float xishu = 1;
        while (true)
        {
            // The auto car counts as driving in every state except Idle, StartIdle and
            // LoseControl.
            if (mAutoCar.carmovestate != AutoCarMoveState.Idle&&mAutoCar.carmovestate!=AutoCarMoveState.StartIdle && mAutoCar.carmovestate!=AutoCarMoveState.LoseControl)
            {
                if (Mathf.Abs(mAutoCarBody.velocity.x) >= mAutoCar.MaxSpeed - 8)
                {
                    xishu = 0.5f;
                }
                else
                {
                    xishu = 1;
                }
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(MaxScal * xishu, MaxScal * xishu, 0), Smooth * Time.fixedDeltaTime);
                for (int i = 0; i < Ps.Length; i++)
                {
                    Ps[i].startSize = Mathf.Lerp(Ps[i].startSize, MaxPsScal * xishu, Smooth * Time.fixedDeltaTime);
                    Ps[i].startSpeed = Mathf.Lerp(Ps[i].startSpeed, MaxPsSpeed * xishu, Smooth * Time.fixedDeltaTime);
                    Ps[i].emissionRate = Mathf.Lerp(Ps[i].emissionRate, MaxEmissate * xishu, Smooth * Time.fixedDeltaTime);
                }
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), Smooth * Time.fixedDeltaTime);
                for (int i = 0; i < Ps.Length; i++)
                {
                    Ps[i].startSize = Mathf.Lerp(Ps[i].startSize, 0, Smooth * Time.fixedDeltaTime);
                    Ps[i].startSpeed = Mathf.Lerp(Ps[i].startSpeed, 0, Smooth * Time.fixedDeltaTime);
                    Ps[i].emissionRate = Mathf.Lerp(Ps[i].emissionRate, 0, Smooth * Time.fixedDeltaTime);

                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void newInit() {
        // Starting from zero lets the flame grow in through the lerps instead of appearing at full
        // size.
        transform.localScale = Vector3.zero;
        for (int i = 0; i < Ps.Length; i++) {
            Ps[i].startSize =0;
            Ps[i].startSpeed =0;
            Ps[i].emissionRate = 0;
        }
    }
    /// <summary>
    /// 火焰粒子的显示效果
    /// </summary>
    public void ShowFire() {
        // Below MaxSpeed - 5 the flame grows toward MaxScal at factor 10 per fixed step; at higher
        // speed it shrinks to zero at factor 5.
        if (Mathf.Abs(CarBody.velocity.x) < CarP.MaxSpeed - 5f) {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(MaxScal, MaxScal, 0), 10 * Time.fixedDeltaTime);
        } else {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), 5 * Time.fixedDeltaTime);
        }
    }
}
