/*
 * Shows the head only while it has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipHead : ZGMovieClipZombieType
{   
	public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_HeadDamageInfo.m_iHealth>0);
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
}
