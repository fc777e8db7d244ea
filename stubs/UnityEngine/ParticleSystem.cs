// Stand-in for Unity's ParticleSystem (not Unity): play state and emission settings; no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float emissionRate = 10f;
        public bool enableEmission = true;

        bool mPlaying; // a system starts stopped

        public bool isPlaying { get { return mPlaying; } }
        public bool isStopped { get { return !mPlaying; } }

        // Like Unity's, Play and Stop also reach the systems under this one.
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.mPlaying = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.mPlaying = false;
        }
    }
}
