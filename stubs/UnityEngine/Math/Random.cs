// Stand-in for Unity's UnityEngine.Random: plain, only what the game calls (seeded; Engine.Reset re-seeds).
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random s_Rng = new System.Random(0);

        internal static void ResetAll() { s_Rng = new System.Random(0); }

        public static float value { get { return (float)s_Rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? s_Rng.Next(min, max) : min; }
    }
}
