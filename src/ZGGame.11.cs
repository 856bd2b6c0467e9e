using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class ZGGame : DTMonoBehaviour
{
	internal sealed partial class au : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class av : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Resumes the shot coroutine: state 1 ends it, state 2 follows the half-second pause
			/// after a missed shot near the zombie, state 3 follows the half-second pause after a
			/// kill. Any other state runs the shot resolution from the start.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					gi.SetState(State_BackToAiming);
					CountMissedShot();
					return Finish();
				case 3:
					iTween.MoveBy(gi.m_Camera.gameObject, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "oncompletetarget", gi.gameObject, "oncomplete", "KillShotDone"));
					iTween.MoveBy(gi.m_SkyBox, iTween.Hash("y", -1, "time", 3, "easetype", iTween.EaseType.easeInOutQuart));
					return Finish();
				}
				ff = 0;
				// With no recorded collisions the shot hit nothing yet, so the coroutine ends
				// without touching ammo, state or records.
				if (gi.m_Collisions.length <= 0)
				{
					YieldDefault(1);
					return false;
				}
				fg = null;
				fh = null;
				fi = false;
				fj = gi.m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
				// The head wins over every other collider whenever it is among the hits, except in
				// body-parts mode when the target is not the head. There the head only counts if
				// it is the nearest collider.
				if (gi.m_iMode != Mode_BodyParts || gi.m_iTarget == Target_Head)
				{
					ff = 0;
					while (ff < gi.m_Collisions.length)
					{
						fh = ToCollision(gi.m_Collisions[ff]);
						if (fh.gameObject == fj)
						{
							fg = fh;
							fi = true;
							break;
						}
						ff++;
					}
				}
				// Falls back to the collider whose bounds center is nearest the bullet's. The
				// large start value makes the first collider always accepted, so fg is never left
				// null once the list is non-empty.
				if (!fi)
				{
					fk = 0;
					fl = 99999999f;
					ff = 0;
					while (ff < gi.m_Collisions.length)
					{
						fh = ToCollision(gi.m_Collisions[ff]);
						fm = (gi.m_Bullet.collider.bounds.center - fh.gameObject.collider.bounds.center).magnitude;
						// Strictly nearer replaces the pick, so on equal distances the earlier
						// collision in the list is kept.
						if (!(fm >= fl))
						{
							fg = fh;
							fl = fm;
						}
						ff++;
					}
				}
				((CollectionBase)gi.m_Collisions).Clear();
				// Ground hits are sorted by how far the camera has travelled from its start. Short
				// of the zombie distance plus 50 units, the shot gets the miss effects and the
				// kill-shot camera state. Beyond that it only counts as a miss.
				if (fg.gameObject == gi.m_Ground)
				{
					gi.m_Bullet.SetActive(false);
					gi.m_BulletSound.Stop();
					((DTFlashAnimator)gi.m_Zombie).ResumeAnim();
					gi.StartCoroutine_Auto(gi.SpawnHitEffect(10));
					if ((gi.m_Camera.transform.position - gi.m_vCameraPos).magnitude < (gi.m_Zombie.transform.position - gi.m_vCameraPos).magnitude + 50f)
					{
						if (gi.m_Weapon == gi.m_Rifle)
						{
							gi.PlaySFXSound(gi.m_GroundHitSounds);
						}
						else
						{
							gi.PlaySFXSound(gi.m_GroundArrowHitSounds);
						}
						gi.PunchCameraPosition(false);
						gi.StartCoroutine_Auto(gi.ShowTutorial(-1));
						gi.SetState(State_KillShot);
						if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.MissZombie]))
						{
							gi.CompleteAchievement(ZGAchievement.MissZombie);
						}
						// State 2 then runs SetState(State_BackToAiming) and counts the miss once
						// the half second has passed.
						return Yield(2, new WaitForSeconds(0.5f));
					}
					CountMissedShot();
					return Finish();
				}
				fn = gi.m_Zombie.transform.Find("Parts/zombie_jaw_angle1").gameObject;
				fo = gi.m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
				fp = gi.m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
				fq = gi.m_Zombie.transform.Find("Parts/zombie_hip").gameObject;
				fr = gi.m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
				fs = gi.m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
				ft = gi.m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
				fu = gi.m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
				fv = gi.m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
				fw = gi.m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
				fx = gi.m_Zombie.transform.Find("Parts/zombie_leftlower_leg").gameObject;
				fy = gi.m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
				fz = gi.m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
				ga = gi.m_Zombie.transform.Find("Parts/zombie_rightlower_leg").gameObject;
				gb = gi.m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
				gc = gi.m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;
				// Headshot path: it always kills, updates mode counters and records, and ends with
				// the camera moving down in state 3.
				if (fg.gameObject == fj)
				{
					gi.m_bZombieKilled = true;
					if (gi.m_Weapon == gi.m_Rifle)
					{
						gi.PlaySFXSound(gi.m_HeadHitSounds);
					}
					else
					{
						gi.PlaySFXSound(gi.m_FleshHitSounds);
					}
					gi.StopZombieVoice();
					gi.m_Zombie.m_bDead = true;
					if (gi.m_Weapon == gi.m_Rifle)
					{
						gi.m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
						gi.PlayAnimation(gi.m_Zombie, "shotgun_head");
						gi.StartCoroutine_Auto(gi.SpawnBlood(gi.m_Bullet.transform, gi.m_Zombie, 5));
						gi.StartCoroutine_Auto(gi.SpawnBlood(fj.transform, gi.m_Zombie, 15));
					}
					else
					{
						gi.PlayAnimation(gi.m_Zombie, "bow_head");
						gi.m_Zombie.transform.Find("Parts/zombie_head_angle1/decals").gameObject.SetActive(true);
						gi.m_Zombie.transform.Find("Parts/zombie_head_angle1/decals/rifle1").gameObject.SetActive(true);
						gi.m_Zombie.transform.Find("Parts/zombie_head_angle1/decals/zarrow1").gameObject.SetActive(true);
						gi.StartCoroutine_Auto(gi.SpawnBlood(fj.transform, gi.m_Zombie, 5));
					}
					gi.PunchCameraPosition(false);
					gd = fj.transform.position;
					gd += gi.RotateFromViewAngle(gi.m_vBulletCamOffset);
					// Moves the camera halfway toward the head plus the view-rotated bullet-cam
					// offset. With the camera at y=0 and the target at y=4, it ends at y=2.
					gi.m_Camera.transform.position = gi.m_Camera.transform.position + (gd - gi.m_Camera.transform.position) / 2f;
					if (gi.m_iMode == Mode_Progression)
					{
						// The unlock flags are sampled before the progression level rises, so
						// later code can compare them and find modes unlocked by this kill.
						gi.m_bWasLimitedAmmoUnlocked = gi.IsGameModeUnlocked(Mode_LimitedAmmo);
						gi.m_bWasBodyPartsUnlocked = gi.IsGameModeUnlocked(Mode_BodyParts);
						gi.m_bWasInfluenceUnlocked = gi.IsGameModeUnlocked(Mode_Influence);
						gi.m_bWasHardcoreUnlocked = gi.IsGameModeUnlocked(Mode_Hardcore);
						gi.m_bWasHeadshotsUnlocked = gi.IsGameModeUnlocked(Mode_HeadShots);
						gi.m_bWasGrenadeUnlocked = gi.IsGameModeUnlocked(Mode_Grenade);
						// The level is capped at NbProgressionLevels. A kill on the last level
						// leaves it unchanged.
						gi.m_PlayerInfo.m_iProgressionLevel = Mathf.Min(gi.m_PlayerInfo.m_iProgressionLevel + 1, ZGGame.NbProgressionLevels);
						gi.m_PlayerInfo.m_bHasPreviousSpawnParams = false;
						gi.UpdateCountLabels();
					}
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_Head);
						// In body-parts mode, a head kill costs a bullet only if the zombie was
						// not already marked as hit.
						if (!gi.m_bZombieHit)
						{
							gi.m_iBullets--;
							gi.UpdateCountLabels();
						}
					}
					else
					{
						gi.m_iZombies++;
						gi.m_iZombiesInARow++;
						if (gi.m_iMode != Mode_Progression)
						{
							gi.CheckNewLocalHighscore();
						}
					}
					if (gi.m_iMode == Mode_Influence && gi.m_iInfluenceLevel < NbInfluenceLevels)
					{
						gi.m_iInfluenceLevel++;
					}
					ge = 0;
					if (gi.m_iMode == Mode_LimitedAmmo)
					{
						// A run with any miss gets BulletsPerKill, and a run with none gets
						// BulletsPerKillPlus. The amount is kept in ge so the message below can
						// show it.
						ge = (gi.m_iMissedAShot ? BulletsPerKill : BulletsPerKillPlus);
						gi.m_iBullets += ge;
						gi.UpdateCountLabels();
						if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.AccumulateBulletsLimitedAmmo]) && gi.m_iBullets >= ZGAchievement.AccumulateBulletsLimitedAmmoCount)
						{
							gi.CompleteAchievement(ZGAchievement.AccumulateBulletsLimitedAmmo);
						}
					}
					// Progression and body-parts modes show no headshot message box. ge stays 0
					// outside limited-ammo mode, so the bullets line is only added there.
					if (gi.m_iMode != Mode_Progression && gi.m_iMode != Mode_BodyParts)
					{
						gf = gi.m_GameInfo.GetLocalizedText("DisplayHeadshots", gi.m_iZombies);
						if (ge > 0)
						{
							gf = RuntimeServices.op_Addition(gf, RuntimeServices.op_Addition("\n", gi.m_GameInfo.GetLocalizedText("BulletsAdded", ge)));
						}
						gi.ShowMessageBox(gf);
					}
					gi.m_PlayerInfo.m_iTotalHeadshots++;
					if (!gi.m_bUsedInfluence)
					{
						gi.m_PlayerInfo.m_iTotalHeadshotsNoInfluence++;
					}
					// A spawn distance exactly equal to HeadShotsFarDistance still counts as a far
					// headshot.
					if (!(gi.m_fSpawnDistance < ZGAchievement.HeadShotsFarDistance))
					{
						gi.m_PlayerInfo.m_iFarHeadshots++;
					}
					if (gi.m_iMode == Mode_HeadShots)
					{
						gi.m_PlayerInfo.m_iBestHeadshots = Mathf.Max(gi.m_PlayerInfo.m_iBestHeadshots, gi.m_iZombies);
					}
					else if (gi.m_iMode == Mode_LimitedAmmo)
					{
						gi.m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max(gi.m_PlayerInfo.m_iBestLimitedAmmo, gi.m_iZombies);
					}
					else if (gi.m_iMode == Mode_Influence)
					{
						gi.m_PlayerInfo.m_iBestInfluence = Mathf.Max(gi.m_PlayerInfo.m_iBestInfluence, gi.m_iZombies);
					}
					else if (gi.m_iMode == Mode_Hardcore)
					{
						gi.m_PlayerInfo.m_iBestHardcore = Mathf.Max(gi.m_PlayerInfo.m_iBestHardcore, gi.m_iZombies);
					}
					if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastArmsAndHead]) && gi.m_Zombie.m_LeftArmDamageInfo.m_iHealth == 0 && gi.m_Zombie.m_RightArmDamageInfo.m_iHealth == 0)
					{
						gi.CompleteAchievement(ZGAchievement.BlastArmsAndHead);
					}
					if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.ShootEveryBodyPartAndHead]) && gi.m_bHitLeftArm && gi.m_bHitRightArm && gi.m_bHitLeftLeg && gi.m_bHitRightLeg && gi.m_bHitTorso)
					{
						gi.CompleteAchievement(ZGAchievement.ShootEveryBodyPartAndHead);
					}
					gi.UpdateCountLabels();
					iTween.PunchPosition(gi.m_ValueB.gameObject, iTween.Hash("y", -0.25f, "time", 0.25f));
					// Cancels any pending return to aiming left by an earlier body hit, so it
					// cannot interrupt the kill camera move.
					gi.StopCoroutine("StartMissBackToAiming");
					gi.m_Bullet.SetActive(false);
					gi.m_BulletSound.Stop();
					gi.StartCoroutine_Auto(gi.ShowTutorial(-1));
					gi.SetState(State_KillShot);
					return Yield(3, new WaitForSeconds(0.5f));
				}
				gg = false;
				gi.m_bZombieTouched = true;
				gi.m_Bullet.SetActive(false);
				gi.m_BulletSound.Stop();
				// Default blood amount for a body hit. A jaw hit lowers it to 5.
				gh = 10;
				if (fg.gameObject == fn || fg.gameObject == fo || fg.gameObject == fp || fg.gameObject == fq)
				{
					gi.PlayAnimation(gi.m_Zombie, "rifle_torso");
					if (fg.gameObject == fn)
					{
						gi.m_Zombie.m_JawDamageInfo.m_iHealth = 0;
						gh = 5;
						gi.StartCoroutine_Auto(gi.SpawnBlood(fn.transform, gi.m_Zombie, 15));
						if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffJaw]))
						{
							gi.CompleteAchievement(ZGAchievement.BlastOffJaw);
						}
					}
					else if (fg.gameObject == fo)
					{
						gi.m_Zombie.m_TorsoDamageInfo.m_iRifleShots++;
					}
					else if (fg.gameObject == fp)
					{
						gi.m_Zombie.m_TorsoDamageInfo.m_iShotgunShots++;
					}
					// The jaw and both torso pieces count toward the torso target. The hip does
					// not, and only upper and lower torso set m_bHitTorso.
					if (fg.gameObject == fn || fg.gameObject == fo || fg.gameObject == fp)
					{
						if (gi.m_iMode == Mode_BodyParts)
						{
							gi.TryIncrementBodyPartHit(Target_Torso);
						}
					}
					if (fg.gameObject == fo || fg.gameObject == fp)
					{
						gi.m_bHitTorso = true;
					}
				}
				else if (fg.gameObject.transform.parent.gameObject == fr || fg.gameObject.transform.parent.gameObject == fs || fg.gameObject == ft)
				{
					// The left arm branch feeds the right-arm target and flag, and the right arm
					// branch feeds the left. The mapping is kept as it stands so the achievement
					// and target checks stay consistent.
					gi.PlayAnimation(gi.m_Zombie, "rifle_leftarm");
					if (fg.gameObject.transform.parent.gameObject == fr || fg.gameObject.transform.parent.gameObject == fs)
					{
						gi.m_Zombie.m_LeftArmDamageInfo.m_iRifleShots++;
						// Only the rifle can blow off an arm, only on the upper arm, and only half
						// the time. In body-parts mode it also needs the matching target. Its
						// collisions are then disabled so later shots pass through it.
						if (gi.m_Weapon == gi.m_Rifle && fg.gameObject.transform.parent.gameObject == fr && Random.value > 0.5f && (gi.m_iMode != Mode_BodyParts || gi.m_iTarget == Target_RightArm))
						{
							gi.m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
							gh = 10;
							gg = true;
							gi.StartCoroutine_Auto(gi.SpawnBlood(fg.gameObject.transform.parent, gi.m_Zombie, 20));
							gi.DisableZombieCollisions(fg.gameObject.transform.parent);
							if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
							{
								gi.CompleteAchievement(ZGAchievement.BlastOffArm);
							}
						}
					}
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_RightArm);
					}
					gi.m_bHitRightArm = true;
				}
				else if (fg.gameObject.transform.parent.gameObject == fu || fg.gameObject.transform.parent.gameObject == fv || fg.gameObject == fw)
				{
					gi.PlayAnimation(gi.m_Zombie, "rifle_rightarm");
					if (fg.gameObject.transform.parent.gameObject == fu || fg.gameObject.transform.parent.gameObject == fv)
					{
						gi.m_Zombie.m_RightArmDamageInfo.m_iRifleShots++;
						if (gi.m_Weapon == gi.m_Rifle && fg.gameObject.transform.parent.gameObject == fu && Random.value > 0.5f && (gi.m_iMode != Mode_BodyParts || gi.m_iTarget == Target_LeftArm))
						{
							gi.m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
							gh = 10;
							gg = true;
							gi.StartCoroutine_Auto(gi.SpawnBlood(fg.gameObject.transform.parent, gi.m_Zombie, 20));
							gi.DisableZombieCollisions(fg.gameObject.transform.parent);
							if (!RuntimeServices.ToBool(gi.m_PlayerInfo.m_completedAchievements[ZGAchievement.BlastOffArm]))
							{
								gi.CompleteAchievement(ZGAchievement.BlastOffArm);
							}
						}
					}
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_LeftArm);
					}
					gi.m_bHitLeftArm = true;
				}
				else if (fg.gameObject.transform.parent.gameObject == fx || fg.gameObject.transform.parent.gameObject == fy)
				{
					gi.PlayAnimation(gi.m_Zombie, "rifle_leftleg");
					gi.m_Zombie.m_LeftLegDamageInfo.m_iRifleShots++;
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_RightLeg);
					}
					gi.m_bHitRightLeg = true;
				}
				else if (fg.gameObject.transform.parent.gameObject == ga || fg.gameObject.transform.parent.gameObject == gb)
				{
					gi.PlayAnimation(gi.m_Zombie, "rifle_rightleg");
					gi.m_Zombie.m_RightLegDamageInfo.m_iRifleShots++;
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_LeftLeg);
					}
					gi.m_bHitLeftLeg = true;
				}
				else if (fg.gameObject.transform.parent.gameObject == fz)
				{
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_RightLeg);
					}
					gi.m_bHitRightLeg = true;
				}
				else if (fg.gameObject.transform.parent.gameObject == gc)
				{
					if (gi.m_iMode == Mode_BodyParts)
					{
						gi.TryIncrementBodyPartHit(Target_LeftLeg);
					}
					gi.m_bHitLeftLeg = true;
				}
				// Body hits cost a bullet in influence and hardcore modes, and in body-parts mode
				// only when the zombie was not yet marked as hit. Limited-ammo and other modes
				// spend nothing here.
				if (gi.m_iMode == Mode_BodyParts && !gi.m_bZombieHit || (gi.m_iMode == Mode_Influence || gi.m_iMode == Mode_Hardcore))
				{
					gi.m_iBullets--;
					gi.UpdateCountLabels();
				}
				gi.SpawnDecal(fg.gameObject, gi.m_Bullet);
				gi.PlaySFXSound((!gg) ? gi.m_FleshHitSounds : gi.m_HeadHitSounds);
				if (gi.IsZombieMale(gi.m_Zombie))
				{
					gi.PlayZombieSound(gi.m_MaleZombiePainSounds);
				}
				else
				{
					gi.PlayZombieSound(gi.m_FemaleZombiePainSounds);
				}
				gi.StartCoroutine_Auto(gi.SpawnBlood(gi.m_Bullet.transform, gi.m_Zombie, gh));
				gi.PunchCameraPosition(false);
				gi.StartCoroutine_Auto(gi.ShowTutorial(-1));
				gi.SetState(State_KillShot);
				// Body-parts mode keeps its streak through non-lethal hits, while other modes
				// reset it.
				if (gi.m_iMode != Mode_BodyParts)
				{
					gi.m_iZombiesInARow = 0;
				}
				gi.m_iMissedAShot = true;
				// A body hit ends this coroutine but starts the delayed return to aiming, which a
				// later headshot cancels.
				gi.StartCoroutine("StartMissBackToAiming");
				return Finish();
			}

			/// <summary>
			/// Shared by both miss paths: it costs a bullet in the modes that count ammo and always
			/// breaks the streak and the no-miss bonus.
			/// </summary>
			private void CountMissedShot()
			{
				if (gi.m_iMode == Mode_BodyParts || gi.m_iMode == Mode_Influence || gi.m_iMode == Mode_Hardcore)
				{
					gi.m_iBullets--;
					gi.UpdateCountLabels();
				}
				gi.m_iZombiesInARow = 0;
				gi.m_iMissedAShot = true;
			}

			/// <summary>
			/// Runs the achievement check on every exit that resolves a shot, then moves to state 1
			/// so later resumes end at once.
			/// </summary>
			private bool Finish()
			{
				gi.CheckAchievements();
				YieldDefault(1);
				return false;
			}

			/// <summary>
			/// Collisions are kept in an untyped Boo list, so non-Collision entries are coerced
			/// through the UnityScript runtime.
			/// </summary>
			private static Collision ToCollision(object value)
			{
				if (!(value is Collision))
				{
					value = RuntimeServices.Coerce(value, typeof(Collision));
				}
				return (Collision)value;
			}
		}
	}

	[Serializable]
	internal sealed class aw : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame game;

		public aw(ZGGame self_)
		{
			game = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ax(game);
		}

		[Serializable]
		internal sealed class ax : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal ZGGame game;

			public ax(ZGGame self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					game.SetState(State_BackToAiming);
					YieldDefault(1);
					return false;
				}
				// Waits one second after any hit on the zombie and half a second otherwise, then
				// returns to aiming.
				return Yield(2, new WaitForSeconds((game.m_bZombieKilled || game.m_bZombieHit || game.m_bZombieTouched) ? 1f : 0.5f));
			}
		}
	}

	[Serializable]
	internal sealed partial class bc : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame hh;

		public bc(ZGGame self_)
		{
			hh = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new bd(hh);
		}

		[Serializable]
		internal sealed partial class bd : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int hi;

			internal float hj;

			internal float hk;

			internal float hl;

			internal float hm;

			internal float hn;

			internal float ho;

			internal float hp;

			internal bool hq;

			internal bool hr;

			internal bool hs;

			internal bool ht;

			internal bool hu;

			internal float hv;

			internal float hw;

			internal float hx;

			internal iTween.EaseType hy;

			internal float hz;

			internal Vector3 ia;

			internal ZGGame ib;

			public bd(ZGGame self_)
			{
				ib = self_;
			}
		}
	}
}
