// Stand-in for the engine's player loop (not a Unity type): frames, lifecycle messages, coroutines, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        // Receives the lines a player would see or hear (null = silent).
        public static Action<string> Output;

        // Set by Application.LoadLevel; the player loads that scene after the frame and clears it.
        public static string PendingLevel;

        // Set by Application.Quit.
        public static bool QuitRequested;

        // The live objects at the top of the hierarchy.
        public static List<GameObject> Roots = new List<GameObject>();

        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double clock, fixedClock;

        public static void Print(string line)
        {
            Action<string> output = Output;
            if (output != null) output(line);
        }

        // Runs one frame of dt seconds: Start, FixedUpdate (+ physics) at fixed steps, Update,
        // coroutines, LateUpdate, then the objects destroyed during the frame go away.
        public static void Frame(float dt)
        {
            Time.frameCount++;
            clock += dt;
            Time.time = (float)clock;
            Time.deltaTime = dt;
            foreach (Component c in all.ToArray())
            {
                AudioSource source = c as AudioSource;
                if (source != null && !source.rtDestroyed) source.Advance(dt);
            }
            RunStarts();
            float step = Time.fixedDeltaTime;
            // Every fixed step owed is run, however large dt is: a 1-second frame runs 50
            // FixedUpdate and physics steps here, while Unity caps the catch-up with
            // Time.maximumDeltaTime.
            while (fixedClock + step <= clock + 1e-6)
            {
                fixedClock += step;
                Time.deltaTime = step;
                Broadcast("FixedUpdate");
                foreach (Component c in all.ToArray())
                {
                    Rigidbody body = c as Rigidbody;
                    if (body != null && !body.rtDestroyed && body.gameObject.activeInHierarchy) body.Integrate(step);
                }
            }
            Time.deltaTime = dt;
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queued) Object.DestroyImmediate(obj);
            }
            all.RemoveAll(delegate (Component c) { return c.rtDestroyed; });
            Input.EndFrame();
        }

        // Destroys every root object not marked with DontDestroyOnLoad (a scene change).
        public static void ClearScene()
        {
            foreach (GameObject go in Roots.ToArray())
            {
                if (!go.dontDestroyOnLoad) DestroyGameObject(go);
            }
            all.RemoveAll(delegate (Component c) { return c.rtDestroyed; });
        }

        // Forgets every object, the time and the input (for tests). Saved PlayerPrefs stay on disk.
        internal static int generation;

        public static void Reset()
        {
            // The run ends as when quitting: shown scripts get OnDisable and drop the listeners they added.
            foreach (GameObject go in Roots.ToArray())
            {
                if (go != null) DestroyGameObject(go);
            }
            generation++;
            foreach (Component c in all)
            {
                c.rtDestroyed = true;
                if (c.gameObject != null) c.gameObject.rtDestroyed = true;
            }
            all.Clear();
            Roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            clock = fixedClock = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.ResetState();
            PendingLevel = null;
            QuitRequested = false;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Screen.width = 1024;
            Screen.height = 768;
            PlayerPrefs.Unload();
        }

        internal static void Register(Component c)
        {
            all.Add(c);
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.rtDestroyed && mb.rtStarted && mb.rtEnabled && mb.gameObject.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (Component c in all.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Running(mb)) Call(mb, message, null);
            }
        }

        // Start, once, for every enabled behaviour on an active object that has not had it yet.
        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in all.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.rtStarted || !mb.rtAwoken || mb.rtDestroyed || !mb.rtEnabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.rtStarted = true;
                    any = true;
                    Call(mb, "Start", null);
                }
            }
        }

        // Awake, then OnEnable when enabled.
        internal static void Wake(MonoBehaviour mb)
        {
            mb.rtAwoken = true;
            Call(mb, "Awake", null);
            if (mb.rtEnabled && !mb.rtDestroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, into);
        }

        // Applies a change that may activate or deactivate go and its children, and sends the
        // messages: Awake (first time) / OnEnable to those that became active, OnDisable to those
        // that became inactive (their coroutines stop).
        internal static void Activate(GameObject go, Action change)
        {
            List<GameObject> objects = new List<GameObject>();
            Collect(go, objects);
            bool[] before = new bool[objects.Count];
            for (int i = 0; i < objects.Count; i++) before[i] = objects[i].activeInHierarchy;
            change();
            for (int i = 0; i < objects.Count; i++)
            {
                bool now = objects[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (Component c in objects[i].components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.rtDestroyed) continue;
                    if (now && !mb.rtAwoken) Wake(mb);
                    else if (now && mb.rtEnabled) Call(mb, "OnEnable", null);
                    else if (!now)
                    {
                        if (mb.rtAwoken && mb.rtEnabled) Call(mb, "OnDisable", null);
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.rtDestroyed) return;
            List<GameObject> objects = new List<GameObject>();
            Collect(go, objects);
            foreach (GameObject g in objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.rtAwoken && mb.rtEnabled && !mb.rtDestroyed) Call(mb, "OnDisable", null);
                }
            }
            foreach (GameObject g in objects)
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.rtAwoken && !mb.rtDestroyed) Call(mb, "OnDestroy", null);
                }
            }
            if (!go.rtDestroyed) go.transform.Detach();
            foreach (GameObject g in objects)
            {
                g.rtDestroyed = true;
                foreach (Component c in g.components)
                {
                    c.rtDestroyed = true;
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
                }
            }
        }

        internal static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.rtAwoken)
            {
                if (mb.rtEnabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
                StopCoroutines(mb, null);
            }
            c.rtDestroyed = true;
            c.gameObject.components.Remove(c);
        }

        // The method of that name with that many parameters, public or not, declared anywhere in
        // the script's class chain (the most derived one).
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        // Sends a message by name. An IEnumerator result is started as a coroutine. An exception
        // is printed as an "error:" line and the game goes on, as in the engine.
        internal static object Call(object target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            return Invoke(target, m, args);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            // Any message that returns an IEnumerator is started as a coroutine here, Update,
            // LateUpdate and FixedUpdate included; Unity starts it for Start and some other
            // messages, but not for Update, LateUpdate or FixedUpdate.
            if (routine != null && mb != null) StartCoroutine(mb, routine, null);
            return result;
        }

        // Prints the exception with the first game method (outside .NET and the stand-ins) it went through.
        static void Report(Exception e)
        {
            string where = "";
            foreach (System.Diagnostics.StackFrame frame in new System.Diagnostics.StackTrace(e, false).GetFrames())
            {
                MethodBase m = frame.GetMethod();
                Type t = m == null ? null : m.DeclaringType;
                if (t == null || t.Assembly == typeof(object).Assembly || t.Assembly == typeof(Runtime).Assembly) continue;
                string method = m.Name;
                if (t.Name.StartsWith("<") && t.DeclaringType != null)
                {
                    method = t.Name.Substring(1, Math.Max(0, t.Name.IndexOf('>') - 1));
                    t = t.DeclaringType;
                }
                where = " (in " + t.Name + "." + method + ")";
                break;
            }
            Print("error: " + e.GetType().Name + ": " + e.Message + where);
        }

        // Sends to every script on an active object; one with no receiver prints an error.
        internal static void Send(GameObject go, string name, object value, bool withValue)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.rtDestroyed) continue;
                MethodInfo m = withValue ? FindMethod(mb.GetType(), name, 1) : null;
                if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    Invoke(mb, m, new object[] { value });
                    received = true;
                    continue;
                }
                m = FindMethod(mb.GetType(), name, 0);
                if (m != null)
                {
                    Invoke(mb, m, null);
                    received = true;
                }
            }
            if (!received) Print("error: SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.rtDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Print("error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, methodName);
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.done = true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.rtDestroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(delegate (Coroutine co) { return co.done; });
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.waitFrame) return false;
            object wait = co.wait;
            if (wait is WaitForSeconds) return clock >= co.resumeTime - 1e-4;
            if (wait is WWW) return ((WWW)wait).WaitDone();
            if (wait is Coroutine) return ((Coroutine)wait).done;
            // Any other yielded value, null included, resumes in the next frame's coroutine pass
            // after Update; Unity resumes WaitForFixedUpdate after the fixed step and
            // WaitForEndOfFrame after rendering, not here.
            return true;
        }

        // Runs the coroutine up to its next yield. A yielded IEnumerator runs inside it as a sub-coroutine.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    co.stack.Push((IEnumerator)yielded);
                    continue;
                }
                co.wait = yielded;
                co.waitFrame = Time.frameCount;
                if (yielded is WaitForSeconds) co.resumeTime = clock + ((WaitForSeconds)yielded).seconds;
                return;
            }
        }
    }
}
