/*
 * When a wheel or player enters, makes the CarParent ignore the assigned collider, then restores
 * collision after three seconds.
 */
using UnityEngine;

public class WaterUpBridgeCollider : MonoBehaviour {
    public Collider2D Collider;
    CarParent CarP;
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.CompareTag("Wheel") || other.CompareTag("Player"))
        {
            CarP = FindObjectOfType<CarParent>();

            CarP.IgnoreCollider(true, Collider);

            App.MgrTool.YieldMethod(3, (() => {

                CarP.IgnoreCollider(false, Collider);
            }));

        }
	}
		

}
