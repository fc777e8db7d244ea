// Stand-in for Unity's Screen (not Unity): the screen's size in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        static int sWidth = 1920;
        static int sHeight = 1080;

        public static int width { get { return sWidth; } }
        public static int height { get { return sHeight; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            sWidth = width;
            sHeight = height;
        }
    }
}
