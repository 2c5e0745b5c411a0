// Stand-in for Unity's Random: seeded, so the same run gives the same rolls.
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random rng = new System.Random(0);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
