/*
 * Sets a particle system's emission from the speed of the scene's CarParent car, found with
 * FindObjectOfType rather than from this object's root. On an auto car it therefore follows that
 * car's speed, and only its alpha is halved. Each fixed step it sets emission from speed while the
 * car moves left or right, and otherwise eases it toward MinEmitSpeed.
 */
using UnityEngine;
using System.Collections;

public class PaoPaoFire : MonoBehaviour {
    CarParent CarP;
    Rigidbody2D CarBody;
    ParticleSystem Ps;
    public int Depth = 33;
    public float MaxEmitSpeed = 10;
    public float MinEmitSpeed = 3;
    AutoCar mAuto;
	// Use this for initialization
	void Start () {
        Ps = GetComponent<ParticleSystem>();
        //粒子渲染器
        Ps.GetComponent<Renderer>().sortingOrder = Depth;
        CarP = FindObjectOfType<CarParent>();
        CarBody = CarP.GetComponent<Rigidbody2D>();
        mAuto = transform.root.GetComponent<AutoCar>();
        if(mAuto)//这个需要自动车赋值
        {
            Ps.startColor = new Color(Ps.startColor.r, Ps.startColor.g, Ps.startColor.b, Ps.startColor.a * 0.5f);
        }
        StartCoroutine(PsPlay());
	}
    IEnumerator PsPlay()
    {
        while (true)
        {
            if (CarP.carmovestate == CarMoveState.LeftMove || CarP.carmovestate == CarMoveState.RightMove)
            {
                PsControl();
            }
            else
            {
                Ps.emissionRate = Mathf.Lerp(Ps.emissionRate, MinEmitSpeed, 5* Time.fixedDeltaTime);
            }
            yield return new WaitForFixedUpdate();
        }
    }
    void PsControl(float EmitSpeed =0)
    {
        // With MaxSpeed 21 and x velocity 10, this gives 10 / 20 * 10 = 5, which is inside the [3,
        // 10] clamp.
        EmitSpeed = Mathf.Abs(CarBody.velocity.x) / (CarP.MaxSpeed -1) * MaxEmitSpeed;
 
        if (EmitSpeed >= MaxEmitSpeed)
        {
            EmitSpeed = MaxEmitSpeed;
        }
        else if (EmitSpeed <= MinEmitSpeed)
        {
            EmitSpeed = MinEmitSpeed;
        }
        Ps.emissionRate = EmitSpeed;
    }
}
