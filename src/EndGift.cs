/*
 * When this object becomes invisible, shows every EndGiftGms sprite again and sets its IsPlay to
 * false.
 */
using UnityEngine;

public class EndGift : MonoBehaviour {

    public QiqiuPS[] EndGiftGms;
	void OnBecameInvisible () {

        for (int i = 0; i < EndGiftGms.Length; i++)
        {
            EndGiftGms[i].GetComponent<SpriteRenderer>().enabled = true;
            EndGiftGms[i].IsPlay = false;
        }
    }

}
