/*
 * Runs the transitions around the score sheet and the return to play after a shot resolves.
 * ExitSheetUp records the current state in m_iPreviousState, slides the title and sheet away, and
 * names OnSheetDown as the iTween completion callback. InitStateFromInternalSheetDown reads that
 * recorded state to choose the next state, so ExitSheetUp must run first. OnBackToAimingDone
 * handles interstitial ad display and caching and saves progress. It then branches on mode
 * completion, kill, hit or miss to play a voice line, wait, and set the next state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class ZGGame : DTMonoBehaviour 
{	
	public IEnumerator ExitSheetUp()
	{
		// Saved before m_iState changes so the sheet-down handler can branch on the state the
		// sheet was left from.
		m_iPreviousState=m_iState;
		
		iTween.MoveTo(m_Title, iTween.Hash("position",new Vector3(m_Title.transform.position.x, 17, m_Title.transform.position.z),"time", 0.2f, "easetype", iTween.EaseType.linear));
		
		PlayWritingSound();
		
		PlayPaperSound();
		
		// Buttons are disabled for the state being left, so the old m_iState is passed before it
		// is overwritten.
		EnableButtons(false, m_iState);
		m_iState = State_SheetDown;
		// Waits out the 0.2 s title move before the sheet starts moving.
		yield return new WaitForSeconds(0.2f);
		
		// When the sheet reaches y -29, iTween calls OnSheetDown on this gameObject.
		iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position",new Vector3(m_Sheet.transform.position.x, -29, m_Sheet.transform.position.z),"time", 0.2f, "easetype",iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "OnSheetDown"));
	}
	
	public IEnumerator InitStateFromInternalSheetDown()
	{
		// Leaving the in-game menu resumes aiming with the weapon drawn, leaving the rate screen
		// goes straight to searching, and any other state starts the game mode and waits 0.5 s
		// before searching.
		if(m_iPreviousState == State_InGameMenu)
		{
			m_Weapon.SetState(ZGWeapon.State_Draw);
			
			if(!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial)
			{
				if(m_bIsTouch)
					StartCoroutine(ShowTutorial(0));//show the aiming tutorial
				else
					StartCoroutine(ShowTutorial(0));//show the aiming tutorial
			}
			
			SetState(State_Aiming);
			
			ShowHud(true);
		}
		else if(m_iPreviousState == State_Rate)
		{
			SetState(State_Searching);
		}
		else
		{
			StartGameMode();
			
			yield return new WaitForSeconds(0.5f);
			
			SetState(State_Searching);
		}
	}
	
	public IEnumerator OnBackToAimingDone()
	{		
		// The flag is cleared whether or not an ad was cached, so a missing cache simply skips
		// this chance.
		if(m_bDisplayIntersticial)
		{
			if(Chartboost.hasCachedInterstitial("default"))
			{
				print("OnBackToAimingDone show ad");
				
				m_UIManager.LockInput();//so we don't press any buttons while waiting for the chartboost to load
						
				// A fully opaque black screen covers the game while the interstitial shows.
				m_BlackScreen.SetActive(true);
				Color newColor = m_BlackScreen.renderer.material.color;
				newColor.a = 1;
				m_BlackScreen.renderer.material.color = newColor;	
				
				Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
						
				AdMob.destroyBanner();//we have to hide the AdMob when we display the chartboost interstitial								
				Chartboost.showInterstitial("default");
			}
			m_bDisplayIntersticial = false;
		}
		
		// For example, 9 kills meets the threshold even if the timer has not passed the delay.
		// Both counters reset, and the cached ad is shown on a later call once the flag is set.
		if((m_fIntersticialTimer > m_fIntersticialDelay) || (m_iIntersticialKills >= 9))
		{
			Chartboost.cacheInterstitial("default");
			
			m_fIntersticialTimer = 0;
			m_iIntersticialKills = 0;
			m_bDisplayIntersticial = true;
		}
		
		AudioClip voiceClip = null;

		SavePlayerInfo();
					
		if(IsModeDone())
		{
			voiceClip = PlayVoiceSound(m_DoneVoices);
			
			m_Weapon.SetState(ZGWeapon.State_Holstered);
			
			ShowHud(false);
			
			yield return new WaitForSeconds(0.5f);
						
			if(m_iMode == Mode_Progression)
			{		
				// This wait adds to the earlier 0.5 s, so a 2 s clip gives 3 s before the fade
				// starts.
				yield return new WaitForSeconds(voiceClip.length+0.5f);
				
				m_BlackScreen.SetActive(true);				
				// Alpha is forced to 0 first so the fade runs from transparent to opaque over 0.5
				// s.
				Color newColor = m_BlackScreen.renderer.material.color;
				newColor.a = 0;
				m_BlackScreen.renderer.material.color = newColor;			
				iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha",1,"time", 0.5f, "easetype", iTween.EaseType.linear));
				
				yield return new WaitForSeconds(0.5f);
					
				m_LoadingLabel.SetActive(true);
				yield return new WaitForSeconds(0.2f);
					
				// The ending flags are saved before the Ending scene loads.
				m_PlayerInfo.m_bSeenEnding = true;
				m_PlayerInfo.m_bEverSeenEnding = true;
				SavePlayerInfo();
					
				Application.LoadLevel("Ending");		
			}
			else
			{
								
				m_bScorePosted = false;				
				PostLocalScore();
				SavePlayerInfo();
				
				SetState(State_Results);
			}
		}
		else if(m_bZombieKilled)
		{
			if(m_iMode == Mode_Progression)
			{
				// Each check compares the current unlock against its m_bWas flag, so a message
				// appears only for a newly unlocked mode. Several messages can appear in one pass.
				if(IsGameModeUnlocked(Mode_LimitedAmmo) && !m_bWasLimitedAmmoUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("LimitedAmmo"));
				}
				if(IsGameModeUnlocked(Mode_BodyParts) && !m_bWasBodyPartsUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("BodyParts"));
				}
				if(IsGameModeUnlocked(Mode_Influence) && !m_bWasInfluenceUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("Hurricane"));
				}
				if(IsGameModeUnlocked(Mode_Hardcore) && !m_bWasHardcoreUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("Survival"));
				}
				if(IsGameModeUnlocked(Mode_HeadShots) && !m_bWasHeadshotsUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("EagleEye"));
				}
				if(IsGameModeUnlocked(Mode_Grenade) && !m_bWasGrenadeUnlocked)
				{
					ShowMessageBox(m_GameInfo.GetLocalizedText("ChallengeUnlocked")+"\n"+m_GameInfo.GetLocalizedText("Grenade"));
				}
				
				CheckAchievements();
				
				SavePlayerInfo();
				
				if(m_Weapon == m_Grenade)
					voiceClip = PlayVoiceSound(m_GrenadeHitVoices);
				else
					voiceClip = PlayVoiceSound(m_HitVoices);
								
				// The wait is never under 1 s: a 0.3 s clip gives max(0.8, 1) = 1 s, and a 2 s
				// clip gives 2.5 s.
				yield return new WaitForSeconds(Mathf.Max(voiceClip.length+0.5f,1));
			}
			else if(m_iMode == Mode_LimitedAmmo)
			{
				voiceClip = PlayVoiceSound(m_HitVoices);
				
				yield return new WaitForSeconds(Mathf.Max(voiceClip.length+0.5f,1));
			}
			else if(m_iMode == Mode_BodyParts)					
			{
				if(m_bZombieHit)
				{				
					m_bFirstBodyPartsHit = true;
					voiceClip = PlayVoiceSound(m_BodyPartsHitVoices);
				}
				else if(m_bForceMissVoice || (UnityEngine.Random.value < 0.25f))
				{
					voiceClip = PlayVoiceSound(m_BodyPartsMissVoices);
					
					m_bForceMissVoice = false;
				}
				
				// voiceClip stays null when neither voice plays (a miss with no forced voice, in
				// 75% of cases), giving max(0.5, 1) = 1 s.
				yield return new WaitForSeconds(Mathf.Max((voiceClip != null ? voiceClip.length : 0)+0.5f,1));
			}
			else
			{
				voiceClip = PlayVoiceSound(m_HitVoices);
				
				yield return new WaitForSeconds(Mathf.Max(voiceClip.length+0.5f,1));
			}
			
			// Counts toward the 9-kill interstitial threshold.
			m_iIntersticialKills++;
				
			// The rate prompt appears once, from progression level 5, with the distance and wind
			// HUD elements hidden first.
			if((m_PlayerInfo.m_iProgressionLevel >= 5) && !m_PlayerInfo.m_bSeenRate)
			{
				m_PlayerInfo.m_bSeenRate = true;
									
				m_DistanceLabel.gameObject.SetActive(false);
				m_DistanceText.gameObject.SetActive(false);
				m_WindLabel.gameObject.SetActive(false);
				m_WindIndicator.gameObject.SetActive(false);
				m_WindText.gameObject.SetActive(false);
					
				SetState(State_Rate);
			}
			else
				SetState(State_Searching);
		}
		else if(m_bZombieHit)
		{
			voiceClip = PlayVoiceSound(m_BodyPartsHitVoices);
			
			yield return new WaitForSeconds(Mathf.Max(voiceClip.length+0.5f,1));
			
			SetState(State_Aiming);

			// A body hit without a kill keeps aiming and moves on to the next body part.
			GoToNextBodyPart();
		}
		else
		{
			// The miss voice plays on 25% of misses unless forced. The clip is chosen by mode
			// first, then by weapon.
			if(m_bForceMissVoice || (UnityEngine.Random.value < 0.25f))
			{
				PlayVoiceSound(m_iMode == Mode_BodyParts ? m_BodyPartsMissVoices :  m_Weapon == m_Grenade ? m_GrenadeMissVoices : m_MissVoices);
				
				m_bForceMissVoice = false;
			}
			
			SetState(State_Aiming);
		}
		
		// The HUD is shown only when a branch left the state at Aiming. The results, searching and
		// rate paths skip it.
		if(m_iState == State_Aiming)
			ShowHud(true);
	}
}
