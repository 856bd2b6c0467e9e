/*
 * Base for weapons: holds the state constants, current state and last aim input, with empty hooks
 * that subclasses such as ZGRifle override.
 */
using UnityEngine;

public class ZGWeapon : DTMonoBehaviour 
{
	static public int State_Holstered = 0;
	static public int State_Draw = 1;
	static public int State_Aim = 2;
	static public int State_Down = 3;
	static public int State_Fire = 4;

	public float m_fFireTime;

	protected int m_iState;
	
	protected float m_fAimX;
	protected float m_fAimY;
	
	public virtual void Start()
	{
		Reset(true);
	}
		
	/// <summary>
	/// Empty here; Start calls it with true, so a subclass sets its initial pose in the override.
	/// </summary>
	public virtual void Reset(bool bHolstered)
	{
	}
	
	public virtual void SetState(int iState)
	{
		m_iState = iState;
	}
	
	public virtual int GetState()
	{
		return m_iState;
	}
	
	public virtual void SetAiming(float fX, float fY)
	{
		m_fAimX = fX;
		m_fAimY = fY;
	}

	public virtual void StartFire()
	{
	}
}
