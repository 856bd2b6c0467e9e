/*
 * Drives the rifle's on-screen pose from the state set through SetState. In the Down and Aim
 * states Update computes a drifting idle pose from Perlin noise and an aim pose shifted by the aim
 * input, then blends them by a ratio moving toward 0 or 1. In other states Update leaves the
 * transform alone and iTween tweens started by SetState and Draw move it instead. Firing also
 * starts DoMuzzleFlash, which shows and animates the flash and glow for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZGRifle : ZGWeapon 
{	
	public Vector2 m_vIdlePos;
	public float m_fIdleRot;
	public Vector2 m_vAimPos;
	public float m_fAimRot;
	public Vector2 m_vAimOffset;
	public float m_fAimRotationOffset;
	public Vector2 m_vFirePos;
	public float m_fFireRotation;
	public Vector2 m_vIdleBob;
	public float m_fIdleBobRot;
	public Vector2 m_vHolsteredPos;
	public float m_fHolsteredRotation;
	public Transform m_Flash;
	public Transform m_Glow;
	public AudioClip m_GunEquipSound;
	public AudioClip m_GunAimSound;
	public AudioClip m_GunFireSound;

	/// <summary>
	/// Running time fed to the Perlin noise; Draw sets it back to 0.
	/// </summary>
	private float m_fIdleValue;

	private float m_fCurrentIdleX;
	private float m_fCurrentIdleY;
	private float m_fCurrentIdleRot;
	private float m_fCurrentAimX;
	private float m_fCurrentAimY;
	private float m_fCurrentAimRot;
	/// <summary>
	/// Blend from idle pose (0) to aim pose (1), kept within 0..1.
	/// </summary>
	private float m_fIdleAimRatio;
		
	public override void Start()
	{
		Reset(true);
	}
		
	/// <summary>
	/// Holstered snaps straight to the holstered pose with no tween; otherwise only the state
	/// becomes Down and Update moves the rifle from the next frame.
	/// </summary>
	public override void Reset(bool bHolstered)
	{
		m_fAimX = 0;
		m_fAimY = 0;
		m_fIdleAimRatio = 0;

		m_Flash.gameObject.SetActive(false);
		m_Glow.gameObject.SetActive(false);
				
		if (bHolstered)
		{
			m_iState = State_Holstered;			
			Vector3 vPos = transform.localPosition;
			vPos.x = m_vHolsteredPos.x;
			vPos.y = m_vHolsteredPos.y;
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			qRot.eulerAngles = new Vector3(0, 0, m_fHolsteredRotation);
			transform.localRotation = qRot;
		}
		else
			m_iState = State_Down;
	}

	public virtual void Update()
	{
		bool bDown = (m_iState == State_Down);
		bool bAim = (m_iState == State_Aim);
		
		if (bDown || bAim)
		{
			m_fIdleValue += Time.deltaTime;

			// (noise - 0.5) * 2 maps Perlin output, mostly in 0..1, to about -1..1, scaled by the
			// bob amplitude; the different rates keep x, y and rotation out of step.
			m_fCurrentIdleX = m_vIdlePos.x + ((Mathf.PerlinNoise(m_fIdleValue * 0.2f, 0) - 0.5f) * 2) * m_vIdleBob.x;
			m_fCurrentIdleY = m_vIdlePos.y + ((Mathf.PerlinNoise(m_fIdleValue * 0.27f, 0) - 0.5f) * 2) * m_vIdleBob.y;
			m_fCurrentIdleRot = m_fIdleRot + ((Mathf.PerlinNoise(m_fIdleValue * 0.17f, 0) - 0.5f) * 2) * m_fIdleBobRot;

			// Aim input scales the offset: aim position x 0.3, offset 0.1 and input 0.5 give 0.35.
			m_fCurrentAimX = m_vAimPos.x + m_fAimX * m_vAimOffset.x;
			m_fCurrentAimY = m_vAimPos.y + m_fAimY * m_vAimOffset.y;
			m_fCurrentAimRot = m_fAimRot + m_fAimY * m_fAimRotationOffset;

			// Ratio changes by 10 per second, so a full switch takes 0.1 s, five frames at 0.02 s
			// each.
			if (m_iState == State_Down)
				m_fIdleAimRatio = Mathf.Max(m_fIdleAimRatio - Time.deltaTime * 10, 0f);
			else if (m_iState == State_Aim)
				m_fIdleAimRatio = Mathf.Min(m_fIdleAimRatio + Time.deltaTime * 10, 1f);

			Vector3 vPos = transform.localPosition;
			vPos.x = Mathf.Lerp(m_fCurrentIdleX, m_fCurrentAimX, m_fIdleAimRatio);
			vPos.y = Mathf.Lerp(m_fCurrentIdleY, m_fCurrentAimY, m_fIdleAimRatio);
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			// DeltaAngle takes the short way round: idle 350 and aim 10 give 20, so halfway is 360
			// rather than 180.
			qRot.eulerAngles = new Vector3(0, 0, m_fCurrentIdleRot + m_fIdleAimRatio * Mathf.DeltaAngle(m_fCurrentIdleRot, m_fCurrentAimRot));
			transform.localRotation = qRot;
		}
	}
	
	public override void SetState(int iState)
	{
		m_iState = iState;

		if (m_iState == State_Holstered)
		{
			ZGGame.GetInstance().PlaySFXSound(m_GunEquipSound);
			iTween.MoveTo(gameObject, iTween.Hash("x", m_vHolsteredPos.x, "y", m_vHolsteredPos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateTo(gameObject, iTween.Hash("z", m_fHolsteredRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		}
		else if (m_iState == State_Draw)
		{			
			StartCoroutine(Draw());
		}
		else if (m_iState == State_Aim)
		{
			ZGGame.GetInstance().PlaySFXSound(m_GunAimSound);
		}
		else if (m_iState == State_Down)
		{			
			ZGGame.GetInstance().PlaySFXSound(m_GunAimSound);
		}
		else if (m_iState == State_Fire)
		{
			ZGGame.GetInstance().PlaySFXSound(m_GunFireSound);
			StartCoroutine(DoMuzzleFlash());
			// MoveFrom and RotateFrom jump to the fire pose and ease back over 0.5 s; the ratio is
			// forced to 1 so any later blending starts at the aim pose.
			iTween.MoveFrom(gameObject, iTween.Hash("x", m_vFirePos.x, "y", m_vFirePos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateFrom(gameObject, iTween.Hash("z", m_fFireRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			m_fIdleAimRatio = 1;
		}
	}
	
	public virtual IEnumerator Draw()
	{
		ZGGame.GetInstance().PlaySFXSound(m_GunEquipSound);
		m_fIdleValue = 0;
		m_fIdleAimRatio = 0;
		iTween.MoveTo(gameObject, iTween.Hash("x", m_vIdlePos.x, "y", m_vIdlePos.y, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(gameObject, iTween.Hash("z", m_fIdleRot, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.25f);
		// Moves on to Down only if nothing changed the state during the 0.25 s wait.
		if (m_iState == State_Draw)
			m_iState = State_Down;
	}
		
	public override int GetState()
	{
		return m_iState;
	}
	
	public override void SetAiming(float fX, float fY)
	{
		m_fAimX = fX;
		m_fAimY = fY;
	}
	
	public virtual IEnumerator DoMuzzleFlash()
	{
		// Flash starts at scale 1.5 and shrinks to 0.5 while spinning 130 degrees, glow shrinks
		// from 2 to 1, and both are hidden once the 0.2 s tweens end.
		m_Flash.gameObject.SetActive(true);

		Vector3 vFlashScale = m_Flash.localScale;
		vFlashScale.x = 1.5f;
		m_Flash.localScale = vFlashScale;
		vFlashScale = m_Flash.localScale;
		vFlashScale.y = 1.5f;
		m_Flash.localScale = vFlashScale;
		
		iTween.ScaleTo(m_Flash.gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateBy(m_Flash.gameObject, iTween.Hash("z", 130, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));

		m_Glow.gameObject.SetActive(true);
		
		Vector3 vGlowScale = m_Glow.localScale;
		vGlowScale.x = 2;
		m_Glow.localScale = vGlowScale;
		vGlowScale = m_Glow.localScale;
		vGlowScale.y = 2;
		m_Glow.localScale = vGlowScale;

		iTween.ScaleTo(m_Glow.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
		
		yield return new WaitForSeconds(0.2f);
		
		m_Flash.gameObject.SetActive(false);
		m_Glow.gameObject.SetActive(false);
	}	
}
