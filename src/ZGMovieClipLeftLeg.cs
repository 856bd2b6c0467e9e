/*
 * Shows the leg only while the left leg has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipLeftLeg : ZGMovieClipZombieType
{   
    public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_LeftLegDamageInfo.m_iHealth>0);
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
}
