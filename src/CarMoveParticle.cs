/*
 * Drives a car's ground smoke. Trigger callbacks track whether the car touches layer 10 ground and
 * whether it is in Water or Soil. A coroutine started in Start reads those flags each fixed step
 * and emits smoke only on ground, out of water, while the root CarParent is in a moving state.
 */
using UnityEngine;
using System.Collections;

public class CarMoveParticle : MonoBehaviour {
    CarParent mcar;//车的状态管理载体
    CameraFollowCar mCamera;
    bool mIsPlaySmoke = false;
    bool mInWater = false;
    private float mCarMaxSpeed = 20f;
    ParticleSystem mPs;
    private int Sorter = 60;
    public static float Rate = 60f;

    void Start()
    {
        mcar = transform.root.GetComponent<CarParent>();
        mPs = GetComponentInChildren<ParticleSystem>();
        // MaxSpeed is copied once here, so later changes to the car's max speed do not affect the
        // smoke rate.
        mCarMaxSpeed = mcar.MaxSpeed;
        StartCoroutine(CarMoveParticleControl());
        mPs.GetComponent<Renderer>().sortingOrder = Sorter;
        mCamera = FindObjectOfType<CameraFollowCar>();
        mPs.startColor = mCamera.moveSmokeColor;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 10)//平地层
        {
            mIsPlaySmoke = true;
        }
        if(other.CompareTag("Water") || other.CompareTag("Soil"))
        {
            mInWater = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 10)
        {
            mIsPlaySmoke = false;
        }
        if (other.CompareTag("Water") || other.CompareTag("Soil"))
        {
            mInWater = false;
        }
    }

    IEnumerator CarMoveParticleControl()
    {
        while (true)
        {
            if (mIsPlaySmoke && !mInWater)
            {
                if (mcar.carmovestate == CarMoveState.RightMove ||
                    mcar.carmovestate == CarMoveState.LeftMove ||
                    mcar.carmovestate == CarMoveState.AutoMove
                )
                {
                    if (!mPs.enableEmission)
                    {
                        mPs.enableEmission = true;
                    }

                    // Emission scales with horizontal speed as a fraction of max speed. With Rate
                    // 60, max speed 20 and x velocity -10, the rate is 60 * 10 / 20 = 30.
                    mPs.emissionRate = Rate * Mathf.Abs(mcar.CarBody.velocity.x) / mCarMaxSpeed;
                }
                else
                {
                    mPs.enableEmission = false;
                }
            }
            else
            {
                mPs.enableEmission = false;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
