/*
 * Fades out and destroys itself once an object named Tong leaves its trigger, waiting the tween's
 * duration. It plays audiomusic when any car or wheel hits it while visible.
 */
using UnityEngine;

public class SingTong : MonoBehaviour {
	public
	string audiomusic="gasoline_smash";
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == "Tong") {
			GetComponent<TweenAlpha> ().PlayForward ();
			Destroy (gameObject,GetComponent<TweenAlpha> ().duration);
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.CompareTag("AutoPlayer")||other.gameObject.CompareTag("AutoWheel")||other.gameObject.CompareTag("Player")||other.gameObject.CompareTag("Wheel"))
		{
			if(GetComponent<Renderer>().isVisible)
			{
			App.MgrAudio.MultPlay(audiomusic);
			}

		}
	}
}
