// Stand-in for the Unity engine: Screen, the size of the (absent) display: a 1280x720 window.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
