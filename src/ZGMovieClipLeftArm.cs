/*
 * Reports the left arm blown at zero health or when ripped off.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipLeftArm : ZGMovieClipZombieType
{
	public override bool IsBlown()
	{
		return m_Zombie.m_LeftArmDamageInfo.m_iHealth==0 || m_Zombie.m_LeftArmDamageInfo.m_bRippedOff;
	}
}
