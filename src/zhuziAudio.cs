/*
 * Each entry by a layer 8 or 9 collider plays touch_rocks whether or not the renderer is visible.
 * It also plays a random name from Audio when the renderer is visible. The collider stays enabled,
 * so every entry repeats this.
 */
using UnityEngine;

public class zhuziAudio : MonoBehaviour
{
    public string[] Audio = new string[] { "rocks_hit" };
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            App.MgrAudio.Play("touch_rocks", false, 1, 1);
            PlayAudio();
        }
        else if (other.gameObject.layer == 9)
        {
            App.MgrAudio.Play("touch_rocks", false, 1, 1);
            PlayAudio();
        }

    }
    void PlayAudio()
    {
        if (GetComponent<Renderer>().isVisible)
        {
            App.MgrAudio.MultPlay(Audio[Random.Range(0, Audio.Length)], 1, 1);
        }
    }
}
