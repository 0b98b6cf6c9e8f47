// Stand-in for the Unity engine: Input and Touch. There is no keyboard or touch screen; the player's clicks reach the
// game through the event system, and a tap on a scene object moves the pointer there and presses the left button
// (SendMouseEvents).
using System;

namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 sMousePosition;
        // The left button: held, and pressed or released in this frame.
        internal static bool sButton, sButtonDown, sButtonUp;

        public static Vector3 mousePosition { get { return sMousePosition; } }
        public static int touchCount { get { return 0; } }
        public static bool simulateMouseWithTouches = true;

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButton(int button) { return button == 0 && sButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sButtonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sButtonUp; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }
}
