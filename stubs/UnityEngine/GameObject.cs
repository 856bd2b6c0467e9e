// Stand-in for UnityEngine.GameObject (a scene object: its components and its active flag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // A placeholder for missing scene content (see the team contract): Transform.Find makes
        // missing children and GetComponent(Type) adds missing components.
        public bool blank;

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool dontDestroyOnLoad;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            Runtime.Roots.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }

        public bool activeInHierarchy
        {
            get
            {
                if (rtDestroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelf_) return false;
                }
                return true;
            }
        }

        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

        // Prints "show NAME" / "hide NAME" when the flag changes. A change that the object's own
        // activation messages undo at once (OnEnable hiding it again) is never seen, so not printed.
        bool rtChanging;

        public void SetActive(bool value)
        {
            if (value == activeSelf_ || rtDestroyed) return;
            bool outer = !rtChanging;
            rtChanging = true;
            try
            {
                Runtime.Activate(this, delegate { activeSelf_ = value; });
            }
            finally
            {
                if (outer) rtChanging = false;
            }
            if (outer && activeSelf_ == value) Runtime.Print((value ? "show " : "hide ") + name);
        }

        public Component AddComponent(Type componentType)
        {
            if (rtDestroyed) return null;
            Component c = (Component)Activator.CreateInstance(componentType);
            SerializeDefaults(c);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) Runtime.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal void Attach(Component c)
        {
            c.rtGameObject = this;
            components.Add(c);
            Runtime.Register(c);
        }

        // On a blank object a missing concrete component is added (blank placeholder).
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.rtDestroyed && type.IsInstanceOfType(c)) return c;
            }
            if (blank && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        // Finds a component by the name of its class (or of a base class).
        internal Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.rtDestroyed) continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type) return c;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            Runtime.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Runtime.Send(this, methodName, value, true);
        }
    }
}
