/*
 * Makes a car that collides with this object ignore its collider from then on. Layer 8 is handled
 * through the scene's CarParent, and layer 9 through the AutoCar on the colliding object's root.
 * When the object leaves the screen, collision with the player car is restored, but not with auto
 * cars.
 */
using UnityEngine;

public class WaterBox : MonoBehaviour {
	CarParent mCp;
	AutoCar mAutoCar;
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.layer==8)
		{
		IgnorePlayerCar();
		}
		else if(other.gameObject.layer==9)
		{
			IgnoreAutoCar(other.gameObject);
		}
	}


	void OnBecameInvisible()
	{
		IgnorePlayerCar(false);
	}


	private void IgnorePlayerCar(bool ignore=true)
	{
			mCp=FindObjectOfType<CarParent>();
			if(mCp)
			{
				mCp.IgnoreCollider(ignore,GetComponent<Collider2D>());
			}
			else
			{
				mCp=FindObjectOfType<CarParent>();
				if(mCp)
				{
					mCp.IgnoreCollider(ignore,GetComponent<Collider2D>());
				}
			}
	}

	//autocar ignorebox
	private void IgnoreAutoCar(GameObject go,bool ignore=true)
	{
		mAutoCar=go.transform.root.GetComponent<AutoCar>();
		if(mAutoCar)
		{
			mAutoCar.IgnoreCollider(ignore,GetComponent<Collider2D>());
		}
		else
		{
			mAutoCar=go.transform.root.GetComponent<AutoCar>();
			mAutoCar.IgnoreCollider(ignore,GetComponent<Collider2D>());
		}
	}
}
