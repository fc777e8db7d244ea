/*
 * Sets up the level-select background. It plays music, picks the start x and Border from the
 * screen aspect, and restores SelectScene.PosInfo when one is stored. The drag handlers change
 * DragObject's _DragScale.x to slow dragging past Border, stop it after a level click, and clamp
 * at ±12.5. On drag end it tweens back inside ±Border.
 */
using UnityEngine;

public class Selectback : MonoBehaviour {

    /// <summary>
    /// Release limit; Start sets it to 10.5 when the aspect is 1.7 or lower.
    /// </summary>
    public float Border = 9.5f;

    private DragObject mDg;

    private TweenPosition mTp;
    

    void Start()
    {
        App.MgrAudio.Play("loop10_you-got-this", true, 1f, 1f);
        mDg = GetComponent<DragObject>();
        mTp = GetComponent<TweenPosition>();
        if (Camera.main.aspect > 1.7f)
        {
            gameObject.transform.position = new Vector3(7.5f,0, 0);
        }
        else
        {
            gameObject.transform.position = new Vector3(10.5f, 0, 0);

            Border = 10.5f;
        }

        // Only -50 means nothing is stored; any other value overrides the aspect-based x.
        if (SelectScene.PosInfo != -50)
        {
            gameObject.transform.position = new Vector3(SelectScene.PosInfo,0, 0);
        }
    }
    void OnDrag()
    {
        // Turning off the TweenPosition stops a running snap-back tween from moving the object
        // during the drag.
        mTp.enabled = false;
        if (SelectScene.IsClick)
        {
            // A zero drag scale keeps the background still once a level is being loaded.
            mDg._DragScale.x = 0;
            return;
        }
        //超过定义界限
        if (transform.position.x >= 12.5f || transform.position.x <= -12.5f)
        {
            if (transform.position.x >= 12.5f)
            {
                transform.position = new Vector3(12.5f, 0, 0);
            }
            else if (transform.position.x <= -12.5f)
            {
                transform.position = new Vector3(-12.5f, 0, 0);
            }
        }
        //到达安全区域边界
        else if(transform.position.x >= Border || transform.position.x <= -Border)
        {
            mDg._DragScale.x = 0.3f;
        }

        else 
        {
            mDg._DragScale.x = 1;
        }
    }

    void OnDragEnd()
    {
        // E.g. ending at x -11 with Border 9.5 tweens to (-9.5,0,0).
        if(transform.position.x > Border )
        {
            mTp.from = transform.position;
            mTp.to = new Vector3(Border, 0, 0);
            mTp.ResetToBeginning();
            mTp.PlayForward();
        }
        else if(transform.position.x < -Border)
        {
            mTp.from = transform.position;
            mTp.to = new Vector3(-Border, 0, 0);
            mTp.ResetToBeginning();
            mTp.PlayForward();
        }
    }

}
