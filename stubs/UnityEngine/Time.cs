// Stand-in for UnityEngine.Time (Unity engine): a fixed step per frame (EngineLoop.FrameTime) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static double s_time;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        internal static float time => (float)s_time;
        internal static int frameCount { get; private set; }

        /// <summary>
        /// No real elapsed time is used, unlike Unity, whose deltaTime follows actual frame
        /// duration.
        /// </summary>
        internal static void BeginFrame() => deltaTime = EngineLoop.FrameTime * timeScale;

        internal static void EndFrame()
        {
            s_time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0;
            timeScale = 1f;
            deltaTime = 0f;
            frameCount = 0;
        }
    }
}
