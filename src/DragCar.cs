/*
 * Lets the player drag a horizontal row of cars and pick one. OnPress stores the screen position
 * of the root and of each car. OnDrag adds the horizontal drag delta to those screen points and
 * maps them back to world space, clamping the row at x = ±10, and release snaps it back to
 * ±Border. A click on a free car, or on one the unlock manager accepts, stores the car name and
 * row position and loads SelectScene. The static IsPress then blocks further drags and clicks
 * until this object is destroyed.
 */
using UnityEngine;

public class DragCar : MonoBehaviour
{
    TweenPosition mTp;
    Vector3 mTrWorldPos;            //车的所有点的世界坐标
    Vector3[] mCarsPos;             //两车的坐标
    public GameObject Collider;		//碰撞盒隐藏
    public Transform[] Cars;        //该车及下面的车组件
    public static bool IsPress = false;//按下不可以拖动
    Transform mTargetTs;
    TweenScale mTs;
    string[] ClickAudioNames = { "engine_start_2" };
    static DragCars mDragcars;
    public static float PosInfo=-50f;
    private bool IsCanDragCar = true;
    CarIsFree mCar;

    // Use this for initialization
    void Start()
    {
        mTs = GetComponent<TweenScale>();
        mTargetTs = transform.root;
        mCarsPos = new Vector3[Cars.Length];
        mTp = mTargetTs.GetComponent<TweenPosition>();
        mCar = GetComponent<CarIsFree>();
        mDragcars = mTargetTs.GetComponent<DragCars>();
    }
    void OnClick()
    {
        if (!IsPress)
        {
            CheckLock();
        }
    }

    void OnPress(bool ispress)
    {
        if (ispress)//一旦按下马上计算
        {
            
            mTrWorldPos = Camera.main.WorldToScreenPoint(mTargetTs.position);
            CarsToScreen();
        }
        else
        {
            // A release past Border snaps the row to x = ±Border with a tween.
            if (mTargetTs.position.x > mDragcars.Border || mTargetTs.position.x < -mDragcars.Border)
            {
                mTp.from = mTargetTs.position;
                // A release with x above 6 snaps to +Border; every other out-of-range release
                // snaps to -Border.
                if (mTargetTs.position.x > 6f)
                {
                    mTp.to = new Vector3(mDragcars.Border, 0, 0);
                }
                else
                {
                    mTp.to = new Vector3(-mDragcars.Border, 0, 0);
                }
                mTp.ResetToBeginning();
                mTp.PlayForward();
            }
        }
    }
    void OnDrag(Vector2 delte)
    {
        if (IsPress)
        {
            return;
        }
        mTrWorldPos += new Vector3(delte.x, 0, 0);
        mTargetTs.position = Camera.main.ScreenToWorldPoint(mTrWorldPos);
        if (mTargetTs.position.x >= 10|| mTargetTs.position.x <= -10)
        {
            IsCanDragCar = false;
            // At the ±10 limit the cars stop following and their screen positions are re-sampled,
            // so dragging back moves them from where they actually are.
            CarsToScreen();
            if (mTargetTs.position.x >= 10)
            {
                mTargetTs.position = new Vector3(10, mTargetTs.position.y,0);
            }
            else if (mTargetTs.position.x <= -10)
            {
                mTargetTs.position = new Vector3(-10, mTargetTs.position.y, 0);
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
                Vector3 worldneedpos = Camera.main.ScreenToWorldPoint(mCarsPos[i]);   //自身屏幕坐标转化为世界坐标
                // Cars move through their rigidbodies with MovePosition, to 99% of the computed
                // world point.
                Cars[i].GetComponent<Rigidbody2D>().MovePosition((worldneedpos*0.99f));//移动Cars到需要赋值的点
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
    void OnDestroy()
    {
        // Resets the static flag, since it outlives this object.
        IsPress = false;
        Destroy(mDragcars);
    }
    void CheckLock()
    {
        mTs.ResetToBeginning();
        mTs.PlayForward();
        App.MgrAudio.MultPlay(ClickAudioNames[Random.Range(0, ClickAudioNames.Length)], 1, 1);
        if (mCar.Isfree)
        {
            ChoseCar();
        }
        else
        {
            // CheckUnlock gets ChooseLockCar as its callback; if it returns true, the car is
            // chosen at once.
            bool Is = App.MgrUnlock.CheckUnlock(ChooseLockCar, null);
            if (Is) ChoseCar();
        }
    }

    void ChoseCar()
    {
        Collider.SetActive(false);
        IsPress = true;
        App.MgrData.Getcarname = name;
        // PosInfo is static, so the row position survives the scene load.
        PosInfo = mTargetTs.position.x;
        App.MgrLevel.Load("SelectScene", 0.8f, LoadType.LoadingCacheStreamFadeAsync);
    }

    void ChooseLockCar()
    {
        FindObjectOfType<Mgrcar>().Unlock();
    }
    
}
