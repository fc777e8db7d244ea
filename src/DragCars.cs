/*
 * Lets the player drag a row of cars sideways and now and then hops random cars upward. Start
 * plays the music, places this object by screen aspect or by DragCar.PosInfo, and starts the hop
 * loop. OnPress records screen positions of this object and the cars; OnDrag moves them all by the
 * drag delta in screen space, and a release outside ±Border tweens back to the border. mIsDrag
 * pauses the hopping while a drag is going on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragCars : MonoBehaviour {

    private TweenPosition mTp;
    private Vector3 mWorldPos;
    private Vector3[] mCarsPos;
    /// <summary>
    /// Car indexes already hopped in the current burst, so CarUp does not pick one twice before the
    /// list is cleared.
    /// </summary>
    private List<int> IdList = new List<int>();

    public Transform[] Cars;

    private bool mIsDrag;

    private bool IsCanDragCar = true;
    /// <summary>
    /// Release limit; Start raises it to 8.5 when the aspect is 1.7 or lower.
    /// </summary>
    public float Border = 6;

    void Start()
    {

        //播放Bgm
        App.MgrAudio.Play("loop9_you-got-this", true, 1f, 1f);
        mCarsPos = new Vector3[Cars.Length];

        mTp = GetComponent<TweenPosition>();
        //检测是否16:10 16:9
        if (Camera.main.aspect > 1.7f)
        {
            transform.position = new Vector3(5.5f, 0, 0);
        }
        else
        {
            transform.position = new Vector3(8.5f, 0, 0);

            Border = 8.5f;
        }

        //记录布局信息
        if (DragCar.PosInfo != -50)
        {
            transform.position = new Vector3(DragCar.PosInfo, 0, 0);
        }

        StartCoroutine(RandomCarUpMove());
    }

    void OnPress(bool ispress)
    {
        if (ispress)
        {
            // Screen-space anchor for the drag; OnDrag adds each delta to it and converts it back,
            // so the screen point's depth is kept.
            mWorldPos = Camera.main.WorldToScreenPoint(transform.position);

            CarsToScreen();
        }
        else
        {
            // A release beyond ±Border tweens from the current position to x = ±Border with y set
            // to 0, e.g. released at x 7 with Border 6 it tweens to (6,0,0).
            if (transform.position.x > Border || transform.position.x < -Border)
            {
                mTp.from = transform.position;
                if (transform.position.x > Border)
                {
                    mTp.to = new Vector3(Border, 0, 0);
                }
                else
                {
                    mTp.to = new Vector3(-Border, 0, 0);
                }
                mTp.ResetToBeginning();
                mTp.PlayForward();
            }
            mIsDrag = false;
        }
    }


    void OnDrag(Vector2 delte)
    {
        //判断是否可以拖拽
        if (DragCar.IsPress)
        {
            return;
        }
        if (!mIsDrag)
        {
            mIsDrag = true;
        }
        mWorldPos += new Vector3(delte.x, 0, 0);

        transform.position = Camera.main.ScreenToWorldPoint(mWorldPos);
        // Past ±10 the row is clamped and the cars stop following; CarsToScreen re-reads their
        // screen positions, so dragging back starts from where they really are.
        if (transform.position.x >= 10 || transform.position.x <= -10)
        {
            IsCanDragCar = false;

            CarsToScreen();
            if (transform.position.x >= 10)
            {
                transform.position = new Vector3(10, transform.position.y, 0);
            }
            else if (transform.position.x <= -10)
            {
                transform.position = new Vector3(-10, transform.position.y, 0);
            }
        }
        else
        {
            IsCanDragCar = true;
        }

        if (IsCanDragCar)
        {
            for (int i = 0; i < Cars.Length; i++)
            {
                mCarsPos[i] += new Vector3(delte.x, 0, 0);
                Vector3 carsPos = Camera.main.ScreenToWorldPoint(mCarsPos[i]);
                // MovePosition moves the bodies through physics; multiplying the whole world
                // position by 0.99 pulls it slightly toward the origin.
                Cars[i].GetComponent<Rigidbody2D>().MovePosition(carsPos * 0.99f);


            }
        }
    }

    void CarsToScreen()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            mCarsPos[i] = Camera.main.WorldToScreenPoint(Cars[i].position);
        }
    }
    /// <summary>
    /// Every 0.5 s while not dragging, timer grows by 0.5. From 1.5 on, each tick hops a car, and
    /// the burst ends on the first tick where timer reaches 1.5 plus a freshly drawn 0.1 to 1.5. At
    /// 1.5 that cannot happen, at 2.0 only if the draw is 0.5 or less, and at 3.0 it always
    /// happens, so a burst has 2 to 4 hops.
    /// </summary>
    IEnumerator RandomCarUpMove()
    {
        float timer = 0;
        while (true)
        {
            if (!mIsDrag)
            {
                timer += 0.5f;
                if (timer >= 1.5f)
                {
                    CarUp();
                    if (timer >= 1.5f + Random.Range(0.1f, 1.5f))
                    {
                        timer = 0;
                        IdList.Clear();
                    }
                }
            }
            else
            {
                timer = 0;
            }

            yield return new WaitForSeconds(0.5f);
        }

    }
    /// <summary>
    /// Picks a random index and retries by recursion while some car is still free; once every car
    /// is in IdList it does nothing.
    /// </summary>
    void CarUp()
    {
        int CarId = Random.Range(0, Cars.Length);
        if (!IdList.Contains(CarId))
        {
            Cars[CarId].GetComponent<Rigidbody2D>().AddForce(Vector2.up * 30, ForceMode2D.Impulse);
            IdList.Add(CarId);
        }
        else if (IdList.Count < Cars.Length)
        {
            CarUp();
        }
    }
}
