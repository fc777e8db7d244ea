/*
 * At start, turns off collision between every collider on this object and every collider under the
 * scene object named AddSpeedBoard, so this object passes through them.
 */
using UnityEngine;

public class DownBox : MonoBehaviour {

    Collider2D[] AddSpeedColliders;

    Collider2D[] SelfColliders;
	void Start () {

        SelfColliders = GetComponents<Collider2D>();
        // The Find runs once here, so colliders added under AddSpeedBoard later are not covered.
        AddSpeedColliders= GameObject.Find("AddSpeedBoard").GetComponentsInChildren<Collider2D>();

        for (int i = 0; i < AddSpeedColliders.Length; i++)
        {
            for (int j = 0; j < SelfColliders.Length; j++)
            {
                Physics2D.IgnoreCollision(AddSpeedColliders[i], SelfColliders[j]);

            }
        }
	}
}
