// Stand-in for Unity's Random (not Unity): a seedable random source.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRng = new System.Random();

        public static void InitState(int seed) { sRng = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value { get { return (float)(sRng.Next() / (double)(int.MaxValue - 1)); } }

        // min included, max excluded (min when max <= min).
        public static int Range(int min, int max) { return max <= min ? min : sRng.Next(min, max); }

        // min and max both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
