// Stand-in for UnityEngine.Animation (plays keyframed clips by name).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // No clip data exists in this project, so nothing can play.
        public bool Play(string animation)
        {
            return false;
        }
    }
}
