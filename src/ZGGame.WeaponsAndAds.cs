/*
 * Game-controller logic for looping UI pulses, weapon swapping, grenade blast results, explosion
 * debris, touch splitting, screen-size checks, external links and interstitial-ad callbacks. Both
 * pulse methods call themselves again through iTween completion callbacks, so a single call starts
 * a repeating cycle. Weapon switching, the weapon indicator and grenade damage all read and change
 * the shared m_Weapon, m_Zombie and kill counters. The two ad callbacks either quit in outro mode
 * or unlock UI input, hide the black screen and recreate the banner, then unsubscribe both
 * handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ZGGame : DTMonoBehaviour {
    /// <summary>
    /// Sets the label's x and y scale to 0.4, then ScaleFrom jumps to 0.425 and eases back to 0.4
    /// over 0.5 s; the oncomplete callback calls this method again by name, which repeats the
    /// pulse.
    /// </summary>
    public virtual void DoTutorialScalePulse() {
		float fScale = 0.4f;
		Vector3 vScale = m_TutorialLabel.transform.localScale;
		vScale.x = fScale;
		m_TutorialLabel.transform.localScale = vScale;

		fScale = 0.4f;
		vScale = m_TutorialLabel.transform.localScale;
		vScale.y = fScale;
		m_TutorialLabel.transform.localScale = vScale;

		iTween.ScaleFrom(m_TutorialLabel.gameObject, iTween.Hash("x", 0.425f, "y", 0.425f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoTutorialScalePulse"));
	}

	/// <summary>
	/// Forces the indicator scale to x=2, z=1 and alpha to 0.2 (0 when hidden), then FadeFrom jumps
	/// to alpha 0.5 and fades back over 0.1 s before calling itself again; with
	/// m_bInfluenceIndicatorVisible false both alphas are 0, so the loop keeps running but draws
	/// nothing.
	/// </summary>
	public virtual void DoInfluenceIndicatorPulse() {
		int iScale = 1;
		Vector3 vScale = m_InfluenceIndicator.localScale;
		vScale.z = iScale;
		m_InfluenceIndicator.localScale = vScale;

		iScale = 2;
		vScale = m_InfluenceIndicator.localScale;
		vScale.x = iScale;
		m_InfluenceIndicator.localScale = vScale;

        float fAlpha = (!m_bInfluenceIndicatorVisible) ? 0 : 0.2f;
		Color color = m_InfluenceIndicator.renderer.material.color;
		color.a = fAlpha;
		m_InfluenceIndicator.renderer.material.color = color;

		iTween.FadeFrom(m_InfluenceIndicator.gameObject, iTween.Hash("alpha", (!m_bInfluenceIndicatorVisible) ? 0 : 0.5f, "time", 0.1f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoInfluenceIndicatorPulse"));
	}

    /// <summary>
    /// Each call adds one line and keeps all earlier text.
    /// </summary>
    public virtual void AddDebug(string szDebug) {
		m_Debug.Text = m_Debug.Text + szDebug + "\n";
    }

    public virtual void OnResultNamePressed() {
    }

	/// <summary>
	/// Switching is ignored while the grenade is held, so only rifle and bow swap.
	/// </summary>
	public virtual void OnSwitchWeapon() {
		if (m_Weapon != m_Grenade) StartCoroutine(DoSwitchWeapon());
    }

	/// <summary>
	/// The switch state is set before holstering, so the one-second wait runs outside State_Aiming;
	/// the indicator is refreshed after SetWeapon so it reflects the new weapon before it is drawn.
	/// </summary>
	public virtual IEnumerator DoSwitchWeapon() {
		PlaySFXSound(m_MessageBoxSound);

		SetState(State_SwitchWeapon);

		m_Weapon.SetState(ZGWeapon.State_Holstered);

		yield return new WaitForSeconds(1);

        // Anything other than the rifle becomes the rifle, so the toggle only goes rifle to bow
        // and bow to rifle.
        SetWeapon((m_Weapon == m_Rifle) ? m_Bow : m_Rifle);

		UpdateWeaponIndicator();

		m_Weapon.SetState(ZGWeapon.State_Draw);
		SetState(State_Aiming);
	}

    /// <summary>
    /// Every listed part path must exist under m_Zombie, because .gameObject is read straight from
    /// each Find result.
    /// </summary>
    public virtual void DealGrenadeDamage() {
		GameObject headPart = m_Zombie.transform.Find("Parts/zombie_head_angle1").gameObject;
		GameObject upperTorsoPart = m_Zombie.transform.Find("Parts/zombie_uppertorso").gameObject;
		GameObject lowerTorsoPart = m_Zombie.transform.Find("Parts/zombie_lowertorso").gameObject;
		GameObject leftUpperArmPart = m_Zombie.transform.Find("Parts/zombie_leftupper_arm1").gameObject;
		GameObject leftLowerArmPart = m_Zombie.transform.Find("Parts/zombie_leftlower_arm1").gameObject;
		GameObject leftHandPart = m_Zombie.transform.Find("Parts/zombie_left_hand1").gameObject;
		GameObject rightUpperArmPart = m_Zombie.transform.Find("Parts/zombie_rightupper_arm1").gameObject;
		GameObject rightLowerArmPart = m_Zombie.transform.Find("Parts/zombie_rightlower_arm1").gameObject;
		GameObject rightHandPart = m_Zombie.transform.Find("Parts/zombie_right_hand1").gameObject;
		GameObject leftUpperLegPart = m_Zombie.transform.Find("Parts/zombie_leftupper_leg").gameObject;
		GameObject leftFootPart = m_Zombie.transform.Find("Parts/zombie_left_foot").gameObject;
		GameObject rightUpperLegPart = m_Zombie.transform.Find("Parts/zombie_rightupper_leg").gameObject;
		GameObject rightFootPart = m_Zombie.transform.Find("Parts/zombie_right_foot").gameObject;

		Vector3 grenadeProjectilePos = m_GrenadeProjectile.transform.position;

		// Flattening the zombie to the projectile's height keeps the side test horizontal; a
		// negative dot with the zombie's right axis means the blast is on its left, e.g. a
		// projectile one unit along -right gives -1, so isLeft is true.
		Vector3 zombiePos = m_Zombie.transform.position;
		zombiePos.y = grenadeProjectilePos.y;
		float rightDot = Vector3.Dot(m_Zombie.transform.right, grenadeProjectilePos - zombiePos);
		bool isLeft = (rightDot < 0);

		// Uses the flattened position, so this is horizontal distance and any height difference is
		// ignored.
		float fDistance = (zombiePos - grenadeProjectilePos).magnitude;

		if(fDistance < m_fGrenadeDistanceClose) { //Post grenade for head removal
			m_Zombie.m_HeadDamageInfo.m_iHealth = 0;
			SpawnAllDecals(lowerTorsoPart);
			SpawnAllDecals(upperTorsoPart);
			SpawnAllDecals(leftUpperLegPart);
			SpawnAllDecals(rightUpperLegPart);

			// An arm already at zero health gets no new decals or blood, so it is not severed
			// twice.
			if(m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0) {
				SpawnAllDecals(leftUpperArmPart);

				m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
				StartCoroutine(SpawnBlood(leftLowerArmPart.transform, m_Zombie, 10));
			}

			if(m_Zombie.m_RightArmDamageInfo.m_iHealth > 0) {
				SpawnAllDecals(rightUpperArmPart);

				m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
				StartCoroutine(SpawnBlood(rightLowerArmPart.transform, m_Zombie, 10));
			}

			PlayAnimation(m_Zombie, "shotgun_head");
			StartCoroutine(SpawnBlood(headPart.transform, m_Zombie, 15));

			m_bZombieKilled = true;
			StopZombieVoice();
			m_Zombie.m_bDead = true;
			m_iZombies++;
			m_iZombiesInARow++;

            StopZombieVoice();

            // The unlock flags are stored before the progression level rises, keeping the state
            // from before this kill; the level is clamped, so at NbProgressionLevels it stays
            // there.
            if (m_iMode == Mode_Progression) {
				m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked(Mode_LimitedAmmo);
				m_bWasBodyPartsUnlocked = IsGameModeUnlocked(Mode_BodyParts);
				m_bWasInfluenceUnlocked = IsGameModeUnlocked(Mode_Influence);
				m_bWasHardcoreUnlocked = IsGameModeUnlocked(Mode_Hardcore);
				m_bWasHeadshotsUnlocked = IsGameModeUnlocked(Mode_HeadShots);
				m_bWasGrenadeUnlocked = IsGameModeUnlocked(Mode_Grenade);

				m_PlayerInfo.m_iProgressionLevel = Mathf.Min(m_PlayerInfo.m_iProgressionLevel + 1, ZGGame.NbProgressionLevels);
				m_PlayerInfo.m_bHasPreviousSpawnParams = false;
				UpdateCountLabels();
			}

            if (m_iMode == Mode_Grenade) {
                CheckNewLocalHighscore(); // as a rifle kill does in the other challenges
                // A kill after any miss adds GrenadesPerKill, and a run with no miss adds
                // GrenadesPerKillPlus; the extra message line appears only when the added amount
                // is positive.
                int iAdd = m_iMissedAShot ? GrenadesPerKill : GrenadesPerKillPlus;

                m_iBullets += iAdd;
                UpdateCountLabels();

                string szMessage = m_GameInfo.GetLocalizedText("DisplayKills", m_iZombies);

                if (iAdd > 0) szMessage += "\n" + m_GameInfo.GetLocalizedText("GrenadesAdded", iAdd);

                ShowMessageBox(szMessage);

                m_PlayerInfo.m_iBestGrenade = Mathf.Max(m_PlayerInfo.m_iBestGrenade, m_iZombies);
            }
        }
		else if(fDistance < m_fGrenadeDistanceFar) { //Post grenade for 1 limb removal
			// A mid-range blast only takes the arm on the side the grenade landed, plus decals on
			// that side's upper leg; the zombie is not counted as killed, the streak resets and
			// the miss flag is set, which lowers later grenade rewards.
			SpawnAllDecals(lowerTorsoPart);
			SpawnAllDecals(upperTorsoPart);

			if(isLeft) {
				if(m_Zombie.m_LeftArmDamageInfo.m_iHealth > 0) {
					SpawnAllDecals(leftUpperArmPart);
					SpawnAllDecals(leftUpperLegPart);
					StartCoroutine(SpawnBlood(leftLowerArmPart.transform, m_Zombie, 10));
					m_Zombie.m_LeftArmDamageInfo.m_iHealth = 0;
				}
			}
			else {
				if(m_Zombie.m_RightArmDamageInfo.m_iHealth > 0) {
					SpawnAllDecals(rightUpperArmPart);
					SpawnAllDecals(rightUpperLegPart);
					StartCoroutine(SpawnBlood(rightLowerArmPart.transform, m_Zombie, 10));
					m_Zombie.m_RightArmDamageInfo.m_iHealth = 0;
				}
			}

			PlayAnimation(m_Zombie, "rifle_leftarm");

			m_iZombiesInARow = 0;
			m_iMissedAShot = true;
		}
		else {
			// Out of range means no damage, but it still counts as a miss and breaks the streak.
			m_iZombiesInARow = 0;
			m_iMissedAShot = true;
		}
	}

	/// <summary>
	/// Spawns 20 rock prefabs chosen by Maths.RandomInt under one container at the grenade
	/// position, turned by -m_fSpawnAngle around y; destroying the container after 4 s removes
	/// every rock with it.
	/// </summary>
	public virtual IEnumerator SpawnExplosionDirt() {
		Transform container = (Transform)Instantiate(m_EffectContainer);
		container.position = m_GrenadeProjectile.transform.position;

        Vector3 vRotation = new Vector3(0, -m_fSpawnAngle, 0);
        
        Quaternion qRotation = container.rotation;
        qRotation.eulerAngles = vRotation;
        container.rotation = qRotation;

        for (int i = 0; i < 20; i++) {
	    	Transform rock = (Transform)Instantiate(m_ExplosionRockPrefabs[Maths.RandomInt(m_ExplosionRockPrefabs.Length)]);
	    	rock.parent = container;
	    	rock.localPosition = Vector3.zero;
	    }

		yield return new WaitForSeconds(4);

		Destroy(container.gameObject);
	}

    public virtual void SetWeapon(ZGWeapon weapon) {
		m_Weapon = weapon;
	}

	/// <summary>
	/// The rifle icon shows while the bow is held and the bow icon while the rifle is held, so the
	/// indicator shows the other weapon; the grenade icon shows only with the grenade.
	/// </summary>
	public virtual void UpdateWeaponIndicator() {
		GameObject RifleIcon = m_WeaponIndicator.transform.Find("RifleIcon").gameObject;
		GameObject BowIcon = m_WeaponIndicator.transform.Find("BowIcon").gameObject;
		GameObject GrenadeIcon = m_WeaponIndicator.transform.Find("GrenadeIcon").gameObject;

		RifleIcon.SetActive((m_Weapon == m_Bow));
		BowIcon.SetActive((m_Weapon == m_Rifle));
		GrenadeIcon.SetActive((m_Weapon == m_Grenade));
	}

    /// <summary>
    /// Both lists are cleared first, so the getters reflect only this call; pixelWidth / 2 is
    /// integer division, e.g. 1081 gives 540, and a touch exactly on that value counts as right.
    /// </summary>
    public virtual void UpdateTouches() {
		m_LeftTouches.Clear();
		m_RightTouches.Clear();

		foreach(Touch t in Input.touches) {
			if(t.position.x >= m_Camera2D.pixelWidth / 2) m_RightTouches.Add(t);
            else m_LeftTouches.Add(t);
        }
	}

    /// <summary>
    /// There is no bounds check; i must be below the count from the last UpdateTouches.
    /// </summary>
    public virtual Touch GetLeftTouch(int i) {
		return (Touch)m_LeftTouches[i];
	}

    public virtual Touch GetRightTouch(int i) {
		return (Touch)m_RightTouches[i];
	}

    public virtual void OnNewWeaponOK() {
		SetGameMode(Mode_Progression);

		m_bFirstGameModeZombie = true;

		StartCoroutine(HideSheet());
    }

	/// <summary>
	/// Converts pixels to inches using dpi and takes the diagonal, e.g. 1280x800 at 160 dpi gives
	/// 8x5 inches and a diagonal of about 9.43, so the result is true.
	/// </summary>
	public virtual bool isTablet() {
		float fWidth = Screen.width / Screen.dpi;
		float fHeight = Screen.height / Screen.dpi;

		float fDiagonal = Mathf.Sqrt((fWidth*fWidth) + (fHeight*fHeight));

		return (fDiagonal > 5.0f);
	}

    public virtual void OnActionShare() {
        Application.OpenURL("http://www.facebook.com/example.game.page/");
    }

    public virtual void OnActionLab() {
        if (IsAmazonVersion) Application.OpenURL("http://www.amazon.com/example-lab-app/dp/B000000000");
        else Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.labapp");
    }

    public virtual void OnActionQallamath() {
        if (IsAmazonVersion) Application.OpenURL("http://www.amazon.com/example-lab-app/dp/B000000000");
        else Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mathapp");
    }

    public virtual void OnActionChinese() {
        if (IsAmazonVersion) Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chineseapp");
        else Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chineseapp");
    }

    /// <summary>
    /// The banner is destroyed before the scene load, so it does not stay over the outro scene.
    /// </summary>
    public virtual void StartChartboostOutro() {
		AdMob.destroyBanner();

        Application.LoadLevel("ChartboostOutro");
    }

    /// <summary>
    /// Shows the render root for 10 s, then starts the close animation and waits half a second
    /// before hiding the root.
    /// </summary>
    public virtual IEnumerator StartTimeout() {
		GetComponent<AudioSource>().PlayOneShot(m_MessageBoxSound);

		m_RenderRoot.SetActive(true);

		yield return new WaitForSeconds(10.0f);

		UI.GetComponent<Animation>().Play("TimeoutClose");

		yield return new WaitForSeconds(0.5f);

		m_RenderRoot.SetActive(false);
	}

	/// <summary>
	/// In outro mode a failed cache quits the app; in menu-interstitial mode it restores input and
	/// the screen and brings the banner back; otherwise only the handlers are removed.
	/// </summary>
	public virtual void didFailToCacheInterstitialEvent(string location) {
		print("game didFailToCacheInterstitialEvent");

		if (m_bChartboostOutro) {
		  Application.Quit();
		}
		else if (m_bDisplayMenuIntersticial) {
			m_UIManager.UnlockInput();
			m_BlackScreen.SetActive(false);

			m_bDisplayMenuIntersticial = false;
			AdMob.createBanner(admobIOSBannerAdID, admobAndroidBannerAdID, AdMobBanner.BANNER, AdMobLocation.TOP_CENTER);
		}

		// Both handlers are removed together, so neither fires for a later interstitial unless
		// they are added again.
		Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
		Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
	   }

	/// <summary>
	/// Unlike the failure path, this restores input and the banner whenever outro mode is off,
	/// whatever m_bDisplayMenuIntersticial holds.
	/// </summary>
	public virtual void didFinishInterstitialEvent(string location, string reason) {
		print("game didFinishInterstitialEvent ");

		if (m_bChartboostOutro) {
		  Application.Quit();
		}
		else {
		  m_UIManager.UnlockInput();
		  m_BlackScreen.SetActive(false);

		  m_bDisplayMenuIntersticial = false;
		  AdMob.createBanner(admobIOSBannerAdID, admobAndroidBannerAdID, AdMobBanner.BANNER, AdMobLocation.TOP_CENTER);
		}

		Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
		Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
	}
}
