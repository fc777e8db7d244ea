/*
 * When this object leaves a trigger named CarWheels, it fades out every child TweenAlpha and
 * destroys itself after the first tween's duration.
 */
using UnityEngine;
/// <summary>
/// 卡车马上要从屏幕离开的时候 车轮结合 TweenAlpha把自己透视化之后销毁 不然会因为离开摄像机 卡车的物体有所缩放而变得大小不同
/// </summary>
public class CarWheels : MonoBehaviour {

    TweenAlpha[] Tas;

    private void Start()
    {
        Tas = GetComponentsInChildren<TweenAlpha>();
    }

    /// <summary>
    /// 当车轮离开屏幕的时候 
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name=="CarWheels")
        {
            for (int i = 0; i < Tas.Length; i++)
            {
                Tas[i].PlayForward();
            }

            // Reading Tas[0] needs at least one child TweenAlpha; the delay follows only that
            // first tween.
            Destroy(gameObject, Tas[0].duration);
        }
    }


}
