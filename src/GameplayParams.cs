using UnityEngine;

/// <summary>
/// One preset of ballistic and spawn values, set in the inspector per game mode and weapon;
/// ZGGame.SetGameplayParams copies it into the live round.
/// </summary>
[System.Serializable]
public class GameplayParams
{
	public float m_fMinSpawnDistance;
	public float m_fMaxSpawnDistance;
	public float m_fMinWindStrength;
	public float m_fMaxWindStrength;
	public float m_fInfluenceStrength;
	public float m_fInfluenceCloseBonus;
	/// <summary>
	/// Vertical gravity of the round (Physics.gravity y), so a negative value pulls down.
	/// </summary>
	public float m_fGravity;
	public Vector3 m_vBulletImpulse;
	public Vector3 m_vBulletImpulseMin;
	public float m_fWindStrengthRatio;
}
