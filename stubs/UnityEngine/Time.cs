// Stand-in for Unity's Time: the clock of the frame loop, advanced only by EngineHost.RunFrame (so tests need not wait for real time).
namespace UnityEngine
{
    /// <summary>
    /// realtimeSinceStartup and unscaledTime add up the deltas given to EngineHost.RunFrame; time and deltaTime are the
    /// same deltas times timeScale. Unlike Unity, deltaTime is not capped, so one long frame advances time by all of it.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            unscaledTime += unscaledDelta;
            realtimeSinceStartup += unscaledDelta;
            deltaTime = unscaledDelta * timeScale;
            time += deltaTime;
        }
    }
}
