// Stand-in for the Unity engine (UnityEngine): Input, the virtual axes, buttons, mouse and touches.
// The host feeds it the user's actions (SetAxis, SetButton, SetMouse: not Unity's members); a
// button's Down and Up hold for the frame after the change, as in Unity. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
        public float pressure;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> down = new HashSet<string>();
        private static readonly HashSet<string> up = new HashSet<string>();
        private static readonly HashSet<string> downNext = new HashSet<string>();
        private static readonly HashSet<string> upNext = new HashSet<string>();

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled = true;
        public static bool touchSupported { get { return false; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0 ? 1f : v < 0 ? -1f : 0f; }
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
        public static string[] GetJoystickNames() { return new string[0]; }

        /// <summary>Not Unity's: the host sets a virtual axis.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Not Unity's: the host presses or releases a virtual button (a key by its KeyCode name, a mouse button as "mouse0").</summary>
        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed && held.Add(buttonName)) downNext.Add(buttonName);
            else if (!pressed && held.Remove(buttonName)) upNext.Add(buttonName);
        }

        /// <summary>Not Unity's: the host moves the pointer.</summary>
        public static void SetMouse(Vector3 position) { mousePosition = position; }

        /// <summary>Down and Up are seen during the one frame after the change.</summary>
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(downNext);
            up.UnionWith(upNext);
            downNext.Clear();
            upNext.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
            downNext.Clear();
            upNext.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
