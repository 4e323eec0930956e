// Stand-in for UnityEngine.Input and KeyCode (Unity engine): mouse and keys set by the host (EngineHost.SetMouse*/SetKey); Down/Up true only on the frame of the change; no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public sealed class Input
    {
        internal static Vector3 s_MousePosition;
        private static readonly HashSet<int> s_Held = new HashSet<int>();
        private static readonly HashSet<int> s_PendingDown = new HashSet<int>();
        private static readonly HashSet<int> s_PendingUp = new HashSet<int>();
        private static readonly HashSet<int> s_Down = new HashSet<int>();
        private static readonly HashSet<int> s_Up = new HashSet<int>();

        internal static void SetButton(int code, bool down)
        {
            if (down ? s_Held.Add(code) : s_Held.Remove(code)) (down ? s_PendingDown : s_PendingUp).Add(code);
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_Down.UnionWith(s_PendingDown);
            s_Up.UnionWith(s_PendingUp);
            s_PendingDown.Clear();
            s_PendingUp.Clear();
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool simulateMouseWithTouches { get; set; }
        public static bool touchSupported { get { return false; } }
        public static bool mousePresent { get { return true; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }
        public static string inputString { get { return ""; } }
        public static bool anyKey { get { return s_Held.Count > 0 || s_Down.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }

        public static bool GetMouseButton(int button) { int c = (int)KeyCode.Mouse0 + button; return s_Held.Contains(c) || s_Down.Contains(c); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains((int)KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains((int)KeyCode.Mouse0 + button); }
        public static bool GetKey(KeyCode key) { return s_Held.Contains((int)key) || s_Down.Contains((int)key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains((int)key); }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
    }
}
