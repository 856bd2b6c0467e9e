/*
 * Two coroutine state machines drive ZGGame's shot launch and its state changes as sequences of
 * WaitForSeconds steps. The catch-up sequence enters State_CatchUp and waits. It then sets the
 * grenade or bullet in front of the view with gravity at zero, and tweens the camera and skybox
 * onto it so OnCatchUpDone fires on ZGGame when the camera arrives. The set-state sequence records
 * the previous state, stores the new one and runs that state's entry effects. If the previous
 * state used the sheet, it lowers the sheet over timed waits before ShowNewState lays out the next
 * page; otherwise the page is shown at once. Both read and write ZGGame's fields directly, and
 * they compute the aim impulse with the same formula.
 */
using System;
using Boo.Lang.Runtime;

public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Each GetEnumerator call returns a fresh CatchUpEnumerator bound to the same game, so
	/// enumerating the generator twice runs the whole catch-up twice.
	/// </summary>
	[Serializable]
	internal sealed class CatchUpGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		public CatchUpGenerator(ZGGame self_) { game = self_; }
		
		internal ZGGame game;
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.CatchUpGenerator.CatchUpEnumerator(game);
		}
		
		/// <summary>
		/// Locals of the sequence are kept as fields so they survive between MoveNext calls, and
		/// the inherited _state field picks the step where the next call resumes.
		/// </summary>
		[Serializable]
		internal sealed class CatchUpEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal UnityEngine.Vector3 direction;
			
			internal float catchUpTime;
			
			internal UnityEngine.Vector3 cameraOffset;
			
			internal float power;
			
			internal ZGGame game;
			
			public CatchUpEnumerator(ZGGame self_)
			{
				game = self_;
			}
			
			/// <summary>
			/// A fresh enumerator matches neither case and falls into the opening step. The yield
			/// there stores state 2, so the next call runs Launch and finishes. Any call after that
			/// hits case 1 and returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Launch();
					// YieldDefault(1) only records state 1 and produces nothing further, so the
					// return of false ends the sequence right after Launch.
					YieldDefault(1);
					return false;
				}
				direction = default(UnityEngine.Vector3);
				catchUpTime = default(float);
				cameraOffset = default(UnityEngine.Vector3);
				power = default(float);
				game.SetState(ZGGame.State_CatchUp);
				// The rifle waits 0.4 s before launching; every other weapon waits 0.1 s.
				return Yield(2, new UnityEngine.WaitForSeconds((game.m_Weapon == game.m_Rifle) ? 0.4f : 0.1f));
			}
			
			private void Launch()
			{
				game.m_fBulletTime = 0;
				if (game.m_Weapon == game.m_Grenade)
				{
					game.m_GrenadeProjectile.SetActive(true);
					game.m_GrenadeLight.gameObject.SetActive(true);
					// Gravity is set to zero for the whole physics scene so the projectile holds
					// its place during the catch-up; the BulletCam entry in SetStateEnumerator
					// sets it back to m_fGravity.
					UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, 0, 0);
					// The body is made non-kinematic so it can take the force added at BulletCam
					// entry, and both velocities are cleared so motion from the previous shot
					// doesn't carry over.
					game.m_GrenadeProjectile.rigidbody.isKinematic = false;
					game.m_GrenadeProjectile.rigidbody.velocity = UnityEngine.Vector3.zero;
					game.m_GrenadeProjectile.rigidbody.angularVelocity = UnityEngine.Vector3.zero;
					// Power is the fraction of the weapon's full charge time that was held. For
					// example, 0.5 s held of 1.0 s gives 0.5, so z lands halfway between the
					// minimum and full forward impulse. Mathf.Lerp clamps its factor to 0..1, so
					// holding longer than full still gives full impulse.
					power = game.m_fFireTime / game.m_Weapon.m_fFireTime;
					direction = new UnityEngine.Vector3(game.m_fAimX * game.m_vBulletImpulse.x, game.m_fAimY * game.m_vBulletImpulse.y, UnityEngine.Mathf.Lerp(game.m_vBulletImpulseMin.z, game.m_vBulletImpulse.z, power));
					// Only the direction is kept here; the unit vector places the projectile,
					// while the unnormalized impulse is what SetStateEnumerator later applies as
					// force.
					direction.Normalize();
					// The projectile sits one unit along the aim direction from m_vBulletPos,
					// rotated by the current view angle.
					game.m_GrenadeProjectile.transform.position = game.RotateFromViewAngle(game.m_vBulletPos + direction * 1f);
					// MovePosition is given the same point so the rigidbody's position agrees with
					// the transform that was just set.
					game.m_GrenadeProjectile.rigidbody.MovePosition(game.m_GrenadeProjectile.transform.position);
					((DontGoThroughThings)game.m_GrenadeProjectile.GetComponent(typeof(DontGoThroughThings))).Reset();
					// The catch-up time is 0.1 s for a grenade and 0.15 s for a bullet, and it
					// also times the audio fade at the end of Launch.
					catchUpTime = 0.1f;
					cameraOffset = game.RotateFromViewAngle(game.m_vBulletCamOffset);
					// Only the camera tween names the OnCatchUpDone callback; the skybox tween
					// uses the same target, duration and easing so both arrive together.
					iTween.MoveTo(game.m_Camera.gameObject, iTween.Hash("position", game.m_GrenadeProjectile.transform.position + cameraOffset, "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", game.gameObject, "oncomplete", "OnCatchUpDone"));
					iTween.MoveTo(game.m_SkyBox, iTween.Hash("position", game.m_GrenadeProjectile.transform.position + cameraOffset, "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad));
					// The grenade's bounce count, timers and exploded flag are cleared for each
					// new throw.
					game.m_iGrenadeBounce = 0;
					game.m_fGrenadeTimer = 0;
					game.m_fGrenadeBounceTime = 0;
					game.m_bGrenadeExploded = false;
				}
				else
				{
					game.m_Bullet.SetActive(true);
					UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, 0, 0);
					game.m_Bullet.rigidbody.velocity = UnityEngine.Vector3.zero;
					game.m_Bullet.rigidbody.angularVelocity = UnityEngine.Vector3.zero;
					// The bullet starts with zero width and height and grows to m_fBulletScale
					// over the catch-up time through the ScaleTo below.
					game.m_Bullet.transform.localScale = new UnityEngine.Vector3(0, 0, 1);
					game.m_Bullet.transform.rotation = game.m_Camera.transform.rotation;
					// Power stays 1 for every weapon except the bow, whose forward impulse depends
					// on how long it was charged.
					power = 1;
					if (game.m_Weapon == game.m_Bow)
					{
						power = game.m_fFireTime / game.m_Weapon.m_fFireTime;
					}
					direction = new UnityEngine.Vector3(game.m_fAimX * game.m_vBulletImpulse.x, game.m_fAimY * game.m_vBulletImpulse.y, UnityEngine.Mathf.Lerp(game.m_vBulletImpulseMin.z, game.m_vBulletImpulse.z, power));
					direction.Normalize();
					game.m_Bullet.transform.position = game.RotateFromViewAngle(game.m_vBulletPos + direction * 1f);
					game.m_Bullet.rigidbody.MovePosition(game.m_Bullet.transform.position);
					((DontGoThroughThings)game.m_Bullet.GetComponent(typeof(DontGoThroughThings))).Reset();
					// Sprite frame 0 is used with the rifle and frame 1 with any other weapon.
					game.SetSpriteFrame(game.GetPackedSprite(game.m_Bullet, "Bullet").gameObject, (game.m_Weapon == game.m_Rifle) ? 0 : 1);
					catchUpTime = 0.15f;
					cameraOffset = game.RotateFromViewAngle(game.m_vBulletCamOffset);
					iTween.ScaleTo(game.m_Bullet.gameObject, iTween.Hash("scale", new UnityEngine.Vector3(game.m_fBulletScale, game.m_fBulletScale, 1), "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad));
					iTween.MoveTo(game.m_Camera.gameObject, iTween.Hash("position", game.m_Bullet.transform.position + cameraOffset, "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", game.gameObject, "oncomplete", "OnCatchUpDone"));
					iTween.MoveTo(game.m_SkyBox, iTween.Hash("position", game.m_Bullet.transform.position + cameraOffset, "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad));
					game.PlaySFXSound(game.m_CatchUpSound);
				}
				// The sound starts at volume 0 and fades up to 1 over the same time the camera
				// takes to catch up.
				game.m_BulletSound.Play();
				game.m_BulletSound.volume = 0;
				iTween.AudioTo(game.m_BulletSound.gameObject, iTween.Hash("volume", 1, "time", catchUpTime, "easetype", iTween.EaseType.easeInQuad));
			}
		}
	}

	/// <summary>
	/// Holds the requested state; each enumeration builds a new SetStateEnumerator with a copy of
	/// it.
	/// </summary>
	[Serializable]
	internal sealed class SetStateGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal int newState;
		
		internal ZGGame game;
		
		public SetStateGenerator(int iState, ZGGame self_)
		{
			newState = iState;
			game = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.SetStateGenerator.SetStateEnumerator(newState, game);
		}
		
		[Serializable]
		internal sealed class SetStateEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int index;
			
			internal UnityEngine.Vector3 impulse;
			
			internal float power;
			
			internal float backTime;
			
			internal float sheetY;
			
			internal UIListItemContainer item;
			
			internal SpriteText resultText;
			
			internal int mainMenuX;
			
			internal UnityEngine.Vector3 mainMenuPosition;
			
			internal int inGameMenuX;
			
			internal UnityEngine.Vector3 inGameMenuPosition;
			
			internal int newState;
			
			internal ZGGame game;
			
			public SetStateEnumerator(int iState, ZGGame self_)
			{
				newState = iState;
				game = self_;
			}
			
			/// <summary>
			/// Leaving a sheet state plays sounds, disables the old state's buttons and waits 0.2 s
			/// (state 2). Case 2 then slides the sheet down to y -29 and waits 0.3 s (state 3).
			/// Case 3 shows the new state, so the new page appears about 0.5 s after the call
			/// starts.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					iTween.MoveTo(game.m_Sheet.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_Sheet.transform.position.x, -29, game.m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
					// m_iState already holds the new state here, so the camera tilts 2 degrees on
					// x only when moving from one sheet state to another; ShowNewState levels it
					// again.
					if (game.IsSheetState(game.m_iState))
					{
						iTween.RotateAdd(game.m_Camera.gameObject, iTween.Hash("amount", new UnityEngine.Vector3(2, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
					}
					return Yield(3, new UnityEngine.WaitForSeconds(0.3f));
				case 3:
					ShowNewState();
					YieldDefault(1);
					return false;
				}
				index = default(int);
				impulse = default(UnityEngine.Vector3);
				power = default(float);
				// The previous state is saved before it is overwritten because the sheet check and
				// EnableButtons further down need it.
				game.m_iPreviousState = game.m_iState;
				game.m_iState = newState;
				if (game.m_iState == ZGGame.State_BulletCam)
				{
					if (game.m_Weapon == game.m_Grenade)
					{
						// The same impulse formula as the catch-up launch is used, so the force
						// points along the direction the projectile was placed.
						power = game.m_fFireTime / game.m_Weapon.m_fFireTime;
						impulse = new UnityEngine.Vector3(game.m_fAimX * game.m_vBulletImpulse.x, game.m_fAimY * game.m_vBulletImpulse.y, UnityEngine.Mathf.Lerp(game.m_vBulletImpulseMin.z, game.m_vBulletImpulse.z, power));
						// The impulse is rotated by the view angle, just as the launch position
						// was.
						impulse = game.RotateFromViewAngle(impulse);
						game.m_GrenadeProjectile.rigidbody.AddForce(impulse);
						// Unity's integer Random.Range leaves out its upper bound, so the z spin
						// torque is drawn from -10 to 9, while the x spin is always 60.
						game.m_GrenadeProjectile.rigidbody.AddTorque(game.RotateFromViewAngle(new UnityEngine.Vector3(60, 0, UnityEngine.Random.Range(-10, 10))));
						UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, game.m_fGravity, 0);
						game.m_bFollowingBullet = true;
					}
					else
					{
						power = 1;
						if (game.m_Weapon == game.m_Bow)
						{
							power = game.m_fFireTime / game.m_Weapon.m_fFireTime;
						}
						impulse = new UnityEngine.Vector3(game.m_fAimX * game.m_vBulletImpulse.x, game.m_fAimY * game.m_vBulletImpulse.y, UnityEngine.Mathf.Lerp(game.m_vBulletImpulseMin.z, game.m_vBulletImpulse.z, power));
						impulse = game.RotateFromViewAngle(impulse);
						game.m_Bullet.rigidbody.AddForce(impulse);
						// In Influence mode the bullet keeps the zero gravity set during the
						// catch-up.
						if (game.m_iMode != ZGGame.Mode_Influence)
						{
							UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, game.m_fGravity, 0);
						}
						game.m_bFollowingBullet = true;
					}
				}
				else
				{
					if (game.m_iState == ZGGame.State_BackToAiming)
					{
						game.m_Weapon.Reset(game.m_bZombieKilled);
						// A shot that neither killed, hit nor touched a zombie plays the fast
						// sound and returns in 0.5 s; any contact makes the return take 1 s.
						game.PlaySFXSound((!game.m_bZombieKilled && !game.m_bZombieHit && !game.m_bZombieTouched) ? game.m_BackToAimingFastSound : game.m_BackToAimingSound);
						backTime = ((!game.m_bZombieKilled && !game.m_bZombieHit && !game.m_bZombieTouched) ? 0.5f : 1);
						if (game.m_Weapon != game.m_Grenade)
						{
							// The bullet sprite is shrunk away over 0.2 s; the grenade has no such
							// scale step.
							iTween.ScaleTo(game.m_Bullet.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
						}
						// The camera tween fires OnBackToAimingDone on arrival; the skybox follows
						// on the same timing.
						iTween.MoveTo(game.m_Camera.gameObject, iTween.Hash("position", game.m_vCameraPos, "time", backTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", game.gameObject, "oncomplete", "OnBackToAimingDone"));
						iTween.MoveTo(game.m_SkyBox, iTween.Hash("position", game.m_vCameraPos, "time", backTime, "easetype", iTween.EaseType.easeInQuad));
					}
					else
					{
						if (game.m_iState == ZGGame.State_Searching)
						{
							if (game.m_iMode == ZGGame.Mode_Progression)
							{
								// The level is clamped to the last index. For example, with 10
								// levels a stored 12 becomes 9 and is shown as "10/10".
								game.m_PlayerInfo.m_iProgressionLevel = UnityEngine.Mathf.Min(game.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1);
								// Boo's op_Addition concatenates the localized label, a newline,
								// the one-based level, a slash and the level count.
								game.ShowMessageBox(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(game.m_GameInfo.GetLocalizedText("Difficulty"), "\n"), (game.m_PlayerInfo.m_iProgressionLevel + 1)), "/"), ZGGame.NbProgressionLevels));
							}
							game.m_bWaitForSearchZombie = true;
						}
					}
				}
				// Menu-like states slide the title to y 6 on phones or 7.5 on tablets over 0.5 s;
				// every other state moves it up to y 17 over 0.2 s.
				if (game.m_iState == ZGGame.State_MainMenu || game.m_iState == ZGGame.State_ChallengesMenu || game.m_iState == ZGGame.State_InGameMenu || game.m_iState == ZGGame.State_Achievements || game.m_iState == ZGGame.State_Highscores || game.m_iState == ZGGame.State_Results || game.m_iState == ZGGame.State_Confirmation)
				{
					iTween.MoveTo(game.m_Title, iTween.Hash("position", new UnityEngine.Vector3(game.m_Title.transform.position.x, !game.m_bIsTablet ? 6 : 7.5f, game.m_Title.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
				}
				else
				{
					iTween.MoveTo(game.m_Title, iTween.Hash("position", new UnityEngine.Vector3(game.m_Title.transform.position.x, 17, game.m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
				}
				// When the previous state had no sheet, the new state is shown in this same call
				// with no waits.
				if (!game.IsSheetState(game.m_iPreviousState))
				{
					ShowNewState();
					YieldDefault(1);
					return false;
				}
				game.PlayWritingSound();
				game.PlayPaperSound();
				game.EnableButtons(false, game.m_iPreviousState);
				return Yield(2, new UnityEngine.WaitForSeconds(0.2f));
			}
			
			/// <summary>
			/// For sheet states, raises the sheet to y -11.3 on phones or -10.3 on tablets, with
			/// OnSheetUp when it arrives. It also returns the camera's x rotation to 0 while
			/// keeping y and z, which undoes the 2-degree tilt from MoveNext.
			/// </summary>
			private void ShowNewState()
			{
				if (game.IsSheetState(game.m_iState))
				{
					game.PlayPaperSound();
					game.m_Sheet.gameObject.SetActive(true);
					sheetY = ((!game.m_bIsTablet) ? (-11.3f) : (-10.3f));
					iTween.MoveTo(game.m_Sheet.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_Sheet.transform.position.x, sheetY, game.m_Sheet.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", game.gameObject, "oncomplete", "OnSheetUp"));
					iTween.RotateTo(game.m_Camera.gameObject, iTween.Hash("rotation", new UnityEngine.Vector3(0, game.m_Camera.transform.rotation.eulerAngles.y, game.m_Camera.transform.rotation.eulerAngles.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
				}
				// Both menu pages are put back at local x 0 before the page switch.
				mainMenuX = 0;
				mainMenuPosition = game.m_SheetMainMenu.transform.localPosition;
				mainMenuPosition.x = mainMenuX;
				game.m_SheetMainMenu.transform.localPosition = mainMenuPosition;
				inGameMenuX = 0;
				inGameMenuPosition = game.m_SheetInGameMenu.transform.localPosition;
				inGameMenuPosition.x = inGameMenuX;
				game.m_SheetInGameMenu.transform.localPosition = inGameMenuPosition;
				// Each page compares newState against its own state, so at most one page is active
				// unless two state constants share a value.
				game.m_SheetMainMenu.gameObject.SetActive(newState == ZGGame.State_MainMenu);
				game.m_SheetChallengesMenu.gameObject.SetActive(newState == ZGGame.State_ChallengesMenu);
				game.m_SheetInGameMenu.gameObject.SetActive(newState == ZGGame.State_InGameMenu);
				game.m_SheetAchievements.gameObject.SetActive(newState == ZGGame.State_Achievements);
				game.m_SheetHighscores.gameObject.SetActive(newState == ZGGame.State_Highscores);
				game.m_SheetResults.gameObject.SetActive(newState == ZGGame.State_Results);
				game.m_SheetHint.gameObject.SetActive(newState == ZGGame.State_Hint);
				game.m_SheetRate.gameObject.SetActive(newState == ZGGame.State_Rate);
				game.m_SheetNewWeaponHint.gameObject.SetActive(newState == ZGGame.State_NewWeaponHint);
				game.m_SheetConfirmation.gameObject.SetActive(newState == ZGGame.State_Confirmation);
				if (newState == ZGGame.State_MainMenu)
				{
					game.UpdateMainMenuOptions();
				}
				else
				{
					if (newState == ZGGame.State_InGameMenu)
					{
						game.UpdateInGameMenuOptions();
					}
				}
				// The buttons and indicator are activated in every state; the tweens below place
				// them at y -9 while aiming and at y -12 otherwise.
				game.m_ButtonMenu.gameObject.SetActive(true);
				game.m_ButtonSwitchWeapon.gameObject.SetActive(true);
				game.m_WeaponIndicator.gameObject.SetActive(true);
				game.UpdateWeaponIndicator();
				if (game.m_iState == ZGGame.State_Aiming)
				{
					iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_ButtonMenu.transform.position.x, -9, game.m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
					iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_ButtonSwitchWeapon.transform.position.x, -9, game.m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
					iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_WeaponIndicator.transform.position.x, -9, game.m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
					// The rifle and bow parameter tables are indexed by game mode; any other
					// weapon uses the single grenade parameter set.
					if (game.m_Weapon == game.m_Rifle)
					{
						game.SetGameplayParams(game.m_GameplayParams[game.m_iMode]);
					}
					else
					{
						if (game.m_Weapon == game.m_Bow)
						{
							game.SetGameplayParams(game.m_GameplayParamsBow[game.m_iMode]);
						}
						else
						{
							game.SetGameplayParams(game.m_GameplayParamsGrenade);
						}
					}
				}
				else
				{
					iTween.MoveTo(game.m_ButtonMenu.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_ButtonMenu.transform.position.x, -12, game.m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
					iTween.MoveTo(game.m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_ButtonSwitchWeapon.transform.position.x, -12, game.m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
					iTween.MoveTo(game.m_WeaponIndicator.gameObject, iTween.Hash("position", new UnityEngine.Vector3(game.m_WeaponIndicator.transform.position.x, -12, game.m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
				}
				if (newState == ZGGame.State_MainMenu)
				{
					// The ending lock icon stays visible until the player has seen the ending.
					game.m_SheetMainMenu.transform.Find("EndingLock").gameObject.SetActive(!game.m_PlayerInfo.m_bEverSeenEnding);
				}
				else
				{
					if (newState == ZGGame.State_ChallengesMenu)
					{
						// Each lock is shown while its mode is still locked.
						game.m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo));
						game.m_SheetChallengesMenu.transform.Find("BodyPartsLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_BodyParts));
						game.m_SheetChallengesMenu.transform.Find("InfluenceLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_Influence));
						game.m_SheetChallengesMenu.transform.Find("HardcoreLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_Hardcore));
						game.m_SheetChallengesMenu.transform.Find("HeadshotsLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_HeadShots));
						game.m_SheetChallengesMenu.transform.Find("GrenadeLock").gameObject.SetActive(!game.IsGameModeUnlocked(ZGGame.Mode_Grenade));
						// The seen-hint flags are cleared on every visit to the challenges menu.
						game.m_bSeenLimitedAmmoHint = false;
						game.m_bSeenBodyPartsHint = false;
						game.m_bSeenInfluenceHint = false;
						game.m_bSeenHardcoreHint = false;
						game.m_bSeenHeadshotsHint = false;
						game.m_bSeenGrenadeHint = false;
					}
					else
					{
						if (newState == ZGGame.State_Achievements)
						{
							// The list is cleared, scrolled to the top and rebuilt with one item
							// per index from 0 to ZGAchievement.Max - 1.
							game.m_AchievementsList.ClearList(true);
							game.m_AchievementsList.ScrollListTo(0);
							index = 0;
							while (index < ZGAchievement.Max)
							{
								item = (UIListItemContainer)UnityEngine.Object.Instantiate(game.m_AchievementItemPrefab);
								game.m_GameInfo.SetLocalizedFont((SpriteText)item.transform.Find("Name").GetComponent(typeof(SpriteText)));
								((SpriteText)item.transform.Find("Name").GetComponent(typeof(SpriteText))).Text = RuntimeServices.Coerce(ZGAchievement.m_Hints[index], typeof(string)) as string;
								// Checkbox frame 0 marks a completed achievement and frame 1 an
								// incomplete one.
								game.SetSpriteFrame(item.transform.Find("Checkbox").gameObject, RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[index]) ? 0 : 1);
								game.m_AchievementsList.AddItem(item);
								index++;
							}
						}
						else
						{
							if (newState == ZGGame.State_Highscores)
							{
								game.m_bHighscoreListReady = true;
								// The direct-score flag is passed negated to ShowHighscores, then
								// cleared so it affects only this one opening.
								game.StartCoroutine_Auto(game.ShowHighscores(!game.m_bDirectOnlineScore));
								game.m_bDirectOnlineScore = false;
							}
							else
							{
								if (newState == ZGGame.State_Results)
								{
									resultText = (SpriteText)game.m_SheetResults.transform.Find("Result").GetComponent(typeof(SpriteText));
									// The result wording follows the mode: hits in BodyParts,
									// kills in Grenade and headshots in all others, always with
									// the m_iZombies count.
									if (game.m_iMode == ZGGame.Mode_BodyParts)
									{
										game.m_GameInfo.SetLocalizedText(resultText, "ResultHits", game.m_iZombies);
									}
									else
									{
										if (game.m_iMode == ZGGame.Mode_Grenade)
										{
											game.m_GameInfo.SetLocalizedText(resultText, "ResultKills", game.m_iZombies);
										}
										else
										{
											game.m_GameInfo.SetLocalizedText(resultText, "ResultHeadshots", game.m_iZombies);
										}
									}
									// The name field and post button appear only when the score is
									// unposted and above zero; the message appears once the score
									// has been posted.
									game.m_SheetResults.transform.Find("Name").gameObject.SetActive(!game.m_bScorePosted && game.m_iZombies > 0);
									game.m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive(!game.m_bScorePosted && game.m_iZombies > 0);
									game.m_SheetResults.transform.Find("Message").gameObject.SetActive(game.m_bScorePosted);
								}
							}
						}
					}
				}
				// On touch devices the aim area is active only while aiming. The influence area is
				// active during BulletCam or the influence tutorial, except in Hardcore mode.
				if (game.m_bIsTouch)
				{
					game.m_AimArea.SetActive(newState == ZGGame.State_Aiming);
					game.m_InfluenceArea.SetActive((newState == ZGGame.State_BulletCam || newState == ZGGame.State_InfluenceTutorial) && game.m_iMode != ZGGame.Mode_Hardcore);
					game.m_InfluenceArrow.SetActive(false);
				}
			}
		}
	}
}
