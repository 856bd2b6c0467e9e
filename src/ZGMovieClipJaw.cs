/*
 * Hides the jaw once the head has no health, and reports it blown when the jaw's own health is
 * exactly zero.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipJaw : ZGMovieClipZombieType
{   
	public override void ApplyZombiePart()
	{
		gameObject.SetActive(m_Zombie.m_HeadDamageInfo.m_iHealth>0);
		if(gameObject.activeSelf)
			base.ApplyZombiePart();
	}
	
	public override bool IsBlown()
	{
		return m_Zombie.m_JawDamageInfo.m_iHealth==0;
	}
}
