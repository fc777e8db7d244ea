// Stand-in for Unity's Resources (not Unity): the assets the host registered under their paths.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return sAssets.TryGetValue(path, out asset) && asset != null ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
