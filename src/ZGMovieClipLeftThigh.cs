/*
 * Reports the left thigh blown at zero health or when ripped off.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipLeftThigh : ZGMovieClipZombieType
{
    public override bool IsBlown()
	{
		return m_Zombie.m_LeftLegDamageInfo.m_iHealth==0 || m_Zombie.m_LeftLegDamageInfo.m_bRippedOff;
	}

}
