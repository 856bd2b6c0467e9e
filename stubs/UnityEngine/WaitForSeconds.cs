// Stand-in for UnityEngine.WaitForSeconds (a coroutine yield that waits for game time).
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
