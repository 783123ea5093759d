// Stand-in for UnityEngine.Random (Unity engine), backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        // Both ends can come out.
        public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);
        public static float Range(float min, float max) => min + (max - min) * value;
        // max is excluded; an empty range gives min.
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }
}
