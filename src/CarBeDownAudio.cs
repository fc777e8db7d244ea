/*
 * On a collision with an object tagged Wheel, AutoWheel, AutoPlayer or Player, plays one of five
 * random impact clips through MultPlay, but only while its renderer is visible.
 */
using UnityEngine;

public class CarBeDownAudio : MonoBehaviour
{
    string[] clipName = new string[] { "car_impact_1", "car_impact_2", "car_impact_3", "car_impact_4", "car_impact_5" };


    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Wheel") || other.gameObject.CompareTag("AutoWheel") || other.gameObject.CompareTag("AutoPlayer") || other.gameObject.CompareTag("Player"))
        {

            if (GetComponent<Renderer>().isVisible)
            {
                App.MgrAudio.MultPlay(clipName[Random.Range(0, clipName.Length)], 1, 1);
            }
        }
    }
}
