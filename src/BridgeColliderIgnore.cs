/*
 * Switches collision between entering cars and the Colliders array through three trigger zones:
 * ShowCollider turns collision back on, while DontShowCollider and DontShowCollider2 turn it off.
 * The handlers are attached once in Start through Collider2DEvent. They act on the CarParent or
 * AutoCar found on the entering collider itself, not on its root.
 */
using UnityEngine;

public class BridgeColliderIgnore : MonoBehaviour {

    public Collider2D[] Colliders;


    /// <summary>
    /// 获取场景中的物体组件 其他物体进来后忽略碰撞
    /// </summary>
    public GameObject ShowCollider;

    public GameObject DontShowCollider;

    public GameObject DontShowCollider2;
    private void Start()
    {
        Collider2DEvent.Get(ShowCollider).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.CompareTag("Player"))
            {
                // Passing false restores collision, so after ShowCollider the car collides with
                // these colliders again.
                other.GetComponent<CarParent>().IgnoreCollider(false, Colliders);
            }

            if (other.CompareTag("AutoPlayer"))
            {
                other.GetComponent<AutoCar>().IgnoreCollider(false, Colliders);
            }
        };

        Collider2DEvent.Get(DontShowCollider).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.CompareTag("Player"))
            {
                other.GetComponent<CarParent>().IgnoreCollider(true, Colliders);
            }

            if (other.CompareTag("AutoPlayer"))
            {
                other.GetComponent<AutoCar>().IgnoreCollider(true, Colliders);
            }
        };
        // Same handling as DontShowCollider, giving a second zone where the colliders are ignored.
        Collider2DEvent.Get(DontShowCollider2).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Player")
            {
                other.GetComponent<CarParent>().IgnoreCollider(true, Colliders);
            }

            if (other.CompareTag("AutoPlayer"))
            {
                other.GetComponent<AutoCar>().IgnoreCollider(true, Colliders);
            }
        };
    }
}
