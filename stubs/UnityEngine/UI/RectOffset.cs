// Stand-in for the Unity engine (UnityEngine): the four inner margins of a layout group.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}
