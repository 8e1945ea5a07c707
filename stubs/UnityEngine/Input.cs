// Stand-in for the Unity 4 engine: Input, driven by the host between frames (a key pressed by the
// host is down on the next frame and up on the one it is released in), and the KeyCode names.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return, Escape, Space, Home, RightShift,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, H, J, K, Q, S, V, W, X, Y, Z,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton13,
        JoystickButton14, Joystick4Button4, Joystick4Button5
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressing = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseDown, mouseClicking;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get; private set; }

        // ------------------------------------------------ host side

        /// <summary>The key goes down on the next frame and stays held until released.</summary>
        public static void press(KeyCode key) { pressing.Add(key); }
        /// <summary>The key comes up on the next frame.</summary>
        public static void release(KeyCode key) { releasing.Add(key); }
        public static void setAxis(string name, float value) { axes[name] = value; }
        /// <summary>A left click at a screen point on the next frame.</summary>
        public static void click(Vector3 screenPoint) { mousePosition = screenPoint; mouseClicking = true; }

        internal static void reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pressing.Clear(); releasing.Clear(); axes.Clear();
            mouseDown = mouseClicking = false;
        }

        internal static void beginFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in pressing) { down.Add(k); held.Add(k); }
            foreach (KeyCode k in releasing) { up.Add(k); held.Remove(k); }
            pressing.Clear(); releasing.Clear();
            mouseDown = mouseClicking;
            mouseClicking = false;
        }
    }
}
