// Stand-in for UnityEngine.Application (scene loading, quitting, opening links).
namespace UnityEngine
{
    public sealed class Application
    {
        // The player loads the scene after the current frame (Runtime.PendingLevel).
        public static void LoadLevel(string name)
        {
            Runtime.PendingLevel = name;
            Runtime.Print("load " + name);
        }

        public static void Quit()
        {
            Runtime.QuitRequested = true;
            Runtime.Print("quit");
        }

        public static void OpenURL(string url)
        {
            Runtime.Print("open " + url);
        }
    }
}
