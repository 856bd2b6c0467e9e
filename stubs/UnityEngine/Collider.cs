// Stand-in for UnityEngine.Collider (an object's physical shape).
namespace UnityEngine
{
    public class Collider : Component
    {
        bool rtEnabled = true;

        public bool enabled
        {
            get { return rtEnabled; }
            set { rtEnabled = value; }
        }

        // A box at the object's position, of the object's scale.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
}
