// Stand-in for UnityEngine.Time (Unity engine): simulated, advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_fixedTime, s_unscaledTime, s_realtime;
        internal static bool s_inFixed;
        static float s_deltaTime, s_unscaledDeltaTime;
        static int s_frameCount;

        // Inside FixedUpdate, time and deltaTime report the fixed step, as in Unity.
        public static float time => (float)(s_inFixed ? s_fixedTime : s_time);
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime => (float)s_unscaledTime;
        public static float unscaledDeltaTime => s_unscaledDeltaTime;
        public static float realtimeSinceStartup => (float)s_realtime;
        public static int frameCount => s_frameCount;

        internal static void BeginFrame(float dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            s_realtime += dt;
            // Each frame's dt goes into deltaTime uncapped, times timeScale; Unity instead caps
            // deltaTime at Time.maximumDeltaTime, so a long frame here also makes NextFixedStep
            // run more fixed steps.
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
        }

        // Advances fixed time by one step if it is behind game time.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0 || s_fixedTime + fixedDeltaTime > s_time + 1e-7) return false;
            s_fixedTime += fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            s_time = s_fixedTime = s_unscaledTime = s_realtime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0;
            s_frameCount = 0;
            s_inFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
