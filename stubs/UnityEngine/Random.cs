// Stand-in for UnityEngine.Random (Unity engine): seeded from the GAME_RANDOM_SEED setting when it is set.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_rng = Create();

        static System.Random Create()
        {
            string seed = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
            return int.TryParse(seed, out int n) ? new System.Random(n) : new System.Random();
        }

        internal static void Reseed() => s_rng = Create();

        // max exclusive; min when max <= min, as in Unity.
        public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);

        // max inclusive.
        public static float Range(float min, float max) => min + (max - min) * (s_rng.Next(0, (1 << 24) + 1) / (float)(1 << 24));
    }
}
