/*
 * Shows a scene entry as locked or unlocked. Either the Isfree field or a true argument hides the
 * child Lock. Only a false argument with the field unset shows the lock and darkens the sprite and
 * particle colors.
 */
using UnityEngine;

public class SceneisFree : MonoBehaviour {
    GameObject mLock;
    public bool Isfree = false;
    // Use this for initialization
    void Awake()
    {
        mLock = transform.Find("Lock").gameObject;
    }
    public void IsFree(bool isfree = false)          //未开启
    {
        SpriteRenderer[] srs = transform.GetComponentsInChildren<SpriteRenderer>();
        ParticleSystem[] pss = transform.GetComponentsInChildren<ParticleSystem>();
        if (Isfree) //true
        {
            mLock.SetActive(false);
        }
        else if (isfree) //false
        {
            mLock.SetActive(false);
        }
        else
        {
            mLock.SetActive(true);
            for (int i = 0; i < srs.Length; i++)
            {
                // Colors are multiplied, not set, so each lock call darkens further: 1 becomes
                // 0.4, then 0.16. Unlocking does not restore them.
                srs[i].color = new Color(srs[i].color.r * 0.4f, srs[i].color.g * 0.4f, srs[i].color.b * 0.4f, 1);
            }
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i].startColor = new Color(pss[i].startColor.r * 0.4f, pss[i].startColor.g * 0.4f, pss[i].startColor.b * 0.4f, 1);
            }
            mLock.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
}
