// Stand-in for Unity's SceneManager, Scene, LoadSceneMode (not Unity): scenes are host-registered builds.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string mName;
        internal Scene(string name) { mName = name; }
        public string name { get { return mName ?? ""; } }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> sBuilds = new Dictionary<string, Action>();
        static Scene sActive;
        static string sPending;
        static bool sLoading;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return sActive; }

        // During a frame the load happens at the frame's end; from the host, at once.
        public static void LoadScene(string sceneName)
        {
            if (!sBuilds.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it was not registered.");
                return;
            }
            sPending = sceneName;
            if (!Host.sInFrame && !sLoading) RunPending();
        }

        internal static void RunPending()
        {
            while (sPending != null && !sLoading)
            {
                string name = sPending;
                sPending = null;
                sLoading = true;
                try
                {
                    Engine.DestroySceneObjects();
                    sActive = new Scene(name);
                    Engine.BeginBatch();
                    try
                    {
                        sBuilds[name]();
                    }
                    finally
                    {
                        Engine.EndBatch();
                    }
                }
                finally
                {
                    sLoading = false;
                }
                if (sceneLoaded != null) sceneLoaded(sActive, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            sBuilds.Clear();
            sActive = new Scene();
            sPending = null;
            sLoading = false;
        }
    }
}
