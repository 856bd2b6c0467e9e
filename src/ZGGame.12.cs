using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
	internal sealed partial class bc : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal sealed partial class bd : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 0:
					case 2:
					{
						if(_state == 0)
						{
							hi = default(int);
							hj = default(float);
							hk = default(float);
							hl = default(float);
							hm = default(float);
							hn = default(float);
							ho = default(float);
							hp = default(float);
							ib.ShowHud(false);
							if(ib.m_VoiceSoundSource.isPlaying)
							{
								// Waits until the current voice line finishes, plus half a second,
								// before the new round's voice plays, so lines do not overlap.
								// State 2 resumes below the reset block.
								return Yield(2, new UnityEngine.WaitForSeconds(ib.m_VoiceSoundSource.clip.length - ib.m_VoiceSoundSource.time + 0.5f));
							}
						}
						bd current = this;
						// The new-zombie voice plays only for the first zombie of a game mode when
						// a previous zombie exists; otherwise a search voice plays a quarter of
						// the time or when forced.
						bool newModeZombie = ib.m_bFirstGameModeZombie;
						if(newModeZombie)
						{
							newModeZombie = (UnityEngine.Object)ib.m_Zombie != (UnityEngine.Object)null;
						}
						current.hq = newModeZombie;
						if(hq)
						{
							ib.PlayVoiceSound(ib.m_NewZombieVoices);
						}
						else
						{
							if(ib.m_bForceSearchVoice || !(UnityEngine.Random.value >= 0.75f))
							{
								ib.PlayVoiceSound(ib.m_SearchVoices);
								ib.m_bForceSearchVoice = false;
							}
						}
						hr = false;
						if(ib.m_iMode == ZGGame.Mode_Progression)
						{
							// Every eighth level (7, 15, 23, ...) below 95 is a grenade round; the
							// previous weapon is remembered so the next non-grenade level can
							// restore it.
							if(ib.m_PlayerInfo.m_iProgressionLevel % 8 == 7 && ib.m_PlayerInfo.m_iProgressionLevel < 95)
							{
								ib.m_PreGrenadeWeapon = ib.m_Weapon;
								ib.SetWeapon((ZGWeapon)ib.m_Grenade);
								hr = true;
								// After SetWeapon, m_Weapon is the grenade, so this branch
								// normally ends at the grenade parameters; the rifle and bow
								// checks only matter if SetWeapon keeps another weapon.
								if((UnityEngine.Object)ib.m_Weapon == (UnityEngine.Object)ib.m_Rifle)
								{
									ib.SetGameplayParams(ib.m_GameplayParams[ib.m_iMode]);
								}
								else
								{
									if((UnityEngine.Object)ib.m_Weapon == (UnityEngine.Object)ib.m_Bow)
									{
										ib.SetGameplayParams(ib.m_GameplayParamsBow[ib.m_iMode]);
									}
									else
									{
										ib.SetGameplayParams(ib.m_GameplayParamsGrenade);
									}
								}
							}
							else
							{
								if((UnityEngine.Object)ib.m_Weapon == (UnityEngine.Object)ib.m_Grenade)
								{
									ib.SetWeapon(ib.m_PreGrenadeWeapon);
									if((UnityEngine.Object)ib.m_Weapon == (UnityEngine.Object)ib.m_Rifle)
									{
										ib.SetGameplayParams(ib.m_GameplayParams[ib.m_iMode]);
									}
									else
									{
										if((UnityEngine.Object)ib.m_Weapon == (UnityEngine.Object)ib.m_Bow)
										{
											ib.SetGameplayParams(ib.m_GameplayParamsBow[ib.m_iMode]);
										}
										else
										{
											ib.SetGameplayParams(ib.m_GameplayParamsGrenade);
										}
									}
								}
							}
						}
						// The new spawn angle is always 90 to 180 degrees away from the previous
						// one, on either side, so consecutive zombies never appear close together.
						ib.m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? UnityEngine.Random.Range(ib.m_fSpawnAngle + 90, ib.m_fSpawnAngle + 180) : UnityEngine.Random.Range(ib.m_fSpawnAngle - 180, ib.m_fSpawnAngle - 90);
						if(ib.m_iMode == ZGGame.Mode_Progression)
						{
							// Stored parameters take priority; the flag is set further down only
							// after the wind angle is also saved, so all three values are always
							// written together.
							if(ib.m_PlayerInfo.m_bHasPreviousSpawnParams)
							{
								ib.m_fSpawnDistance = ib.m_PlayerInfo.m_fSpawnDistance;
								ib.m_fWindStrength = ib.m_PlayerInfo.m_fWindStrength;
							}
							else
							{
								hs = ib.m_PlayerInfo.m_iProgressionLevel > 95;
								ht = ib.m_PlayerInfo.m_iProgressionLevel % 5 == 0;
								if(hs)
								{
									// From level 96 on, progression t is
									// level*1.75/NbProgressionLevels capped at 1, eased as
									// 1-(1-t)^2 for distance and 1-(1-d)^3 for wind; the random
									// floor is 75% of the way to the ceiling, so late levels stay
									// near the maximum.
									hj = UnityEngine.Mathf.Min(UnityScript.Lang.UnityBuiltins.parseFloat(UnityEngine.Mathf.Min(ib.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.75f / UnityScript.Lang.UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), (float)1);
									hj = 1 - UnityEngine.Mathf.Pow(1 - hj, (float)2);
									hk = 1 - UnityEngine.Mathf.Pow(1 - hj, (float)3);
									hl = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance) * 0.75f;
									hm = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
									ib.m_fSpawnDistance = UnityEngine.Random.Range(hl, hm);
									// This normalized distance is stored but not read anywhere in
									// this method.
									hn = (ib.m_fSpawnDistance - ib.m_fMinSpawnDistance) / (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
									ho = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength) * 0.75f;
									hp = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength);
									ib.m_fWindStrength = UnityEngine.Random.Range(ho, hp);
								}
								else
								{
									if(ht)
									{
										// Every fifth level below 96 uses factor 1.5 and a floor
										// halfway to the ceiling, making these rounds harder than
										// their neighbours. Example with NbProgressionLevels 100
										// at level 40: t=0.6, d=1-0.4^2=0.84, wind
										// k=1-0.16^3≈0.996.
										hj = UnityEngine.Mathf.Min(UnityScript.Lang.UnityBuiltins.parseFloat(UnityEngine.Mathf.Min(ib.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityScript.Lang.UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), (float)1);
										hj = 1 - UnityEngine.Mathf.Pow(1 - hj, (float)2);
										hk = 1 - UnityEngine.Mathf.Pow(1 - hj, (float)3);
										hl = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance) * 0.5f;
										hm = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
										ib.m_fSpawnDistance = UnityEngine.Random.Range(hl, hm);
										hn = (ib.m_fSpawnDistance - ib.m_fMinSpawnDistance) / (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
										ho = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength) * 0.5f;
										hp = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength);
										ib.m_fWindStrength = UnityEngine.Random.Range(ho, hp);
									}
									else
									{
										// Ordinary levels ease more gently (power 1.5 for
										// distance, 2 for wind) and allow a floor only 25% of the
										// way up, so the spread between easy and hard rounds is
										// widest here.
										hj = UnityEngine.Mathf.Min(UnityScript.Lang.UnityBuiltins.parseFloat(UnityEngine.Mathf.Min(ib.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1)) * 1.5f / UnityScript.Lang.UnityBuiltins.parseFloat(ZGGame.NbProgressionLevels), (float)1);
										hj = 1 - UnityEngine.Mathf.Pow(1 - hj, 1.5f);
										hk = 1 - UnityEngine.Mathf.Pow(1 - hj, (float)2);
										hl = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance) * 0.25f;
										hm = ib.m_fMinSpawnDistance + hj * (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
										ib.m_fSpawnDistance = UnityEngine.Random.Range(hl, hm);
										hn = (ib.m_fSpawnDistance - ib.m_fMinSpawnDistance) / (ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance);
										ho = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength) * 0.25f;
										hp = ib.m_fMinWindStrength + hk * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength);
										ib.m_fWindStrength = UnityEngine.Random.Range(ho, hp);
									}
								}
								// The rolled values are saved on the player so that a resumed
								// progression round reuses the same distance, wind strength and
								// angle instead of rerolling.
								ib.m_PlayerInfo.m_fSpawnDistance = ib.m_fSpawnDistance;
								ib.m_PlayerInfo.m_fWindStrength = ib.m_fWindStrength;
							}
						}
						else
						{
							if(ib.m_iMode == ZGGame.Mode_Influence)
							{
								ib.m_fSpawnDistance = UnityEngine.Random.Range(ib.m_fMinSpawnDistance, ib.m_fMaxSpawnDistance);
								// Influence mode drives wind from Perlin noise whose speed grows
								// with the influence level; the random offset up to 9999 times the
								// speed starts each round at a different point in the noise.
								ib.m_fVaryingWindAngleSpeed = UnityEngine.Mathf.Lerp(ib.m_fMinVaryingWindAngleSpeed, ib.m_fMaxVaryingWindAngleSpeed, UnityScript.Lang.UnityBuiltins.parseFloat(ib.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
								ib.m_fVaryingWindStrengthSpeed = UnityEngine.Mathf.Lerp(ib.m_fMinVaryingWindStrengthSpeed, ib.m_fMaxVaryingWindStrengthSpeed, UnityScript.Lang.UnityBuiltins.parseFloat(ib.m_iInfluenceLevel) / ZGGame.NbInfluenceLevels);
								ib.m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * ib.m_fVaryingWindStrengthSpeed;
								// PerlinNoise returns roughly 0..1, so strength stays within the
								// min..max wind range.
								ib.m_fWindStrength = ib.m_fMinWindStrength + UnityEngine.Mathf.PerlinNoise(ib.m_fVaryingWindStrengthValue, (float)0) * (ib.m_fMaxWindStrength - ib.m_fMinWindStrength);
							}
							else
							{
								ib.m_fSpawnDistance = UnityEngine.Random.Range(ib.m_fMinSpawnDistance, ib.m_fMaxSpawnDistance);
								ib.m_fWindStrength = UnityEngine.Random.Range(ib.m_fMinWindStrength, ib.m_fMaxWindStrength);
							}
						}
						// Wind strength is rounded to whole units so the readout and the physics
						// use the same value; a result of 0 hides the wind indicator later.
						ib.m_fWindStrength = UnityEngine.Mathf.RoundToInt(ib.m_fWindStrength);
						// The previous angle is kept so the indicator can animate from the old
						// direction to the new one.
						ib.m_fLastWindAngle = ib.m_fWindAngle;
						if(ib.m_iMode == ZGGame.Mode_Progression)
						{
							if(ib.m_PlayerInfo.m_bHasPreviousSpawnParams)
							{
								ib.m_fWindAngle = ib.m_PlayerInfo.m_fWindAngle;
							}
							else
							{
								ib.m_fWindAngle = UnityEngine.Random.value * 360;
								ib.m_PlayerInfo.m_fWindAngle = ib.m_fWindAngle;
							}
						}
						else
						{
							if(ib.m_iMode == ZGGame.Mode_Influence)
							{
								ib.m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * ib.m_fVaryingWindAngleSpeed;
								ib.m_fWindAngle = UnityEngine.Mathf.PerlinNoise(ib.m_fVaryingWindAngleValue, (float)0) * 360;
							}
							else
							{
								ib.m_fWindAngle = UnityEngine.Random.value * 360;
							}
						}
						// Angles are offset by 90 degrees before conversion to radians so that 0
						// points along +Z; the zombie position below uses the same convention.
						ib.m_vWind = new UnityEngine.Vector3(UnityEngine.Mathf.Cos((ib.m_fWindAngle + 90) * 0.017453292f) * ib.m_fWindStrength, (float)0, UnityEngine.Mathf.Sin((ib.m_fWindAngle + 90) * 0.017453292f) * ib.m_fWindStrength);
						if(ib.m_iMode == ZGGame.Mode_Progression && !ib.m_PlayerInfo.m_bHasPreviousSpawnParams)
						{
							ib.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
						}
						// The old zombie is kept until the camera sweeps are done and is unloaded
						// in the final step, so it stays visible while the camera moves.
						ib.m_LastZombie = ib.m_Zombie;
						ib.m_Zombie = ib.LoadZombie(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(ib.m_ZombiePrefabsHat.GetRandomValue()));
						ib.m_Zombie.transform.position = new UnityEngine.Vector3(UnityEngine.Mathf.Cos((ib.m_fSpawnAngle + 90) * 0.017453292f), (float)0, UnityEngine.Mathf.Sin((ib.m_fSpawnAngle + 90) * 0.017453292f)) * ib.m_fSpawnDistance;
						hz = ZGGame.ZombiePosY;
						ia = ib.m_Zombie.transform.position;
						// Height is forced to ZombiePosY after placement on the ground circle, and
						// LookAt uses the same height so the zombie turns only around its vertical
						// axis.
						ia.y = hz;
						ib.m_Zombie.transform.position = ia;
						ib.m_Zombie.transform.LookAt(new UnityEngine.Vector3(ib.m_Camera.transform.position.x, ZGGame.ZombiePosY, ib.m_Camera.transform.position.z));
						iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", ib.m_fBaseFOV, "to", ib.m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad}));
						ib.PlaySFXSound(ib.m_CamMoveSound);
						return Yield(3, new UnityEngine.WaitForSeconds(1.5f));
					}

					case 3:
					{
						bd current = this;
						bool showFirst = ib.m_bFirstZombie;
						if(!showFirst)
						{
							showFirst = UnityEngine.Random.value > 0.5f;
						}
						current.hu = showFirst;
						// DeltaAngle gives the shortest signed turn to the target heading, so the
						// player rotates the short way round instead of spinning through 360
						// degrees.
						hv = ib.m_Camera.transform.rotation.eulerAngles.y + UnityEngine.Mathf.DeltaAngle(ib.m_Camera.transform.rotation.eulerAngles.y, -ib.m_fSpawnAngle);
						iTween.LookTo(ib.m_Camera.gameObject, iTween.Hash(new object[]{"looktarget", ib.m_Zombie.transform.position + new UnityEngine.Vector3((float)0, (float)2, (float)0), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo}));
						iTween.RotateTo(ib.m_Player.gameObject, iTween.Hash(new object[]{"y", hv, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo}));
						// Zoom FOV interpolates from closest to farthest in proportion to
						// distance; the divisor falls back to 1 when min and max distance are
						// equal to avoid dividing by zero.
						hw = ib.m_fClosestZoomFOV + (ib.m_fSpawnDistance - ib.m_fMinSpawnDistance) / (ib.m_fMaxSpawnDistance == ib.m_fMinSpawnDistance ? 1 : ib.m_fMaxSpawnDistance - ib.m_fMinSpawnDistance) * (ib.m_fFarthestZoomFOV - ib.m_fClosestZoomFOV);
						iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", ib.m_fClosestZoomFOV, "to", hw, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo}));
						ib.PlaySFXSound(ib.m_CamMoveSound);
						return Yield(4, new UnityEngine.WaitForSeconds(1.5f));
					}

					case 4:
					{
						ib.DoCameraNoise(true);
						if(ib.IsZombieMale(ib.m_Zombie))
						{
							ib.PlaySFXSound(ib.m_MaleZombieMoanSounds);
						}
						else
						{
							ib.PlaySFXSound(ib.m_FemaleZombieMoanSounds);
						}
						return Yield(5, new UnityEngine.WaitForSeconds(1f));
					}

					case 5:
					{
						ib.DoCameraNoise(false);
						hx = 1.5f;
						hy = iTween.EaseType.easeInOutQuad;
						iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", hw, "to", 45, "time", hx, "onupdate", "OnFOVUpdate", "easetype", hy}));
						iTween.MoveTo(ib.m_Camera.gameObject, iTween.Hash(new object[]{"position", ib.m_vCameraPos, "time", hx, "easetype", hy}));
						iTween.LookTo(ib.m_Camera.gameObject, iTween.Hash(new object[]{"looktarget", new UnityEngine.Vector3(ib.m_Zombie.transform.position.x, ib.m_vCameraPos.y, ib.m_Zombie.transform.position.z), "time", hx, "easetype", hy}));
						ib.PlaySFXSound(ib.m_CamMoveSound);
						ib.m_DistanceLabel.gameObject.SetActive(true);
						ib.m_DistanceText.gameObject.SetActive(true);
						ib.m_DistanceLabel.transform.position = ib.GetScreenPos(0, (int)(160 * ib.m_fScreenRatioV * ib.m_fInchRatio), ib.m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
						ib.m_DistanceText.transform.position = ib.m_DistanceLabel.transform.position + new UnityEngine.Vector3((float)0, ib.m_fDistanceValueOffsetY * ib.m_fInchRatio, (float)0);
						ib.m_DistanceText.Text = "0";
						// The distance readout counts up from 0 through OnDistanceUpdate over the
						// same time as the camera move; the wait adds 0.5 s so it finishes before
						// the wind readout appears.
						iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", 0, "to", ib.m_fSpawnDistance, "time", hx, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo}));
						return Yield(6, new UnityEngine.WaitForSeconds(hx + 0.5f));
					}

					case 6:
					{
						ib.m_WindLabel.gameObject.SetActive(true);
						ib.m_WindIndicator.gameObject.SetActive(ib.m_fWindStrength > 0);
						ib.m_WindText.gameObject.SetActive(true);
						ib.m_WindLabel.transform.position = ib.m_DistanceLabel.transform.position + new UnityEngine.Vector3((float)0, ib.m_fWindLabelOffsetY * ib.m_fInchRatio, (float)0);
						ib.m_WindIndicator.transform.position = ib.m_DistanceLabel.transform.position + new UnityEngine.Vector3((float)0, ib.m_fWindIndicatorOffsetY * ib.m_fInchRatio, (float)0);
						ib.m_WindText.transform.position = ib.m_DistanceLabel.transform.position + new UnityEngine.Vector3((float)0, ib.m_fWindValueOffsetY * ib.m_fInchRatio, (float)0);
						ib.m_WindText.Text = "0km";
						if(ib.m_fWindStrength > 0)
						{
							// In Influence mode the wind changes during aiming, so the one-off
							// strength and angle animations are skipped here, but the 2 s pause
							// still applies.
							if(ib.m_iMode != ZGGame.Mode_Influence)
							{
								ib.PlaySFXSound(ib.m_WindIndicatorSound);
								iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", 0, "to", ib.m_fWindStrength, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad}));
								iTween.ValueTo(ib.gameObject, iTween.Hash(new object[]{"from", ib.m_fLastWindAngle, "to", ib.m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic}));
							}
							return Yield(7, new UnityEngine.WaitForSeconds(2f));
						}
						// With no wind only a message sound plays and the wait is shorter; both
						// paths continue to the same readout slide.
						ib.PlaySFXSound(ib.m_MessageBoxSound);
						return Yield(8, new UnityEngine.WaitForSeconds(1f));
					}

					case 7:
					case 8:
					{
						iTween.MoveTo(ib.m_DistanceLabel.gameObject, iTween.Hash(new object[]{"x", ib.m_fDistancePosX, "y", ib.m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad}));
						iTween.MoveTo(ib.m_DistanceText.gameObject, iTween.Hash(new object[]{"x", ib.m_fDistancePosX, "y", ib.m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad}));
						iTween.MoveTo(ib.m_WindLabel.gameObject, iTween.Hash(new object[]{"x", ib.m_fWindPosX, "y", ib.m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad}));
						// The indicator was enabled only when wind is above 0, so it is moved only
						// when it is shown.
						if(ib.m_WindIndicator.gameObject.activeSelf)
						{
							iTween.MoveTo(ib.m_WindIndicator.gameObject, iTween.Hash(new object[]{"x", ib.m_fWindPosX, "y", ib.m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad}));
						}
						iTween.MoveTo(ib.m_WindText.gameObject, iTween.Hash(new object[]{"x", ib.m_fWindPosX, "y", ib.m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad}));
						return Yield(9, new UnityEngine.WaitForSeconds(0.25f));
					}

					case 9:
					{
						// The previous zombie is unloaded only now, after the new one is in place
						// and the readouts have settled.
						ib.UnloadLastZombie();
						ib.ShowHud(true);
						ib.UpdateCountLabels();
						if(hr)
						{
							ib.ShowMessageBox(ib.m_GameInfo.GetLocalizedText("GrenadeTraining"));
						}
						// The weapon is drawn before the state switches to aiming so the aim state
						// starts with a ready weapon.
						ib.m_Weapon.SetState(ZGWeapon.State_Draw);
						// In body-parts mode the target list is reset and the first part chosen
						// only once, at the first zombie of that mode.
						if(ib.m_bFirstBodyPartsHit && ib.m_iMode == ZGGame.Mode_BodyParts)
						{
							ib.m_Targets.Reset();
							ib.GoToNextBodyPart();
							ib.m_bFirstBodyPartsHit = false;
						}
						ib.SetState(ZGGame.State_Aiming);
						if(!ib.m_PlayerInfo.m_bSeenAimTutorial || !ib.m_PlayerInfo.m_bSeenNewAimTutorial)
						{
							if(ib.m_bIsTouch)
							{
								ib.StartCoroutine_Auto(ib.ShowTutorial(0));
							}
							else
							{
								ib.StartCoroutine_Auto(ib.ShowTutorial(0));
							}
						}
						ib.m_bFirstZombie = false;
						ib.m_bZombieKilled = false;
						ib.m_bFirstGameModeZombie = false;
						ib.m_bHitLeftArm = false;
						ib.m_bHitRightArm = false;
						ib.m_bHitLeftLeg = false;
						ib.m_bHitRightLeg = false;
						ib.m_bHitTorso = false;
						// Per-zombie hit flags are cleared at the end of the intro so hits from
						// the last zombie do not carry over to this one.
						ib.m_bForceMissVoice = true;
						ib.m_iMissedAShot = false;
						YieldDefault(1);
						return false;
					}

					case 1:
						break;
				}
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class be : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame game;

		public be(ZGGame self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.be.bf(game);
		}

		[Serializable]
		internal sealed class bf : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal ZGGame game;

			public bf(ZGGame self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 0:
					{
						// The tutorial is hidden and the bottom buttons slide off screen before
						// the menu opens; the 0.5 s wait lets the 0.25 s slide finish first.
						game.StartCoroutine_Auto(game.ShowTutorial(-1));
						iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash(new object[]{"y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad}));
						game.m_Weapon.SetState(ZGWeapon.State_Holstered);
						game.ShowHud(false);
						return Yield(2, new UnityEngine.WaitForSeconds(0.5f));
					}

					case 2:
					{
						game.StartCoroutine_Auto(game.SetState(ZGGame.State_InGameMenu, true));
						YieldDefault(1);
						break;
					}

					case 1:
						break;
				}
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class bi : Boo.Lang.GenericGenerator<object>
	{
		internal ZGGame game;

		public bi(ZGGame self_)
		{
			game = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new ZGGame.bi.bj(game);
		}

		[Serializable]
		internal sealed class bj : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal UITextField nameField;

			internal ZGGame game;

			public bj(ZGGame self_)
			{
				game = self_;
			}

			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 0:
					{
						// Input and buttons are hidden while posting so the score cannot be sent
						// twice; the same set is restored if posting fails.
						game.PlayWritingSound();
						((UnityEngine.Component)game.m_SheetResults.transform.Find("Name")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonPostScore")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonAbort")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonAchievements")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonHighscores")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonRetry")).gameObject.SetActive(false);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("Message")).gameObject.SetActive(true);
						game.m_GameInfo.SetLocalizedText((SpriteText)((UnityEngine.Component)game.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)) as SpriteText, "PostingScore");
						return Yield(2, new UnityEngine.WaitForSeconds(0.2f));
					}

					case 2:
					{
						nameField = (UITextField)((UnityEngine.Component)game.m_SheetResults.transform.Find("Name")).GetComponent(typeof(UITextField)) as UITextField;
						// postScore is expected to set m_www, which the coroutine then yields on
						// until the request completes.
						game.m_HSController.postScore(nameField.Text, game.m_iZombies, game.m_iMode);
						return Yield(3, game.m_HSController.m_www);
					}

					case 3:
					{
						// A non-empty error string means the post failed: the error message shows
						// for 3 s, then the form is offered again so the player can retry.
						if(!string.IsNullOrEmpty(game.m_HSController.m_www.error))
						{
							game.PlaySFXSound(game.m_ErrorSound);
							game.m_GameInfo.SetLocalizedText((SpriteText)((UnityEngine.Component)game.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)) as SpriteText, "PostingScoreError");
							return Yield(4, new UnityEngine.WaitForSeconds(3f));
						}
						game.m_GameInfo.SetLocalizedText((SpriteText)((UnityEngine.Component)game.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)) as SpriteText, "ScorePosted");
						return Yield(5, new UnityEngine.WaitForSeconds(1f));
					}

					case 4:
					{
						game.PlayWritingSound();
						((UnityEngine.Component)game.m_SheetResults.transform.Find("Name")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonPostScore")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonAbort")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonAchievements")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonHighscores")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("ButtonRetry")).gameObject.SetActive(true);
						((UnityEngine.Component)game.m_SheetResults.transform.Find("Message")).gameObject.SetActive(false);
						YieldDefault(1);
						break;
					}

					case 5:
					{
						// On success the score is marked posted and the online high-score list for
						// the current mode is opened.
						game.m_bScorePosted = true;
						game.m_iHighscoreMode = game.m_iMode;
						game.m_bHighscoreModeLocal = false;
						game.m_bDirectOnlineScore = true;
						game.StartCoroutine_Auto(game.SetState(ZGGame.State_Highscores, true));
						YieldDefault(1);
						break;
					}

					case 1:
						break;
				}
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class bk : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal ZGGame ik;

		public bk(ZGGame self_)
		{
			ik = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.bk.bl(ik);
		}

		[Serializable]
		internal sealed partial class bl : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal string il;

			internal int im;

			internal UnityEngine.Color io;

			internal ZGGame ip;

			public bl(ZGGame self_)
			{
				ip = self_;
			}
		}
	}
}
