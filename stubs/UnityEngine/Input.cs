// Stand-in for part of the Unity engine: Input (keys, mouse, touches) and Screen, holding values the host or a test sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Percent = 37,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        F13 = 294,
        F14 = 295,
        F15 = 296,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        LeftCommand = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2,
    }

    /// <summary>One finger on the screen (the host builds them and gives them to Input.SetTouches).</summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float radius { get; set; }
    }

    /// <summary>
    /// Input holds the state the host (or a test) gives it; nothing is read from a device.
    /// Host-facing API (not Unity's): SetMousePosition, PressKey/ReleaseKey (mouse buttons are KeyCode.Mouse0..6, or
    /// PressMouseButton/ReleaseMouseButton), SetTouches, SetMouseScrollDelta.
    /// A press or release given between frames counts for the next frame that EngineHost.RunFrame runs (given during
    /// a frame, for that frame): GetKeyDown/GetKeyUp and GetMouseButtonDown/Up are true during that one frame, GetKey
    /// and GetMouseButton while the key is held.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> s_UpFrame = new Dictionary<KeyCode, int>();
        private static Touch[] s_Touches = Array.Empty<Touch>();
        private static readonly object s_Lock = new object();

        private static int EventFrame => EngineHost.IsInFrame ? Time.frameCount : Time.frameCount + 1;

        // ---- Unity's API ----

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The value stays until SetMouseScrollDelta is called again, whereas Unity's
        /// mouseScrollDelta is the scroll of the current frame only.
        /// </summary>
        public static Vector2 mouseScrollDelta { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount
        {
            get
            {
                lock (s_Lock)
                {
                    return s_Touches.Length;
                }
            }
        }

        /// <summary>A copy of the current touches.</summary>
        public static Touch[] touches
        {
            get
            {
                lock (s_Lock)
                {
                    return (Touch[])s_Touches.Clone();
                }
            }
        }

        public static Touch GetTouch(int index)
        {
            lock (s_Lock)
            {
                if (index < 0 || index >= s_Touches.Length)
                {
                    throw new ArgumentException("Index out of bounds.");
                }
                return s_Touches[index];
            }
        }

        public static bool GetKey(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Held.Contains(key) || (s_DownFrame.TryGetValue(key, out var f) && f == Time.frameCount);
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_DownFrame.TryGetValue(key, out var f) && f == Time.frameCount;
            }
        }

        public static bool GetKeyUp(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_UpFrame.TryGetValue(key, out var f) && f == Time.frameCount;
            }
        }

        public static bool GetMouseButton(int button) => GetKey(MouseKey(button));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(MouseKey(button));
        public static bool GetMouseButtonUp(int button) => GetKeyUp(MouseKey(button));

        private static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6)
            {
                throw new ArgumentException("Invalid mouse button index.");
            }
            return KeyCode.Mouse0 + button;
        }

        // ---- host-facing API ----

        public static void SetMousePosition(Vector3 position)
        {
            mousePosition = position;
        }

        public static void SetMouseScrollDelta(Vector2 delta)
        {
            mouseScrollDelta = delta;
        }

        public static void PressKey(KeyCode key)
        {
            lock (s_Lock)
            {
                if (s_Held.Add(key))
                {
                    s_DownFrame[key] = EventFrame;
                }
            }
        }

        public static void ReleaseKey(KeyCode key)
        {
            lock (s_Lock)
            {
                if (s_Held.Remove(key))
                {
                    s_UpFrame[key] = EventFrame;
                }
            }
        }

        public static void PressMouseButton(int button) => PressKey(MouseKey(button));
        public static void ReleaseMouseButton(int button) => ReleaseKey(MouseKey(button));

        /// <summary>The touches of the coming frame (their phases are the caller's to set).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            lock (s_Lock)
            {
                s_Touches = touches == null ? Array.Empty<Touch>() : (Touch[])touches.Clone();
            }
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3,
    }

    /// <summary>Screen.sleepTimeout values.</summary>
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    /// <summary>
    /// The screen's size is what the host gives with Screen.SetResolution (1920 x 1080 until then); orientation,
    /// sleepTimeout and the rest only hold their values.
    /// </summary>
    public static class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;

        public static int width => s_Width;
        public static int height => s_Height;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size is visible at once in this stub; in Unity a resolution switch takes
            // effect only when the current frame finishes.
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            SetResolution(width, height, fullscreenMode != FullScreenMode.Windowed);
            fullScreenMode = fullscreenMode;
        }
    }
}
