/*
 * Shows the hand only while the left arm has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipLeftHand : ZGMovieClipZombieType
{ 
	public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_LeftArmDamageInfo.m_iHealth>0 );
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
}
