// Stand-in for UnityEngine.Screen and UnityEngine.SleepTimeout (Unity engine): a 720x1280 portrait screen.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            width = 720;
            height = 1280;
        }
    }
}
