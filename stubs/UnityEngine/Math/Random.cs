// Stand-in for the Unity engine: UnityEngine.Random, the engine's shared random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random mRandom = new System.Random();

        /// <summary>A whole number from min up to but not including max; with max below min, from
        /// min down to but not including max; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (max == min) return min;
            if (max > min) return mRandom.Next(min, max);
            return mRandom.Next(max + 1, min + 1);
        }

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>A number from 0 to 1, both included.</summary>
        public static float value
        {
            get { return (float)(mRandom.Next(0, 16777217) / 16777216.0); }
        }
    }
}
