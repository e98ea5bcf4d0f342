// Stand-in for UnityEngine's Time, Input, Application, Screen and Debug (Unity is not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Host.Step;
        public static float unscaledDeltaTime { get; internal set; } = Host.Step;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    // Input is injected by Host between frames and seen by the scripts during the next frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        static Touch? s_PendingTouch;
        static Touch[] s_Touches = new Touch[0];
        static Vector2 s_LastTouch;

        public static Vector3 mousePosition { get; private set; }
        public static bool anyKeyDown => s_Down.Count > 0;
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// Held keys are not tracked: this is true only during the one frame after the press,
        /// unlike Unity, where GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// This is true in the frame the press is seen, not in the frame of release as in Unity,
        /// because the stub records only presses.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => s_Down.Contains(key);
        public static bool GetMouseButtonDown(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => s_Down.Contains(KeyCode.Mouse0 + button) || button == 0 && s_Touches.Length > 0;
        public static bool GetMouseButtonUp(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];

        internal static void Press(KeyCode key, Vector2? at)
        {
            s_Pending.Add(key);
            if (at.HasValue) mousePosition = at.Value;
        }
        internal static void SetTouch(Vector2 at, TouchPhase phase)
        {
            // tapCount is always 1 here, while Unity counts quick repeated taps.
            s_PendingTouch = new Touch { position = at, deltaPosition = phase == TouchPhase.Moved ? at - s_LastTouch : Vector2.zero, phase = phase, tapCount = 1 };
            s_LastTouch = at;
            mousePosition = at;
            if (phase == TouchPhase.Began) s_Pending.Add(KeyCode.Mouse0);
        }
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pending);
            s_Pending.Clear();
            s_Touches = s_PendingTouch.HasValue ? new[] { s_PendingTouch.Value } : new Touch[0];
            s_PendingTouch = null;
        }
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Touches = new Touch[0];
        }
    }

    public static class Application
    {
        static string s_DataPath, s_PersistentDataPath;

        // <repo>/Assets: the repository is the nearest folder upwards holding Assets/Resources or src/Game.csproj.
        public static string dataPath => s_DataPath ??= Path.Combine(FindRepo() ?? Directory.GetCurrentDirectory(), "Assets");
        // Set by the host before the game starts (defaults to ./save).
        public static string persistentDataPath
        {
            get => s_PersistentDataPath ??= Path.GetFullPath("save");
            set => s_PersistentDataPath = Path.GetFullPath(value);
        }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;

        static string FindRepo()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")) || File.Exists(Path.Combine(d.FullName, "src", "Game.csproj")))
                        return d.FullName;
            return null;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        /// <summary>
        /// This is always the whole screen in this stub, while in Unity a notch or rounded corners
        /// can make the safe area smaller.
        /// </summary>
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class Debug
    {
        static void Write(string kind, object message) => Console.Error.WriteLine(kind + message);
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("[warning] ", message);
        public static void LogWarning(object message, Object context) => Write("[warning] ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("[warning] ", string.Format(format, args));
        public static void LogError(object message) => Write("[error] ", message);
        public static void LogError(object message, Object context) => Write("[error] ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("[error] ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("[exception] ", exception);
    }
}
