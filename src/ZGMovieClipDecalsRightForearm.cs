/*
 * Shows these decals while the right arm has health left.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsRightForearm : ZGMovieClipDecals
{
	public GameObject pistol3;
	
	public override void ApplyZombiePart()
	{
		SetActive(gameObject, m_Zombie.m_RightArmDamageInfo.m_iHealth>0);
	}
}
