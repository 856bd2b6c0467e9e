// Stand-in for UnityEngine.Collision (what OnCollisionEnter is told about a contact).
namespace UnityEngine
{
    public class Collision
    {
        readonly GameObject rtGameObject;

        // Made by the physics (here: the player's "hit" command) for a contact with other.
        public Collision(GameObject other)
        {
            rtGameObject = other;
        }

        // The object that was hit.
        public GameObject gameObject { get { return rtGameObject; } }
    }
}
