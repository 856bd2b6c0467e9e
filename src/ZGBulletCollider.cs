/*
 * Forwards every collision this object enters to the game singleton's bullet-collision handler.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ZGBulletCollider : MonoBehaviour
{
	public void OnCollisionEnter(Collision collisionInfo)
	{
		ZGGame.GetInstance().OnBulletCollided(collisionInfo);
	}
}
