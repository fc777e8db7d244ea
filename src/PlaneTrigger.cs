/*
 * Switches collision between cars and the colliders in GmColliders as the cars pass four trigger
 * zones. Entering LeftTrigger or RightTrigger makes the car ignore those colliders, and entering
 * either Show trigger restores collision. The player car (tags Player or Wheel) is handled through
 * the scene's CarParent. Auto cars (AutoPlayer or AutoWheel) are handled through the AutoCar on
 * the root of the touching object.
 */
using UnityEngine;

public class PlaneTrigger : MonoBehaviour {
	public GameObject LeftTrigger;
	public GameObject RightTrigger;
	public GameObject LeftTriggerShow;
	public GameObject RightTriggerShow;

	/// <summary>
	/// The same array of colliders is passed to both CarParent and AutoCar, so both kinds of car
	/// are switched against the same set.
	/// </summary>
	public Collider2D[] GmColliders;
	private CarParent Cp;
	void Start () {
		Cp=FindObjectOfType<CarParent>();
		Collider2DEvent.Get(LeftTrigger).Event_TriggerEnter2D+=delegate(GameObject go, Collider2D other) {
			if(other.CompareTag("Player") || other.CompareTag("Wheel"))
			{
				PlayerIgnore(true);
			}
			if(other.CompareTag("AutoPlayer") || other.CompareTag("AutoWheel"))
			{
				AutoIgnore(other.gameObject,true);
			}
		};
		Collider2DEvent.Get(RightTrigger).Event_TriggerEnter2D+=delegate(GameObject go, Collider2D other) {
			if(other.CompareTag("Player") || other.CompareTag("Wheel"))
			{
				PlayerIgnore(true);
			}
			if(other.CompareTag("AutoPlayer") || other.CompareTag("AutoWheel"))
			{
				AutoIgnore(other.gameObject,true);
			}
		};
		Collider2DEvent.Get(LeftTriggerShow).Event_TriggerEnter2D+=delegate(GameObject go, Collider2D other) {
			if(other.CompareTag("Player") || other.CompareTag("Wheel"))
			{
				PlayerIgnore(false);
			}
			if(other.CompareTag("AutoPlayer") || other.CompareTag("AutoWheel"))
			{
				AutoIgnore(other.gameObject,false);
			}
		};
		Collider2DEvent.Get(RightTriggerShow).Event_TriggerEnter2D+=delegate(GameObject go, Collider2D other) {
			if(other.CompareTag("Player") || other.CompareTag("Wheel"))
			{
				PlayerIgnore(false);
			}
			if(other.CompareTag("AutoPlayer") || other.CompareTag("AutoWheel"))
			{
				AutoIgnore(other.gameObject,false);
			}
		};

	}

	private void PlayerIgnore(bool IsIgnore=true)
	{
		if(Cp!=null)
		{
			Cp.IgnoreCollider(IsIgnore,GmColliders);
		}
		else
		{
			// Looks the CarParent up again when the reference cached in Start is null or
			// destroyed, for example if none existed when Start ran.
			Cp=FindObjectOfType<CarParent>();
			Cp.IgnoreCollider(IsIgnore,GmColliders);
		}
	}

	//autocar ignorebox
	private void AutoIgnore(GameObject go,bool IsIgnore=true)
	{
		AutoCar auto=go.transform.root.GetComponent<AutoCar>();
		if(auto!=null)
		{
			auto.IgnoreCollider(IsIgnore,GmColliders);
		}
		else
		{
			auto=go.transform.root.GetComponent<AutoCar>();
			auto.IgnoreCollider(IsIgnore,GmColliders);
		}
	}

}
