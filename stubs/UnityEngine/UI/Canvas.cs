// Stand-in for the Unity engine (UnityEngine): the root of a UI; keeps the camera that shows it (none: drawn over the screen).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] private Camera m_WorldCamera;

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }
    }
}
