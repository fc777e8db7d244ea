// Stand-in for Unity's AudioClip and AudioSource (not Unity): silent clips played in real time, reported to the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float mLength;

        AudioClip()
        {
        }

        public float length { get { return mLength; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.mLength = (float)lengthSamples / frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        static readonly List<AudioSource> sPlaying = new List<AudioSource>();
        bool mPlaying;
        float mTime;

        public bool isPlaying { get { return mPlaying; } }

        // Seconds into the clip.
        public float time { get { return mTime; } }

        public void Play()
        {
            if (clip == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            mTime = 0f;
            if (!mPlaying) sPlaying.Add(this);
            mPlaying = true;
            Host.RaiseSoundPlayed(this);
        }

        public void Stop()
        {
            mPlaying = false;
            mTime = 0f;
            sPlaying.RemoveAll(s => ReferenceEquals(s, this));
        }

        // After each frame: playing sources move on by the frame's real time; a source that is
        // disabled, inactive or destroyed stops, and one past its clip's end stops unless it loops.
        internal static void FrameTick(float realDt)
        {
            foreach (AudioSource s in sPlaying.ToArray())
            {
                if (s == null || !s.isActiveAndEnabled || s.clip == null)
                {
                    s.Stop();
                    continue;
                }
                s.mTime += realDt;
                float length = s.clip.length;
                if (s.mTime < length - 0.0001f) continue;
                if (!s.loop || length <= 0f) s.Stop();
                else if ((s.mTime %= length) > length - 0.0001f) s.mTime = 0f;
            }
        }
    }
}
