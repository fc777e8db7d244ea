/*
 * Plays a random clip from audios when a layer 8 or 9 object collides with or enters this object,
 * if its renderer is visible. Both handlers share isplay, so after one sound, further contacts of
 * either kind stay silent for timer seconds.
 */
using UnityEngine;
using System.Collections;

public class WaterBoxAudio : MonoBehaviour
{
    public string[] audios = new string[] { "ball_clip_3", "ball_clip_2", "ball_clip_1" };
    private bool isplay = false;
    public float timer = 0.5f;
    void PlayAudio()
    {
        if (GetComponent<Renderer>().isVisible)
        {
            App.MgrAudio.MultPlay(audios[Random.Range(0, audios.Length)], 1, 1);
        }
    }
    /// <summary>
    /// Unity runs collision and trigger messages that return IEnumerator as coroutines, which lets
    /// the wait below hold the lock.
    /// </summary>
    IEnumerator OnCollisionEnter2D(Collision2D other)
    {
        if (isplay)
        {
            yield break;
        }
            if (other.gameObject.layer == 8)
            {
                isplay = true;
                PlayAudio();
                // isplay stays true during the wait. Contacts arriving in this window return at
                // the first check.
                yield return new WaitForSeconds(timer);
                isplay = false;
            yield break;
            }
            else if (other.gameObject.layer == 9)
            {
                isplay = true;
                PlayAudio();
                yield return new WaitForSeconds(timer);
                isplay = false;
            yield break;
            }
        }
    
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        if (isplay)
        {
            yield break;
        }
        
            if (other.gameObject.layer == 8)
            {
            isplay = true;
            PlayAudio();
                yield return new WaitForSeconds(timer);
            isplay = false;
            yield break;
            }
            else if (other.gameObject.layer == 9)
            {
                isplay = true;
                PlayAudio();
                yield return new WaitForSeconds(timer);
            isplay = false;
            yield break;
            }
        }
}
