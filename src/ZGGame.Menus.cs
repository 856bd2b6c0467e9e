/*
 * Handles ZGGame's menu button callbacks, HUD visibility and message boxes. A menu callback
 * briefly shrinks the pressed button with PunchButton, then does one of three things: switches
 * state through the SetState coroutine, toggles a player option and redraws the checkbox sprites,
 * or picks a game mode and hides the sheet. StartGameMode then sets the counters and HUD label
 * frames that ShowHud reads. Score posting runs as a coroutine that waits on the highscore
 * controller's request. Message boxes are queued by ShowMessageBox and shown one at a time by
 * UpdateMessageBox, whose tween callbacks fade and deactivate the box so the next one can appear.
 */
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using UnityBuiltins = UnityScript.Lang.UnityBuiltins;

public partial class ZGGame : DTMonoBehaviour
{
    public virtual void OnResultsMenuAchievements()
    {
        StartCoroutine_Auto(SetState(State_Achievements, true));

        PunchButton(m_SheetResults.transform.Find("ButtonAchievements").gameObject);
    }

    public virtual void OnResultsMenuHighscores()
    {
        StartCoroutine_Auto(SetState(State_Highscores, true));

        PunchButton(m_SheetResults.transform.Find("ButtonHighscores").gameObject);
    }

