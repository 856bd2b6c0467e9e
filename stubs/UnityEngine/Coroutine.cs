// Stand-in for UnityEngine.Coroutine (a running coroutine, as returned by StartCoroutine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double resumeTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
        }
    }
}
