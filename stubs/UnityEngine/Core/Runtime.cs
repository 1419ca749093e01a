// Stand-in for the Unity engine (UnityEngine): Time, Application, AsyncOperation, Input, KeyCode, Debug.
// Written from the game's callers. Time is simulated (never wall time); input comes from the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float dt, t, fdt = 0.02f, ft, scale = 1f;
        static bool inFixed;

        public static float deltaTime => inFixed ? fdt : dt;
        public static float time => inFixed ? ft : t;
        public static float timeScale { get => scale; set => scale = Mathf.Max(0f, value); }
        public static float fixedDeltaTime { get => fdt; set => fdt = value; }
        public static float fixedTime => ft;
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            realtimeSinceStartup += frame;
            dt = frame * scale;
            t += dt;
        }
        internal static void BeginFixed() { ft += fdt; inFixed = true; }
        internal static void EndFixed() { inFixed = false; }
        internal static void Reset()
        {
            dt = t = ft = 0f; fdt = 0.02f; scale = 1f; inFixed = false; frameCount = 0;
            unscaledDeltaTime = unscaledTime = realtimeSinceStartup = 0f;
        }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string dataDir;

        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static bool isEditor { get; internal set; }   // true only when the host plays the editor (--editor)
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        // The host's data folder: Engine-independent env var GAME_DATA_PATH, or set by the host; made on demand.
        public static string persistentDataPath
        {
            get
            {
                var d = dataDir ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(d)) d = Path.Combine(AppContext.BaseDirectory, "data");
                Directory.CreateDirectory(d);
                return d;
            }
            internal set => dataDir = value;
        }

        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static void LoadLevel(int index) => Engine.RequestLoad(Engine.SceneName(index));
        public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoadAsync(name);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.RequestLoadAsync(Engine.SceneName(index));
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        internal static void Reset() { loadedLevelName = ""; loadedLevel = -1; targetFrameRate = -1; runInBackground = false; dataDir = null; isEditor = false; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool press)> queue = new List<(KeyCode, bool)>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool GetButton(string name) => Button(name, held);
        public static bool GetButtonDown(string name) => Button(name, down);
        public static bool GetButtonUp(string name) => Button(name, up);
        public static float GetAxis(string name) => name switch
        {
            "Horizontal" => (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f),
            "Vertical" => (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f),
            _ => 0f
        };

        static bool Button(string name, HashSet<KeyCode> set) => name switch
        {
            "Fire1" => set.Contains(KeyCode.Mouse0) || set.Contains(KeyCode.LeftControl),
            "Submit" => set.Contains(KeyCode.Return) || set.Contains(KeyCode.KeypadEnter) || set.Contains(KeyCode.JoystickButton0),
            "Cancel" => set.Contains(KeyCode.Escape) || set.Contains(KeyCode.JoystickButton1),
            _ => false
        };

        internal static KeyCode KeyFromName(string name)
        {
            name = name.Trim().ToLowerInvariant();
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.KeypadEnter;
                case "esc": return KeyCode.Escape;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
        }

        // host input: takes effect at the start of the next frame; a key changes at most once per frame
        internal static void Queue(KeyCode key, bool press) => queue.Add((key, press));
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            int i = 0;
            for (; i < queue.Count; i++)
            {
                var (key, press) = queue[i];
                if (down.Contains(key) || up.Contains(key)) break;
                if (press && held.Add(key)) down.Add(key);
                else if (!press && held.Remove(key)) up.Add(key);
            }
            queue.RemoveRange(0, i);
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queue.Clear(); mousePosition = Vector3.zero; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            if (Engine.LogHandler != null) Engine.LogHandler(type, text);
            else Console.WriteLine("[" + type + "] " + text);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception e) => Write(LogType.Exception, e);
        public static void LogException(Exception e, Object context) => Write(LogType.Exception, e);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7,
        JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15,
        JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3,
        Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3,
        Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3,
        Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3,
    }
}
