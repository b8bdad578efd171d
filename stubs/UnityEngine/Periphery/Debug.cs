// Stand-in for the Unity engine: Debug prints to standard output.
using System;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled = true;

        internal void Write(string kind, object message)
        {
            if (logEnabled) Console.WriteLine(kind == null ? $"{message}" : $"[{kind}] {message}");
        }
    }

    /// <summary>
    /// Unlike Unity's Debug, there is no stack trace and no overload taking a context object.
    /// </summary>
    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message) => unityLogger.Write(null, message);
        public static void LogFormat(string format, params object[] args) => unityLogger.Write(null, string.Format(format, args));
        public static void LogWarning(object message) => unityLogger.Write("warning", message);
        public static void LogError(object message) => unityLogger.Write("error", message);
        public static void LogErrorFormat(string format, params object[] args) => unityLogger.Write("error", string.Format(format, args));
    }
}
