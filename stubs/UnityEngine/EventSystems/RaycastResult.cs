// Stand-in for the Unity engine (UnityEngine.EventSystems): one object found under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
