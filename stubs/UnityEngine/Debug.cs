// Stand-in for UnityEngine.Debug (Unity engine): error lines go to standard error. (The project's own global
// Debug class shadows this one in the scripts.)
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }
        public static bool isDebugBuild => false;

        internal static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}
