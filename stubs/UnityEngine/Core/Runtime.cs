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
            // realtimeSinceStartup grows only by the frame time the host passes in, so it stays
            // the same throughout a frame. Unity reads the real clock on each call instead.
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

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string dataDir;

        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static bool isEditor { get; internal set; }   // true only when the host plays the editor (--editor)
        /// <summary>
        /// This is fixed at true, while Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// This always reports a local network, unlike Unity, which reports the device's actual
        /// reachability, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// This gives the application base directory with any trailing slash removed, unlike Unity,
        /// whose dataPath names the player's data folder.
        /// </summary>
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
        public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoadAsync(name);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }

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

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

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

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            if (Engine.LogHandler != null) Engine.LogHandler(type, text);
            else Console.WriteLine("[" + type + "] " + text);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception e) => Write(LogType.Exception, e);
        /// <summary>
        /// The body is empty, so nothing is drawn, while Unity draws the line in the editor's Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static bool isDebugBuild => Application.isEditor;   // a player build here is a release build
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45, Alpha1 = 49, Alpha5 = 53, A = 97,
        E = 101, S = 115, T = 116, Keypad1 = 257, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275,
        LeftArrow = 276, Home = 278, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F9 = 290,
        LeftShift = 304, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327,
        Mouse5 = 328, Mouse6 = 329, Joystick1Button0 = 350, Joystick1Button1 = 351, Joystick2Button0 = 370,
        Joystick3Button0 = 390, Joystick4Button0 = 410,
    }
}
