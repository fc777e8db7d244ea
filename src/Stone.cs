/*
 * When any car or wheel enters the trigger, the listed stone bodies become non-kinematic and fall,
 * this object's collider is disabled, and the snow tweens grow from 0.5 to 1.5 scale over scaltime
 * seconds. Both lists are then cleared, so the effect happens once.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stone : MonoBehaviour {
	public List<Rigidbody2D>StoneRigiBodys=new List<Rigidbody2D>();
	public List<TweenScale>SnowTws=new List<TweenScale>();
	public float scaltime=2;
	void OnTriggerEnter2D(Collider2D other)
	{

		if (other.CompareTag ("Player") || other.CompareTag ("Wheel") || other.gameObject.CompareTag ("AutoPlayer") || other.gameObject.CompareTag ("AutoWheel")) {
			for (int i = 0; i < StoneRigiBodys.Count; i++) {
				StoneRigiBodys [i].isKinematic = false;
			}
			GetComponent<Collider2D> ().enabled = false;
			StoneRigiBodys.Clear ();
			if(SnowTws.Count>0)
			{
				for (int i = 0; i < SnowTws.Count; i++) {
					SnowTws[i].from=new Vector3(0.5f,0.5f,1);
					SnowTws[i].duration=scaltime;
					SnowTws[i].to=new Vector3(1.5f,1.5f,1);
					SnowTws[i].PlayForward();
				}
				SnowTws.Clear();
			}
		} 
	}



}
