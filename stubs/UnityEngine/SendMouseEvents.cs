// Stand-in for the Unity engine: the mouse messages that Unity sends to scripts on an object whose collider is under the
// pointer (OnMouseDown, OnMouseDrag, OnMouseUp, OnMouseUpAsButton). Without a screen, the host names the object tapped;
// the pointer stands where the main camera shows the object, its left button goes down and up (Input, which the game
// reads to cast a ray from the pointer), and a drag moves it by screen pixels.
namespace UnityEngine
{
    public static class SendMouseEvents
    {
        static readonly string[] kMessages = { "OnMouseDown", "OnMouseDrag", "OnMouseUp", "OnMouseUpAsButton" };

        /// <summary>True when the object has an enabled collider and a script that takes a mouse message.</summary>
        public static bool TakesTaps(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            if (collider == null || !collider.enabled)
                return false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                foreach (string message in kMessages)
                {
                    if (mb.isActiveAndEnabled && EngineHost.HasMethod(mb, message))
                        return true;
                }
            }
            return false;
        }

        /// <summary>The press: the pointer goes to the object on the screen, the button goes down and OnMouseDown is sent.</summary>
        public static void Press(GameObject go)
        {
            Camera camera = Camera.main;
            Vector3 screen = camera == null ? Vector3.zero : camera.WorldToScreenPoint(go.transform.position);
            Input.sMousePosition = new Vector3(screen.x, screen.y, 0f);
            Input.sButton = Input.sButtonDown = true;
            Send(go, "OnMouseDown");
        }

        /// <summary>True when the object has an enabled collider: a tap there reaches its mouse messages, and the game's
        /// rays from the pointer find it.</summary>
        public static bool TakesPointer(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            return collider != null && collider.enabled;
        }

        /// <summary>The held pointer moves by the given screen pixels; OnMouseDrag is sent.</summary>
        public static void Drag(GameObject go, float dx, float dy)
        {
            Input.sMousePosition += new Vector3(dx, dy, 0f);
            Send(go, "OnMouseDrag");
        }

        /// <summary>The release over the same object: OnMouseUp, then OnMouseUpAsButton.</summary>
        public static void Release(GameObject go)
        {
            Input.sButton = false;
            Input.sButtonUp = true;
            Send(go, "OnMouseUp");
            Send(go, "OnMouseUpAsButton");
        }

        static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.isActiveAndEnabled)
                    EngineHost.CallMethod(mb, message, null, false);
            }
        }
    }
}
