// Stand-in for Unity's Time: the frame loop in Host runs 60 frames a second with fixed steps of
// 0.02 s.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; } = 1f / 60f;
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static int frameCount { get; internal set; }
    }
}
