// Stand-in for UnityEngine.Input (the old input manager) and KeyCode; the host presses keys, named buttons and axes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Members take the numbers 0 upward in this order, and only these keys exist. In Unity,
        /// KeyCode values follow character codes (Backspace is 8, A is 97), so code that casts
        /// between KeyCode and int gets different values here.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        // Every control is held by an id: a KeyCode's name, "button:" + a named button, or a gamepad control's path.
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, int> upFrame = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Reset() { held.Clear(); downFrame.Clear(); upFrame.Clear(); axes.Clear(); }

        // A press reads as down for exactly the next frame, and as held until released.
        internal static void Press(string id)
        {
            if (held.Add(id)) downFrame[id] = Time.frameCount + 1;
        }

        internal static void Release(string id)
        {
            if (held.Remove(id)) upFrame[id] = Time.frameCount + 1;
        }

        internal static void SetAxis(string name, float value) { axes[name] = value; }

        internal static bool Held(string id) { return held.Contains(id); }
        internal static bool Down(string id) { return downFrame.TryGetValue(id, out int f) && f == Time.frameCount; }
        internal static bool Up(string id) { return upFrame.TryGetValue(id, out int f) && f == Time.frameCount; }

        static string Key(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return "Alpha" + name;
            if (Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k)) return k.ToString();
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode key) { return Held(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return Up(key.ToString()); }
        public static bool GetKey(string name) { return Held(Key(name)); }
        public static bool GetKeyDown(string name) { return Down(Key(name)); }
        public static bool GetKeyUp(string name) { return Up(Key(name)); }
        public static bool GetButton(string name) { return Held("button:" + name); }
        public static bool GetButtonDown(string name) { return Down("button:" + name); }
        public static bool GetButtonUp(string name) { return Up("button:" + name); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        /// <summary>
        /// GetAxis gives the value the host set at once, with no smoothing, so it always equals
        /// GetAxisRaw; Unity's GetAxis eases toward the input according to the axis's sensitivity
        /// and gravity settings.
        /// </summary>
        public static float GetAxisRaw(string name) { return GetAxis(name); }

        // The wheel is the "Mouse ScrollWheel" axis the host sets.
        public static Vector2 mouseScrollDelta { get { return new Vector2(0f, GetAxis("Mouse ScrollWheel")); } }

        public static bool anyKeyDown
        {
            get { return downFrame.Any(p => p.Value == Time.frameCount && Enum.IsDefined(typeof(KeyCode), p.Key)); }
        }
    }
}
