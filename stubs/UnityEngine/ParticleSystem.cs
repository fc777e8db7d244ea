// Stand-in for Unity's ParticleSystem and ParticleSystemRenderer (not Unity): play state, duration and
// emission settings; no particles. A system comes with its renderer.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public bool loop = true;
        public float duration = 5f;

        bool mPlaying; // a system starts stopped
        float mStartTime;

        // A system that does not loop stops once its duration has passed.
        public bool isPlaying { get { return mPlaying && (loop || Time.time < mStartTime + duration); } }
        public bool isStopped { get { return !isPlaying; } }

        // Like Unity's, Play and Stop also reach the systems under this one; Play goes on with a
        // system that is playing.
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (ps.isPlaying) continue;
                ps.mPlaying = true;
                ps.mStartTime = Time.time;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.mPlaying = false;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
