/*
 * When a trigger collider on layer 8 or 9 enters, plays one random name from Audio if visible,
 * then disables its own collider so it sounds only once.
 */
using UnityEngine;

public class BrickAudio : MonoBehaviour {
    public string[] Audio = new string[] { "rocks_hit" };
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            PlayAudio();
            GetComponent<Collider2D>().enabled = false;
        }
        else if (other.gameObject.layer == 9)
        {
            PlayAudio();
            GetComponent<Collider2D>().enabled = false;
        }
    }
    void PlayAudio()
    {
        if (GetComponent<Renderer>().isVisible)
        {
            // The integer Random.Range excludes its upper bound, so any index of Audio can be
            // picked.
            App.MgrAudio.MultPlay(Audio[Random.Range(0, Audio.Length)], 1, 1);
        }
    }
}
