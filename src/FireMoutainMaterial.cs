/*
 * Sets the fire particle's sorting order, then plays it at random intervals. Each cycle waits 2 to
 * 8 seconds, plays, waits another 2.5 to 8.5 seconds and starts a fresh coroutine.
 */
using UnityEngine;
using System.Collections;

public class FireMoutainMaterial : MonoBehaviour {
    ParticleSystem Ps;
    public int OrderDepth = -36;
    public float FireSpeed = 2.5f;
    // Use this for initialization
    void Start()
    {
        Ps = GetComponent<ParticleSystem>();
        Ps.GetComponent<Renderer>().sortingOrder = OrderDepth;
        StartCoroutine(PlayPs());
    }

    IEnumerator PlayPs()
    {
       yield return new WaitForSeconds(Random.Range(2.0f, 8.0f));
       Ps.Play();
       yield return new WaitForSeconds(0.5f);
       yield return new WaitForSeconds(Random.Range(2.0f,8.0f));
       StartCoroutine(PlayPs());
    }
}
