/*
 * Tracks a target's health, per-weapon hit counts and two flags, and converts them to a flat array
 * and back for saving. GetSaveObject writes ten values in a fixed order, and LoadSaveObject reads
 * them back by the same positions, so the two methods must change together. Damage lowers health
 * but never below zero.
 */
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ZGDamageInfo
{
    /// <summary>
    /// Starts health at 100, the same value Reset restores.
    /// </summary>
    public ZGDamageInfo() { m_iHealth = 100; }
	public System.Int32 m_iHealth;
	public System.Boolean m_bRippedOff;
	public System.Int32 m_iBullets;
	public System.Int32 m_iMGBursts;
	public System.Int32 m_iRifleShots;
	public System.Int32 m_iShotgunShots;
	public System.Int32 m_iArrows;
	public System.Int32 m_iNails;
	public System.Int32 m_iSlashes;
	public System.Boolean m_bDrilled;
	public virtual void Reset()
	{
		m_iHealth = 100;
		m_iBullets = 0;
		m_iMGBursts = 0;
		m_iRifleShots = 0;
		m_iShotgunShots = 0;
		m_iArrows = 0;
		m_iNails = 0;
		m_iSlashes = 0;
		m_bRippedOff = false;
		m_bDrilled = false;
	}
	public virtual Array GetSaveObject()
	{
		Array result = new Array();
		result.Add(m_iHealth);
		// Booleans are stored as 1 for true and 0 for false, because LoadSaveObject restores a
		// flag only when its entry equals 1.
		result.Add((!m_bRippedOff) ? 0 : 1);
		result.Add(m_iBullets);
		result.Add(m_iMGBursts);
		result.Add(m_iRifleShots);
		result.Add(m_iShotgunShots);
		result.Add(m_iArrows);
		result.Add(m_iNails);
		result.Add(m_iSlashes);
		result.Add((!m_bDrilled) ? 0 : 1);
		return result;
	}
	public virtual void LoadSaveObject(Array saveObject)
	{
		System.Int32 iIndex = 0;
		// Positions must match GetSaveObject's order, and the array needs at least ten entries.
		this.m_iHealth = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_bRippedOff = RuntimeServices.EqualityOperator(saveObject[iIndex++], 1);
		this.m_iBullets = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iMGBursts = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iRifleShots = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iShotgunShots = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iArrows = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iNails = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_iSlashes = RuntimeServices.UnboxInt32(saveObject[iIndex++]);
		this.m_bDrilled = RuntimeServices.EqualityOperator(saveObject[iIndex++], 1);
	}
	public virtual System.Boolean Damage(System.Int32 iDamage)
	{
		// Once health is zero, later calls return false, so only the hit that kills reports true.
		// Example: health 30 and damage 50 give max(-20, 0) = 0, which returns true.
		if (m_iHealth > 0)
		{
			m_iHealth = Math.Max(m_iHealth - iDamage, 0);
			if (m_iHealth == 0)
			{
				return true;
			}
		}
		return false;
	}
}
