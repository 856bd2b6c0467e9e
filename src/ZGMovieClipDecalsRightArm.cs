/*
 * Shows these decals only while the right arm has health and was not ripped off.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsRightArm : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	
	public override void ApplyZombiePart()
	{
		SetActive(gameObject, m_Zombie.m_RightArmDamageInfo.m_iHealth>0 && !m_Zombie.m_RightArmDamageInfo.m_bRippedOff);
	}
	
}
