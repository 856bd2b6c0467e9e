// Stand-in for UnityEngine.ScriptableObject (a data object that is not attached to a GameObject).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // Makes the object and sends it Awake and OnEnable, as the engine does.
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject obj = (ScriptableObject)Activator.CreateInstance(type);
            SerializeDefaults(obj);
            Runtime.Call(obj, "Awake", null);
            Runtime.Call(obj, "OnEnable", null);
            return obj;
        }
    }
}
