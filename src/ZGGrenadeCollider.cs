/*
 * Passes each physics collision on this object to the game's grenade handler.
 */
using UnityEngine;

[System.Serializable]
public class ZGGrenadeCollider : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		ZGGame.GetInstance().OnGrenadeCollided(collisionInfo);
	}
}
