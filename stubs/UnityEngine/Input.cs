// Stand-in for UnityEngine.Input (keyboard, mouse and touch state), fed by the player's simulation calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedOnce = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3];
        static readonly bool[] mouseDown = new bool[3];
        static readonly bool[] mouseUp = new bool[3];
        static Vector3 mouse;

        public static Vector3 mousePosition { get { return mouse; } }

        // No touch screen here.
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        // Key names as the engine spells them: "a".."z", "0".."9", "up", "down", "left", "right", "escape", "space", ...
        public static bool GetKey(string name)
        {
            return held.Contains(KeyFromName(name));
        }

        static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + name);
            KeyCode key;
            if (Enum.TryParse(name, true, out key) && key != KeyCode.None) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button)
        {
            return mouseHeld[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp[button];
        }

        // Simulation (not in the engine): down during the next frame only.
        public static void Press(KeyCode key)
        {
            if (!held.Contains(key)) down.Add(key);
            held.Add(key);
            pressedOnce.Add(key);
        }

        // Simulation: down from the next frame until Release.
        public static void Hold(KeyCode key)
        {
            if (!held.Contains(key)) down.Add(key);
            held.Add(key);
            pressedOnce.Remove(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            pressedOnce.Remove(key);
        }

        public static void MoveMouse(float x, float y)
        {
            mouse = new Vector3(x, y, 0);
        }

        public static void SetMouseButton(int button, bool isDown)
        {
            if (isDown && !mouseHeld[button]) mouseDown[button] = true;
            if (!isDown && mouseHeld[button]) mouseUp[button] = true;
            mouseHeld[button] = isDown;
        }

        // End of a frame: the one-frame edges and the Press keys go.
        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode key in pressedOnce) held.Remove(key);
            pressedOnce.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
        }

        internal static void ResetState()
        {
            EndFrame();
            held.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = false;
            mouse = new Vector3(0, 0, 0);
        }
    }
}
