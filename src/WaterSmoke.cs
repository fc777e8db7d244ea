/*
 * Splashes when a wheel or car body enters the trigger: plays the position tween, the child
 * particle and the release_air sound, then ignores further entries for 1.5 s through IsCanPlay.
 */
using UnityEngine;

public class WaterSmoke : MonoBehaviour {
    TweenPosition Tp;
    ParticleSystem Ps;
    bool IsCanPlay = true;
	// Use this for initialization
	void Start () {
        Tp = GetComponent<TweenPosition>();
        Ps = GetComponentInChildren<ParticleSystem>();
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Wheel") || other.CompareTag("Player") || other.CompareTag("AutoWheel") || other.CompareTag("AutoPlayer"))
        {
            if (IsCanPlay)
            {
                IsCanPlay = false;
                Tp.PlayForward();
                Ps.Play();
                App.MgrAudio.Play("release_air",false,1,1);
                App.MgrTool.YieldMethod(1.5f, () =>
                {
                    IsCanPlay = true;
                });
            }
        }
    }
}
