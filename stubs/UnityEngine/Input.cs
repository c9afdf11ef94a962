// Engine stand-in: Unity's Input, set from outside (the player, tests) through SetMouse and PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 s_mouse;
        static bool s_button, s_down, s_wasDown;
        static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        // The mouse position and the state of its left button for the following frames.
        public static void SetMouse(Vector3 _pos, bool _button)
        {
            s_mouse = _pos;
            s_button = _button;
        }

        // GetKeyDown(_key) is true during the next frame only.
        public static void PressKey(KeyCode _key) { s_pressed.Add(_key); }

        internal static void BeginFrame()
        {
            s_wasDown = s_down;
            s_down = s_button;
            s_keysDown = s_pressed;
            s_pressed = new HashSet<KeyCode>();
        }

        public static Vector3 mousePosition { get { return s_mouse; } }
        public static int touchCount { get { return 0; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down && !s_wasDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_down && s_wasDown; }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
    }
}
