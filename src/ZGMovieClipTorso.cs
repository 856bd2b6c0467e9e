/*
 * Reports the torso blown from the head's health or ripped-off flag.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipTorso : ZGMovieClipZombieType
{
	public override bool IsBlown()
	{
		return m_Zombie.m_HeadDamageInfo.m_iHealth==0 || m_Zombie.m_HeadDamageInfo.m_bRippedOff;
	}
}
