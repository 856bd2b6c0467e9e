/*
 * Shows the foot only while the right leg has health, then refreshes its frame.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipRightFoot : ZGMovieClipZombieType
{   
    public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_RightLegDamageInfo.m_iHealth>0 );
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}

}
