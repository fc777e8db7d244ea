/*
 * Fires the child fireworks particle when a Player or AutoPlayer collider enters the trigger, but
 * only if it is not already playing. A random firework sound plays only while this object's
 * renderer is visible on screen.
 */
using UnityEngine;
/// <summary>
/// 权终点使用烟火
/// </summary>
public class FinallyParticleUse : MonoBehaviour
{
    private ParticleSystem _ps;
    public string[] audios = {
                                 "fireworks_1",
                                 "fireworks_2",
                                 "fireworks_3"
                             };

    void OnTriggerEnter2D(Collider2D other)
    {
        _ps = transform.GetComponentInChildren<ParticleSystem>();

        if (other.CompareTag("Player") || other.CompareTag("AutoPlayer"))
        {
            if (_ps.isStopped)
            {
                _ps.Play();
                if (GetComponent<Renderer>().isVisible)
                {
                    App.MgrAudio.MultPlay(audios[Random.Range(0, audios.Length)], 1f, 1f);
                }
                
            }
           
        }
    }
}
