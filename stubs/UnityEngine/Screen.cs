// Stand-in for UnityEngine.Screen (the window size).
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;

        // Unknown, as the engine reports on a desktop it cannot measure.
        public static float dpi { get { return 0; } }
    }
}
