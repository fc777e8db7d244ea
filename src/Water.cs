using UnityEngine;

/// <summary>
/// A body of water: when a truck enters, it plays the entry and splash clips that are set.
/// </summary>
public class Water : MonoBehaviour
{
    public AudioClip _IntoWaterAudio;
    public AudioClip _SplashAudio;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(TagManager.Player) || other.CompareTag(TagManager.AutoPlayer))
        {
            if (_IntoWaterAudio != null) App.MgrAudio.MultPlay(_IntoWaterAudio.name);
            if (_SplashAudio != null) App.MgrAudio.MultPlay(_SplashAudio.name);
        }
    }
}
