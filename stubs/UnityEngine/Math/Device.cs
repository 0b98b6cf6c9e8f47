// Stand-in for the Unity engine: SystemInfo and Handheld, the device the game runs on.
namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>PCI vendor id of the graphics card; there is none here, as in Unity's null device.</summary>
        public static int graphicsDeviceVendorID { get { return 0; } }
    }

    public static class Handheld
    {
        /// <summary>Plays a movie full screen on a handheld; there is no screen here, so it returns at once.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            return false;
        }
    }
}
