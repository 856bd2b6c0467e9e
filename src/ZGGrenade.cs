/*
 * Moves, rotates and sounds a thrown grenade weapon as it passes through holstered, drawn,
 * lowered, aiming and thrown states. SetState changes the shared m_iState and starts one-off
 * iTween moves or the Draw coroutine. Update then blends each frame between a Perlin-noise idle
 * sway and an aim pose built from the values given to SetAiming. m_fIdleAimRatio is the shared
 * blend factor: Update ramps it, Reset and Draw zero it, and a throw sets it to 1. Draw hands
 * control back to Update by moving from State_Draw to State_Down once its tween time has passed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZGGrenade : ZGWeapon
{
	public Vector2 m_vIdlePos;
	public float m_fIdleRot;
	
	public Vector2 m_vAimPos;
	public float m_fAimRot;
	public Vector2 m_vAimOffset;
	public float m_fAimRotationOffset;
	public float m_fAimRotationOffsetX;
    
    public Vector2 m_vFirePos;
	public float m_fFireRotation;
	
	public Vector2 m_vIdleBob;
	public float m_fIdleBobRot;
	
	public Vector2 m_vHolsteredPos;
	public float m_fHolsteredRotation;
	
	public AudioClip m_EquipSound;
	public AudioClip m_AimSound;
	public AudioClip m_PullSound;
	public AudioClip m_ThrowSound;
	
	public DTFlashAnimator2 m_Anim;
	
	/// <summary>
	/// Running clock that feeds the idle sway noise, restarted by Draw.
	/// </summary>
	private float m_fIdleValue;
	private float m_fCurrentIdleX;
	private float m_fCurrentIdleY;
	private float m_fCurrentIdleRot;
	private float m_fCurrentAimX;
	private float m_fCurrentAimY;
	private float m_fCurrentAimRot;
	
	/// <summary>
	/// Blend between the idle pose (0) and the aim pose (1).
	/// </summary>
	private float m_fIdleAimRatio;
	float m_fBend;
	
	public override void Start()
    {
        Reset(true);
    }

    /// <summary>
    /// Clears aim input and blend. Holstering snaps the transform at once with no tween; otherwise
    /// only the state changes and the transform stays put.
    /// </summary>
    public override void Reset(bool bHolstered)
    {
        m_fAimX = 0;
        m_fAimY = 0;
		m_fIdleAimRatio = 0;
		
        if(bHolstered)
        {
            m_iState = State_Holstered;
            transform.localPosition = new Vector3(m_vHolsteredPos.x,m_vHolsteredPos.y,transform.localPosition.z);
			transform.localRotation = Quaternion.Euler(new Vector3(0,0,m_fHolsteredRotation));
        }
        else
        {
            m_iState = State_Down;
        }
		
		m_Anim.PlayAnim("idle");
    }

    public virtual void Update()
    {
 		bool bDown = m_iState == State_Down;
		bool bAim = m_iState == State_Aim;
		
		// Only Down and Aim are posed here, so in other states the iTween moves are not
		// overwritten each frame.
		if(bDown || bAim)
        {
			//Play Idle Animation
			m_fIdleValue += Time.deltaTime;
			// Perlin output of roughly 0..1 is shifted and doubled to roughly -1..1, then scaled
			// by the bob amplitude; noise 0.75 gives +0.5 times m_vIdleBob.x. Each axis samples at
			// its own rate (0.2, 0.27, 0.17), so the axes do not sway in step.
			m_fCurrentIdleX = m_vIdlePos.x + (Mathf.PerlinNoise(m_fIdleValue*0.2f,0) - 0.5f)*2*m_vIdleBob.x;
			m_fCurrentIdleY = m_vIdlePos.y + (Mathf.PerlinNoise(m_fIdleValue*0.27f,0) - 0.5f)*2*m_vIdleBob.y;
			m_fCurrentIdleRot = m_fIdleRot + (Mathf.PerlinNoise(m_fIdleValue*0.17f,0) - 0.5f)*2*m_fIdleBobRot;
			
			m_fCurrentAimX = m_vAimPos.x + m_fAimX*m_vAimOffset.x;
			m_fCurrentAimY = m_vAimPos.y + m_fAimY*m_vAimOffset.y;
			
			// With m_fAimRot 10, m_fAimY 0.5, m_fAimRotationOffset 20 and m_fAimX 0, the aim angle
			// is 20.
			m_fCurrentAimRot = m_fAimRot + (m_fAimY)*m_fAimRotationOffset + (m_fAimX)*m_fAimRotationOffsetX;
			
			if(m_iState == State_Down)
			{
				// At 10 per second, a full switch between idle and aim takes 0.1 s; the ratio is
				// clamped to 0..1.
				m_fIdleAimRatio = Mathf.Max(m_fIdleAimRatio - Time.deltaTime*10 , 0);
			}
			else if(m_iState == State_Aim)
			{
				m_fIdleAimRatio = Mathf.Min(m_fIdleAimRatio + Time.deltaTime*10 , 1);
			}
			
			transform.localPosition = new Vector3(Mathf.Lerp(m_fCurrentIdleX,m_fCurrentAimX,m_fIdleAimRatio),Mathf.Lerp(m_fCurrentIdleY,m_fCurrentAimY,m_fIdleAimRatio),transform.localPosition.z);
			
			// DeltaAngle takes the shortest signed turn, so blending from 350 to 10 degrees goes
			// through +20, not -340.
			transform.localRotation = Quaternion.Euler(new Vector3(0,0,m_fCurrentIdleRot + m_fIdleAimRatio*Mathf.DeltaAngle(m_fCurrentIdleRot,m_fCurrentAimRot)));
        }
    }
    
    public override void SetState(int iState)
    {
        m_iState = iState;

        if(m_iState == State_Holstered)
        {
			ZGGame.GetInstance().PlaySFXSound(m_EquipSound);
			
			iTween.MoveTo(gameObject, iTween.Hash(
                    "x", m_vHolsteredPos.x,
					"y", m_vHolsteredPos.y,
                    "time", .5f,
					"islocal" , true,
                    "easetype", iTween.EaseType.easeInQuad));
					
            iTween.RotateTo(gameObject, iTween.Hash(
                    "z", m_fHolsteredRotation,
                    "time", .5f,
					"islocal" , true,
                    "easetype", iTween.EaseType.easeInQuad));
        }
        else if(m_iState == State_Draw)
        {
            StartCoroutine(Draw());
        }
        else if(m_iState == State_Aim)
        {
            ZGGame.GetInstance().PlaySFXSound(m_AimSound);
        }
        else if(m_iState == State_Down)
        {
           ZGGame.GetInstance().PlaySFXSound(m_AimSound);
        }
        else if(m_iState == State_Fire)
        {
			ZGGame.GetInstance().PlaySFXSound(m_ThrowSound);
			
			// MoveFrom puts the grenade at the fire pose and tweens it back to where it was.
			iTween.MoveFrom(gameObject, iTween.Hash(
                        "x", m_vFirePos.x,
                        "y", m_vFirePos.y,
                        "time", .5f,
						"islocal" , true,
                        "easetype", iTween.EaseType.easeInQuad));
						
			iTween.RotateFrom(gameObject, iTween.Hash(
                    "z", m_fFireRotation,
                    "time", .5f,
					"islocal" , true,
                    "easetype", iTween.EaseType.easeInQuad));
			
			// A full blend makes the later return to Down start from the aim pose and ease back to
			// idle.
			m_fIdleAimRatio = 1;
        }
    }

    public virtual IEnumerator Draw()
    {
		ZGGame.GetInstance().PlaySFXSound(m_EquipSound);
		
		m_fIdleValue = 0;
		m_fIdleAimRatio = 0;
		
		iTween.MoveTo(gameObject, iTween.Hash(
                "x", m_vIdlePos.x,
				"y", m_vIdlePos.y,
                "time", .25f,
				"islocal" , true,
                "easetype", iTween.EaseType.easeOutQuad));
				
        iTween.RotateTo(gameObject, iTween.Hash(
                "z", m_fIdleRot,
                "time", .25f,
				"islocal" , true,
                "easetype", iTween.EaseType.easeOutQuad));
		
        yield return new WaitForSeconds(.25f);
		
        // The check keeps a state set during the wait, such as a holster, from being overwritten.
        if (m_iState == State_Draw)
            m_iState = State_Down;
    }

    public override int GetState()
    {
        return m_iState;
    }

    /// <summary>
    /// Only stored here; Update reads them on the next frame and scales them by the aim offsets.
    /// </summary>
    public override void SetAiming(float fX,float fY)
    {
        m_fAimX = fX;
        m_fAimY = fY;
    }

    /// <summary>
    /// Plays the charge animation and pull sound without changing the state.
    /// </summary>
    public override void StartFire()
    {
		m_Anim.PlayAnim("charge");
		ZGGame.GetInstance().PlaySFXSound(m_PullSound);
    }
}
