// Stand-in for UnityEngine.Input and UnityEngine.KeyCode (Unity engine): keys come only from Input.PressKey
// (the player's commands); a pressed key is down for the next frame and up the frame after. No mouse or touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Input
    {
        static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        // Makes GetKeyDown(key) true during the next frame, GetKeyUp(key) the frame after.
        public static void PressKey(KeyCode key) => s_pressed.Add(key);

        internal static void NextFrame()
        {
            s_up = s_down;
            s_down = s_pressed;
            s_pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            s_pressed.Clear();
            s_down.Clear();
            s_up.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        public static bool GetKey(KeyCode key) => s_down.Contains(key);

        public static bool GetMouseButtonDown(int button) => s_down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => s_up.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => s_down.Contains(KeyCode.Mouse0 + button);

        public static Vector3 mousePosition => Vector3.zero;
    }
}
