// Stand-in for UnityEngine.Debug (the console log).
namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message)
        {
            Runtime.Print("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Runtime.Print("warning: " + message);
        }

        public static void LogError(object message)
        {
            Runtime.Print("error: " + message);
        }
    }
}
