// Stand-in for the Unity engine (UnityEngine.EventSystems): the data an event handler receives.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private readonly EventSystem mEventSystem;
        private bool mUsed;

        public BaseEventData(EventSystem eventSystem)
        {
            mEventSystem = eventSystem;
        }

        public bool used
        {
            get { return mUsed; }
        }

        public void Use()
        {
            mUsed = true;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public int pointerId { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        /// <summary>The object under the pointer.</summary>
        public GameObject pointerEnter { get; set; }
        /// <summary>The object that took the press (its down handler, or else its click handler).</summary>
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }
}
