// Stand-in for UnityEngine.MonoBehaviour (base of the game's scripts: messages and coroutines).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool rtAwoken;
        internal bool rtStarted;

        public static void print(object message)
        {
            Runtime.Print("log: " + message);
        }

        // Runs the routine at once up to its first yield; Runtime.Frame resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine, null);
        }

        // Starts the method of that name (no arguments, returning IEnumerator); StopCoroutine(name) stops it.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Runtime.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Runtime.Print("error: Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Runtime.StopCoroutines(this, methodName);
        }
    }
}
