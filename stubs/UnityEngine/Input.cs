// Stand-in for UnityEngine.Input and UnityEngine.KeyCode (Unity engine): keys come only from Input.PressKey
// (the player's commands); a pressed key is down for the next frame and up the frame after. No mouse or touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        F1 = 282, F2, F3, F4, F5, F6, F7,
        Mouse0 = 323, Mouse1,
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

        /// <summary>
        /// True only after PressKey(KeyCode.Mouse0 + button); no real mouse is read.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => s_down.Contains(KeyCode.Mouse0 + button);
    }
}
