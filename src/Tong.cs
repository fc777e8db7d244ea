/*
 * Handles three objects, each with a TweenAlpha cached in Start and a Renderer. Each one fades out
 * and is destroyed when an object named Tong leaves its trigger; only the Tong2 and Tong3 exits
 * also play ClipName. Each one also plays ClipName when a car or wheel hits it while it is on
 * screen.
 */
using UnityEngine;

public class Tong : MonoBehaviour {
	public GameObject Tong1;
	public GameObject Tong2;
	public GameObject Tong3;
	TweenAlpha Tong1ta;
	TweenAlpha Tong2ta;
	TweenAlpha Tong3ta;
	public string ClipName="gasoline_smash";
	void Start () {
		Tong1ta=Tong1.GetComponent<TweenAlpha>();
		Tong2ta=Tong2.GetComponent<TweenAlpha>();
		Tong3ta=Tong3.GetComponent<TweenAlpha>();
		Collider2DEvent.Get(Tong1).Event_TriggerExit2D+=delegate(GameObject go, Collider2D other) {
			if(other.gameObject.name=="Tong")
			{
				Tong1ta.PlayForward();
				// Tong1 is destroyed 0.1 seconds before its fade ends, while the other two wait
				// for the full tween duration.
				Destroy(Tong1,Tong1ta.duration-0.1f);
			}
		};
		Collider2DEvent.Get(Tong2).Event_TriggerExit2D+=delegate(GameObject go, Collider2D other) {
			if(other.gameObject.name=="Tong")
			{
				App.MgrAudio.MultPlay(ClipName);
				Tong2ta.PlayForward();
				Destroy(Tong2,Tong2ta.duration);
			}
		};
		Collider2DEvent.Get(Tong3).Event_TriggerExit2D+=delegate(GameObject go, Collider2D other) {
			if(other.gameObject.name=="Tong")
			{
				App.MgrAudio.MultPlay(ClipName);
				Tong3ta.PlayForward();
				Destroy(Tong3,Tong3ta.duration);
			}
		};

		// Collision sounds fire for any of the four car and wheel tags, but only while that object
		// is visible, so hits off screen stay silent.
		Collider2DEvent.Get(Tong1).Event_ColliderEnter2D+=delegate(GameObject go, Collision2D other) {
		if(other.gameObject.CompareTag("AutoPlayer")||other.gameObject.CompareTag("AutoWheel")||other.gameObject.CompareTag("Player")||other.gameObject.CompareTag("Wheel"))
			{
				if(Tong1.GetComponent<Renderer>().isVisible)
				{
					App.MgrAudio.MultPlay(ClipName);
				}
			}
		};
		Collider2DEvent.Get(Tong2).Event_ColliderEnter2D+=delegate(GameObject go, Collision2D other) {
			if(other.gameObject.CompareTag("AutoPlayer")||other.gameObject.CompareTag("AutoWheel")||other.gameObject.CompareTag("Player")||other.gameObject.CompareTag("Wheel"))
			{
				if(Tong2.GetComponent<Renderer>().isVisible)
				{
					App.MgrAudio.MultPlay(ClipName);
				}

			}
		};
		Collider2DEvent.Get(Tong3).Event_ColliderEnter2D+=delegate(GameObject go, Collision2D other) {
			if(other.gameObject.CompareTag("AutoPlayer")||other.gameObject.CompareTag("AutoWheel")||other.gameObject.CompareTag("Player")||other.gameObject.CompareTag("Wheel"))
			{
				if(Tong3.GetComponent<Renderer>().isVisible)
				{
					App.MgrAudio.MultPlay(ClipName);
				}
			}
		};

	}
}
