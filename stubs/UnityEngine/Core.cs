// Stand-in for the Unity engine: Time, Input, Debug and Application (fixed 0.02 s frames, console output).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const double Step = 0.02;
        internal static double t, ut;
        static float scale = 1f;

        /// <summary>
        /// Frames last a fixed 0.02 s times timeScale, unlike Unity, which measures each frame.
        /// </summary>
        public static float deltaTime { get; private set; } = (float)Step;
        public static float unscaledDeltaTime => (float)Step;
        public static float fixedDeltaTime { get; private set; } = (float)Step;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        internal static void Advance()
        {
            frameCount++;
            ut = frameCount * Step;
            t += Step * scale;
            deltaTime = (float)(Step * scale);
        }

        internal static void Reset()
        {
            t = ut = 0;
            frameCount = 0;
            scale = 1f;
            deltaTime = fixedDeltaTime = (float)Step;
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void BeginFrame() => (down, queued) = (queued, new HashSet<KeyCode>());
        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            queued.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Settable here; Unity's is read-only.
        /// </summary>
        public static bool isDebugBuild { get; set; }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Host.Write(Text(message));
        public static void LogError(object message) => Host.Write("Error: " + Text(message));
    }

    public static class Application
    {
        static string dataPath;

        public static string identifier { get; set; } = "com.example.towtruck";

        /// <summary>
        /// Settable, with a temp-folder default named by identifier; Unity's is read-only.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Path.Combine(Path.GetTempPath(), identifier);
                Directory.CreateDirectory(path);
                return path;
            }
            set
            {
                dataPath = value;
                if (value != null) Directory.CreateDirectory(value);
            }
        }

        /// <summary>
        /// Only writes the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Host.Write("OpenURL: " + url);
    }
}
