// Stand-in for UnityEngine.Object (base of every engine object: fake null, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool rtDestroyed;
        // Objects made before the last Runtime.Reset (a fresh start) are gone.
        internal int rtGeneration = Runtime.generation;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A destroyed object compares equal to null and converts to false, as in the engine.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.rtDestroyed || o.rtGeneration != Runtime.generation;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        // The engine's serializer never leaves a public string field null: it starts as "".
        internal static void SerializeDefaults(object obj)
        {
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(string) && !f.IsDefined(typeof(NonSerializedAttribute), false) && f.GetValue(obj) == null) f.SetValue(obj, "");
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Destruction happens at the end of the current frame (Runtime.Frame).
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Runtime.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            // A shown object that goes away is seen: "hide NAME".
            if (go != null && go.activeInHierarchy) Runtime.Print("hide " + go.name);
            if (go != null) Runtime.DestroyGameObject(go);
            else if (c is Transform) Runtime.Print("error: Destroying the Transform component is not allowed; destroy the GameObject instead");
            else if (c != null) Runtime.DestroyComponent(c);
            else
            {
                if (obj is ScriptableObject) Runtime.Call(obj, "OnDestroy", null);
                obj.rtDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.dontDestroyOnLoad = true;
        }

        // A GameObject (or a component's GameObject) is copied with its whole hierarchy, placed at
        // the scene root where the original is in the world; other objects are copied field by field.
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (original is Component) go = ((Component)original).gameObject;
            if (go == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(go, null, map);
            clone.name = go.name + "(Clone)";
            clone.activeSelf_ = false;
            clone.transform.m_LocalPosition = go.transform.position;
            clone.transform.m_LocalRotation = go.transform.rotation;
            clone.transform.m_LocalScale = go.transform.lossyScale;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            Runtime.Activate(clone, delegate { clone.activeSelf_ = go.activeSelf; });
            // A copy of a shown object appears in the scene: "show NAME(Clone)".
            if (clone.activeSelf_) Runtime.Print("show " + clone.name);
            return map[original];
        }

        // Makes the objects and components of the copy (no fields copied yet, no messages sent).
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.blank = source.blank;
            if (parent != null) copy.transform.AttachTo(parent);
            Transform st = source.transform, ct = copy.transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.rtDestroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour) ((Behaviour)cc).rtEnabled = ((Behaviour)c).rtEnabled;
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToArray())
            {
                GameObject cg = CloneTree(child.gameObject, ct, map);
                cg.activeSelf_ = child.gameObject.activeSelf;
            }
            return copy;
        }

        // Copies the fields the engine would save with a prefab: plain values, object references
        // (remapped into the copy), arrays, lists and [Serializable] classes. Other fields (tables,
        // delegates, ...) keep what the constructor gave, as in the engine.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            CopyFields(from, to, map, from.GetType(), 0);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type type, int depth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !IsSaved(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
        }

        static bool IsSaved(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSaved(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSaved(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !IsLibraryType(t);
        }

        static bool IsLibraryType(Type t)
        {
            string ns = t.Namespace ?? "";
            return t.Assembly == typeof(object).Assembly || ns.StartsWith("System") || ns.StartsWith("UnityScript") || ns.StartsWith("Boo");
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            System.Array array = value as System.Array;
            if (array != null)
            {
                System.Array copy = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth >= 7) return null;
            Type type = value.GetType();
            object obj = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, obj, map, value.GetType(), depth + 1);
            return obj;
        }
    }
}
