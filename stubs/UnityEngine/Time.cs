// Stand-in for UnityEngine.Time (Unity engine): a fixed step per frame (EngineLoop.FrameTime) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static double s_time, s_unscaledTime;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)s_time;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float realtimeSinceStartup => (float)s_unscaledTime;
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            unscaledDeltaTime = EngineLoop.FrameTime;
            deltaTime = EngineLoop.FrameTime * timeScale;
        }

        internal static void EndFrame()
        {
            s_time += deltaTime;
            s_unscaledTime += unscaledDeltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
