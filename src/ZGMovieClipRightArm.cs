/*
 * Reports the right arm blown at zero health or when ripped off.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipRightArm : ZGMovieClipZombieType
{   
	public override bool IsBlown()
	{
		return m_Zombie.m_RightArmDamageInfo.m_iHealth==0 || m_Zombie.m_RightArmDamageInfo.m_bRippedOff;
	}
}
