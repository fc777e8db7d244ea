/*
 * Makes player and auto cars entering this trigger ignore BridgeCollider; for the player car,
 * collision is restored when this object becomes invisible.
 */
using UnityEngine;

public class BridgeColliderControl : MonoBehaviour {

    
    public Collider2D BridgeCollider;

    CarParent mCarp;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")||other.CompareTag("Wheel"))
        {
            // The car root's CarParent is kept so OnBecameInvisible can undo the ignore; each
            // entry overwrites it, so only the last player car is restored.
            mCarp = other.transform.root.GetComponent<CarParent>();
            mCarp.IgnoreCollider(true, BridgeCollider);
        }

        if (other.CompareTag("AutoPlayer") || other.CompareTag("AutoWheel"))
        {
            other.transform.root.GetComponent<AutoCar>().IgnoreCollider(true, BridgeCollider);
        }
    }

    private void OnBecameInvisible()
    {
        if (mCarp)
        {
            mCarp.IgnoreCollider(false, BridgeCollider);
        }
    }
}
