/*
 * Applies water physics to cars inside this trigger. On entry it turns off the car's land tilt
 * correction; while the car stays, it shifts the centre of mass, pushes it horizontally and steers
 * its tilt toward a target angle; on exit it restores both. The player car follows its touch
 * state, tilting to ±30 degrees when driving and 0 otherwise. Cars tagged AutoPlayer drive right,
 * but one held at or below 2 units/s backs left from 1.5 s to 3 s and then drives right again. The
 * player's body and CarParent are cached on entry for Stay and Exit to reuse.
 */
using UnityEngine;

public class WaterMove : MonoBehaviour
{
    private Rigidbody2D CarBody;
    private CarParent CarP;

    public float AngleControl = 30;
    public float MaxAngelDis = 2;
    public float Smooth = 50;

    /// <summary>
    /// A single timer shared by every AutoPlayer car in this water.
    /// </summary>
    private float mSumTime;

    public float NiuForce = 5;

    /// <summary>
    /// Horizontal shift of the centre of mass from DefaultCenter, toward the direction of travel.
    /// </summary>
    public float offset = 0.1f;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Player))
        {
            CarBody = other.GetComponent<Rigidbody2D>();
            // CarParent is looked up scene-wide rather than taken from the entering collider.
            CarP = FindObjectOfType<CarParent>();
            CarP.LandAngleSumlate = false;
        }

        if (other.CompareTag(TagManager.AutoPlayer))
        {
            other.GetComponent<AutoCar>().LandAngleSumlate = false;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Player))
        {
            if (CarP.carmovestate == CarMoveState.RightMove)
            {
                // Driving right moves the centre of mass forward by offset, pushes with Smooth
                // only below MaxSpeed, and steers toward 30 degrees.
                CarBody.centerOfMass = new Vector3(CarP.DefaultCenter.x + offset, CarP.DefaultCenter.y, CarP.DefaultCenter.z);
                if (CarBody.velocity.x < CarP.MaxSpeed)
                {
                    CarBody.AddForce(Vector2.right * Smooth);
                }
                TurnToAngle(30);
            }
            else if (CarP.carmovestate == CarMoveState.LeftMove)
            {
                CarBody.centerOfMass = new Vector3(CarP.DefaultCenter.x - offset, CarP.DefaultCenter.y, CarP.DefaultCenter.z);
                if (CarBody.velocity.x > -CarP.MaxSpeed)
                {
                    CarBody.AddForce(Vector2.right * -Smooth);
                }
                TurnToAngle(-30);
            }
            else
            {
                // When not driving, the car gets its default centre and is steered level.
                CarBody.centerOfMass = CarP.DefaultCenter;
                TurnToAngle(0);
            }
        }

        if (other.CompareTag(TagManager.AutoPlayer))
        {
            var car = other.GetComponent<AutoCar>();
            if (car.carmovestate != AutoCarMoveState.Idle)
            {
                // While at or below 2 units/s the timer grows. From 1.5 s to 3 s the car backs
                // left, tilted to -30 degrees; from 3 s on it drives right again. Before 1.5 s it
                // also drives right.
                if (car.CarBody.velocity.x <= 2)
                {
                    mSumTime += Time.fixedDeltaTime;
                    if (mSumTime >= 1.5f)
                    {
                        if (mSumTime >= 3f)
                        {
                            car.CarBody.centerOfMass = new Vector3(car.DefaultCenter.x + offset, car.DefaultCenter.y, car.DefaultCenter.z);
                            if (car.CarBody.velocity.x < car.MaxSpeed)
                            {
                                car.CarBody.AddForce(Vector2.right * Smooth);
                            }
                            TurnToAngle(30, IsPlayer: false, car: car);
                        }
                        else
                        {
                            car.CarBody.centerOfMass = new Vector3(car.DefaultCenter.x - offset, car.DefaultCenter.y, car.DefaultCenter.z);
                            car.CarBody.AddForce(-Vector2.right * Smooth);
                            TurnToAngle(-30, IsPlayer: false, car: car);
                        }
                        return;
                    }

                    car.CarBody.centerOfMass = new Vector3(car.DefaultCenter.x + offset, car.DefaultCenter.y, car.DefaultCenter.z);
                    if (car.CarBody.velocity.x < car.MaxSpeed)
                    {
                        car.CarBody.AddForce(Vector2.right * Smooth);
                    }
                    TurnToAngle(30, IsPlayer: false, car: car);
                }
                else
                {
                    // Any speed above 2 units/s resets the stall timer.
                    mSumTime = 0;
                    car.CarBody.centerOfMass = new Vector3(car.DefaultCenter.x + offset, car.DefaultCenter.y, car.DefaultCenter.z);
                    if (car.CarBody.velocity.x < car.MaxSpeed)
                    {
                        car.CarBody.AddForce(Vector2.right * Smooth);
                    }
                    TurnToAngle(30, IsPlayer: false, car: car);
                }
            }
            else
            {
                car.CarBody.centerOfMass = car.DefaultCenter;
                TurnToAngle(0, IsPlayer: false, car: car);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Player))
        {
            CarP.LandAngleSumlate = true;
            // Exit restores MassCenter rather than DefaultCenter, matching what InitCarData set.
            CarBody.centerOfMass = CarP.MassCenter.localPosition;
        }

        if (other.CompareTag(TagManager.AutoPlayer))
        {
            var car = other.GetComponent<AutoCar>();
            car.LandAngleSumlate = true;
            car.CarBody.centerOfMass = car.MassCenter.localPosition;
        }

    }

    private void TurnToAngle(float targetAngle, bool IsPlayer = true, AutoCar car = null)
    {
        if (IsPlayer)
        {
            float angle = CarBody.transform.localEulerAngles.z;
            if (angle > 180)
            {
                angle -= 360;
            }

            // Torque is proportional to the error and applied only outside a dead band of
            // ±MaxAngelDis. At 10 degrees with a target of 30, the error of 20 gives a torque of
            // 20·5 = 100, while anything from 28 to 32 gives none.
            if (angle > targetAngle + MaxAngelDis || angle < targetAngle - MaxAngelDis)
            {
                CarBody.AddTorque((targetAngle - angle) * NiuForce);
            }
        }
        else
        {
            float angle = car.transform.localEulerAngles.z;
            if (angle > 180)
            {
                angle -= 360;
            }
            if (angle > targetAngle + MaxAngelDis || angle < targetAngle - MaxAngelDis)
            {
                car.CarBody.AddTorque((targetAngle - angle) * NiuForce);
            }
        }

    }
}
