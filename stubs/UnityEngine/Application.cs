// Stand-in for the Unity engine: Application (level loading), Time, Screen, Debug (console), GUI holders, no rendering.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        /// <summary>Set when a load happens (at the end of the frame that asked for it).</summary>
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>The host's platform: EngineHost.Platform (LinuxPlayer unless the host sets it).</summary>
        public static RuntimePlatform platform => EngineHost.Platform;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>At the end of the frame: destroys the root objects not kept by DontDestroyOnLoad, then runs the scene builder
        /// the host registered for the name (if any).</summary>
        public static void LoadLevel(string name) => EngineHost.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.RequestLoad(name);
    }

    /// <summary>Clocks advanced by EngineHost.Frame: real time by EngineHost.FrameStep, scaled time by FrameStep * timeScale.</summary>
    public static class Time
    {
        internal static double _time, _real;
        public static float time => (float)_time;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)_real;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        /// <summary>The host sets the screen size this way (default 960x640).</summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>Writes one line per message to the console (stdout).</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        static string Text(object m) => m == null ? "Null" : m.ToString();
    }

    public class GUIStyle { public int fontSize; }
    public class GUISkin : Object { public GUIStyle label = new GUIStyle(); }

    /// <summary>Holds values only; nothing is drawn.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static GUISkin skin { get; set; } = new GUISkin();
    }
    public sealed class GUILayoutOption { }
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }
}
