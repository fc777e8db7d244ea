// Stand-in for Unity's Time (not Unity): scaled game time, the fixed step, and real time (0.02 s a frame).
namespace UnityEngine
{
    public static class Time
    {
        internal static double sTime;
        internal static double sRealtime;
        internal static float sDeltaTime;
        internal static float sUnscaledDeltaTime;
        internal static bool sInFixedStep;
        internal static int sFrameCount;
        static float sTimeScale = 1f;

        public static float time { get { return (float)sTime; } }

        // Inside FixedUpdate (and what runs in the fixed step) this is the fixed step.
        public static float deltaTime { get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value < 0f ? 0f : value; }
        }

        public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)sRealtime; } }
        public static int frameCount { get { return sFrameCount; } }

        internal static void Reset()
        {
            sTime = 0;
            sRealtime = 0;
            sDeltaTime = 0f;
            sUnscaledDeltaTime = 0f;
            sInFixedStep = false;
            sFrameCount = 0;
            sTimeScale = 1f;
        }
    }
}
