/*
 * Flashes this object with its TweenAlpha and TweenScale again and again while it is visible. A
 * coroutine waits a random delay, plays both tweens, resets them, sets the scale to zero and then
 * restarts itself; becoming invisible stops it by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraLight : MonoBehaviour {

    private TweenAlpha ta;
    private TweenScale Ts;
	void Start () {
        ta = GetComponent<TweenAlpha>();
        Ts = GetComponent<TweenScale>();
	}
    IEnumerator CameraLightOpen()
    {
        // The delay is random between the alpha tween's duration and 5 seconds, e.g. 1 to 5
        // seconds with a 1 second tween.
        yield return new WaitForSeconds(Random.Range(ta.duration, 5));
        ta.PlayForward();
        Ts.PlayForward();
        yield return new WaitForSeconds(ta.duration);
        ta.ResetToBeginning();
        Ts.ResetToBeginning();
        transform.localScale = Vector3.zero;
        // Starting by string name is what lets StopCoroutine("CameraLightOpen") stop the loop.
        StartCoroutine("CameraLightOpen");
        yield break;
    }
    private void OnBecameVisible()
    {
        StartCoroutine("CameraLightOpen");
    }
    private void OnBecameInvisible()
    {
        StopCoroutine("CameraLightOpen");
    }
}
