/*
 * Drives a 2D bow weapon's local position, rotation and string pose from the state value it
 * inherits from ZGWeapon. SetState handles state entry: it plays sounds, starts tweens to the
 * holstered or fire pose, or starts the Draw coroutine, which settles into the Down state after
 * 0.25 s. While the state is Down or Aim, Update blends each frame between a noise-driven idle bob
 * and an aim pose offset by SetAiming. SetBend interpolates every part of m_ActualPose between the
 * base and pulled template poses, and SetFirePose swaps the hand to the released pose and hides
 * the arrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ZGBow : ZGWeapon
{
	/// <summary>
	/// Authored targets: Update uses the idle and aim values, the fire values are the start of the
	/// recoil tween, and the holstered values are used by Reset and the holster tween.
	/// </summary>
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
	
	/// <summary>
	/// Only m_ActualPose is visible; Start hides the base, pulled and released poses, which serve
	/// as templates read by SetBend and SetFirePose.
	/// </summary>
	public BowPose m_ActualPose;
	public BowPose m_BasePose;
	public BowPose m_PulledPose;
	public BowPose m_ReleasedPose;
	
	public AudioClip m_BowEquipSound;
	public AudioClip m_BowAimSound;
	public AudioClip m_BowPullSound;
	public AudioClip m_BowFireSound;
	
	/// <summary>
	/// m_fIdleValue is the noise time; the current values are the recomputed idle and aim targets.
	/// </summary>
	float m_fIdleValue;
	float m_fCurrentIdleX;
	float m_fCurrentIdleY;
	float m_fCurrentIdleRot;
	float m_fCurrentAimX;
	float m_fCurrentAimY;
	float m_fCurrentAimRot;
	/// <summary>
	/// 0 means the pure idle pose and 1 the pure aim pose; Update moves it by 10 per second, so a
	/// full switch takes about 0.1 s.
	/// </summary>
	float m_fIdleAimRatio;
	/// <summary>
	/// Raw bend amount as last passed to SetBend, before easing.
	/// </summary>
	float m_fBend;
	
	public override void Start()
	{
		Reset(true);
		m_BasePose.gameObject.SetActive(false);
		m_PulledPose.gameObject.SetActive(false);
		m_ReleasedPose.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Snaps the transform straight to the holstered pose without a tween; with bHolstered false
	/// only the state becomes Down and the transform is left alone.
	/// </summary>
	public override void Reset(bool bHolstered)
	{
		m_fAimX = 0;
		m_fAimY = 0;
		m_fIdleAimRatio = 0;
		if(bHolstered) {
			m_iState = State_Holstered;
			Vector3 vPos = transform.localPosition;
			vPos.x = m_vHolsteredPos.x;
			transform.localPosition = vPos;
			vPos = transform.localPosition;
			vPos.y = m_vHolsteredPos.y;
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			qRot.eulerAngles = new Vector3(0,0,m_fHolsteredRotation);
			transform.localRotation = qRot;
		} else {
			m_iState = State_Down;
		}
	}
	
	public virtual void Update()
	{
		if(m_iState==State_Down) {
			// While Down, the string relaxes at 20 per second, so a full bend of 1 returns to 0 in
			// 0.05 s.
			m_fBend = Mathf.MoveTowards(m_fBend, 0, 20*Time.deltaTime);
			SetBend(m_fBend);
		}
		bool idle = (m_iState==State_Down);
		bool aim = (m_iState==State_Aim);
		if(idle || aim) {
			m_fIdleValue += Time.deltaTime;
			// Perlin noise lies roughly in 0 to 1, so (noise-0.5)*2 gives about -1 to 1, scaled by
			// the bob amplitude. The different rates (0.2, 0.27, 0.17) keep x, y and rotation from
			// moving in step.
			m_fCurrentIdleX = m_vIdlePos.x + (Mathf.PerlinNoise(m_fIdleValue*0.2f, 0)-0.5f)*2*m_vIdleBob.x;
			m_fCurrentIdleY = m_vIdlePos.y + (Mathf.PerlinNoise(m_fIdleValue*0.27f, 0)-0.5f)*2*m_vIdleBob.y;
			m_fCurrentIdleRot = m_fIdleRot + (Mathf.PerlinNoise(m_fIdleValue*0.17f,0)-0.5f)*2*m_fIdleBobRot;
			// With aim input of 1 on x, the target is m_vAimPos.x plus the full m_vAimOffset.x.
			// Vertical aim also tilts the rotation.
			m_fCurrentAimX = m_vAimPos.x + m_fAimX*m_vAimOffset.x;
			m_fCurrentAimY = m_vAimPos.y + m_fAimY*m_vAimOffset.y;
			m_fCurrentAimRot = m_fAimRot + m_fAimY*m_fAimRotationOffset;
			if(m_iState==State_Down){
				m_fIdleAimRatio = Mathf.Max(m_fIdleAimRatio-Time.deltaTime*10,0);
			} else if(m_iState==State_Aim) {
				m_fIdleAimRatio = Mathf.Min(m_fIdleAimRatio+Time.deltaTime*10,1);
			}
			Vector3 vPos = transform.localPosition;
			vPos.x = Mathf.Lerp(m_fCurrentIdleX, m_fCurrentAimX, m_fIdleAimRatio);
			transform.localPosition = vPos;
			vPos = transform.localPosition;
			vPos.y = Mathf.Lerp(m_fCurrentIdleY, m_fCurrentAimY, m_fIdleAimRatio);
			transform.localPosition = vPos;
			Quaternion qRot = transform.localRotation;
			// DeltaAngle takes the shortest signed turn, so blending from 350 to 10 degrees goes
			// through 0 instead of back through 180.
			qRot.eulerAngles = new Vector3(0,0,m_fCurrentIdleRot + m_fIdleAimRatio*Mathf.DeltaAngle(m_fCurrentIdleRot, m_fCurrentAimRot));
			transform.localRotation = qRot;
		}
	}
	
	/// <summary>
	/// Acts on state entry only; the continuous motion for Down and Aim happens in Update.
	/// </summary>
	public override void SetState(int iState)
	{
		m_iState = iState;
		if(m_iState==State_Holstered) {
			ZGGame.GetInstance().PlaySFXSound(m_BowEquipSound);
			iTween.MoveTo(this.gameObject, iTween.Hash("x", m_vHolsteredPos.x, "y", m_vHolsteredPos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", m_fHolsteredRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
		} else if(m_iState==State_Draw) {
			// Draw sets the state to Down itself once its tween ends.
			StartCoroutine(Draw());
		} else if(m_iState==State_Aim) {
			SetBend(0);
			ZGGame.GetInstance().PlaySFXSound(m_BowAimSound);
		} else if(m_iState==State_Down) {
			ZGGame.GetInstance().PlaySFXSound(m_BowAimSound);
		} else if(m_iState==State_Fire) {
			// Hides the arrow and moves the hand to the released pose before the recoil starts.
			SetFirePose();
			ZGGame.GetInstance().PlaySFXSound(m_BowFireSound);
			// MoveFrom and RotateFrom jump to the fire pose and tween back to the current
			// transform, which gives the recoil.
			iTween.MoveFrom(this.gameObject, iTween.Hash("x", m_vFirePos.x, "y", m_vFirePos.y, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			iTween.RotateFrom(this.gameObject, iTween.Hash("z", m_fFireRotation, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
			// Forces a full aim blend, so if the state returns to Aim or Down, Update starts from
			// the aim pose.
			m_fIdleAimRatio = 1;
		}
		// Runs for every state, including the ones not handled above, and cuts the looping sound
		// that StartFire began.
		audio.Stop();
	}
	
	/// <summary>
	/// Tweens to the idle pose and resets the bob time and blend, so the idle motion starts fresh
	/// from the idle position.
	/// </summary>
	public virtual IEnumerator Draw()
	{
		ZGGame.GetInstance().PlaySFXSound(m_BowEquipSound);
		m_fIdleValue = 0;
		m_fIdleAimRatio = 0;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", m_vIdlePos.x, "y", m_vIdlePos.y, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(this.gameObject, iTween.Hash("z", m_fIdleRot, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.25f);
		// The state may have changed during the wait, for example to Holstered; switching only if
		// it is still Draw avoids overriding that change.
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
	
	public virtual void SetBend(float fBend)
	{
		m_fBend = fBend;
		// Eases the value as 1-(1-b)^2, so a bend of 0.5 gives 0.75; the pose moves quickly at
		// first and slows near full pull.
		fBend = 1-(1-fBend)*(1-fBend);
		// Re-shows the arrow that SetFirePose hid.
		m_ActualPose.m_Arrow.gameObject.SetActive(true);
		m_ActualPose.m_Arrow.transform.localPosition = Vector3.Lerp(m_BasePose.m_Arrow.transform.localPosition, m_PulledPose.m_Arrow.transform.localPosition, fBend);
		m_ActualPose.m_HoldingHand.transform.localPosition = Vector3.Lerp(m_BasePose.m_HoldingHand.transform.localPosition, m_PulledPose.m_HoldingHand.transform.localPosition, fBend);
		m_ActualPose.m_ShaftBottom.transform.localPosition = Vector3.Lerp(m_BasePose.m_ShaftBottom.transform.localPosition, m_PulledPose.m_ShaftBottom.transform.localPosition, fBend);
		m_ActualPose.m_ShaftTop.transform.localPosition = Vector3.Lerp(m_BasePose.m_ShaftTop.transform.localPosition, m_PulledPose.m_ShaftTop.transform.localPosition, fBend);
		m_ActualPose.m_StringBottom.transform.localPosition = Vector3.Lerp(m_BasePose.m_StringBottom.transform.localPosition, m_PulledPose.m_StringBottom.transform.localPosition, fBend);
		m_ActualPose.m_StringTop.transform.localPosition = Vector3.Lerp(m_BasePose.m_StringTop.transform.localPosition, m_PulledPose.m_StringTop.transform.localPosition, fBend);
		m_ActualPose.m_Arrow.transform.localScale = Vector3.Lerp(m_BasePose.m_Arrow.transform.localScale, m_PulledPose.m_Arrow.transform.localScale, fBend);
		m_ActualPose.m_HoldingHand.transform.localScale = Vector3.Lerp(m_BasePose.m_HoldingHand.transform.localScale, m_PulledPose.m_HoldingHand.transform.localScale, fBend);
		m_ActualPose.m_ShaftBottom.transform.localScale = Vector3.Lerp(m_BasePose.m_ShaftBottom.transform.localScale, m_PulledPose.m_ShaftBottom.transform.localScale, fBend);
		m_ActualPose.m_ShaftTop.transform.localScale = Vector3.Lerp(m_BasePose.m_ShaftTop.transform.localScale, m_PulledPose.m_ShaftTop.transform.localScale, fBend);
		m_ActualPose.m_StringBottom.transform.localScale = Vector3.Lerp(m_BasePose.m_StringBottom.transform.localScale, m_PulledPose.m_StringBottom.transform.localScale, fBend);
		m_ActualPose.m_StringTop.transform.localScale = Vector3.Lerp(m_BasePose.m_StringTop.transform.localScale, m_PulledPose.m_StringTop.transform.localScale, fBend);
		// Quaternion.Lerp clamps t, so any eased value outside 0 to 1 is held at the base or
		// pulled rotation.
		m_ActualPose.m_Arrow.transform.localRotation = Quaternion.Lerp(m_BasePose.m_Arrow.transform.localRotation, m_PulledPose.m_Arrow.transform.localRotation, fBend);
		m_ActualPose.m_HoldingHand.transform.localRotation = Quaternion.Lerp(m_BasePose.m_HoldingHand.transform.localRotation, m_PulledPose.m_HoldingHand.transform.localRotation, fBend);
		m_ActualPose.m_ShaftBottom.transform.localRotation = Quaternion.Lerp(m_BasePose.m_ShaftBottom.transform.localRotation, m_PulledPose.m_ShaftBottom.transform.localRotation, fBend);
		m_ActualPose.m_ShaftTop.transform.localRotation = Quaternion.Lerp(m_BasePose.m_ShaftTop.transform.localRotation, m_PulledPose.m_ShaftTop.transform.localRotation, fBend);
		m_ActualPose.m_StringBottom.transform.localRotation = Quaternion.Lerp(m_BasePose.m_StringBottom.transform.localRotation, m_PulledPose.m_StringBottom.transform.localRotation, fBend);
		m_ActualPose.m_StringTop.transform.localRotation = Quaternion.Lerp(m_BasePose.m_StringTop.transform.localRotation, m_PulledPose.m_StringTop.transform.localRotation, fBend);
	}
	
	public virtual void SetFirePose()
	{
		m_ActualPose.m_Arrow.gameObject.SetActive(false);
		m_ActualPose.m_HoldingHand.transform.localPosition = m_ReleasedPose.m_HoldingHand.transform.localPosition;
	}
	
	/// <summary>
	/// Only starts the attached audio source; the next SetState call stops it.
	/// </summary>
	public override void StartFire()
	{
		audio.Play();
	}
}
