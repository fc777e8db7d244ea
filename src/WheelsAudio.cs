/*
 * On a collision with the four car and wheel tags while visible, plays a random tire clip. With
 * IsReduceStone on, half the time it plays aduioname instead.
 */
using UnityEngine;

public class WheelsAudio : MonoBehaviour {
    string[] clipName = new string[] { "tire_impact_1", "tire_impact_2" };
    public string aduioname = "cartoon_squash_hit";
    public bool IsReduceStone = false;
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Wheel") || other.gameObject.CompareTag("AutoWheel") || other.gameObject.CompareTag("AutoPlayer") || other.gameObject.CompareTag("Player"))
        {

            if (GetComponent<Renderer>().isVisible)
            {
                if (IsReduceStone)
                {
                    // Range(0, 2) yields 0 or 1, so aduioname is chosen with even odds.
                    int to = Random.Range(0, 2);
                    if (to == 0)
                    {
                        App.MgrAudio.MultPlay(aduioname, 0.5f, 1);
                        return;
                    }
                }
                
                App.MgrAudio.MultPlay(clipName[Random.Range(0, clipName.Length)], 0.5f, 1);
                
            }
        }
    }
}
