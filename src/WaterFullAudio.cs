/*
 * Loops water_fall_loop while the renderer is visible to any camera and stops it when it is not.
 */
using UnityEngine;

public class WaterFullAudio : MonoBehaviour
{
    private void OnBecameVisible()
    {
        App.MgrAudio.Play("water_fall_loop", true, 1, 1);
    }

    private void OnBecameInvisible()
    {
        App.MgrAudio.Stop("water_fall_loop");
    }
}
