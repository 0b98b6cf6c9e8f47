// Stand-in for the Unity engine (UnityEngine): lets a UI object refuse a pointer at some screen points; the event system asks it before a click lands.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
