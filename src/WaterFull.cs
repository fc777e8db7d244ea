/*
 * While a player or automatic car is inside the trigger, plays a splash particle effect, plus a
 * water sound if that car is visible, and stops both when it leaves.
 */
using UnityEngine;

public class WaterFull : MonoBehaviour {

	public ParticleSystem Ps;

    AudioSource wateraudio;

    GameObject go;

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player") || other.CompareTag("AutoPlayer")) {

            if (Ps.isStopped) {
                // Only the object that started the effect can stop it on exit; others entering
                // while it plays are ignored.
                go = other.gameObject;
                Ps.Play();
                if (other.GetComponent<Renderer>().isVisible) {
                    wateraudio = App.MgrAudio.Play("water_splash_4", true, 1, 1);
                }
            }

        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Player") || other.CompareTag("AutoPlayer")) {
            if (Ps.isPlaying && go == other.gameObject) {
                if (wateraudio) {
                    wateraudio.Stop();
                }

                Ps.Stop();
            }

        }
    }

}
