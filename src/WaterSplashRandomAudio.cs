/*
 * At start, gives each Water in waters a randomly picked clip from watersplashaudios as its
 * _SplashAudio.
 */
using UnityEngine;

public class WaterSplashRandomAudio : MonoBehaviour
{
    public AudioClip[] watersplashaudios;
    public Water[] waters;
    private void Start()
    {
        for(int i=0;i< waters.Length; i++)
        {
            waters[i]._SplashAudio = watersplashaudios[Random.Range(0, watersplashaudios.Length)];
        }
    }
}
