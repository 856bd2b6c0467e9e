/*
 * Runs the shooting game's aiming, firing and projectile-flight logic for the ZGGame partial
 * class. UpdateState advances by Time.deltaTime and branches on m_iState: raising, aiming and
 * charging the weapon, the influence tutorial, the bullet or grenade camera, and camera sway while
 * searching. DoFire moves from aiming into flight: it hides the aiming UI, copies the current aim
 * onto the "old" rulers and starts the StartBulletFlight coroutine. UpdatePhysicState advances by
 * Time.fixedDeltaTime, evolves the wind and, during the bullet camera, applies steering, wind and
 * forward-push forces to the projectile. The methods share fields such as m_fFireTime,
 * m_bChargingWeapon, m_bFollowingBullet, m_iGrenadeBounce and m_bUsedInfluence.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
public partial class ZGGame : DTMonoBehaviour{
	/// <summary>
	/// Order matters: the pending zombie search and the wind display come first, then the touch
	/// lists are refreshed, then the branch for the current state runs, and the skybox turns last
	/// in every state.
	/// </summary>
	public virtual void  UpdateState (){
		bool bWasFollowingBullet = false;
		// The flag is cleared before the coroutine starts, so the search begins once and only
		// after every message box has closed.
		if (m_bWaitForSearchZombie && m_MessageBoxes.length == 0) {
			m_bWaitForSearchZombie = false;
			StartCoroutine_Auto(StartSearchZombie());
		}
		// Only the display is refreshed here; the wind values themselves are computed in
		// UpdatePhysicState.
		if (m_iMode == Mode_Influence) {
			OnWindStrengthUpdate(m_fWindStrength);
			OnWindAngleUpdate(m_fWindAngle);
		}
		// Must run before the state branch, because m_LeftTouches and m_RightTouches are read
		// below.
		UpdateTouches();
		if (m_iState == State_Aiming) {
			if (m_Weapon.GetState() == ZGWeapon.State_Down) {
				// With a mouse, every frame with the weapon down is checked for raising; with
				// touch, only the frame on which the first left touch begins.
				if (!m_bIsTouch || (m_LeftTouches.length > 0) && (GetLeftTouch(0).phase == TouchPhase.Began)) {
					var bUseArea = false;
					m_vNewPos = m_LeftTouches.length <= 0 ? Input.mousePosition : new Vector3(GetLeftTouch(0).position.x, GetLeftTouch(0).position.y, 0);
					if (m_bIsTouch) {
						// For touch, the reference is the fixed aim-area centre, and the press
						// counts only within 1.25 times the aiming extents on both axes. For
						// example, m_fMaxTouchAimingX of 100 allows 125 pixels either side.
						m_vPressPos = new Vector3(m_fAimAreaPosX, m_fAimAreaPosY, m_Camera2D.nearClipPlane);
						bUseArea = ((Mathf.Abs(m_vNewPos.x - m_vPressPos.x) <= m_fMaxTouchAimingX * 1.25f) && (Mathf.Abs(m_vNewPos.y - m_vPressPos.y) <= m_fMaxTouchAimingY * 1.25f));
					}
					else {
						// For a mouse, the reference is the screen centre, and the gun rises once
						// the cursor is above m_fGunDownPos.
						m_vPressPos = new Vector3(m_Camera2D.pixelWidth / 2f, m_Camera2D.pixelHeight / 2f, m_Camera2D.nearClipPlane);
						bUseArea = m_vNewPos.y > m_fGunDownPos;
					}
					if (bUseArea) {
						if (m_bIsTouch) {
							// These buttons stay hidden while aiming; the lowering branch below
							// turns them back on.
							m_ButtonMenu.gameObject.SetActive(false);
							m_ButtonSwitchWeapon.gameObject.SetActive(false);
							m_WeaponIndicator.gameObject.SetActive(false);
						}
						SetAimZoom(true);
						if (m_bIsTouch) {
							m_FireArea.SetActive(true);
							// Setting the fill's x scale to 0 shows an empty charge bar.
							m_FireAreaFill.transform.localScale = new Vector3(0, m_FireAreaFill.transform.localScale.y, m_FireAreaFill.transform.localScale.z);
						}
						m_Weapon.SetState(ZGWeapon.State_Aim);
						// Each raise starts uncharged.
						m_fFireTime = 0;
						m_bChargingWeapon = false;
						// Tutorial 1 keeps showing until both fire-tutorial flags are set, and
						// DoFire sets them; both branches make the same call.
						if (!m_PlayerInfo.m_bSeenFireTutorial || !m_PlayerInfo.m_bSeenNewFireTutorial) {
							if (m_bIsTouch) StartCoroutine_Auto(ShowTutorial(1)); else StartCoroutine_Auto(ShowTutorial(1));
						}
						m_Crosshair.SetActive(true);
						UpdateAimingValues(true);
						UpdateCrosshair();
						m_RulerH.SetActive(true);
						m_RulerV.SetActive(true);
						m_RulerBarV.SetActive(true);
						m_RulerBarH.SetActive(true);
						// The old bars appear only if a previous DoFire wrote text into the old
						// value labels.
						m_RulerOldBarV.SetActive(m_RulerOldValueV.Text != String.Empty);
						m_RulerOldBarH.SetActive(m_RulerOldValueH.Text != String.Empty);
						m_RulerValueH.gameObject.SetActive(true);
						m_RulerValueV.gameObject.SetActive(true);
						m_RulerOldValueH.gameObject.SetActive(true);
						m_RulerOldValueV.gameObject.SetActive(true);
					}
				}
			}
			else if (m_Weapon.GetState() == ZGWeapon.State_Aim) {
				// With touch, aiming updates only while a left touch exists; otherwise the aim
				// stays as it was.
				if (!m_bIsTouch || (m_LeftTouches.length > 0)) {
					m_vNewPos = m_LeftTouches.length <= 0 ? Input.mousePosition : new Vector3(GetLeftTouch(0).position.x, GetLeftTouch(0).position.y, 0);
					var bDown = false;
					// Touch lowers the gun when m_vAimPos, not m_vNewPos, leaves 1.25 times the
					// extents around the press point, or when the touch ends. A mouse lowers it
					// when the cursor drops below m_fGunDownPos.
					if (m_bIsTouch) bDown = (Mathf.Abs(m_vAimPos.x - m_vPressPos.x) > m_fMaxTouchAimingX * 1.25f || Mathf.Abs(m_vAimPos.y - m_vPressPos.y) > m_fMaxTouchAimingY * 1.25f || (GetLeftTouch(0).phase == TouchPhase.Ended)); else bDown = m_vNewPos.y < m_fGunDownPos;
					if (bDown) {
						// Lowering without firing shows aim tutorial 0 until both aim flags are
						// set by DoFire.
						if (!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial) {
							if (m_bIsTouch) StartCoroutine_Auto(ShowTutorial(0)); else StartCoroutine_Auto(ShowTutorial(0));
						}
						// Undoes everything the raising branch turned on; for touch it restores
						// the buttons and refreshes the weapon indicator.
						if (m_bIsTouch) {
							m_ButtonMenu.gameObject.SetActive(true);
							m_ButtonSwitchWeapon.gameObject.SetActive(true);
							m_WeaponIndicator.gameObject.SetActive(true);
							UpdateWeaponIndicator();
						}
						SetAimZoom(false);
						m_FireArea.SetActive(false);
						m_Weapon.SetState(ZGWeapon.State_Down);
						m_Crosshair.SetActive(false);
						m_RulerH.SetActive(false);
						m_RulerV.SetActive(false);
						m_RulerBarV.SetActive(false);
						m_RulerBarH.SetActive(false);
						m_RulerOldBarV.SetActive(false);
						m_RulerOldBarH.SetActive(false);
						m_RulerValueH.gameObject.SetActive(false);
						m_RulerValueV.gameObject.SetActive(false);
						m_RulerOldValueH.gameObject.SetActive(false);
						m_RulerOldValueV.gameObject.SetActive(false);
					}
					else {
						UpdateAimingValues(!m_bIsTouch);
						UpdateCrosshair();
						// Each bar sits at aim × range × m_fInchRatio; the labels are offset −0.5
						// inch horizontally and +0.1 inch vertically. For example, aim 0.25, range
						// 4 and ratio 1 put the bar at x 1 and the label at x 0.5.
						m_RulerBarH.transform.position = new Vector3(m_fAimX * m_fRulerBarHRange * m_fInchRatio, m_RulerBarH.transform.position.y, m_RulerBarH.transform.position.z);
						m_RulerBarV.transform.position = new Vector3(m_RulerBarV.transform.position.x, m_fAimY * m_fRulerBarYRange * m_fInchRatio, m_RulerBarV.transform.position.z);
						m_RulerValueH.transform.position = new Vector3(m_fAimX * m_fRulerBarHRange * m_fInchRatio - 0.5f * m_fInchRatio, m_RulerValueH.transform.position.y, m_RulerValueH.transform.position.z);
						m_RulerValueV.transform.position = new Vector3(m_RulerValueV.transform.position.x, m_fAimY * m_fRulerBarYRange * m_fInchRatio + 0.1f * m_fInchRatio, m_RulerValueV.transform.position.z);
						m_RulerValueH.Text = GetFormatedAimValue(m_fAimX);
						m_RulerValueV.Text = GetFormatedAimValue(m_fAimY);
						m_Weapon.SetAiming(m_fAimX, m_fAimY);
					}
				}
			}
			// Checked again after the branch above, so a weapon raised this frame can begin
			// charging on the same frame.
			if (m_Weapon.GetState() == ZGWeapon.State_Aim) {
				// Fire input is the left mouse button held or released this frame, or any right
				// touch. If the input vanishes mid-charge, the else branch below fires anyway.
				if ((!m_bIsTouch && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))) || (m_RightTouches.length > 0)) {
					var bUseArea2 = true;
					var vFirePos = m_RightTouches.length <= 0 ? Input.mousePosition : new Vector3(GetRightTouch(0).position.x, GetRightTouch(0).position.y, 0);
					if (m_bIsTouch) {
						// A touch fire counts only within 1.25 times the fire extents around the
						// fire area's screen position.
						var camPos = m_Camera2D.WorldToScreenPoint(m_FireArea.transform.position);
						bUseArea2 = (Mathf.Abs(vFirePos.x - camPos.x) <= m_fMaxTouchFireX * 1.25f) && (Mathf.Abs(vFirePos.y - camPos.y) <= m_fMaxTouchFireY * 1.25f);
					}
					if (bUseArea2) {
						// StartFire runs only on the press frame. A mouse shows the charge bar
						// only for weapons with a positive charge time, since touch already showed
						// it when raising.
						if (Input.GetMouseButtonDown(0) || (m_RightTouches.length > 0) && (GetRightTouch(0).phase == TouchPhase.Began)) {
							m_Weapon.StartFire();
							if (m_Weapon.m_fFireTime > 0 && !m_bIsTouch) {
								m_FireArea.SetActive(true);
								m_FireAreaFill.transform.localScale = new Vector3(0, m_FireAreaFill.transform.localScale.y, m_FireAreaFill.transform.localScale.z);
							}
							m_bChargingWeapon = true;
						}
						// The charge grows only while input is inside the area, and is clamped to
						// the weapon's m_fFireTime.
						m_fFireTime = Mathf.Min(m_fFireTime + Time.deltaTime, m_Weapon.m_fFireTime);
					}
					// The ratio goes from 0 to 1; for example, 0.5 s charged of 2 s gives 0.25.
					// The rifle's bar stays empty, and the bow bends by the ratio.
					var fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
					m_FireAreaFill.transform.localScale = new Vector3(m_Weapon != m_Rifle ? fChargeRatio : 0, m_FireAreaFill.transform.localScale.y, m_FireAreaFill.transform.localScale.z);
					if (m_Weapon == m_Bow) m_Bow.SetBend(fChargeRatio);
					// Fires when fully charged, on mouse release, or when the right touch ends.
					if ((m_fFireTime >= m_Weapon.m_fFireTime) || (Input.GetMouseButtonUp(0)) || (m_RightTouches.length > 0) && (GetRightTouch(0).phase == TouchPhase.Ended)) DoFire();
				}
				else if (m_bChargingWeapon) DoFire();
			}
		}
		else if (m_iState == State_InfluenceTutorial) {
			// The bullet keeps spinning while the tutorial is up. Any steering key, mouse press or
			// hold, or live left touch dismisses it and enters the bullet camera.
			m_fBulletAngle += m_fBulletRotationSpeed * Time.deltaTime;
			var bulletRot = m_Bullet.transform.Find("Bullet").localRotation;
			bulletRot.eulerAngles = new Vector3(0, 0, m_fBulletAngle);
			m_Bullet.transform.Find("Bullet").localRotation = bulletRot;
			var goUp = Input.GetKey("w");
			var goLeft = Input.GetKey("a");
			var goDown = Input.GetKey("s");
			var goRight = Input.GetKey("d");
			var arrowUp = Input.GetKey("up");
			var arrowLeft = Input.GetKey("left");
			var arrowDown = Input.GetKey("down");
			var arrowRight = Input.GetKey("right");
			var clicked = Input.GetMouseButtonDown(0);
			var holding = Input.GetMouseButton(0);
			var touched = (m_LeftTouches.length > 0) && (GetLeftTouch(0).phase != TouchPhase.Ended) && (GetLeftTouch(0).phase != TouchPhase.Canceled);
			if (goUp || goLeft || goDown || goRight || arrowUp || arrowLeft || arrowDown || arrowRight || clicked || holding || touched) {
				StartCoroutine_Auto(ShowTutorial(-1));
				SetState(State_BulletCam);
			}
		}
		else if (m_iState == State_BulletCam) {
			if (m_Weapon == m_Grenade) {
				m_fBulletTime += Time.deltaTime;
				// The grenade camera keeps following while the grenade has bounced fewer than
				// three times; bounce time counts from the first bounce.
				m_bFollowingBullet = m_iGrenadeBounce < 3;
				if (m_iGrenadeBounce >= 1) m_fGrenadeBounceTime += Time.deltaTime;
				var playerPos = m_Player.transform.position;
				var zombiePos = m_Zombie.transform.position;
				zombiePos.y = playerPos.y;
				var cameraPos = m_Camera.transform.position;
				cameraPos.y = playerPos.y;
				// cameraRatio is the camera's horizontal distance from the player divided by the
				// zombie's, capped at 1. The offset then grows from 1× to 6× and rises up to 5
				// units; a ratio of 0.5 gives 3.5× and 2.5 units.
				var cameraRatio = Mathf.Min((cameraPos - playerPos).magnitude / (zombiePos - playerPos).magnitude, 1);
				m_Camera.transform.position = m_GrenadeProjectile.transform.position + RotateFromViewAngle(m_vBulletCamOffset) * (1 + cameraRatio * 5) + new Vector3(0, 5, 0) * cameraRatio;
				m_SkyBox.transform.position = m_Camera.transform.position;
				// Detonation begins after three bounces or 4 s after the first. The explosion
				// fires once the timer reaches 0.5 s (m_bGrenadeExploded stops a repeat), and
				// aiming resumes at 3 s.
				if ((m_iGrenadeBounce >= 3) || (m_fGrenadeBounceTime > 4)) {
					m_fGrenadeTimer += Time.deltaTime;
					if ((!(m_fGrenadeTimer < 0.5f)) && !m_bGrenadeExploded) {
						PlaySFXSound(m_GrenadeSounds);
						m_Explosion.gameObject.SetActive(true);
						m_Explosion.PlayAnim("explode");
						// The explosion takes the grenade's x and z but keeps its own height.
						m_Explosion.transform.position = new Vector3(m_GrenadeProjectile.transform.position.x, m_Explosion.transform.position.y, m_GrenadeProjectile.transform.position.z);
						m_Explosion.transform.rotation = m_Player.transform.rotation;
						m_GrenadeProjectile.SetActive(false);
						m_GrenadeLight.gameObject.SetActive(false);
						PunchCameraPositionExplosion();
						m_bGrenadeExploded = true;
						DealGrenadeDamage();
						StartCoroutine_Auto(SpawnExplosionDirt());
					}
					else if (!(m_fGrenadeTimer < 3)) SetState(State_BackToAiming);
				}
			}
			else {
				// The rifle spins at a steady rate; other weapons wobble through 0–360 degrees by
				// Perlin noise over time.
				if (m_Weapon == m_Rifle) m_fBulletAngle += m_fBulletRotationSpeed * Time.deltaTime; else m_fBulletAngle = Mathf.PerlinNoise(Time.time * 0.6f, 0) * 360;
				var bulletRot = m_Bullet.transform.Find("Bullet").localRotation;
				bulletRot.eulerAngles = new Vector3(0, 0, m_fBulletAngle);
				m_Bullet.transform.Find("Bullet").localRotation = bulletRot;
				// Keeps the previous value so the frame on which the bullet is lost can be
				// detected below.
				bWasFollowingBullet = m_bFollowingBullet;
				// Following lasts while the camera is within the zombie's distance from
				// m_vCameraPos plus 50, and above y 1.
				m_bFollowingBullet = (m_Camera.transform.position - m_vCameraPos).magnitude < (m_Zombie.transform.position - m_vCameraPos).magnitude + 50 && (m_Camera.transform.position.y > 1);
				if (m_bFollowingBullet) {
					m_Camera.transform.position = m_Bullet.transform.position + RotateFromViewAngle(m_vBulletCamOffset);
					m_SkyBox.transform.position = m_Camera.transform.position;
				}
				else {
					// Once not following, the tutorial and the influence indicator are hidden. If
					// more than 1 s of bullet time passes while still in this state, the shot
					// counts as a miss.
					if (m_iTutorial != -1) StartCoroutine_Auto(ShowTutorial(-1));
					m_bInfluenceIndicatorVisible = false;
					var indicatorColor = m_InfluenceIndicator.renderer.material.color;
					indicatorColor.a = 0;
					m_InfluenceIndicator.renderer.material.color = indicatorColor;
					m_fBulletTime += Time.deltaTime;
					if (!(m_fBulletTime <= 1)) {
						m_Zombie.ResumeAnim();
						// The miss achievement completes the first time, and the streak resets. In
						// BodyParts, Influence and Hardcore modes the bullet is deducted here
						// rather than in DoFire.
						if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie])) CompleteAchievement(ZGAchievement.MissZombie);
						m_iZombiesInARow = 0;
						m_iMissedAShot = true;
						if (m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore) {
							m_iBullets--;
							UpdateCountLabels();
						}
						m_Bullet.SetActive(false);
						SetState(State_BackToAiming);
					}
					else m_Zombie.ResumeAnim();
				}
				// The sound swap happens only on the single frame when following stops.
				if (bWasFollowingBullet && !m_bFollowingBullet) {
					m_BulletSound.Stop();
					PlaySFXSound(m_BulletAwaySound);
				}
			}
		}
		else if (m_iState == State_Searching && m_bDoCameraNoise) {
			m_fCamNoiseValue += Time.deltaTime;
			// Sway strength ramps from 0 to 1 over one second. Each axis gets (noise − 0.5) × 2 ×
			// amplitude × strength, so it spans ± amplitude. The result is applied to
			// m_qBaseCamRot each frame, not accumulated.
			m_fCamNoiseStrength = Mathf.Min(m_fCamNoiseStrength + Time.deltaTime * 1f, 1);
			var camQuat = Quaternion.Euler((Mathf.PerlinNoise(m_fCamNoiseValue * m_vCameraNoiseSpeed.x, 0) - 0.5f) * 2 * m_vCameraNoise.x * m_fCamNoiseStrength, (Mathf.PerlinNoise(m_fCamNoiseValue * m_vCameraNoiseSpeed.y, 0) - 0.5f) * 2 * m_vCameraNoise.y * m_fCamNoiseStrength, 0);
			m_Camera.transform.rotation = m_qBaseCamRot * camQuat;
		}
		// The skybox turns 1 degree per second whatever the state.
		m_SkyBox.transform.Rotate(new Vector3(0, 1 * Time.deltaTime, 0));
	}
	/// <summary>
	/// Called when a charge completes, on release, or when input disappears mid-charge. It hides
	/// the aiming UI, puts the weapon into its fire state, freezes the zombie and records this aim
	/// on the old rulers. It also counts the shot, resets the per-shot flags, marks all four
	/// tutorials seen and launches StartBulletFlight.
	/// </summary>
	public virtual void  DoFire (){
		SetAimZoom(false);
		m_FireArea.SetActive(false);
		m_Crosshair.SetActive(false);
		m_Weapon.SetState(ZGWeapon.State_Fire);
		if (m_Weapon == m_Grenade) PlayVoiceSound(m_GrenadeThrowGrunts);
		m_Zombie.StopAnim();
		m_RulerH.SetActive(false);
		m_RulerV.SetActive(false);
		m_RulerBarV.SetActive(false);
		m_RulerBarH.SetActive(false);
		m_RulerOldBarV.SetActive(false);
		m_RulerOldBarH.SetActive(false);
		m_RulerValueH.gameObject.SetActive(false);
		m_RulerValueV.gameObject.SetActive(false);
		m_RulerOldValueH.gameObject.SetActive(false);
		m_RulerOldValueV.gameObject.SetActive(false);
		// Uses the same placement formulas as the live rulers, so the old marker lands exactly
		// where the shot was aimed.
		m_RulerOldBarH.transform.position = new Vector3(m_fAimX * m_fRulerBarHRange * m_fInchRatio, m_RulerOldBarH.transform.position.y, m_RulerOldBarH.transform.position.z);
		m_RulerOldBarV.transform.position = new Vector3(m_RulerOldBarV.transform.position.x, m_fAimY * m_fRulerBarYRange * m_fInchRatio, m_RulerOldBarV.transform.position.z);
		m_RulerOldValueH.transform.position = new Vector3(m_fAimX * m_fRulerBarHRange * m_fInchRatio - 0.5f * m_fInchRatio, m_RulerOldValueH.transform.position.y, m_RulerOldValueH.transform.position.z);
		m_RulerOldValueV.transform.position = new Vector3(m_RulerOldValueV.transform.position.x, m_fAimY * m_fRulerBarYRange * m_fInchRatio + 0.1f * m_fInchRatio, m_RulerOldValueV.transform.position.z);
		// The non-empty text written here is what lets the next raise show the old bars.
		m_RulerOldValueH.Text = GetFormatedAimValue(m_fAimX);
		m_RulerOldValueV.Text = GetFormatedAimValue(m_fAimY);
		m_LabelB.gameObject.SetActive(false);
		m_ValueB.gameObject.SetActive(false);
		m_LabelA.gameObject.SetActive(false);
		m_ValueA.gameObject.SetActive(false);
		m_BodyPartLabel.gameObject.SetActive(false);
		PunchCameraPosition(true);
		// The count drops only when it is at least 0, and not in the three modes that deduct on a
		// miss instead.
		if (m_iBullets > -1 && m_iMode != Mode_BodyParts && m_iMode != Mode_Influence && m_iMode != Mode_Hardcore) m_iBullets--;
		UpdateCountLabels();
		// Per-shot flags are cleared before the flight starts, so none carry over from the
		// previous shot.
		m_bZombieHit = false;
		m_bZombieTouched = false;
		m_bUsedInfluence = false;
		m_bBulletCollided = false;
		m_PlayerInfo.m_bSeenAimTutorial = true;
		m_PlayerInfo.m_bSeenFireTutorial = true;
		m_PlayerInfo.m_bSeenNewAimTutorial = true;
		m_PlayerInfo.m_bSeenNewFireTutorial = true;
		m_bChargingWeapon = false;
		StartCoroutine_Auto(StartBulletFlight());
	}
	public virtual void  UpdatePhysicState (){
		if (m_iMode == Mode_Influence) {
			// Angle and strength drift along separate Perlin curves. The angle spans 0–360, and
			// the strength lies between the minimum and maximum. Adding 90 degrees maps angle 0 to
			// the +z direction: cos 90° = 0 and sin 90° = 1.
			m_fVaryingWindAngleValue += Time.fixedDeltaTime * m_fVaryingWindAngleSpeed;
			m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
			m_fVaryingWindStrengthValue += Time.fixedDeltaTime * m_fVaryingWindStrengthSpeed;
			m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
			m_vWind = new Vector3(Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength, 0, Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength);
		}
		if (m_iState == State_BulletCam) {
			var influenceAreaPos = m_InfluenceArea.transform.position;
			var goUp = Input.GetKey("w");
			var goLeft = Input.GetKey("a");
			var goDown = Input.GetKey("s");
			var goRight = Input.GetKey("d");
			var arrowUp = Input.GetKey("up");
			var arrowLeft = Input.GetKey("left");
			var arrowDown = Input.GetKey("down");
			var arrowRight = Input.GetKey("right");
			var clicked = Input.GetMouseButtonDown(0);
			var holding = Input.GetMouseButton(0);
			// Reads Input directly rather than the filtered left and right touch lists.
			var touched = (Input.touchCount > 0) && (Input.GetTouch(0).phase != TouchPhase.Ended) && (Input.GetTouch(0).phase != TouchPhase.Canceled);
			// Steering applies only while the camera follows an uncollided bullet and the mode is
			// not Hardcore.
			if (m_bFollowingBullet && !m_bBulletCollided && m_iMode != Mode_Hardcore && (goUp || goLeft || goDown || goRight || arrowUp || arrowLeft || arrowDown || arrowRight || clicked || holding || touched)) {
				var vInfluenceDir = Vector3 .zero;
				// A mouse's world point on the 2D camera is used as the direction itself, not
				// offset from the influence area.
				if (!m_bIsTouch && (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))) {
					vInfluenceDir = Input.mousePosition;
					vInfluenceDir = m_Camera2D.ScreenToWorldPoint(vInfluenceDir);
				}
				else {
					// Keys add unit steps, and opposite keys cancel out; w with d gives (1, 1),
					// normalised below to about (0.707, 0.707).
					if (goUp || goLeft || goDown || goRight || arrowUp || arrowLeft || arrowDown || arrowRight) {
						if (Input.GetKey("w") || Input.GetKey("up")) vInfluenceDir.y = vInfluenceDir.y + 1;
						if (Input.GetKey("a") || Input.GetKey("left")) vInfluenceDir.x = vInfluenceDir.x - 1;
						if (Input.GetKey("s") || Input.GetKey("down")) vInfluenceDir.y = vInfluenceDir.y - 1;
						if (Input.GetKey("d") || Input.GetKey("right")) vInfluenceDir.x = vInfluenceDir.x + 1;
					}
					else if (m_bIsTouch) {
						// A touch is measured from the influence area. Touches whose world x is
						// below 0 give a zero direction.
						vInfluenceDir = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
						vInfluenceDir = m_Camera2D.ScreenToWorldPoint(vInfluenceDir);
						if (!(vInfluenceDir.x >= 0)) vInfluenceDir = Vector3 .zero; else {
							influenceAreaPos.z = vInfluenceDir.z;
							vInfluenceDir -= influenceAreaPos;
						}
					}
				}
				// Dropping z keeps the direction in the 2D plane. A zero vector means no steering
				// this step.
				vInfluenceDir.z = 0;
				if (vInfluenceDir != (Vector3.zero)) {
					if (m_bIsTouch) m_InfluenceArrow.SetActive(true);
					vInfluenceDir.Normalize();
					var thisInfluence = RotateFromViewAngle(vInfluenceDir);
					var vZombPos = m_Zombie.transform.position;
					vZombPos.y = 0;
					var vProjectilePos = m_Weapon != m_Grenade ? m_Bullet.transform.position : m_GrenadeProjectile.transform.position;
					vProjectilePos.y = 0;
					var fCloseMult = 1f;
					// The multiplier is 1 + (1 − horizontal distance / spawn distance) × bonus.
					// For example, distance 25, spawn 100 and bonus 2 give 1 + 0.75 × 2 = 2.5.
					fCloseMult += (1 - (vProjectilePos - vZombPos).magnitude / m_fSpawnDistance) * m_fInfluenceCloseBonus;
					var influence = thisInfluence * m_fInfluenceStrength * fCloseMult;
					// Grenade steering stops after three bounces.
					if (m_Weapon == m_Grenade) {
						if (m_iGrenadeBounce < 3) m_GrenadeProjectile.rigidbody.AddForce(influence);
					}
					else m_Bullet.rigidbody.AddForce(influence);
					m_bUsedInfluence = true;
					m_bInfluenceIndicatorVisible = true;
					// Turns the unit direction into 0–360 degrees, mirroring acos for negative y;
					// (0, −1) gives 270. The arrow is turned a further 90 degrees from the
					// indicator.
					var fAngle = (vInfluenceDir.y >= 0 ? Mathf.Acos(vInfluenceDir.x) : 2 * Mathf.PI - Mathf.Acos(vInfluenceDir.x)) * Mathf.Rad2Deg;
					var indicatorRot = m_InfluenceIndicator.parent.rotation;
					var indicatorEuler = indicatorRot.eulerAngles;
					indicatorEuler.z = fAngle;
					indicatorRot.eulerAngles = indicatorEuler;
					m_InfluenceIndicator.parent.rotation = indicatorRot;
					var fArrowAngle = m_InfluenceIndicator.parent.rotation.eulerAngles.z + 90;
					var arrowRot = m_InfluenceArrow.transform.rotation;
					var arrowEuler = arrowRot.eulerAngles;
					arrowEuler.z = fArrowAngle;
					arrowRot.eulerAngles = arrowEuler;
					m_InfluenceArrow.transform.rotation = arrowRot;
				}
				else {
					m_bInfluenceIndicatorVisible = false;
					var indicatorColor = m_InfluenceIndicator.renderer.material.color;
					indicatorColor.a = 0;
					m_InfluenceIndicator.renderer.material.color = indicatorColor;
				}
			}
			else {
				// With no steering, the arrow is hidden and the indicator made fully transparent.
				m_InfluenceArrow.SetActive(false);
				m_bInfluenceIndicatorVisible = false;
				var indicatorColor = m_InfluenceIndicator.renderer.material.color;
				indicatorColor.a = 0;
				m_InfluenceIndicator.renderer.material.color = indicatorColor;
			}
			// Wind acts on the projectile every step of the bullet camera, turned to the view and
			// scaled by m_fWindStrengthRatio.
			var globalWind = RotateFromViewAngle(m_vWind) * m_fWindStrengthRatio;
			if (m_Weapon == m_Grenade) {
				// While the grenade has bounced fewer than three times, it takes the wind plus a
				// small forward push along the view whenever its speed falls below the threshold.
				if (m_iGrenadeBounce < 3) {
					m_GrenadeProjectile.rigidbody.AddForce(globalWind);
					if (m_Weapon == m_Rifle && !(m_GrenadeProjectile.rigidbody.velocity.magnitude >= 30)) {
						var push = RotateFromViewAngle(new Vector3(0, 0, 10));
						m_GrenadeProjectile.rigidbody.AddForce(push);
					}
					else if (!(m_GrenadeProjectile.rigidbody.velocity.magnitude >= 10)) {
						var push = RotateFromViewAngle(new Vector3(0, 0, 2));
						m_GrenadeProjectile.rigidbody.AddForce(push);
					}
				}
			}
			else {
				m_Bullet.rigidbody.AddForce(globalWind);
				// A bullet slower than 30 gets a forward push of 10 along the view direction.
				if (!(m_Bullet.rigidbody.velocity.magnitude >= 30)) {
					var push = RotateFromViewAngle(new Vector3(0, 0, 10));
					m_Bullet.rigidbody.AddForce(push);
				}
			}
		}
	}
	public virtual string GetFormatedAimValue (float fAim){
		// The sign is dropped and the value scaled to a percentage with one decimal; −0.1234 gives
		// "12.3". The exact maximum, 1.0, is shortened from "100.0" to "100".
		var szAim = (Mathf.Abs(fAim) * 100).ToString("0.0");
		if (szAim == "100.0") szAim = "100";
		return szAim;
	}
}
