/*
 * Level buttons that also drag a shared background, Target, sideways. Dragging moves Target in
 * screen space, slows it to 0.3 past ±9.5 and clamps it at ±12.5. Releasing snaps it back inside
 * Selectback.Border and, if there was no drag, loads the level named after this button. The static
 * IsClick blocks every button once one is chosen, and PosInfo keeps the background x for
 * Selectback to restore.
 */
using UnityEngine;


[System.Serializable]
public class BorderLimit
{
    public Vector3 pos;
}
public class SelectScene : MonoBehaviour {

    /// <summary>
    /// Shared by all buttons and read by Selectback; set when a level is chosen and cleared in
    /// OnDestroy.
    /// </summary>
    public static bool IsClick;
    /// <summary>
    /// -50 means no position is stored; Selectback checks for this value.
    /// </summary>
    public static float PosInfo = -50;

    public Transform Target;
    public float Smooth = 1;

    /// <summary>
    /// Static, so all buttons share the Selectback assigned last.
    /// </summary>
    private static Selectback mSectbck;
    private Vector3 mTarWorldpos; 
    private TweenPosition mTp;

    private bool IsDrag;

    void Start()
    {
        mTp = Target.GetComponent<TweenPosition>();
        mSectbck = Target.GetComponent<Selectback>();
    }

    void OnPress(bool isPress)
    {
        
        if (IsClick)
        {
            return;
        }

        if (isPress)
        {
            mTp.enabled = false;
            // Screen position of Target; OnDrag adds the deltas to it.
            mTarWorldpos = Camera.main.WorldToScreenPoint(Target.position);
        }
        else
        {
            // A release beyond ±Border tweens Target back, e.g. at x 11 with Border 9.5 it tweens
            // to (9.5,0,0).
            if(Target.position.x > mSectbck.Border)
            {
                // 超过右边安全范围
                mTp.from = Target.position;
                mTp.to = new Vector3(mSectbck.Border,0, 0);
                mTp.ResetToBeginning();
                mTp.PlayForward();
            }
            else if(Target.position.x < -mSectbck.Border)
            {
                // 超过左边安全范围
                mTp.from = Target.position;
                mTp.to = new Vector3(-mSectbck.Border, 0, 0);
                mTp.ResetToBeginning();
                mTp.PlayForward();
            }
            // ChooseScene runs on every release but loads only when no drag happened; it also
            // clears IsDrag for the next press.
            ChooseScene();
        }
    }

    //当点击关卡按钮的时候
    void ChooseScene()
    {
        if (!IsClick&&!IsDrag)
        {
            //当对话框没打开 且 没有拖拽的时候 可以点击
            IsClick = true;

            App.MgrTool.TweenShake(gameObject, 0f);
            //记录移动点
            PosInfo = Target.position.x;
            //跳转场景
            App.MgrLevel.Load("MonsterEx" + name, 0.5f, LoadType.LoadingCacheStreamFadeAsync);
            //播放关卡按钮Click音效
            App.MgrAudio.Play("touch_blinking", false, 1f, 1f);
        }
        IsDrag = false;

    }
    //设置边界 当到达边界的时候 减速
    void OnDrag(Vector2 delte)
    {
        if (IsClick)
        {
            return;
        }
        IsDrag = true;

        // Smooth scales the delta, so near the edges Target follows the finger at 0.3 speed.
        mTarWorldpos += new Vector3(delte.x, 0, 0) * Smooth;

        Target.position = Camera.main.ScreenToWorldPoint(mTarWorldpos);
        // Beyond ±12.5 the position is clamped and y set to 0, leaving Smooth as it was; between
        // 9.5 and 12.5 Smooth drops to 0.3, and inside it is 1.
        if (Target.position.x >= 12.5f || Target.position.x <=-12.5f)
        {
            if (Target.position.x >= 12.5f)
            {
                Target.position = new Vector3(12.5f, 0, 0);
            }
            else if (Target.position.x <= -12.5f)
            {
                Target.position = new Vector3(-12.5f, 0, 0);
            }
        }
        else if(Target.position.x >= 9.5f || Target.position.x <= -9.5f)
        {
            Smooth = 0.3f;
        }
      
        else
        {
            Smooth = 1f;
        }
    }
    /// <summary>
    /// Clears IsClick so the buttons work again when the scene loads anew, and destroys the shared
    /// Selectback component.
    /// </summary>
    void OnDestroy()
    {
        IsClick = false;
        Destroy(mSectbck);
    }
}
