/*
 * Photo trigger zone that pulses with TweenScale while it is visible. The first player or wheel
 * collider to enter hides its sprites, asks jirping.mInstance to take a picture and destroys the
 * zone.
 */
using UnityEngine;
/// <summary>
/// 挂载在拍照区域 当拍照区域经过玩家 拍照 
/// 判断拍照后通知 jirping 开始拍照和获取图片
/// </summary>
public class TakePictureCamera : MonoBehaviour
{
    public TweenScale mTs;

    private int mShotCount;

    private void Start()
    {
        mTs = GetComponent<TweenScale>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")|| other.CompareTag("Wheel"))
        {
            // mShotCount and the disabled collider keep a car's several colliders, such as body
            // and wheels, from starting more than one picture.
            if (mShotCount>0)
            {
                return;
            }
            mShotCount += 1;
            GetComponent<Collider2D>().enabled = false;

            foreach (SpriteRenderer childfalg in GetComponentsInChildren<SpriteRenderer>())
            {
                childfalg.enabled = false;
            }

            // The capture coroutine runs on jirping, so it carries on after this object is
            // destroyed.
            jirping.mInstance.StartTakePicture();
            Destroy(gameObject);
        }
    }

    private void OnBecameVisible()
    {
        mTs.ResetToBeginning();
        mTs.PlayForward();
    }
    private void OnBecameInvisible()
    {
        mTs.enabled = false;
    }

}
