// Stand-in for the Unity engine (UnityEngine): Input, set by the host each frame (keys, axes, mouse, touches).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist, and their numeric values differ from Unity's KeyCode, where Return is
    /// 13, so casting an int gives a different key here.
    /// </summary>
    public enum KeyCode
    {
        Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, D, S, W,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static bool[] mouseHeld = new bool[3], mouseNow = new bool[3], mouseBefore = new bool[3];
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector2[] fingers = new Vector2[0];
        static Touch[] current = new Touch[0];

        /// <summary>
        /// This is read and reset but never consulted: setting it to false does not cut the touches
        /// down to one as it does in Unity.
        /// </summary>
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(string key, bool isHeld)
        {
            if (isHeld) held.Add(keyCode(key)); else held.Remove(keyCode(key));
        }
        public static void SetAxis(string name, float v) => axes[name] = v;
        public static void SetMouse(Vector3 screenPos) => mousePosition = screenPos;
        public static void SetMouseButton(int button, bool isHeld) => mouseHeld[button] = isHeld;
        public static void SetTouches(params Vector2[] positions) => fingers = positions;

        // Unity's key names ("left", "escape", "1") or KeyCode names, any case.
        static KeyCode keyCode(string name)
        {
            var n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "enter": return KeyCode.Return;
            }
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (Enum.TryParse(n, true, out KeyCode k)) return k;
            throw new ArgumentException($"no key named '{name}'");
        }

        internal static void beginFrame()
        {
            (before, now) = (now, before);
            now.Clear();
            now.UnionWith(held);
            (mouseBefore, mouseNow) = (mouseNow, mouseBefore);
            Array.Copy(mouseHeld, mouseNow, 3);
            var next = new List<Touch>();
            for (int i = 0; i < fingers.Length; i++)
            {
                var p = current.Where(t => t.fingerId == i && t.phase != TouchPhase.Ended).Select(t => (Touch?)t).FirstOrDefault();
                var d = p == null ? Vector2.zero : fingers[i] - p.Value.position;
                next.Add(new Touch { fingerId = i, position = fingers[i], phase = p == null ? TouchPhase.Began : d == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved });
            }
            foreach (var t in current)
                if (t.fingerId >= fingers.Length && t.phase != TouchPhase.Ended)
                    next.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Ended });
            current = next.ToArray();
        }

        internal static void reset()
        {
            held.Clear(); now.Clear(); before.Clear();
            mouseHeld = new bool[3]; mouseNow = new bool[3]; mouseBefore = new bool[3];
            axes.Clear();
            fingers = new Vector2[0];
            current = new Touch[0];
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => before.Contains(key) && !now.Contains(key);
        public static bool GetKey(string name) => GetKey(keyCode(name));
        public static bool GetKeyDown(string name) => GetKeyDown(keyCode(name));
        // An axis set by the host; else, as the default input settings, Horizontal and Vertical from the arrows and A/D, W/S.
        public static float GetAxisRaw(string axisName)
        {
            if (axes.TryGetValue(axisName, out var v)) return v;
            if (axisName == "Horizontal") return pair(KeyCode.RightArrow, KeyCode.D) - pair(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return pair(KeyCode.UpArrow, KeyCode.W) - pair(KeyCode.DownArrow, KeyCode.S);
            // An axis that is neither set by the host nor Horizontal or Vertical gives 0 here,
            // whereas Unity throws an ArgumentException for an axis not set up in its input
            // settings.
            return 0;
        }
        static float pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
        public static bool GetMouseButtonDown(int button) => mouseNow[button] && !mouseBefore[button];
        public static bool GetMouseButtonUp(int button) => mouseBefore[button] && !mouseNow[button];
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Touch[] touches => (Touch[])current.Clone();
    }
}
