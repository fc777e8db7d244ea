/*
 * The first time this object becomes visible, it makes the scene's CarParent and one AutoCar found
 * in the scene ignore its collider. mIgnore blocks any repeat.
 */
using UnityEngine;

public class TrainWheelIgnore : MonoBehaviour {
	bool mIgnore;
	CarParent mCp;
	AutoCar mAutoCar;
void OnBecameVisible()
	{
		if(!mIgnore)
		{
			mAutoCar=FindObjectOfType<AutoCar>();
			mCp=FindObjectOfType<CarParent>();
			if(mCp!=null)
			{
				mCp.IgnoreCollider(true,GetComponent<Collider2D>());
			}
			if(mAutoCar!=null)
			{
				mAutoCar.IgnoreCollider(true,GetComponent<Collider2D>());
			}

			mIgnore=true;
		}
	}

}
