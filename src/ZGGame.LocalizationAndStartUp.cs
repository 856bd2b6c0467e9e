/*
 * Pushes the current language into every menu sheet and HUD label, and runs the one-off start-up
 * sequence that resets the scene before the main menu opens. SetLocalization walks each sheet,
 * such as the main menu, in-game menu, challenges, highscores, hints, rate and results, and fills
 * each button label from a localization key through m_GameInfo. It also moves lock icons and
 * shrinks long labels so the layout follows the new text width. UpdateLocalization only swaps the
 * frames of two HUD labels. The nested generator runs in two steps: first it hides and resets the
 * gameplay objects and yields a one-second wait, then it places the HUD against the screen edges
 * and enters the main-menu state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Rebuilds every localized label from m_GameInfo.m_eLanguage, so it can be called again after
	/// a language change. Each lookup is by child path under a sheet, so renaming a node in the
	/// scene breaks the matching call.
	/// </summary>
	public virtual void SetLocalization()
	{
		ZGAchievement.Init();
		// The language enum value is cast to a frame index, so the title, and likewise the flag
		// sprites below, must hold one frame per language in the same order as the enum.
		SetSpriteFrame (GetPackedSprite(m_Title, "Title").gameObject, (int)m_GameInfo.m_eLanguage);
		// Each call pairs a text component, found by its path under the sheet, with a localization
		// key; a key may be shared by several sheets, as "RateTitle" and "Back" are.
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonProgression/control_text"), "Play");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonMoreGames/control_text"), "MoreGames");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonChallenges/control_text"), "Challenges");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonRate/control_text"), "RateTitle");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonAchievements/control_text"), "Achievements");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonHighscores/control_text"), "Highscores");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonWatchIntro/control_text"), "WatchIntro");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonWatchEnding/control_text"), "WatchEnding");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonMusic/control_text"), "Music");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonSounds/control_text"), "Sounds");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonVoices/control_text"), "Voices");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetMainMenu, "ButtonLanguage/control_text"), "Language");
		SetSpriteFrame (GetPackedSprite(m_SheetMainMenu, "ButtonLanguage/Flags").gameObject, (int)m_GameInfo.m_eLanguage);
		// Puts the lock icon just left of the translated label: label world x plus its TopLeft.x,
		// minus 0.3. For example, a label at x = 2 with TopLeft.x = -1.5 gives a lock x of 0.2, so
		// a longer translation pushes the lock further left. Only x changes; the lock keeps its y
		// and z.
		var fLockX = GetSpriteText(m_SheetMainMenu, "ButtonWatchEnding/control_text").transform.position.x + GetSpriteText(m_SheetMainMenu, "ButtonWatchEnding/control_text").TopLeft.x - 0.3f;
		var vLockPos = m_SheetMainMenu.transform.Find("EndingLock").position;
		vLockPos.x = fLockX;
		m_SheetMainMenu.transform.Find("EndingLock").position = vLockPos;
		
		// In-game menu labels reuse the same keys as the main menu where the buttons match.
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonResume/control_text"), "Resume");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonAbort/control_text"), "Abort");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonRate/control_text"), "RateTitle");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonMoreGames/control_text"), "MoreGames");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonAchievements/control_text"), "Achievements");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonHighscores/control_text"), "Highscores");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonMusic/control_text"), "Music");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonSounds/control_text"), "Sounds");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonVoices/control_text"), "Voices");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetInGameMenu, "ButtonLanguage/control_text"), "Language");
		SetSpriteFrame (GetPackedSprite(m_SheetInGameMenu, "ButtonLanguage/Flags").gameObject, (int)m_GameInfo.m_eLanguage);
		// On the confirmation sheet the "No" button shows the Restart text and "Yes" shows
		// Continue, so the key, not the button name, decides the wording.
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetConfirmation, "ButtonBack/control_text"), "Back");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetConfirmation, "ButtonNo/control_text"), "Restart");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetConfirmation, "ButtonYes/control_text"), "Continue");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetConfirmation, "Title"), "InProgress");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetAchievements, "ButtonBack/control_text"), "Back");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetAchievements, "Title"), "Achievements");
		
		
		// Challenge button names differ from their keys: Hardcore shows "Survival", HeadShots
		// "EagleEye" and Influence "Hurricane".
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonBack/control_text"), "Back");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonBodyParts/control_text"), "BodyParts");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonGrenade/control_text"), "Grenade");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonHardcore/control_text"), "Survival");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonHeadShots/control_text"), "EagleEye");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonInfluence/control_text"), "Hurricane");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetChallengesMenu, "ButtonLimitedAmmo/control_text"), "LimitedAmmo");
		// Russian text for this one button is squeezed to 75% width; every other language gets
		// full width. The int/float ternary yields a float.
		var fLabelScaleX = m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.75f;
		// The scale must be set before the LimitedAmmo lock is positioned below, since that step
		// uses the same factor.
		var vLabelScale = m_SheetChallengesMenu.transform.Find("ButtonLimitedAmmo/control_text").localScale;
		vLabelScale.x = fLabelScaleX;
		m_SheetChallengesMenu.transform.Find("ButtonLimitedAmmo/control_text").localScale = vLabelScale;
		// Same lock placement as for the ending lock, but with a margin of 1.0 instead of 0.3.
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonBodyParts/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonBodyParts/control_text").TopLeft.x - 1.0f;
		vLockPos = m_SheetChallengesMenu.transform.Find("BodyPartsLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("BodyPartsLock").position = vLockPos;
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonGrenade/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonGrenade/control_text").TopLeft.x - 1.0f;
		vLockPos = m_SheetChallengesMenu.transform.Find("GrenadeLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("GrenadeLock").position = vLockPos;
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonHardcore/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonHardcore/control_text").TopLeft.x - 1.0f;
		vLockPos = m_SheetChallengesMenu.transform.Find("HardcoreLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("HardcoreLock").position = vLockPos;
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonHeadShots/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonHeadShots/control_text").TopLeft.x - 1.0f;
		vLockPos = m_SheetChallengesMenu.transform.Find("HeadshotsLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("HeadshotsLock").position = vLockPos;
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonInfluence/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonInfluence/control_text").TopLeft.x - 1.0f;
		vLockPos = m_SheetChallengesMenu.transform.Find("InfluenceLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("InfluenceLock").position = vLockPos;
		// The label's left-edge offset is multiplied by the same 0.75 Russian factor set on its x
		// scale above. Example: TopLeft.x = -2 at label x = 3 gives 3 - 2 - 1 = 0 normally, and 3
		// - 1.5 - 1 = 0.5 in Russian.
		fLockX = GetSpriteText(m_SheetChallengesMenu, "ButtonLimitedAmmo/control_text").transform.position.x + GetSpriteText(m_SheetChallengesMenu, "ButtonLimitedAmmo/control_text").TopLeft.x * (m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.75f) - 1;
		vLockPos = m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").position;
		vLockPos.x = fLockX;
		m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").position = vLockPos;
		
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "Title"), "Highscores");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ButtonBack/control_text"), "Back");
		// The mode entries are found under ModeList/Mover when m_bHighscoreListReady is set, and
		// directly under ModeList otherwise. The flag must match the live hierarchy; if a path is
		// not found, Find returns null and the localScale access throws.
		if(m_bHighscoreListReady)
		{
			// Each mode has a local and an online entry, and the Hardcore, Headshots and Influence
			// entries use the Survival, EagleEye and Hurricane keys.
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/BodyPartsLocal/control_text"), "BodyPartsLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/GrenadeLocal/control_text"), "GrenadeLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/HardcoreLocal/control_text"), "SurvivalLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/HeadshotsLocal/control_text"), "EagleEyeLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/InfluenceLocal/control_text"), "HurricaneLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/LimitedAmmoLocal/control_text"), "LimitedAmmoLocal");
						
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/BodyPartsOnline/control_text"), "BodyPartsOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/GrenadeOnline/control_text"), "GrenadeOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/HardcoreOnline/control_text"), "SurvivalOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/HeadshotsOnline/control_text"), "EagleEyeOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/InfluenceOnline/control_text"), "HurricaneOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/Mover/LimitedAmmoOnline/control_text"), "LimitedAmmoOnline");
			// Both LimitedAmmo labels get a fixed x scale of 0.8136951, times 0.7 for Russian,
			// which gives about 0.5696. The value is assigned, not multiplied into the current
			// scale, so repeated calls do not shrink it further.
			var vModeLabelScale = m_SheetHighscores.transform.Find("ModeList/Mover/LimitedAmmoLocal/control_text").localScale;
			vModeLabelScale.x = 0.8136951f * (m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.7f);
			m_SheetHighscores.transform.Find("ModeList/Mover/LimitedAmmoLocal/control_text").localScale = vModeLabelScale;
						
			vModeLabelScale = m_SheetHighscores.transform.Find("ModeList/Mover/LimitedAmmoOnline/control_text").localScale;
			vModeLabelScale.x = 0.8136951f * (m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.7f);
			m_SheetHighscores.transform.Find("ModeList/Mover/LimitedAmmoOnline/control_text").localScale = vModeLabelScale;
		}
		else
		{
			// Same keys and scaling as the branch above, only with the shorter paths.
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/BodyPartsLocal/control_text"), "BodyPartsLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/GrenadeLocal/control_text"), "GrenadeLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/HardcoreLocal/control_text"), "SurvivalLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/HeadshotsLocal/control_text"), "EagleEyeLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/InfluenceLocal/control_text"), "HurricaneLocal");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/LimitedAmmoLocal/control_text"), "LimitedAmmoLocal");
						
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/BodyPartsOnline/control_text"), "BodyPartsOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/GrenadeOnline/control_text"), "GrenadeOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/HardcoreOnline/control_text"), "SurvivalOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/HeadshotsOnline/control_text"), "EagleEyeOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/InfluenceOnline/control_text"), "HurricaneOnline");
			m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHighscores, "ModeList/LimitedAmmoOnline/control_text"), "LimitedAmmoOnline");
			var vModeLabelScale = m_SheetHighscores.transform.Find("ModeList/LimitedAmmoLocal/control_text").localScale;
			vModeLabelScale.x = 0.8136951f * (m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.7f);
			m_SheetHighscores.transform.Find("ModeList/LimitedAmmoLocal/control_text").localScale = vModeLabelScale;
						
			vModeLabelScale = m_SheetHighscores.transform.Find("ModeList/LimitedAmmoOnline/control_text").localScale;
			vModeLabelScale.x = 0.8136951f * (m_GameInfo.m_eLanguage != Language.Russian ? 1 : 0.7f);
			m_SheetHighscores.transform.Find("ModeList/LimitedAmmoOnline/control_text").localScale = vModeLabelScale;
		}
		// The hint sheet sets only its OK button text here; its title and hint get only a font
		// below.
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetHint, "ButtonOk/control_text"), "OK");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetNewWeaponHint, "ButtonOk/control_text"), "OK");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetNewWeaponHint, "Title"), "WeaponsFound");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetNewWeaponHint, "Hint"), "WeaponsFoundMessage");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetRate, "ButtonRate/control_text"), "Rate");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetRate, "ButtonIgnore/control_text"), "Ignore");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetRate, "Title"), "RateTitle");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetRate, "Hint"), "RateMessage");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "ButtonAbort/control_text"), "Abort");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "ButtonAchievements/control_text"), "Achievements");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "ButtonHighscores/control_text"), "Highscores");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "ButtonPostScore/control_text"), "PostScore");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "ButtonRetry/control_text"), "Retry");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_SheetResults, "Title"), "Results");
		// These labels only get the language's font here; their text is not set by this method.
		m_GameInfo.SetLocalizedFont(GetSpriteText(m_MessageBox));
		m_GameInfo.SetLocalizedFont(m_BodyPartLabel);
		// GetComponent returns null through the "as" cast if the child has no SpriteText, and that
		// null is then passed to SetLocalizedFont.
		m_GameInfo.SetLocalizedFont(m_SheetConfirmation.transform.Find("Message").GetComponent(typeof(SpriteText)) as SpriteText);
		m_GameInfo.SetLocalizedFont(m_SheetHint.transform.Find("Title").GetComponent(typeof(SpriteText)) as SpriteText);
		m_GameInfo.SetLocalizedFont(m_SheetHint.transform.Find("Hint").GetComponent(typeof(SpriteText)) as SpriteText);
		// The menu button lies outside the sheets, so its label is found under the button's own
		// game object.
		m_GameInfo.SetLocalizedText(GetSpriteText(m_ButtonMenu.gameObject, "control_text"), "Menu");
		m_GameInfo.SetLocalizedText(GetSpriteText(m_LoadingLabel), "Loading");
	}
	
	/// <summary>
	/// Only the distance and wind HUD labels are swapped here, each by setting its sprite frame to
	/// the language index, in the same enum order SetLocalization relies on.
	/// </summary>
	public virtual void UpdateLocalization()
	{
		SetSpriteFrame (GetPackedSprite(m_DistanceLabel.gameObject).gameObject, (int)m_GameInfo.m_eLanguage);
		SetSpriteFrame (GetPackedSprite(m_WindLabel.gameObject).gameObject, (int)m_GameInfo.m_eLanguage);
	}
	
	/// <summary>
	/// Wraps the start-up sequence as an enumerable of WaitForSeconds bound to one ZGGame.
	/// </summary>
	[System.Serializable]
	internal sealed class StartUpGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		public StartUpGenerator(ZGGame self_) { self = self_; }
		
		internal ZGGame self;
		
		/// <summary>
		/// Each enumeration gets a new enumerator starting in its initial state, so enumerating
		/// again reruns the whole reset.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.StartUpGenerator.StartUpEnumerator(self);
		}
		
		[System.Serializable]
		internal sealed class StartUpEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			public StartUpEnumerator(ZGGame self_) { self = self_; }
			
			/// <summary>
			/// Holds the values of the start-up steps across yields; they are used only to edit one
			/// axis of a position or colour.
			/// </summary>
			internal int sheetY;
			
			internal UnityEngine.Vector3 sheetPosition;
			
			internal int indicatorAlpha;
			
			internal UnityEngine.Color indicatorColor;
			
			internal float menuButtonY;
			
			internal UnityEngine.Vector3 menuButtonPosition;
			
			internal float switchButtonY;
			
			internal UnityEngine.Vector3 switchButtonPosition;
			
			internal ZGGame self;
			
			/// <summary>
			/// Runs as a small state machine on _state. The first call runs the default branch,
			/// which resets the scene and yields a one-second wait while moving to state 2. The
			/// next call lays out the HUD and opens the main menu. After that, the machine is in
			/// state 1, where every call returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// Final state: nothing left to run.
				case 1:
					return false;
				case 2:
					{
						// HUD placement uses offsets in reference pixels scaled by the screen
						// ratios and cast to int, which truncates toward zero. For example, with
						// m_fScreenRatioH = 0.75 the labels panel gets -52 rather than -52.5 from
						// the right edge.
						self.m_LabelsPanel.position = self.GetScreenPos((int)(-70 * self.m_fScreenRatioH), (int)(-70 * self.m_fScreenRatioV), self.m_LabelsPanel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP);
						self.m_RulerVPanel.position = self.GetScreenPos((int)(-75 * self.m_fScreenRatioH), 0, self.m_RulerVPanel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
						self.m_ButtonMenu.transform.position = self.GetScreenPos((int)(-50 * self.m_fScreenRatioH), 0, self.m_ButtonMenu.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);
						// The y from GetScreenPos is then replaced by a fixed -12 times the
						// vertical ratio. With m_fScreenRatioV = 1.5, for example, the menu
						// button's y becomes -18 while its x and z are kept.
						menuButtonY = -12 * self.m_fScreenRatioV;
						menuButtonPosition = self.m_ButtonMenu.transform.position;
						menuButtonPosition.y = menuButtonY;
						self.m_ButtonMenu.transform.position = menuButtonPosition;
						self.m_ButtonSwitchWeapon.transform.position = self.GetScreenPos((int)(-240 * self.m_fScreenRatioH), 0, self.m_ButtonSwitchWeapon.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM);
						switchButtonY = -12 * self.m_fScreenRatioV;
						switchButtonPosition = self.m_ButtonSwitchWeapon.transform.position;
						switchButtonPosition.y = switchButtonY;
						self.m_ButtonSwitchWeapon.transform.position = switchButtonPosition;
						// The weapon indicator copies the switch button's final position, so it
						// must come after that button's y is set.
						self.m_WeaponIndicator.transform.position = self.m_ButtonSwitchWeapon.transform.position;
						// These steps run in order: flag the first zombie, enter the main-menu
						// state, start the influence pulse, then select the rifle.
						self.m_bFirstZombie = true;
						self.SetState(ZGGame.State_MainMenu);
						self.DoInfluenceIndicatorPulse();
						self.SetWeapon(self.m_Rifle);
						// Writes fixed English text into the same Hint label that SetLocalization
						// fills from the RateMessage key, so whichever of the two runs later
						// decides what is shown. The text depends on IsAmazonVersion.
						if (self.IsAmazonVersion) (self.GetSpriteText(self.m_SheetRate, "Hint")).Text = "If you enjoy Range of the Dead, please give this game a rating and share the love (or hate) for zombies!"; else (self.GetSpriteText(self.m_SheetRate, "Hint")).Text = "If you enjoy Range of the Dead, please give this game a rating on Google Play and share the love (or hate) for zombies!";
						// The language buttons are hidden in both menus, although SetLocalization
						// still sets their text and flag frame.
						self.m_SheetMainMenu.transform.Find("ButtonLanguage").gameObject.SetActive(false);
						self.m_SheetInGameMenu.transform.Find("ButtonLanguage").gameObject.SetActive(false);
						// Records state 1 and then ends the enumeration by returning false.
						YieldDefault(1);
						return false;
					}
				// Initial step: sets the state field directly to State_Start, without SetState,
				// and then hides every gameplay, ruler, HUD and input object.
				default:
					{
						self.UpdateCountLabels();
						self.m_iState = ZGGame.State_Start;
						self.m_Bullet.SetActive(false);
						self.m_GrenadeProjectile.SetActive(false);
						self.m_GrenadeLight.gameObject.SetActive(false);
						self.m_Explosion.gameObject.SetActive(false);
						self.m_BlackScreen.SetActive(false);
						self.m_LoadingLabel.SetActive(false);
						self.m_RulerH.SetActive(false);
						self.m_RulerV.SetActive(false);
						self.m_RulerBarV.SetActive(false);
						self.m_RulerBarH.SetActive(false);
						self.m_RulerOldBarV.SetActive(false);
						self.m_RulerOldBarH.SetActive(false);
						self.m_RulerValueV.gameObject.SetActive(false);
						self.m_RulerValueH.gameObject.SetActive(false);
						self.m_RulerOldValueV.gameObject.SetActive(false);
						self.m_RulerOldValueH.gameObject.SetActive(false);
						// The ruler texts are cleared as well as hidden, so they show nothing
						// stale when they are next turned on.
						self.m_RulerValueH.Text = string.Empty;
						self.m_RulerValueV.Text = string.Empty;
						self.m_RulerOldValueH.Text = string.Empty;
						self.m_RulerOldValueV.Text = string.Empty;
						self.m_Sheet.SetActive(false);
						// The hidden sheet is moved to y = -29, with x and z kept.
						sheetY = -29;
						sheetPosition = self.m_Sheet.transform.position;
						sheetPosition.y = sheetY;
						self.m_Sheet.transform.position = sheetPosition;
						self.m_LabelB.gameObject.SetActive(false);
						self.m_ValueB.gameObject.SetActive(false);
						self.m_LabelA.gameObject.SetActive(false);
						self.m_ValueA.gameObject.SetActive(false);
						self.m_DistanceLabel.gameObject.SetActive(false);
						self.m_DistanceText.gameObject.SetActive(false);
						self.m_WindLabel.gameObject.SetActive(false);
						self.m_WindText.gameObject.SetActive(false);
						self.m_WindIndicator.gameObject.SetActive(false);
						self.m_BodyPartLabel.gameObject.SetActive(false);
						self.m_BodyPartLabel.Text = string.Empty;
						self.m_TutorialLabel.gameObject.SetActive(false);
						// The influence indicator is made fully transparent through its material
						// alpha, and its visibility flag is set to false to match.
						indicatorAlpha = 0;
						indicatorColor = self.m_InfluenceIndicator.renderer.material.color;
						indicatorColor.a = indicatorAlpha;
						self.m_InfluenceIndicator.renderer.material.color = indicatorColor;
						self.m_bInfluenceIndicatorVisible = false;
						self.m_AimArea.SetActive(false);
						self.m_FireArea.SetActive(false);
						self.m_InfluenceArea.SetActive(false);
						self.m_ButtonMenu.gameObject.SetActive(false);
						self.m_ButtonSwitchWeapon.gameObject.SetActive(false);
						self.m_WeaponIndicator.gameObject.SetActive(false);
						self.m_MessageBox.SetActive(false);
						// Replaces the message box queue with a new empty array, which drops any
						// pending entries.
						self.m_MessageBoxes = new UnityScript.Lang.Array();
						// Starts the flash and applies the stored options before the wait, so both
						// take effect while the scene is still hidden.
						self.DoFlash(1.0f, 1.0f);
						self.ApplyOptions();
						// Moves to state 2 and hands back a one-second WaitForSeconds. When driven
						// as a Unity coroutine, the layout step runs about one second later.
						return Yield(2, new UnityEngine.WaitForSeconds(1));
					}
				}
			}
		}
	}
}
