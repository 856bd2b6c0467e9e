// Stand-in for UnityEngine.Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool rtEnabled = true;

        // A MonoBehaviour gets OnEnable / OnDisable when this changes on an active object.
        public bool enabled
        {
            get { return rtEnabled; }
            set
            {
                if (value == rtEnabled) return;
                rtEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.rtAwoken && !rtDestroyed && gameObject != null && gameObject.activeInHierarchy)
                {
                    Runtime.Call(mb, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }
}
