/*
 * Turns physics hits from a fired bullet or a thrown grenade into game results: sounds,
 * animations, blood, score counters, ammo, achievements and state changes. OnBulletCollided only
 * queues each Collision in m_Collisions, and the coroutine HandleCollisions later picks one entry
 * from that batch, clears the list and branches on whether the ground, the head or another body
 * part was struck. Kills end in an iTween camera move whose completion calls KillShotDone, and
 * limb hits schedule StartMissBackToAiming. Both paths lead back to State_BackToAiming. SpawnBlood
 * is the shared effect routine, and TryIncrementBodyPartHit and CheckNewLocalHighscore update
 * counters for the mode in m_iMode.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Shows the new-highscore message when m_iZombies beats the first stored local score for the
	/// current mode, or at once when no score is stored. It then clears m_bCheckNewLocalHighscore,
	/// so later calls show nothing while that flag stays false.
	/// </summary>
	public virtual void CheckNewLocalHighscore()
	{
		if (m_bCheckNewLocalHighscore)
		{
			UnityScript.Lang.Array localScores = GetLocalScores(m_iMode);
			if (localScores != null && localScores.length > 0)
			{
				// Only index 0 is compared. For example, with stored scores [12, 8] the message
				// appears once m_iZombies reaches 13.
				int iBestScore = RuntimeServices.UnboxInt32(localScores[0]);
				if (m_iZombies > iBestScore)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("NewLocalHighscore"));
					m_bCheckNewLocalHighscore = false;
				}
			}
			else
			{
				ShowMessageBox(m_GameInfo.GetLocalizedText("NewLocalHighscore"));
				m_bCheckNewLocalHighscore = false;
			}
		}
	}

	/// <summary>
	/// In body-parts play, a hit counts only when iTarget matches the current m_iTarget. A match
	/// raises the score, the streak, the player's bests and totals, and sets m_bZombieHit, which
	/// HandleCollisions later reads to skip the ammo cost. A mismatch only resets the in-a-row
	/// streak.
	/// </summary>
	public virtual void TryIncrementBodyPartHit(int iTarget)
	{
		if (m_iTarget == iTarget)
		{
			m_iZombies++;
			m_bZombieHit = true;
			string szMessage = m_GameInfo.GetLocalizedText("DisplayHits", m_iZombies);
			ShowMessageBox(szMessage);
			// Runs after the increment, so the freshly raised m_iZombies is the value compared
			// against the stored score.
			CheckNewLocalHighscore();
			m_PlayerInfo.m_iBestBodyParts = Mathf.Max(m_PlayerInfo.m_iBestBodyParts, m_iZombies);
			m_iZombiesInARow++;
			m_PlayerInfo.m_iBestBodyPartsInARow = Mathf.Max(m_PlayerInfo.m_iBestBodyPartsInARow, m_iZombiesInARow);
			m_PlayerInfo.m_iTotalBodyParts++;
			UpdateCountLabels();
		}
		else
		{
			m_iZombiesInARow = 0;
		}
	}

	/// <summary>
	/// Each grenade contact increments m_iGrenadeBounce. From the third contact onward a ground hit
	/// freezes the grenade, and every other contact halves its speed.
	/// </summary>
	public virtual void OnGrenadeCollided(Collision collisionInfo)
	{
		m_iGrenadeBounce++;
		if (m_iGrenadeBounce >= 3 && collisionInfo.gameObject == m_Ground)
		{
			m_GrenadeProjectile.rigidbody.velocity = Vector3.zero;
			m_GrenadeProjectile.rigidbody.angularVelocity = Vector3.zero;
			// Making the body kinematic stops the physics engine from moving it further. The next
			// line zeroes the global Physics.gravity, which affects every rigidbody in the scene
			// and not only this grenade.
			m_GrenadeProjectile.rigidbody.isKinematic = true;
			Physics.gravity = new Vector3(0, 0, 0);
		}
		else
		{
			// Each axis is halved in turn by reading, editing and writing back a copy of the
			// velocity struct, so the whole vector ends up halved. For example, (4, -2, 6) becomes
			// (2, -1, 3).
			float x = m_GrenadeProjectile.rigidbody.velocity.x * 0.5f;
			Vector3 velocity = m_GrenadeProjectile.rigidbody.velocity;
			velocity.x = x;
			m_GrenadeProjectile.rigidbody.velocity = velocity;
			float z = m_GrenadeProjectile.rigidbody.velocity.z * 0.5f;
			Vector3 velocity2 = m_GrenadeProjectile.rigidbody.velocity;
			velocity2.z = z;
			m_GrenadeProjectile.rigidbody.velocity = velocity2;
			float y = m_GrenadeProjectile.rigidbody.velocity.y * 0.5f;
			Vector3 velocity3 = m_GrenadeProjectile.rigidbody.velocity;
			velocity3.y = y;
			m_GrenadeProjectile.rigidbody.velocity = velocity3;
		}
		// The first contact plays the loud bounce and later contacts play the quiet one.
		PlaySFXSound((m_iGrenadeBounce != 1) ? m_GrenadeBounceQuietSound : m_GrenadeBounceLoudSound);
		if (m_iGrenadeBounce == 1)
		{
			m_BulletSound.Stop();
			m_Zombie.ResumeAnim();
		}
		// Any contact other than the ground is treated as striking the zombie and plays a pain
		// sound picked by the zombie's sex.
		if (collisionInfo.gameObject != m_Ground)
		{
			if (IsZombieMale(m_Zombie))
			{
				PlayZombieSound(m_MaleZombiePainSounds);
			}
			else
			{
				PlayZombieSound(m_FemaleZombiePainSounds);
			}
		}
	}

	/// <summary>
	/// Only records the contact, because a bullet can touch several colliders at once. The choice
	/// of which one counts is left to HandleCollisions, and m_bBulletCollided marks that there is
	/// something to handle.
	/// </summary>
	public virtual void OnBulletCollided(Collision collisionInfo)
	{
		m_Collisions.Add(collisionInfo);
		m_bInfluenceIndicatorVisible = false;
		int iAlpha = 0;
		Color color = m_InfluenceIndicator.renderer.material.color;
		// The int 0 converts to a float alpha of 0, which fully hides the influence indicator.
		color.a = iAlpha;
		m_InfluenceIndicator.renderer.material.color = color;
		m_bBulletCollided = true;
	}

	/// <summary>
	/// Picks one collision from the queued batch and applies its whole outcome. Two waits happen
	/// inside: 0.5 s before returning to aiming on a near miss, and 0.5 s before the camera drop on
	/// a headshot. CheckAchievements runs only after those waits, and an empty queue exits before
	/// it.
	/// </summary>
	public virtual IEnumerator HandleCollisions()
	{
		int i = default(int);
		if (m_Collisions.length <= 0)
		{
			yield break;
		}
		Collision collisionInfo = null;
		Collision contact = null;
		bool bFoundHead = false;
		// The zombie must have this child path, otherwise reading .gameObject on the null result
		// of Find throws. The same holds for every part looked up below.
		GameObject zombieHead = m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
		// The head takes priority whenever it is in the batch, unless body-parts mode is aiming at
		// a non-head target. In that case the nearest part wins even if the head was also touched.
		if (m_iMode != Mode_BodyParts || m_iTarget == Target_Head)
		{
			for (i = 0; i < m_Collisions.length; i++)
			{
				object entry = m_Collisions[i];
				if (!(entry is Collision))
				{
					entry = RuntimeServices.Coerce(entry, typeof(Collision));
				}
				contact = (Collision)entry;
				if (contact.gameObject == zombieHead)
				{
					collisionInfo = contact;
					bFoundHead = true;
					break;
				}
			}
		}
		if (!bFoundHead)
		{
			// This sentinel lets the first entry nearer than it become the candidate.
			float fClosestDistance = 99999999f;
			for (i = 0; i < m_Collisions.length; i++)
			{
				object entry = m_Collisions[i];
				if (!(entry is Collision))
				{
					entry = RuntimeServices.Coerce(entry, typeof(Collision));
				}
				contact = (Collision)entry;
				float fDistance = (m_Bullet.collider.bounds.center - contact.gameObject.collider.bounds.center).magnitude;
				// Replaces the candidate only when strictly closer, so on equal distances the
				// earlier queued collision is kept.
				if (!(fDistance >= fClosestDistance))
				{
					collisionInfo = contact;
					fClosestDistance = fDistance;
				}
			}
		}
		// Cleared before any waiting, so contacts queued during the yields below start a new
		// batch.
		m_Collisions.Clear();
		if (collisionInfo.gameObject == m_Ground)
		{
			m_Bullet.SetActive(false);
			m_BulletSound.Stop();
			m_Zombie.ResumeAnim();
			StartCoroutine_Auto(SpawnHitEffect(10));
			// The miss feedback runs only when the camera is not 50 or more units farther from
			// m_vCameraPos than the zombie. For example, with the zombie at 100 and the camera at
			// 160, 160 >= 150 and this whole block is skipped.
			if (!((m_Camera.transform.position - m_vCameraPos).magnitude >= (m_Zombie.transform.position - m_vCameraPos).magnitude + 50f))
			{
				if (m_Weapon == m_Rifle)
				{
					PlaySFXSound(m_GroundHitSounds);
				}
				else
				{
					PlaySFXSound(m_GroundArrowHitSounds);
				}
				PunchCameraPosition(false);
				StartCoroutine_Auto(ShowTutorial(-1));
				SetState(State_KillShot);
				// Every achievement check in this file looks the achievement up in
				// m_completedAchievements first, so each is completed at most once by this code.
				if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie]))
				{
					CompleteAchievement(ZGAchievement.MissZombie);
				}
				yield return new WaitForSeconds(0.5f);
				SetState(State_BackToAiming);
			}
			// A ground miss costs a bullet in the body-parts, influence and hardcore modes only.
			if (m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore)
			{
				m_iBullets--;
				UpdateCountLabels();
			}
			m_iZombiesInARow = 0;
			// Despite its prefix this is a bool. It later selects the smaller LimitedAmmo kill
			// reward.
			m_iMissedAShot = true;
		}
		else
		{
			GameObject zombieJaw = m_Zombie.transform.Find("Parts/zombie_jaw_angle1").gameObject;
			GameObject zombieUpperTorso = m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
			GameObject zombieLowerTorso = m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
			GameObject zombieHip = m_Zombie.transform.Find("Parts/zombie_hip").gameObject;
			GameObject zombieLeftArm = m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
			GameObject zombieLeftForearm = m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
			GameObject zombieLeftHand = m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
			GameObject zombieRightArm = m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
			GameObject zombieRightForearm = m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
			GameObject zombieRightHand = m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
			GameObject zombieLeftLeg = m_Zombie.transform.Find("Parts/zombie_leftlower_leg").gameObject;
			GameObject zombieLeftThigh = m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
			GameObject zombieLeftFoot = m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
			GameObject zombieRightLeg = m_Zombie.transform.Find("Parts/zombie_rightlower_leg").gameObject;
			GameObject zombieRightThigh = m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
			GameObject zombieRightFoot = m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;
			if (collisionInfo.gameObject == zombieHead)
			{
				// Set before the sounds and state changes, so KillShotDone and
				// StartMissBackToAiming see the zombie as killed.
				m_bZombieKilled = true;
				if (m_Weapon == m_Rifle)
				{
					PlaySFXSound(m_HeadHitSounds);
				}
				else
				{
					PlaySFXSound(m_FleshHitSounds);
				}
				StopZombieVoice();
				m_Zombie.m_bDead = true;
				if (m_Weapon == m_Rifle)
				{
					m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
					PlayAnimation(m_Zombie, "shotgun_head");
					StartCoroutine_Auto(SpawnBlood(m_Bullet.transform, m_Zombie, 5));
					StartCoroutine_Auto(SpawnBlood(zombieHead.transform, m_Zombie, 15));
				}
				else
				{
					PlayAnimation(m_Zombie, "bow_head");
					m_Zombie.transform.Find("Parts/zombie_head_angle1/decals").gameObject.SetActive(true);
					m_Zombie.transform.Find("Parts/zombie_head_angle1/decals/rifle1").gameObject.SetActive(true);
					m_Zombie.transform.Find("Parts/zombie_head_angle1/decals/zarrow1").gameObject.SetActive(true);
					StartCoroutine_Auto(SpawnBlood(zombieHead.transform, m_Zombie, 5));
				}
				PunchCameraPosition(false);
				Vector3 vBestPos = zombieHead.transform.position;
				vBestPos += RotateFromViewAngle(m_vBulletCamOffset);
				// Moves the camera halfway toward the head plus the rotated bullet-cam offset. For
				// example, with the camera at x 0 and the target at x 10, the camera lands at x 5.
				m_Camera.transform.position = m_Camera.transform.position + (vBestPos - m_Camera.transform.position) / 2f;
				if (m_iMode == Mode_Progression)
				{
					// The unlock states are captured before the progression level is raised on the
					// next lines.
					m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked(Mode_LimitedAmmo);
					m_bWasBodyPartsUnlocked = IsGameModeUnlocked(Mode_BodyParts);
					m_bWasInfluenceUnlocked = IsGameModeUnlocked(Mode_Influence);
					m_bWasHardcoreUnlocked = IsGameModeUnlocked(Mode_Hardcore);
					m_bWasHeadshotsUnlocked = IsGameModeUnlocked(Mode_HeadShots);
					m_bWasGrenadeUnlocked = IsGameModeUnlocked(Mode_Grenade);
					// Clamped, so repeated kills at the last level leave the value at
					// NbProgressionLevels.
					m_PlayerInfo.m_iProgressionLevel = Mathf.Min(m_PlayerInfo.m_iProgressionLevel + 1, NbProgressionLevels);
					m_PlayerInfo.m_bHasPreviousSpawnParams = false;
					UpdateCountLabels();
				}
				if (m_iMode == Mode_BodyParts)
				{
					TryIncrementBodyPartHit(Target_Head);
					// A headshot in body-parts mode costs a bullet only when m_bZombieHit is still
					// false, meaning the head was not the counted target.
					if (!m_bZombieHit)
					{
						m_iBullets--;
						UpdateCountLabels();
					}
				}
				else
				{
					m_iZombies++;
					m_iZombiesInARow++;
					if (m_iMode != Mode_Progression)
					{
						// Progression mode never triggers the highscore message.
						CheckNewLocalHighscore();
					}
				}
				if (m_iMode == Mode_Influence && m_iInfluenceLevel < NbInfluenceLevels)
				{
					m_iInfluenceLevel++;
				}
				int iBulletsToAdd = 0;
				if (m_iMode == Mode_LimitedAmmo)
				{
					// Gives BulletsPerKillPlus while no shot has been missed and BulletsPerKill
					// after any miss.
					iBulletsToAdd = ((!m_iMissedAShot) ? BulletsPerKillPlus : BulletsPerKill);
					m_iBullets += iBulletsToAdd;
					UpdateCountLabels();
					if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.AccumulateBulletsLimitedAmmo]) && m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
					{
						CompleteAchievement(ZGAchievement.AccumulateBulletsLimitedAmmo);
					}
				}
				if (m_iMode != Mode_Progression && m_iMode != Mode_BodyParts)
				{
					string szMessage = m_GameInfo.GetLocalizedText("DisplayHeadshots", m_iZombies);
					if (iBulletsToAdd > 0)
					{
						szMessage = RuntimeServices.op_Addition(szMessage, RuntimeServices.op_Addition("\n", m_GameInfo.GetLocalizedText("BulletsAdded", iBulletsToAdd)));
					}
					ShowMessageBox(szMessage);
				}
				m_PlayerInfo.m_iTotalHeadshots++;
				if (!m_bUsedInfluence)
				{
					m_PlayerInfo.m_iTotalHeadshotsNoInfluence++;
				}
				// The negated less-than means spawns at exactly HeadShotsFarDistance or beyond
				// count as far headshots.
				if (!(m_fSpawnDistance < ZGAchievement.HeadShotsFarDistance))
				{
					m_PlayerInfo.m_iFarHeadshots++;
				}
				if (m_iMode == Mode_HeadShots)
				{
					m_PlayerInfo.m_iBestHeadshots = Mathf.Max(m_PlayerInfo.m_iBestHeadshots, m_iZombies);
				}
				else if (m_iMode == Mode_LimitedAmmo)
				{
					m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max(m_PlayerInfo.m_iBestLimitedAmmo, m_iZombies);
				}
				else if (m_iMode == Mode_Influence)
				{
					m_PlayerInfo.m_iBestInfluence = Mathf.Max(m_PlayerInfo.m_iBestInfluence, m_iZombies);
				}
				else if (m_iMode == Mode_Hardcore)
				{
					m_PlayerInfo.m_iBestHardcore = Mathf.Max(m_PlayerInfo.m_iBestHardcore, m_iZombies);
				}
				if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastArmsAndHead]) && m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
				{
					CompleteAchievement(ZGAchievement.BlastArmsAndHead);
				}
				if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.ShootEveryBodyPartAndHead]) && m_bHitLeftArm && m_bHitRightArm && m_bHitLeftLeg && m_bHitRightLeg && m_bHitTorso)
				{
					CompleteAchievement(ZGAchievement.ShootEveryBodyPartAndHead);
				}
				UpdateCountLabels();
				iTween.PunchPosition(m_ValueB.gameObject, iTween.Hash("y", -0.25f, "time", 0.25f));
				// Cancels a return-to-aiming still pending from an earlier limb hit. That call was
				// started with the string overload at the end of this method, which is what lets
				// it be stopped by name here, so it cannot cut the kill sequence short.
				StopCoroutine("StartMissBackToAiming");
				m_Bullet.SetActive(false);
				m_BulletSound.Stop();
				StartCoroutine_Auto(ShowTutorial(-1));
				SetState(State_KillShot);
				yield return new WaitForSeconds(0.5f);
				// KillShotDone is called by iTween when this 3-second camera drop finishes.
				iTween.MoveBy(m_Camera.gameObject, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", gameObject, "oncomplete", "KillShotDone"));
				iTween.MoveBy(m_SkyBox, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart));
			}
			else
			{
				bool bDoGibSound = false;
				m_bZombieTouched = true;
				m_Bullet.SetActive(false);
				m_BulletSound.Stop();
				int iBloods = 10;
				// The jaw and both torso pieces count toward Target_Torso in body-parts mode, but
				// only the two torso pieces set m_bHitTorso. A hip hit plays the torso animation
				// and nothing more.
				if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso || collisionInfo.gameObject == zombieHip)
				{
					PlayAnimation(m_Zombie, "rifle_torso");
					if (collisionInfo.gameObject == zombieJaw)
					{
						m_Zombie.m_JawDamageInfo.m_iHealth = 0;
						iBloods = 5;
						StartCoroutine_Auto(SpawnBlood(zombieJaw.transform, m_Zombie, 15));
						if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffJaw]))
						{
							CompleteAchievement(ZGAchievement.BlastOffJaw);
						}
					}
					else if (collisionInfo.gameObject == zombieUpperTorso)
					{
						m_Zombie.m_TorsoDamageInfo.m_iRifleShots++;
					}
					else if (collisionInfo.gameObject == zombieLowerTorso)
					{
						m_Zombie.m_TorsoDamageInfo.m_iShotgunShots++;
					}
					if (collisionInfo.gameObject == zombieJaw || collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
					{
						if (m_iMode == Mode_BodyParts)
						{
							TryIncrementBodyPartHit(Target_Torso);
						}
					}
					if (collisionInfo.gameObject == zombieUpperTorso || collisionInfo.gameObject == zombieLowerTorso)
					{
						m_bHitTorso = true;
					}
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm || collisionInfo.gameObject == zombieLeftHand)
				{
					PlayAnimation(m_Zombie, "rifle_leftarm");
					if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftForearm)
					{
						m_Zombie.m_LeftArmDamageInfo.m_iRifleShots++;
						// Severs the arm only with the rifle, on the upper segment, when
						// Random.value exceeds 0.5. In body-parts mode it also requires the target
						// to be Target_RightArm.
						if (m_Weapon == m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieLeftArm && !(UnityEngine.Random.value <= 0.5f) && (m_iMode != Mode_BodyParts || m_iTarget == Target_RightArm))
						{
							m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
							iBloods = 10;
							bDoGibSound = true;
							StartCoroutine_Auto(SpawnBlood(collisionInfo.gameObject.transform.parent.transform, m_Zombie, 20));
							// Passes the severed upper-arm transform so later shots stop
							// registering on it.
							DisableZombieCollisions(collisionInfo.gameObject.transform.parent);
							if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
							{
								CompleteAchievement(ZGAchievement.BlastOffArm);
							}
						}
					}
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_RightArm);
					}
					m_bHitRightArm = true;
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm || collisionInfo.gameObject == zombieRightHand)
				{
					PlayAnimation(m_Zombie, "rifle_rightarm");
					if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm || collisionInfo.gameObject.transform.parent.gameObject == zombieRightForearm)
					{
						m_Zombie.m_RightArmDamageInfo.m_iRifleShots++;
						if (m_Weapon == m_Rifle && collisionInfo.gameObject.transform.parent.gameObject == zombieRightArm && !(UnityEngine.Random.value <= 0.5f) && (m_iMode != Mode_BodyParts || m_iTarget == Target_LeftArm))
						{
							m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
							iBloods = 10;
							bDoGibSound = true;
							StartCoroutine_Auto(SpawnBlood(collisionInfo.gameObject.transform.parent.transform, m_Zombie, 20));
							DisableZombieCollisions(collisionInfo.gameObject.transform.parent);
							if (!RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
							{
								CompleteAchievement(ZGAchievement.BlastOffArm);
							}
						}
					}
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_LeftArm);
					}
					m_bHitLeftArm = true;
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieLeftThigh)
				{
					PlayAnimation(m_Zombie, "rifle_leftleg");
					m_Zombie.m_LeftLegDamageInfo.m_iRifleShots++;
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_RightLeg);
					}
					m_bHitRightLeg = true;
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightLeg || collisionInfo.gameObject.transform.parent.gameObject == zombieRightThigh)
				{
					PlayAnimation(m_Zombie, "rifle_rightleg");
					m_Zombie.m_RightLegDamageInfo.m_iRifleShots++;
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_LeftLeg);
					}
					m_bHitLeftLeg = true;
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieLeftFoot)
				{
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_RightLeg);
					}
					m_bHitRightLeg = true;
				}
				else if (collisionInfo.gameObject.transform.parent.gameObject == zombieRightFoot)
				{
					if (m_iMode == Mode_BodyParts)
					{
						TryIncrementBodyPartHit(Target_LeftLeg);
					}
					m_bHitLeftLeg = true;
				}
				// && binds tighter than ||, so this reads as (body-parts with no counted hit) or
				// influence or hardcore.
				if (m_iMode == Mode_BodyParts && !m_bZombieHit || m_iMode == Mode_Influence || m_iMode == Mode_Hardcore)
				{
					m_iBullets--;
					UpdateCountLabels();
				}
				SpawnDecal(collisionInfo.gameObject, m_Bullet);
				// A severed arm reuses the head-hit sound set as its gib sound.
				PlaySFXSound((!bDoGibSound) ? m_FleshHitSounds : m_HeadHitSounds);
				if (IsZombieMale(m_Zombie))
				{
					PlayZombieSound(m_MaleZombiePainSounds);
				}
				else
				{
					PlayZombieSound(m_FemaleZombiePainSounds);
				}
				StartCoroutine_Auto(SpawnBlood(m_Bullet.transform, m_Zombie, iBloods));
				PunchCameraPosition(false);
				StartCoroutine_Auto(ShowTutorial(-1));
				SetState(State_KillShot);
				// In body-parts mode the streak is left to TryIncrementBodyPartHit, which already
				// reset or extended it.
				if (m_iMode != Mode_BodyParts)
				{
					m_iZombiesInARow = 0;
				}
				m_iMissedAShot = true;
				// Started by name so that a later headshot's
				// StopCoroutine("StartMissBackToAiming") can cancel it.
				StartCoroutine("StartMissBackToAiming");
			}
		}
		CheckAchievements();
	}

	public virtual IEnumerator StartMissBackToAiming()
	{
		// Waits 0.5 s when no kill, hit or touch flag is set and 1 s otherwise. A touched zombie
		// therefore stays on screen longer before aiming resumes.
		yield return new WaitForSeconds((!m_bZombieKilled && !m_bZombieHit && !m_bZombieTouched) ? 0.5f : 1f);
		SetState(State_BackToAiming);
	}

	public virtual void KillShotDone()
	{
		SetState(State_BackToAiming);
		// A killed zombie is left in its death animation. Only a survivor is returned to idle.
		if (!m_bZombieKilled)
		{
			PlayIdleAnimation(m_Zombie);
		}
	}

	/// <summary>
	/// Builds one effect container 0.5 units from the target toward m_vCameraPos, turned by
	/// -m_fSpawnAngle around Y. It fills the container with iCount random blood prefabs plus one
	/// splash and destroys it with all children after 4 s. For example, a target 10 units from the
	/// camera point gets its container 9.5 units away.
	/// </summary>
	public virtual IEnumerator SpawnBlood(Transform target, ZGFlashAnimatorZombie zombie, int iCount)
	{
		Transform blood = null;
		Transform container = (Transform)UnityEngine.Object.Instantiate(m_EffectContainer);
		Vector3 vDir = m_vCameraPos - target.transform.position;
		vDir.Normalize();
		container.position = target.transform.position + vDir * 0.5f;
		Vector3 vRotation = new Vector3(0f, 0f - m_fSpawnAngle, 0f);
		container.eulerAngles = vRotation;
		for (int i = 0; i < iCount; i++)
		{
			// Maths.RandomInt is given the prefab count as its bound, so each blood piece draws
			// its prefab from m_BloodPrefabs.
			blood = (Transform)UnityEngine.Object.Instantiate(m_BloodPrefabs[Maths.RandomInt(m_BloodPrefabs.Length)]);
			blood.parent = container;
			blood.localPosition = Vector3.zero;
		}
		blood = (Transform)UnityEngine.Object.Instantiate(m_BloodSplashPrefab);
		blood.parent = container;
		blood.localPosition = Vector3.zero;
		yield return new WaitForSeconds(4f);
		// Destroying the container also removes every blood piece parented to it above.
		UnityEngine.Object.Destroy(container.gameObject);
	}
}
