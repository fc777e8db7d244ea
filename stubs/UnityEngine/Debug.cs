// Stand-in for Unity's Debug (not Unity): log lines go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }
}
