// Stand-in for the Unity engine: Time, the game clock; each frame of the host advances it by a fixed step.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Real seconds per frame of the host (30 frames a second).</summary>
        const double kStep = 1.0 / 30.0;

        static double sTime;
        static float sDeltaTime;
        static double sRealtime;
        static int sFrameCount;

        public static float time { get { return (float)sTime; } }
        public static float deltaTime { get { return sDeltaTime; } }
        public static float timeScale = 1f;
        public static int frameCount { get { return sFrameCount; } }

        /// <summary>Seconds since the start of the run, unscaled (counted in host frames, so runs repeat exactly).</summary>
        public static float realtimeSinceStartup { get { return (float)sRealtime; } }

        internal static void Step()
        {
            sDeltaTime = (float)(kStep * timeScale);
            sTime += (double)kStep * timeScale;
            sRealtime += kStep;
            sFrameCount++;
        }
    }
}
