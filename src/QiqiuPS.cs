/*
 * Pops this object once when any car or wheel touches it: it hides its sprite, plays its child
 * particles and, if on screen, a random sound. A trigger contact stops emission after half a
 * second; a collision instead disables the collider and destroys the object after one second.
 * IsPlay blocks any repeat. Child rotation tweens restart when the object becomes visible and are
 * disabled when it leaves the screen.
 */
using UnityEngine;

public class QiqiuPS : MonoBehaviour {
	public bool IsPlay;
	ParticleSystem ps;

	/// <summary>
	/// PlayAudio picks an index with Random.Range(0, Length), whose upper bound is exclusive, so
	/// three names give index 0, 1 or 2.
	/// </summary>
	public string[] audios=new string[]{"magic-hit-3","magic-hit-2","magic-hit-1"};
	// Use this for initialization
	void Start () {
		ps=GetComponentInChildren<ParticleSystem>();
		mTs=GetComponentsInChildren<TweenRotation>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Player") || other.CompareTag ("Wheel") || other.gameObject.CompareTag ("AutoPlayer") || other.gameObject.CompareTag ("AutoWheel")) 
		{

			if(!IsPlay)
			{
				IsPlay=true;
				PlayAudio();
				GetComponent<SpriteRenderer> ().enabled = false;
				ps.Play ();

				App.MgrTool.YieldMethod(0.5f,()=>{
					ps.enableEmission=false;
				});
				if (GetComponent<TweenRotation> () != null) {
					GetComponent<TweenRotation> ().enabled = false;
				}
			}

		}
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag ("Player") || other.gameObject.CompareTag ("Wheel") || other.gameObject.CompareTag ("AutoPlayer") || other.gameObject.CompareTag ("AutoWheel")) 
		{
			if(!IsPlay)
			{
				IsPlay=true;
				PlayAudio();
				GetComponent<SpriteRenderer> ().enabled = false;
				if (GetComponent<Collider2D> ()) {
					GetComponent<Collider2D> ().enabled = false;
				}
				ps.Play ();
				Destroy (gameObject,1f);
			}
		}
	}

	private void PlayAudio()
	{
		if(GetComponent<Renderer>().isVisible)
		App.MgrAudio.MultPlay(audios[Random.Range(0,audios.Length)]);
	}

	private TweenRotation[] mTs;
	void OnBecameVisible()
	{
		if(mTs.Length>0)
		{
			for (int i = 0; i < mTs.Length; i++) {
				mTs[i].ResetToBeginning();
				mTs[i].PlayForward();
			}

		}
		

	}
	void OnBecameInvisible()
	{
		if(mTs.Length>0)
		{
			for (int i = 0; i < mTs.Length; i++) {
				mTs[i].enabled=false;
			}

		}
	}

}
