/*
 * Shows the brow only while the head has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipBrow : ZGMovieClipZombieType
{   
	public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_HeadDamageInfo.m_iHealth>0);
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
}
