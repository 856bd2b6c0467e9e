/*
 * Shows the hand only while the right arm has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipRightHand : ZGMovieClipZombieType
{ 
	public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_RightArmDamageInfo.m_iHealth>0 );
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
}
