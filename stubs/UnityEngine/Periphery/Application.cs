// Stand-in for the Unity engine: Application, Screen, Input and GL.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>UNITY_PERSISTENT_DATA_PATH, else a "save" folder beside the program; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The version of the program that hosts the game.</summary>
        public static string version =>
            (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version?.ToString() ?? "";

        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>The pointer in screen pixels; the engine's input delivery sets it.</summary>
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class GL
    {
        /// <summary>Nothing is drawn here, so clearing the screen has nothing to clear.</summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }
}
