// Stand-in for UnityEngine.Application and SystemInfo (Unity engine): always playing;
// OpenURL records the address, Quit asks the frame loop to stop.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        // The last address given to OpenURL (tests read it).
        public static string lastOpenedURL;

        public static bool isPlaying => true;

        public static void OpenURL(string url) => lastOpenedURL = url;

        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    public static class SystemInfo
    {
        static string s_id;

        // A fixed identifier derived from the machine name.
        public static string deviceUniqueIdentifier
            => s_id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }
}
