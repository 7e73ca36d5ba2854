// Stand-in for the Unity engine: Debug (log lines to stderr), Gizmos (draw nothing) and UnityException.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // A release player: the host may turn it on.
        internal static bool debugBuild;
        public static bool isDebugBuild { get { return debugBuild; } }

        public static void Log(object message) { Console.Error.WriteLine("Log: " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
