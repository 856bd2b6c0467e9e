// Stand-in for UnityEngine.Random (the engine's seedable random number source).
namespace UnityEngine
{
    public class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Rng = new System.Random(s_Seed);

        // Setting the seed restarts the sequence, so the same seed gives the same numbers.
        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Rng = new System.Random(value); }
        }

        // A number in [0, 1], both ends included.
        public static float value
        {
            get { return s_Rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // A number in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // A whole number in [min, max): max itself is never returned; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Rng.Next(min, max);
        }
    }
}