	public virtual void OnResultsMenuPostScore()
	{
		// The name field counts as unfilled when it is empty or still holds the placeholder, so a
		// player cannot post under the placeholder text itself.
		if ((((SpriteText) m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == string.Empty) || (((SpriteText) m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == "Enter name"))
		{
			// On a bad name the placeholder is written back, so an empty field shows the prompt
			// again instead of staying blank.
			PlaySFXSound(m_ErrorSound);

			((SpriteText) m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text = "Enter name";
		}
		else
		{
			StartCoroutine_Auto(PostScore());
		}
	}

	public virtual IEnumerator PostScore()
	{
		// Hides every interactive control on the results sheet for the whole request, so the name
		// cannot be edited and the post cannot be started twice while it is in flight.
		PlayWritingSound();

		m_SheetResults.transform.Find("Name").gameObject.SetActive(false);
		m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive(false);
		m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActive(false);
		m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActive(false);
		m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActive(false);
		m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActive(false);
		m_SheetResults.transform.Find("Message").gameObject.SetActive(true);

		m_GameInfo.SetLocalizedText(((SpriteText) m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))), "PostingScore");

		// The short pause lets the "PostingScore" message show before the request starts.
		yield return new WaitForSeconds(0.2f);

		UITextField highscoreName = (UITextField) m_SheetResults.transform.Find("Name").GetComponent(typeof(UITextField));

		// Sends the typed name with the zombie count and the current mode; the request object is
		// then read back from m_HSController.m_www.
		m_HSController.postScore(highscoreName.Text, m_iZombies, m_iMode);

        // Yielding the request object suspends this coroutine until the request finishes, so the
        // error check below sees the final result.
        yield return m_HSController.m_www;

		// A non-empty error string means the post failed; the score is not marked as posted, so
		// the player can retry.
		if (!string.IsNullOrEmpty(m_HSController.m_www.error))
		{
			PlaySFXSound(m_ErrorSound);

			m_GameInfo.SetLocalizedText(((SpriteText) m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))), "PostingScoreError");

			// The error message stays up for 3 seconds before the sheet's controls come back.
			yield return new WaitForSeconds(3);

			PlayWritingSound();

			// Restores exactly the controls hidden at the start and hides the message again,
			// returning the sheet to its pre-post layout.
			m_SheetResults.transform.Find("Name").gameObject.SetActive(true);
			m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive(true);
			m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActive(true);
			m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActive(true);
			m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActive(true);
			m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActive(true);
			m_SheetResults.transform.Find("Message").gameObject.SetActive(false);
		}
		else
		{
			m_GameInfo.SetLocalizedText(((SpriteText) m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))), "ScorePosted");

			yield return new WaitForSeconds(1);

			// These flags make the highscores screen open on the online list for the mode just
			// played; m_bScorePosted records that this run's score has already been sent.
			m_bScorePosted = true;
			m_iHighscoreMode = m_iMode;
			m_bHighscoreModeLocal = false;
			m_bDirectOnlineScore = true;
			StartCoroutine_Auto(SetState(State_Highscores, true));
		}
	}

    public virtual void OnResume()
    {
        StartCoroutine_Auto(HideSheet());

        PunchButton(m_SheetInGameMenu.transform.Find("ButtonResume").gameObject);
    }

    public virtual void OnAbort()
    {
        PlayVoiceSound(m_DoneVoices);

        StartCoroutine_Auto(SetState(State_MainMenu, true));

        PunchButton(m_SheetInGameMenu.transform.Find("ButtonAbort").gameObject);

        // Influence mode is the only mode whose StartGameMode starts the wind loop, so only it
        // needs StopWind when the game is abandoned.
        if (m_iMode == Mode_Influence)
        {
            StartCoroutine_Auto(StopWind());
        }
    }

    public virtual void OnInGameMenuAchievements()
    {
        StartCoroutine_Auto(SetState(State_Achievements, true));

        PunchButton(m_SheetInGameMenu.transform.Find("ButtonAchievements").gameObject);
    }

    public virtual void OnInGameMenuHighscores()
    {
        StartCoroutine_Auto(SetState(State_Highscores, true));

        PunchButton(m_SheetInGameMenu.transform.Find("ButtonHighscores").gameObject);
    }

    public virtual void OnInGameMenuMusic()
    {
        PunchButton(m_SheetInGameMenu.transform.Find("ButtonMusic").gameObject);

        ToggleMusic();

        PlayWritingSound();

        // Redraws the checkboxes after the toggle so they match the new option values.
        UpdateInGameMenuOptions();
    }

    public virtual void OnInGameMenuSounds()
    {
        PunchButton(m_SheetInGameMenu.transform.Find("ButtonSounds").gameObject);

        ToggleSound();

        PlayWritingSound();

        UpdateInGameMenuOptions();
    }

    public virtual void OnInGameMenuVoices()
    {
        PunchButton(m_SheetInGameMenu.transform.Find("ButtonVoices").gameObject);

        ToggleVoices();

        PlayWritingSound();

        UpdateInGameMenuOptions();
    }

    public virtual void OnInGameMenuLanguage()
    {
        PunchButton(m_SheetInGameMenu.transform.Find("ButtonLanguage").gameObject);

        ToggleLanguage();

        PlayWritingSound();

        UpdateMainMenuOptions();
    }

    /// <summary>
    /// Steps through the languages in a fixed cycle: English to French to Spanish to Japanese to
    /// Russian and back to English. For example, pressing the button twice from Spanish gives
    /// Japanese, then Russian. A language outside this cycle is left unchanged, but localization is
    /// still reapplied.
    /// </summary>
    public virtual void ToggleLanguage()
    {
        if (m_GameInfo.m_eLanguage == Language.French)
        {
            m_GameInfo.SetLanguage(Language.Spanish);
        }
        else if (m_GameInfo.m_eLanguage == Language.Russian)
        {
            m_GameInfo.SetLanguage(Language.English);
        }
        else if (m_GameInfo.m_eLanguage == Language.Japanese)
        {
            m_GameInfo.SetLanguage(Language.Russian);
        }
        else if (m_GameInfo.m_eLanguage == Language.Spanish)
        {
            m_GameInfo.SetLanguage(Language.Japanese);
        }
        else if (m_GameInfo.m_eLanguage == Language.English)
        {
            m_GameInfo.SetLanguage(Language.French);
        }

        // The game info's localization is refreshed before this class's own SetLocalization, so
        // the latter reads the new language's texts.
        m_GameInfo.SetLocalization();

        SetLocalization();
    }

    public virtual void OnProgression()
    {
        PunchButton(m_SheetMainMenu.transform.Find("ButtonProgression").gameObject);

        // A progression level above zero means a run is already under way, so the player is asked
        // to confirm before a new one replaces it.
        if (m_PlayerInfo.m_iProgressionLevel > 0)
        {
            ShowConfirmation(Confirmation_NewProgression);
        }
        else
        {
            StartProgressionMode();
        }
    }

    public virtual void StartProgressionMode()
    {
        // The first presses show one-time screens instead of starting: first the progression hint,
        // then the new-weapon screen. Each sets its flag, so the game starts only on a later press
        // once both flags are set.
        if (!m_PlayerInfo.m_bSeenProgressionHint)
        {
            ShowHint(Hint_Progression);

            m_PlayerInfo.m_bSeenProgressionHint = true;
        }
        else if (!m_PlayerInfo.m_bSeenNewWeapon)
        {
            SetState(State_NewWeaponHint);

            m_PlayerInfo.m_bSeenNewWeapon = true;
        }
        else
        {
            SetGameMode(Mode_Progression);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OpenRateLink()
    {
        // Opens one of two store pages, chosen by IsAmazonVersion.
        if (IsAmazonVersion)
        {
            Application.OpenURL("http://www.amazon.com/dp/AMAZON_PRODUCT_ID");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rangeofthedead");
        }
    }

    public virtual void OnMainMenuRate()
    {
        OpenRateLink();
    }

    public virtual void OnInGameMenuRate()
    {
        OpenRateLink();
    }

    public virtual void OnChallenges()
    {
        StartCoroutine_Auto(SetState(State_ChallengesMenu, true));

        PunchButton(m_SheetMainMenu.transform.Find("ButtonChallenges").gameObject);
    }

    public virtual void OnMainMenuAchievements()
    {
        StartCoroutine_Auto(SetState(State_Achievements, true));

        PunchButton(m_SheetMainMenu.transform.Find("ButtonAchievements").gameObject);
    }

    public virtual void OnMainMenuHighscores()
    {
        StartCoroutine_Auto(SetState(State_Highscores, true));

        PunchButton(m_SheetMainMenu.transform.Find("ButtonHighscores").gameObject);
    }

    public virtual void OnMainMenuMusic()
    {
        PunchButton(m_SheetMainMenu.transform.Find("ButtonMusic").gameObject);

        ToggleMusic();

        PlayWritingSound();

        UpdateMainMenuOptions();
    }

    public virtual void OnMainMenuSounds()
    {
        PunchButton(m_SheetMainMenu.transform.Find("ButtonSounds").gameObject);

        ToggleSound();

        PlayWritingSound();

        UpdateMainMenuOptions();
    }

    public virtual void OnMainMenuVoices()
    {
        PunchButton(m_SheetMainMenu.transform.Find("ButtonVoices").gameObject);

        ToggleVoices();

        PlayWritingSound();

        UpdateMainMenuOptions();
    }

    public virtual void OnMainMenuLanguage()
    {
        PunchButton(m_SheetMainMenu.transform.Find("ButtonLanguage").gameObject);

        ToggleLanguage();

        PlayWritingSound();

        UpdateMainMenuOptions();
    }

    public virtual void OnWatchEnding()
    {
        StartCoroutine_Auto(DoWatchEnding());
    }

	public virtual IEnumerator DoWatchEnding()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchEnding").gameObject);

		// Until the ending has been seen once, the button only plays the message-box sound and
		// does nothing else.
		if (!m_PlayerInfo.m_bEverSeenEnding)
		{
			PlaySFXSound(m_MessageBoxSound);
		}
		else
		{
			PlayWritingSound();

			m_BlackScreen.SetActive(true);

			// Alpha is forced to 0 before the fade, so the fade always starts from fully
			// transparent even if the screen was left opaque.
			Color blackScreenColor = m_BlackScreen.renderer.material.color;
			blackScreenColor.a = 0;
			m_BlackScreen.renderer.material.color = blackScreenColor;

			iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));

			// Waits as long as the fade lasts, then shows the loading label and waits 0.2 seconds
			// more so it is drawn before the scene load blocks.
			yield return new WaitForSeconds(0.5f);

			m_LoadingLabel.SetActive(true);

			yield return new WaitForSeconds(0.2f);

			Application.LoadLevel("Ending");
		}
	}

    public virtual void OnWatchIntro()
    {
        StartCoroutine_Auto(DoWatchIntro());
    }

	public virtual IEnumerator DoWatchIntro()
	{
		PunchButton(m_SheetMainMenu.transform.Find("ButtonWatchIntro").gameObject);

		PlayWritingSound();

		m_BlackScreen.SetActive(true);

		// Same fade-and-load sequence as the ending, without the seen-once check.
		Color blackScreenColor = m_BlackScreen.renderer.material.color;
		blackScreenColor.a = 0;
		m_BlackScreen.renderer.material.color = blackScreenColor;

		iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));

		yield return new WaitForSeconds(0.5f);

		m_LoadingLabel.SetActive(true);

		yield return new WaitForSeconds(0.2f);

		Application.LoadLevel("Intro");
	}

    public virtual void OnHeadShots()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonHeadShots").gameObject);

        // Each challenge button follows the same steps: a locked mode plays only the message-box
        // sound; an unlocked mode shows its hint on the first press; later presses set the mode
        // and hide the sheet. The seen-hint flags here live on this class, not on m_PlayerInfo as
        // the progression flags do.
        if (!IsGameModeUnlocked(Mode_HeadShots))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenHeadshotsHint)
        {
            ShowHint(Hint_Headshots);

            m_bSeenHeadshotsHint = true;
        }
        else
        {
            SetGameMode(Mode_HeadShots);

            // Marks the next zombie as the first of the new game mode.
            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OnLimitedAmmo()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonLimitedAmmo").gameObject);

        if (!IsGameModeUnlocked(Mode_LimitedAmmo))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenLimitedAmmoHint)
        {
            ShowHint(Hint_LimitedAmmo);

            m_bSeenLimitedAmmoHint = true;
        }
        else
        {
            SetGameMode(Mode_LimitedAmmo);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OnInfluence()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonInfluence").gameObject);

        if (!IsGameModeUnlocked(Mode_Influence))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenInfluenceHint)
        {
            ShowHint(Hint_Influence);

            m_bSeenInfluenceHint = true;
        }
        else
        {
            SetGameMode(Mode_Influence);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OnBodyParts()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonBodyParts").gameObject);

        if (!IsGameModeUnlocked(Mode_BodyParts))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenBodyPartsHint)
        {
            ShowHint(Hint_BodyParts);

            m_bSeenBodyPartsHint = true;
        }
        else
        {
            SetGameMode(Mode_BodyParts);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OnHardcore()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonHardcore").gameObject);

        if (!IsGameModeUnlocked(Mode_Hardcore))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenHardcoreHint)
        {
            ShowHint(Hint_Hardcore);

            m_bSeenHardcoreHint = true;
        }
        else
        {
            SetGameMode(Mode_Hardcore);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    public virtual void OnGrenade()
    {
        PunchButton(m_SheetChallengesMenu.transform.Find("ButtonGrenade").gameObject);

        if (!IsGameModeUnlocked(Mode_Grenade))
        {
            PlaySFXSound(m_MessageBoxSound);
        }
        else if (!m_bSeenGrenadeHint)
        {
            ShowHint(Hint_Grenade);

            m_bSeenGrenadeHint = true;
        }
        else
        {
            SetGameMode(Mode_Grenade);

            m_bFirstGameModeZombie = true;

            StartCoroutine_Auto(HideSheet());
        }
    }

    /// <summary>
    /// Chooses what Back does from the current state; from any other state the call does nothing.
    /// </summary>
    public virtual void OnBack()
    {
        if (m_iState == State_ChallengesMenu)
        {
            StartCoroutine_Auto(SetState(State_MainMenu, true));

            PunchButton(m_SheetChallengesMenu.transform.Find("ButtonBack").gameObject);
        }
        else if (m_iState == State_Achievements)
        {
            // Achievements and the highscores menu can be opened from several sheets, so Back
            // returns to m_iPreviousState rather than a fixed one.
            StartCoroutine_Auto(SetState(m_iPreviousState, true));

            PunchButton(m_SheetAchievements.transform.Find("ButtonBack").gameObject);
        }
        else if (m_iState == State_Highscores)
        {
            // When m_bHighscoresMenu is false, Back does not leave the highscores state. It
            // disposes of any pending highscore request and reruns ShowHighscores(true) instead.
            if (m_bHighscoresMenu)
            {
                StartCoroutine_Auto(SetState(m_iPreviousState, true));

                PunchButton(m_SheetHighscores.transform.Find("ButtonBack").gameObject);
            }
            else
            {
                if (m_HSController.m_www != null)
				{
					m_HSController.m_www.Dispose();
				}

				PunchButton(m_SheetHighscores.transform.Find("ButtonBack").gameObject);

                PlayWritingSound();

                StartCoroutine_Auto(ShowHighscores(true));
            }
        }
    }

    /// <summary>
    /// Turns the buttons on the sheet for iState on or off. Each direct child with a UIActionBtn
    /// gets its callback target set to this class when enabling, or cleared to null when disabling,
    /// so its presses call nothing here. Children without the component are skipped.
    /// </summary>
    public virtual void EnableButtons(bool bEnable, int iState)
    {
        Transform sheetTransform = null;

        if (iState == State_MainMenu)
        {
            sheetTransform = m_SheetMainMenu.transform;
        }
        else if (iState == State_ChallengesMenu)
        {
            sheetTransform = m_SheetChallengesMenu.transform;
        }
        else if (iState == State_InGameMenu)
        {
            sheetTransform = m_SheetInGameMenu.transform;
        }
        else if (iState == State_Achievements)
        {
            sheetTransform = m_SheetAchievements.transform;
        }
        else if (iState == State_Highscores)
        {
            sheetTransform = m_SheetHighscores.transform;
        }
        else if (iState == State_Results)
        {
            sheetTransform = m_SheetResults.transform;
        }

        // Enumerating a Transform yields only its direct children; buttons nested deeper are not
        // reached.
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(sheetTransform);

        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            
			if (!(current is Transform))
			{
				// Coerces any child that is not already typed as a Transform before the cast
				// below.
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}

			Transform button = (Transform) current;
            UIActionBtn actionButton = (UIActionBtn) button.GetComponent(typeof(UIActionBtn));

			UnityRuntimeServices.Update(enumerator, button);

			// Unity's object-to-bool test is false for a missing component, so non-button children
			// are left alone.
			if (actionButton)
			{
				actionButton.scriptWithMethodToInvoke = !bEnable ? null : this;
			}
        }
    }

	/// <summary>
	/// Resets the per-game counters and HUD label frames for m_iMode before play starts. A label
	/// frame of -1 means that HUD label is hidden by ShowHud; each mode sets the frames its
	/// counters need. A mode not listed keeps the previous zombie and bullet counts but still gets
	/// both labels hidden.
	/// </summary>
	public virtual void StartGameMode()
	{
		m_ValueA.Text = string.Empty;
		m_ValueB.Text = string.Empty;

		m_iLabelAFrame = -1;
		m_iLabelBFrame = -1;

		if (m_iMode == Mode_Progression)
		{
			m_iZombies = -1; //negative value means infinite
			// -1 bullets likewise means unlimited shots, as in headshots mode.
			m_iBullets = -1;

			m_iLabelAFrame = 0;
		}
		else if (m_iMode == Mode_HeadShots)
		{
			m_iZombies = 0;
			m_iBullets = -1;

			m_iLabelAFrame = 1;
		}
		else if (m_iMode == Mode_LimitedAmmo)
		{
			m_iZombies = 0;
			m_iBullets = LimitedAmmoModeBullets;

			m_iLabelAFrame = 2;
			m_iLabelBFrame = 1;
		}
		else if (m_iMode == Mode_Influence)
		{
			m_iInfluenceLevel = 0;
			m_iZombies = 0;
			m_iBullets = InfluenceModeBullets;

			m_iLabelAFrame = 3;
			m_iLabelBFrame = 1;

			// The wind loop starts silent and rises linearly to full volume over 3 seconds;
			// OnAbort stops it when the player quits.
			m_WindSound.volume = 0;
			m_WindSound.Play();

			iTween.AudioTo(m_WindSound.gameObject, iTween.Hash("volume", 1, "time", 3, "easetype", iTween.EaseType.linear));
		}
		else if (m_iMode == Mode_BodyParts)
		{
			m_iZombies = 0;
			m_iBullets = BodyPartsModeBullets;

			m_iLabelAFrame = 3;
			m_iLabelBFrame = 4;

			// Clears the target set that GoToNextBodyPart draws body parts from.
			m_Targets.Reset();

			m_bFirstBodyPartsHit = true;
		}
		else if (m_iMode == Mode_Hardcore)
		{
			m_iZombies = 0;
			m_iBullets = HardcoreModeBullets;

			m_iLabelAFrame = 3;
			m_iLabelBFrame = 1;
		}
		else if (m_iMode == Mode_Grenade)
		{
			m_iZombies = 0;
			// In grenade mode the bullet counter holds the number of grenades.
			m_iBullets = GrenadeModeGrenades;

			m_iLabelAFrame = 4;
			m_iLabelBFrame = 2;
		}

		ResetOldAim();

		m_bFirstGameModeZombie = true;

		m_bForceSearchVoice = true;

		m_iZombiesInARow = 0;

		// Per-run flags are set after the mode branch, so every mode starts with the same voice,
		// streak and highscore-check state.
		m_bCheckNewLocalHighscore = true;
	}

    /// <summary>
    /// Hides and clears the rulers' previous-aim bars and values, so aim markers from the last game
    /// do not carry over.
    /// </summary>
    public virtual void ResetOldAim()
    {
        m_RulerOldBarV.SetActive(false);
        m_RulerOldBarH.SetActive(false);

        m_RulerOldValueV.gameObject.SetActive(false);
        m_RulerOldValueH.gameObject.SetActive(false);

        m_RulerOldValueH.Text = string.Empty;
        m_RulerOldValueV.Text = string.Empty;
    }

    public virtual void OnSheetUp()
    {
        EnableButtons(true, m_iState);
    }

    public virtual void PunchButton(GameObject button)
    {
        // ScaleFrom jumps the button to 75% of its local scale and tweens it back to its current
        // scale over 0.25 seconds, giving a quick press effect.
        iTween.ScaleFrom(button, iTween.Hash("scale", new Vector3(0.75f, 0.75f, 0.75f), "islocal", true, "time", 0.25f));
    }

    public virtual void ShowHud(bool bShow)
    {
        // Each "bShow ? x : bShow" is false when hiding and x when showing, so a label appears
        // only if its frame is not -1.
        m_LabelA.gameObject.SetActive(bShow ? m_iLabelAFrame != -1 : bShow);

        // Each language has a block of 5 label frames, so the frame is language * 5 + label frame.
        // For example, language value 2 with frame 3 gives frame 13.
        SetSpriteFrame(m_LabelA.gameObject, UnityScript.Lang.UnityBuiltins.parseInt((int) m_GameInfo.m_eLanguage) * 5 + m_iLabelAFrame);

        m_ValueA.gameObject.SetActive(bShow);

        m_LabelB.gameObject.SetActive(bShow ? m_iLabelBFrame != -1 : bShow);

        SetSpriteFrame(m_LabelB.gameObject, UnityScript.Lang.UnityBuiltins.parseInt((int) m_GameInfo.m_eLanguage) * 5 + m_iLabelBFrame);

        m_ValueB.gameObject.SetActive(bShow);

        m_DistanceLabel.gameObject.SetActive(bShow);
        m_DistanceText.gameObject.SetActive(bShow);

        m_WindLabel.gameObject.SetActive(bShow);
        m_WindText.gameObject.SetActive(bShow);

        // The wind indicator shows only while there is some wind.
        m_WindIndicator.gameObject.SetActive(bShow ? (m_fWindStrength > 0) : bShow);

        // The distance and wind widgets keep their y and z and are moved to the fixed x positions
        // in m_fDistancePosX and m_fWindPosX.
        Vector3 distanceLabelPosition = m_DistanceLabel.transform.position;
        distanceLabelPosition.x = m_fDistancePosX;
        m_DistanceLabel.transform.position = distanceLabelPosition;

        Vector3 distanceTextPosition = m_DistanceText.transform.position;
        distanceTextPosition.x = m_fDistancePosX;
        m_DistanceText.transform.position = distanceTextPosition;

        Vector3 windLabelPosition = m_WindLabel.transform.position;
        windLabelPosition.x = m_fWindPosX;
        m_WindLabel.transform.position = windLabelPosition;

        Vector3 windIndicatorPosition = m_WindIndicator.transform.position;
        windIndicatorPosition.x = m_fWindPosX;
        m_WindIndicator.transform.position = windIndicatorPosition;

        Vector3 windTextPosition = m_WindText.transform.position;
        windTextPosition.x = m_fWindPosX;
        m_WindText.transform.position = windTextPosition;

        m_BodyPartLabel.gameObject.SetActive(bShow ? m_iMode == Mode_BodyParts : bShow);

        // The aim area is shown only when the HUD is visible, input is touch and the state is
        // aiming.
        m_AimArea.SetActive(bShow ? (m_bIsTouch ? (m_iState == State_Aiming) : m_bIsTouch) : bShow);
    }

    public virtual void UpdateMainMenuOptions()
    {
        // Frame 0 is the checked sprite and frame 1 the unchecked one.
        SetSpriteFrame(m_SheetMainMenu.transform.Find("CheckboxMusic").gameObject, m_PlayerInfo.m_bMusic ? 0 : 1);
        SetSpriteFrame(m_SheetMainMenu.transform.Find("CheckboxSounds").gameObject, m_PlayerInfo.m_bSound ? 0 : 1);
        SetSpriteFrame(m_SheetMainMenu.transform.Find("CheckboxVoices").gameObject, m_PlayerInfo.m_bVoice ? 0 : 1);
    }

    public virtual void UpdateInGameMenuOptions()
    {
        SetSpriteFrame(m_SheetInGameMenu.transform.Find("CheckboxMusic").gameObject, m_PlayerInfo.m_bMusic ? 0 : 1);
        SetSpriteFrame(m_SheetInGameMenu.transform.Find("CheckboxSounds").gameObject, m_PlayerInfo.m_bSound ? 0 : 1);
        SetSpriteFrame(m_SheetInGameMenu.transform.Find("CheckboxVoices").gameObject, m_PlayerInfo.m_bVoice ? 0 : 1);
    }

	/// <summary>
	/// Shows at most one queued message per call, and only while no box is on screen. Messages
	/// leave the queue from the front, in the order ShowMessageBox added them.
	/// </summary>
	public virtual void UpdateMessageBox()
	{
		if (m_MessageBoxes.length > 0 && !m_MessageBox.activeSelf)
		{
			ZGMessageBoxInfo info = (ZGMessageBoxInfo) m_MessageBoxes[0];

			object message = info.m_szMessage;

			if (!(message is string))
			{
				// Coerces a message not typed as a string before it is assigned to the text.
				message = Boo.Lang.Runtime.RuntimeServices.Coerce(message, typeof(string));
			}

			GetSpriteText(m_MessageBox).Text = (string) message;

			m_MessageBoxes.RemoveAt(0);

			PlaySFXSound(m_MessageBoxSound);

			m_MessageBox.SetActive(true);

			Color messageColor = GetSpriteText(m_MessageBox).renderer.material.color;
			// Alpha is reset to 1 because the previous box faded out to 0 in OnMessageBoxIn.
			messageColor.a = 1;
			GetSpriteText(m_MessageBox).renderer.material.color = messageColor;

			// The box grows from zero size to the scale set by m_fInchRatio over 0.5 seconds with
			// an elastic ease; OnMessageBoxIn runs when that finishes.
			m_MessageBox.transform.localScale = new Vector3(0, 0, 0);

			iTween.ScaleTo(m_MessageBox, iTween.Hash("scale", new Vector3(1 * m_fInchRatio, 1 * m_fInchRatio, 1 * m_fInchRatio), "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncompletetarget", gameObject, "oncomplete", "OnMessageBoxIn"));
		}
	}

	public virtual void OnMessageBoxIn()
	{
		// After a 1 second hold the box fades out over 2 seconds, so each message stays up about
		// 3.5 seconds in all.
		iTween.FadeTo(m_MessageBox, iTween.Hash("alpha", 0, "time", 2, "delay", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnMessageBoxGone"));
	}

	public virtual void OnMessageBoxGone()
	{
		// Deactivating the box lets UpdateMessageBox show the next queued message.
		m_MessageBox.SetActive(false);
	}

	/// <summary>
	/// Only queues the message; nothing appears until UpdateMessageBox finds the box inactive.
	/// </summary>
	public virtual void ShowMessageBox(string szMessage)
	{
		ZGMessageBoxInfo info = new ZGMessageBoxInfo();

		info.m_szMessage = szMessage;

		m_MessageBoxes.Add(info);
	}

	public virtual void CompleteAchievement(int iAchievement)
	{
		// The achievement is announced and marked only the first time, so repeated calls for a
		// completed one are silent.
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[iAchievement]))
		{
			ShowMessageBox(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(m_GameInfo.GetLocalizedText("DisplayAchievement"), "\n"), ZGAchievement.m_Hints[iAchievement]));

			m_PlayerInfo.m_completedAchievements[iAchievement] = true;
		}
	}

	/// <summary>
	/// Walks the whole hierarchy under parent depth-first, disabling the collider on parent and on
	/// every descendant that has one.
	/// </summary>
	public virtual void DisableZombieCollisions(Transform parent)
	{
		if (parent.collider)
		{
			parent.collider.enabled = false;
		}

		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parent);

		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}

			Transform child = (Transform) current;
			 
			DisableZombieCollisions(child);

			UnityRuntimeServices.Update(enumerator, child);
		}
	}

    public virtual void GoToNextBodyPart()
    {
        // With no targets left the target falls back to the head; otherwise a value from m_Targets
        // is chosen at random.
        if (m_Targets.IsEmpty())
        {
            m_iTarget = Target_Head;
        }
        else
        {
            m_iTarget = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(m_Targets.GetRandomValue());
        }

        // The new target is both announced in a message box and written to the persistent HUD
        // label.
        ShowMessageBox(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(m_GameInfo.GetLocalizedText("NewTarget"), "\n"), GetTargetName(m_iTarget)));

        m_BodyPartLabel.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(m_GameInfo.GetLocalizedText("Target"), " "), GetTargetName(m_iTarget));

        m_bForceMissVoice = true;
    }
}
