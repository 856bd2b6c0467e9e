// Stand-in for the DontGoThroughThings anti-tunnelling script on the projectiles (remembers where the body was last step).
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour
{
    // Where the projectile was at the last physics step; a jump from here is what the script would sweep.
    public Vector3 previousPosition;

    void Awake()
    {
        previousPosition = transform.position;
    }

    void FixedUpdate()
    {
        previousPosition = transform.position;
    }

    // Called right after the projectile is teleported, so the teleport is not taken for a fast move.
    public void Reset()
    {
        previousPosition = transform.position;
    }
}
