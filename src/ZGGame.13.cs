using UnityEngine;
using Chartboost;
using System;
using System.Collections;
using System.Collections.Generic;

using ZenGame;

public partial class ZGGame : DTMonoBehaviour {

	/// <summary>
	/// Coroutine; the button handler must start it with StartCoroutine, since calling it directly
	/// runs none of its body.
	/// </summary>
	public IEnumerator OnEndingButton() {
	
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchEnding").gameObject);
        // Until the ending has been seen once, the button only plays the message-box sound and no
        // scene loads.
        if(!m_PlayerInfo.m_bEverSeenEnding) {
            PlaySFXSound(m_MessageBoxSound);
        }
        else {
            PlayWritingSound();
		    m_BlackScreen.SetActive(true);
		    // Alpha is forced to 0 before the tween so the fade always starts from fully clear,
		    // whatever alpha the black screen was left at.
		    Color fadeColor = m_BlackScreen.renderer.material.color;
		    fadeColor.a = 0;
		    m_BlackScreen.renderer.material.color = fadeColor;
		    iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha",1,"time",0.5f,"easetype",iTween.EaseType.easeInQuad));
		    // Waits out the 0.5 s fade so the scene loads behind an already black screen.
		    yield return new WaitForSeconds(0.5f);
    		
		    m_LoadingLabel.SetActive(true);
		    yield return new WaitForSeconds(0.2f);

		    string levelName = "Ending";
		    Application.LoadLevel(levelName);
        }
	}
	
	public IEnumerator OnIntroButton() {
	
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchIntro").gameObject);
	    PlayWritingSound();
	    m_BlackScreen.SetActive(true);
	    Color fadeColor = m_BlackScreen.renderer.material.color;
	    fadeColor.a = 0;
	    m_BlackScreen.renderer.material.color = fadeColor;
	    iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha",1,"time",0.5f,"easetype",iTween.EaseType.easeInQuad));
	    yield return new WaitForSeconds(0.5f);
		
		m_LoadingLabel.SetActive(true);
		yield return new WaitForSeconds(0.2f);

		string levelName = "Intro";
		Application.LoadLevel(levelName);
	}

	// Value: 0, 1, 2 or -1 ( none )
	public IEnumerator ShowTutorial(int iTutorial) {
		
		if(m_iTutorial != -1) { 
			// Tutorial already on screen, stop it first
			iTween.Stop(m_TutorialLabel.gameObject);
			yield return new WaitForSeconds(0.1f);
		}
		
		// Setup new tutorial
		m_iTutorial = iTutorial;
		m_TutorialLabel.gameObject.SetActive((iTutorial != -1));

		if(iTutorial != -1)
			SetSpriteFrame( m_TutorialLabel.gameObject, ((int)m_GameInfo.m_eLanguage) * 3 + m_iTutorial );
		
		DoTutorialScalePulse();
	}
	
	public IEnumerator WeaponSwapRoutine() {
		
		PlaySFXSound(m_MessageBoxSound);
		SetState( State_SwitchWeapon );
		
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		
		// Wait for holster and then switch to the other weapon
		yield return new WaitForSeconds(1.0f); 
		// Only two weapons exist, so the swap toggles between rifle and bow.
		SetWeapon( m_Weapon == m_Rifle ? m_Bow : m_Rifle );
		
		// Update Weapon Indicator in Shop
		UpdateWeaponIndicator();
		
		// Draw new weapon
		m_Weapon.SetState(ZGWeapon.State_Draw);
		SetState( State_Aiming );
	}

	public IEnumerator TimeoutInterstitial() {
	
		yield return new WaitForSeconds(3.0f);
	    
	    print("TIME OUT!");
		// After 3 s with no ad event, the exit ad quits the app, while the menu ad unlocks input
		// and clears the black screen.
		if(m_bChartboostOutro){
			Application.Quit();
		}
		else if( m_bDisplayMenuIntersticial ) {
		
			m_UIManager.UnlockInput();
    	
			m_BlackScreen.SetActive(false);
			m_bDisplayMenuIntersticial = false;
		}
		
		Chartboost.didFailToCacheInterstitialEvent -= new System.Action<string>(didFailToCacheInterstitialEvent);
		Chartboost.didFinishInterstitialEvent -= new System.Action<string,string>(didFinishInterstitialEvent);
	}			
}
