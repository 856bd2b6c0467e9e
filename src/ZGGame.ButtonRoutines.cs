/*
 * Coroutines that time menu and gameplay transitions. The intro and ending routines fade the black
 * screen to opaque, show the loading label and load a scene; the ending loads only if it was seen
 * before. The weapon swap holsters, waits, toggles weapons and draws. The interstitial timeout
 * quits or restores the menu, then detaches ad handlers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public partial class ZGGame : DTMonoBehaviour {

	public IEnumerator OnEndingButton() {
	
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchEnding").gameObject);
        // If the ending was never seen, only the message-box sound plays and no scene loads.
        if(!m_PlayerInfo.m_bEverSeenEnding) {
            PlaySFXSound(m_MessageBoxSound);
        }
        else {
            PlayWritingSound();
		    m_BlackScreen.SetActive(true);
		    // Alpha is reset to zero first so the fade starts from transparent even if the screen
		    // was left opaque.
		    Color fadeColor = m_BlackScreen.renderer.material.color;
		    fadeColor.a = 0;
		    m_BlackScreen.renderer.material.color = fadeColor;
		    iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha",1,"time",0.5f,"easetype",iTween.EaseType.easeInQuad));
		    // This wait matches the 0.5 second tween, so the label and the load come after the
		    // screen is black.
		    yield return new WaitForSeconds(0.5f);
    		
		    m_LoadingLabel.SetActive(true);
		    yield return new WaitForSeconds(0.2f);

		    Application.LoadLevel("Ending");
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

		Application.LoadLevel("Intro");
	}

	public IEnumerator WeaponSwapRoutine() {
		
		PlaySFXSound(m_MessageBoxSound);
		SetState( State_SwitchWeapon );
		
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		
		// Wait for holster and then switch to the other weapon
		yield return new WaitForSeconds(1.0f); 
		// The swap toggles between rifle and bow.
		SetWeapon( m_Weapon == m_Rifle ? m_Bow : m_Rifle );
		
		// Update Weapon Indicator
		UpdateWeaponIndicator();
		
		// Draw new weapon
		m_Weapon.SetState(ZGWeapon.State_Draw);
		// Aiming resumes right after the draw state is set, one second after the swap began.
		SetState( State_Aiming );
	}

	public IEnumerator TimeoutInterstitial() {
	
		yield return new WaitForSeconds(3.0f);
	    
	    print("TIME OUT!");
		if(m_bChartboostOutro){
			Application.Quit();
		}
		else if( m_bDisplayMenuIntersticial ) {
		
			m_UIManager.UnlockInput();
    	
			m_BlackScreen.SetActive(false);
			m_bDisplayMenuIntersticial = false;
		}
		
		// Both handlers are removed whichever branch ran above.
		Chartboost.didFailToCacheInterstitialEvent -= new System.Action<string>(didFailToCacheInterstitialEvent);
		Chartboost.didFinishInterstitialEvent -= new System.Action<string,string>(didFinishInterstitialEvent);
	}			
}
