// Stand-in for UnityEngine.Component (a part attached to a GameObject).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject rtGameObject;

        public GameObject gameObject { get { return rtGameObject; } }
        public Transform transform { get { return rtGameObject == null ? null : rtGameObject.transform; } }

        // A component is named after its GameObject.
        public override string name
        {
            get { return rtGameObject == null ? base.name : rtGameObject.name; }
            set { if (rtGameObject == null) base.name = value; else rtGameObject.name = value; }
        }

        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
        public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }

        public Component GetComponent(Type type)
        {
            return rtGameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return rtGameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return rtGameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            rtGameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            rtGameObject.SendMessage(methodName, value);
        }
    }
}
