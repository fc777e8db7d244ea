/*
 * Gives water this clip only while this object is on screen.
 */
using UnityEngine;

public class ShowAudio : MonoBehaviour {
	public Water water;
	public AudioClip clip;
	void OnBecameVisible()
	{
		water._IntoWaterAudio=clip;
	}

	void OnBecameInvisible()
	{
		water._IntoWaterAudio=null;

	}
}
