/*
 * Shows these decals while the left arm has health left.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsLeftForearm : ZGMovieClipDecals
{
	public GameObject pistol3;

	public override void ApplyZombiePart()
	{
		SetActive(gameObject, m_Zombie.m_LeftArmDamageInfo.m_iHealth>0);
	}
}
