// Stand-in for the Unity engine: Input (state set by the engine each frame) and KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 mouse;
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        internal static void EndFrame() { Array.Clear(down, 0, 3); Array.Clear(up, 0, 3); keysDown.Clear(); }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only buttons 0 to 2 exist here and higher indices throw; Unity accepts mouse buttons up
        /// to 6.
        /// </summary>
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || (IsMouse(key) && held[key - KeyCode.Mouse0]); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key) || (IsMouse(key) && down[key - KeyCode.Mouse0]); }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || down[0] || down[1] || down[2]; } }

        static bool IsMouse(KeyCode k) { return k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
