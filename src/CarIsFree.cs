/*
 * Shows a car as locked or unlocked: locking turns on the child named Lock and dims every child
 * sprite to 40% grey, and unlocking hides the lock and restores white.
 */
using UnityEngine;

public class CarIsFree : MonoBehaviour {
    GameObject mLock;
    public bool Isfree = false;
	// Use this for initialization
	void Awake () {
        mLock = transform.Find("Lock").gameObject;
	}
    public void IsFree(bool isfree = false)          //未开启
    {
        SpriteRenderer[] srs = transform.GetComponentsInChildren<SpriteRenderer>();
        // The Isfree field wins over the argument, so a car marked free in the inspector always
        // shows unlocked. The argument only decides when the field is false.
        if (Isfree) //true时不锁
        {
            mLock.SetActive(false);
            for (int i = 0; i < srs.Length; i++)
            {
                srs[i].color = new Color( 1,1,1,1);
            }
        }
        else if (!isfree) //false时锁
        {
            mLock.SetActive(true);
            for (int i = 0; i < srs.Length; i++)
            {
                srs[i].color = new Color(0.4f, 0.4f, 0.4f, 1);
            }
            mLock.GetComponent<SpriteRenderer>().color = Color.white;
        }
        else
        {
            mLock.SetActive(false);
            for (int i = 0; i < srs.Length; i++)
            {
                srs[i].color = new Color( 1,1,1,1);
            }
        }
    }
    
}
