/*
 * Turns collision between the player car and this object's polygon collider off and on. Collision
 * is ignored when the object named ColliderName enters this trigger, or when the player hits this
 * object within an x range while that object is inside. Collision is restored when the player
 * leaves InCarGm's trigger.
 */
using UnityEngine;

public class EndTrain : MonoBehaviour {
	public GameObject InCarGm;
	public string ColliderName;
		public float[] LimitPos;
	 bool CanTough = true;
	// Use this for initialization
	void Start () {
		Collider2DEvent.Get(InCarGm).Event_TriggerExit2D += delegate(GameObject go, Collider2D other)
		{
			if(other.CompareTag("Player"))
			{
				FindObjectOfType<CarParent>().IgnoreCollider(false,GetComponent<PolygonCollider2D>());
			}
		};
	}

	void OnCollisionEnter2D(Collision2D other)
	{
			if (other.gameObject.CompareTag ("Player")) {
				// LimitPos needs at least two values, and the player's x must lie strictly between
				// them. For example, with 2 and 10, an x of 5 qualifies and an x of 12 does not.
				if (other.transform.position.x > LimitPos [0]) {
					if (other.transform.position.x < LimitPos [1] && !CanTough)
					 {
						FindObjectOfType<CarParent> ().IgnoreCollider (true, GetComponent<PolygonCollider2D> ());
					}
				}
			}
		if(other.gameObject.CompareTag("AutoPlayer"))
		{
				other.gameObject.GetComponent<AutoCar>().IgnoreCollider(true,GetComponent<PolygonCollider2D>());
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == ColliderName) {
			CanTough = false;
			FindObjectOfType<CarParent> ().IgnoreCollider (true, GetComponent<PolygonCollider2D> ());	
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == ColliderName) {
			CanTough = true;
		}
	}
}
