// Stand-in for the Unity player (not Unity): the host's API (scenes, assets, prefabs, contacts) and the frame loop.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static bool sInFrame;
        static double sFixedAccumulator;

        public static event Action<AudioSource> SoundPlayed;

        internal static void RaiseSoundPlayed(AudioSource source)
        {
            if (SoundPlayed != null) SoundPlayed(source);
        }

        public static void RegisterScene(string name, Action build) { SceneManager.sBuilds[name] = build; }

        public static void RegisterAsset(string path, Object asset) { Resources.sAssets[path] = asset; }

        // Objects made inside build belong to no scene; returns the root build made.
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            Engine.PrefabDepth++;
            try
            {
                return build();
            }
            finally
            {
                Engine.PrefabDepth--;
            }
        }

        public static void BeginContact(Collider2D a, Collider2D b) { Physics2D.HostBegin(a, b); }
        public static void EndContact(Collider2D a, Collider2D b) { Physics2D.HostEnd(a, b); }

        // One frame.
        public static void Step()
        {
            if (sInFrame) throw new InvalidOperationException("Host.Step called during a frame");
            sInFrame = true;
            try
            {
                Time.sFrameCount++;
                Time.sRealtime += FrameTime;
                Time.sUnscaledDeltaTime = FrameTime;
                double dt = (double)FrameTime * Time.timeScale;
                sFixedAccumulator += dt;
                while (sFixedAccumulator >= FrameTime - 1e-6)
                {
                    sFixedAccumulator = Math.Max(0, sFixedAccumulator - FrameTime);
                    FixedStep();
                }
                Time.sTime += dt;
                Time.sDeltaTime = (float)dt;
                Engine.UpdateTick++;
                Engine.RunPendingStarts();
                Engine.CallAll("Update");
                Coroutines.ResumeUpdate();
                Engine.CallAll("LateUpdate");
                AudioSource.FrameTick(FrameTime);
                Renderer.UpdateVisibility();
                Coroutines.ResumeEndOfFrame();
                Engine.RunDelayedDestroys();
                SceneManager.RunPending();
            }
            finally
            {
                sInFrame = false;
            }
        }

        static void FixedStep()
        {
            Time.sInFixedStep = true;
            try
            {
                Engine.RunPendingStarts();
                Engine.CallAll("FixedUpdate");
                Physics2D.FixedStep();
                Coroutines.ResumeFixedUpdate();
            }
            finally
            {
                Time.sInFixedStep = false;
            }
        }

        // As many frames as fit in the seconds.
        public static void Advance(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        // Destroys every object (kept and prefab ones too) and forgets scenes, assets, pending loads,
        // contacts, ignored pairs and time; the screen goes back to 1920x1080.
        public static void Reset()
        {
            sInFrame = false;
            Engine.DestroyAll();
            SceneManager.Reset();
            Resources.sAssets.Clear();
            Physics2D.ResetState();
            Time.Reset();
            sFixedAccumulator = 0;
            Screen.SetResolution(1920, 1080, true);
        }
    }
}
