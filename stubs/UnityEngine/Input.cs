// Stand-in for UnityEngine.Input (Unity engine): there is no device here; the host or a test sets
// the touches and keys that the game reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] currentTouches = new Touch[0];
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static int pressedFrame = -1;

        /// <summary>Sets the touches that the game reads from now on (none ends the gesture).</summary>
        public static void SetTouches(params Touch[] touches) { currentTouches = touches; }

        /// <summary>Presses a key: GetKeyDown answers true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
            pressedFrame = Time.frameCount + 1;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
        public static Touch GetTouch(int index) { return currentTouches[index]; }
        public static bool touchSupported { get { return true; } }
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return Time.frameCount == pressedFrame && pressed.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key) || GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }

        internal static void Reset()
        {
            currentTouches = new Touch[0];
            held.Clear();
            pressed.Clear();
            pressedFrame = -1;
        }
    }
}
