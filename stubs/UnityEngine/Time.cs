// Stand-in for UnityEngine.Time (the game clock, advanced by Runtime.Frame).
namespace UnityEngine
{
    public sealed class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        internal static int frameCount;
    }
}
