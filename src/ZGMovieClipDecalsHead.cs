/*
 * Shows the head decals only while the head has health left.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsHead : ZGMovieClipDecals
{
	public GameObject rifle;

	public override void ApplyZombiePart()
	{
		SetActive(gameObject, m_Zombie.m_HeadDamageInfo.m_iHealth>0);
	}
}
