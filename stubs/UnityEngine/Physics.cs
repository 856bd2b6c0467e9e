// Stand-in for UnityEngine.Physics (world physics settings).
namespace UnityEngine
{
    public sealed class Physics
    {
        // Acceleration applied to every non-kinematic Rigidbody.
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }
}
