/*
 * Runs the interlude between shots in a zombie shooting game, plus some menu and sound helpers.
 * StartSearchZombie is a coroutine that hides the HUD, picks a voice line, swaps weapons on
 * grenade levels, and rolls a spawn angle, distance and wind for the current mode. It then places
 * the zombie and plays a camera zoom-and-turn scene with animated distance and wind readouts, and
 * ends by restoring the HUD, drawing the weapon and entering aiming. The OnFOVUpdate,
 * OnDistanceUpdate, OnWindStrengthUpdate and OnWindAngleUpdate callbacks are called by name from
 * iTween.ValueTo. The m_fSpawnAngle field set here also orients SpawnHitEffect and
 * RotateFromViewAngle.
 */
using System.Collections;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour {
    /// <summary>
    /// Coroutine, so it only runs through StartCoroutine. The effect lives under one container at
    /// the bullet's position, and the plume and rocks are its children. The plume is removed after
    /// 1 s and the container, rocks included, after 5 s in total.
    /// </summary>
    public virtual IEnumerator SpawnHitEffect(int iCount) {
        Transform container = (Transform) Instantiate(m_EffectContainer);
        container.position = m_Bullet.transform.position;

        // Turning by -m_fSpawnAngle about Y is the same yaw the player is rotated to in
        // StartSearchZombie and that RotateFromViewAngle uses, so the effect lines up with the
        // current view.
        var angles = new Vector3(0, -m_fSpawnAngle, 0);
        Quaternion rotation = container.rotation;
        rotation.eulerAngles = angles;
        container.rotation = rotation;

        for (int i = 0; i < iCount; i++) {
            // Each rock is parented at the container's origin, so destroying the container at the
            // end also removes every rock.
            Transform rock = (Transform) Instantiate(m_RockPrefabs[Maths.RandomInt(m_RockPrefabs.Length)]);
            rock.parent = container;
            rock.localPosition = Vector3.zero;
        }

        Transform plume = (Transform) Instantiate(m_DirtPlumePrefabs[Maths.RandomInt(m_DirtPlumePrefabs.Length)]);
        plume.parent = container;
        plume.localPosition = Vector3.zero;

        // The scale and fade tweens last 0.5 s, and the plume is destroyed only after the 1 s
        // wait, so both tweens finish first.
        iTween.ScaleTo(plume.gameObject, iTween.Hash(
            "x", 0.4f, "y", 0.7f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad
        ));

        iTween.FadeTo(plume.gameObject, iTween.Hash(
            "alpha", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad
        ));

        yield return new WaitForSeconds(1);
        Destroy(plume.gameObject);

        yield return new WaitForSeconds(4);
        Destroy(container.gameObject);
    }

    /// <summary>
    /// Fills the two HUD counters according to the mode. In progression mode the level is clamped
    /// before the +1: with 100 levels, level 42 shows "43/100" and level 150 shows min(150, 99) + 1
    /// = "100/100". In the grenade and default modes, a count of -1 or lower leaves its label
    /// blank.
    /// </summary>
    public virtual void UpdateCountLabels() {
        if (m_iMode == Mode_Progression) {
            m_ValueA.Text = Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) + 1 + "/" + NbProgressionLevels;
            m_ValueB.Text = string.Empty;
        }
        else if (m_iMode == Mode_HeadShots) {
            m_ValueA.Text = string.Empty + m_iZombies;
            m_ValueB.Text = string.Empty;
        }
        else if (m_iMode == Mode_Grenade) {
            // Grenade mode shows zombies in A and bullets in B, while the default branch below
            // swaps them.
            m_ValueA.Text = string.Empty + (m_iZombies > -1 ? m_iZombies : string.Empty);
            m_ValueB.Text = string.Empty + (m_iBullets > -1 ? m_iBullets : string.Empty);
        }
        else {
            m_ValueA.Text = string.Empty + (m_iBullets > -1 ? m_iBullets : string.Empty);
            m_ValueB.Text = string.Empty + (m_iZombies > -1 ? m_iZombies : string.Empty);
        }
    }

    /// <summary>
    /// Coroutine that sets up the next zombie and plays the reveal scene. It yields for about 9 s
    /// or more in total, and at its end it resets the per-zombie hit and voice flags.
    /// </summary>
    public virtual IEnumerator StartSearchZombie() {
        int i;
        float fLevelRatio;
        float fWindLevelRatio;
        float fMinDistance;
        float fMaxDistance;
        float fDistanceRatio;
        float fMinWind;
        float fMaxWind;

        ShowHud(false);

        // Waits out the rest of the current voice clip plus 0.5 s so the new line doesn't overlap:
        // a 3 s clip at 1.2 s gives a 2.3 s wait.
        if (m_VoiceSoundSource.isPlaying) {
            yield return new WaitForSeconds(m_VoiceSoundSource.clip.length - m_VoiceSoundSource.time + 0.5f);
        }

        // The "new zombie" line plays only for the first zombie of a mode when an earlier zombie
        // exists. Otherwise the search line plays 75% of the time, or always when forced.
        bool bNeedNewZombie = m_bFirstGameModeZombie && m_Zombie != null;

        if (bNeedNewZombie) PlayVoiceSound(m_NewZombieVoices);
        else if (m_bForceSearchVoice || Random.value < 0.75f) {
            PlayVoiceSound(m_SearchVoices);
            m_bForceSearchVoice = false;
        }

        bool bShowGrenadeMessage = false;
        if (m_iMode == Mode_Progression) {
            // Grenade levels are 7, 15, 23, … 87, eleven in all. Level 95 matches the modulo but
            // is excluded by the < 95 test.
            if ((m_PlayerInfo.m_iProgressionLevel % 8) == 7 && m_PlayerInfo.m_iProgressionLevel < 95) {
                if (m_Weapon != m_Grenade) m_PreGrenadeWeapon = m_Weapon;
                SetWeapon(m_Grenade);
                bShowGrenadeMessage = true;

                // Gameplay parameters follow whichever weapon is now active: the rifle and bow use
                // per-mode tables, and anything else uses the grenade set.
                if (m_Weapon == m_Rifle) SetGameplayParams(m_GameplayParams[m_iMode]);
                else if (m_Weapon == m_Bow) SetGameplayParams(m_GameplayParamsBow[m_iMode]);
                else SetGameplayParams(m_GameplayParamsGrenade);
            }
            else if (m_Weapon == m_Grenade) {
                SetWeapon(m_PreGrenadeWeapon);
                if (m_Weapon == m_Rifle) SetGameplayParams(m_GameplayParams[m_iMode]);
                else if (m_Weapon == m_Bow) SetGameplayParams(m_GameplayParamsBow[m_iMode]);
                else SetGameplayParams(m_GameplayParamsGrenade);
            }
        }

        // The new angle is turned 90–180° to either side of the previous one, so from 0 it lands
        // in [90, 180] or [-180, -90]. The zombie therefore never appears within 90° of its last
        // direction. The value isn't wrapped, which the trig and rotations below tolerate.
        m_fSpawnAngle = Random.value <= 0.5f ? Random.Range(m_fSpawnAngle + 90, m_fSpawnAngle + 180) : Random.Range(m_fSpawnAngle - 180, m_fSpawnAngle - 90);

        if (m_iMode == Mode_Progression) {
            if (m_PlayerInfo.m_bHasPreviousSpawnParams) {
                m_fSpawnDistance = m_PlayerInfo.m_fSpawnDistance;
                m_fWindStrength = m_PlayerInfo.m_fWindStrength;
            }
            else {
                // There are three tiers, checked in order: very difficult above level 95,
                // difficult on every fifth level (level 0 included), and normal. The tiers differ
                // in a scale factor, an easing curve and how high each random range starts.
                bool bVeryDifficultLevel = m_PlayerInfo.m_iProgressionLevel > 95;
                bool bDifficultLevel = m_PlayerInfo.m_iProgressionLevel % 5 == 0;

                if (bVeryDifficultLevel) {
                    // The level is clamped, scaled by 1.75 and capped at 1, then eased by
                    // 1-(1-r)^2. Wind is eased further by a cube. With 100 levels, level 96 gives
                    // 1.68, capped to 1, so distance is drawn from the top quarter of the span.
                    fLevelRatio = Mathf.Min(Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.75f / NbProgressionLevels, 1);
                    fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
                    fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3);

                    fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.75f;
                    fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
                    m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);
                    fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

                    fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.75f;
                    fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
                    m_fWindStrength = Random.Range(fMinWind, fMaxWind);
                }
                else if (bDifficultLevel) {
                    // The factor here is 1.5 and the range starts halfway. With 100 levels, level
                    // 20 gives 0.3, so r = 1-0.7² = 0.51 and the wind ratio is 1-0.49³ ≈ 0.88.
                    // Distance is then drawn from [min+0.255·span, min+0.51·span].
                    fLevelRatio = Mathf.Min(Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / NbProgressionLevels, 1);
                    fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
                    fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3);

                    fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.5f;
                    fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
                    m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);
                    fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

                    fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.5f;
                    fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
                    m_fWindStrength = Random.Range(fMinWind, fMaxWind);
                }	
                else {
                    // The gentlest curve uses exponent 1.5 and a squared wind curve, with the
                    // range starting at a quarter. With 100 levels, level 21 gives 0.315, so r ≈
                    // 1-0.567 = 0.43 and the wind ratio ≈ 0.68.
                    fLevelRatio = Mathf.Min(Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / NbProgressionLevels, 1);
                    fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 1.5f);
                    fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);

                    fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.25f;
                    fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
                    m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);
                    fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

                    fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.25f;
                    fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
                    m_fWindStrength = Random.Range(fMinWind, fMaxWind);
                }

                m_PlayerInfo.m_fSpawnDistance = m_fSpawnDistance;
                m_PlayerInfo.m_fWindStrength = m_fWindStrength;
            }
        }
        else if (m_iMode == Mode_Influence) {
            // In influence mode, distance is uniform. The wind-variation speeds scale linearly
            // with the influence level, and strength comes from a Perlin sample (roughly 0–1) at a
            // random offset, mapped onto the min–max span.
            m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);

            m_fVaryingWindAngleSpeed = Mathf.Lerp(m_fMinVaryingWindAngleSpeed, m_fMaxVaryingWindAngleSpeed, (float) m_iInfluenceLevel / NbInfluenceLevels);
            m_fVaryingWindStrengthSpeed = Mathf.Lerp(m_fMinVaryingWindStrengthSpeed, m_fMaxVaryingWindStrengthSpeed, (float) m_iInfluenceLevel / NbInfluenceLevels);
            m_fVaryingWindStrengthValue = Random.value * 9999 * m_fVaryingWindStrengthSpeed;

            m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
        }
        else {
            m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);
            m_fWindStrength = Random.Range(m_fMinWindStrength, m_fMaxWindStrength);
        }

        m_fWindStrength = Mathf.RoundToInt(m_fWindStrength);

        m_fLastWindAngle = m_fWindAngle;

        if (m_iMode == Mode_Progression) {
            if (m_PlayerInfo.m_bHasPreviousSpawnParams) m_fWindAngle = m_PlayerInfo.m_fWindAngle;
            else {
                m_fWindAngle = Random.value * 360;
                m_PlayerInfo.m_fWindAngle = m_fWindAngle;
            }
        }
        else if (m_iMode == Mode_Influence) {
            m_fVaryingWindAngleValue = Random.value * 9999 * m_fVaryingWindAngleSpeed;
            m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
        }
        else {
            m_fWindAngle = Random.value * 360;
        }

        m_vWind = new Vector3(
            Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength,
            0,
            Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength
        );

        // The flag is set only after distance, strength and angle have all been stored, so a later
        // call reuses a complete set.
        if (m_iMode == Mode_Progression && !m_PlayerInfo.m_bHasPreviousSpawnParams) m_PlayerInfo.m_bHasPreviousSpawnParams = true;

        m_LastZombie = m_Zombie;
        m_Zombie = LoadZombie((int) m_ZombiePrefabsHat.GetRandomValue());
        // Places the zombie on a circle of radius m_fSpawnDistance at the spawn angle, forces its
        // height to ZombiePosY, and turns it to face the camera horizontally.
        m_Zombie.transform.position = new Vector3(
            Mathf.Cos((m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0,
            Mathf.Sin((m_fSpawnAngle + 90) * Mathf.Deg2Rad))
        * m_fSpawnDistance;
        Vector3 zombiePosition = m_Zombie.transform.position;
        zombiePosition.y = ZombiePosY;
        m_Zombie.transform.position = zombiePosition;
        m_Zombie.transform.LookAt(new Vector3(m_Camera.transform.position.x, ZombiePosY, m_Camera.transform.position.z));
		
        // The scene runs in steps. First a 1.5 s zoom-in, then a 1.5 s turn toward the zombie
        // while the FOV moves to a distance-based value. Next comes 1 s of camera noise with a
        // moan, then a 1.5 s zoom-out back to the base camera. Last, the readouts appear and slide
        // into place.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", m_fBaseFOV, "to",  m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad
        ));

        PlaySFXSound(m_CamMoveSound);
        yield return new WaitForSeconds(1.5f);

        bool bRandomLeft = m_bFirstZombie || Random.value > 0.5f;
        // Adds the shortest signed difference to the current yaw so the turn takes the short way:
        // yaw 350 with target -20 gives DeltaAngle = -10, so the target is 340.
        float fAngle = m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(m_Camera.transform.rotation.eulerAngles.y, -m_fSpawnAngle);

        iTween.LookTo(m_Camera.gameObject, iTween.Hash(
            "looktarget", m_Zombie.transform.position + new Vector3(0, 2, 0),
            "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo
        ));

        iTween.RotateTo(m_Player.gameObject, iTween.Hash(
            "y", fAngle, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo
        ));

        // FOV moves from closest to farthest by the distance's fraction of the span. With min 50,
        // max 150 and distance 100 it lands halfway. When min equals max the divisor becomes 1 and
        // the fraction is 0.
        float fTargetFOV = m_fClosestZoomFOV + ((m_fSpawnDistance - m_fMinSpawnDistance) / ((m_fMaxSpawnDistance == m_fMinSpawnDistance) ? 1 : m_fMaxSpawnDistance - m_fMinSpawnDistance)) * (m_fFarthestZoomFOV - m_fClosestZoomFOV);
		
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", m_fClosestZoomFOV, "to",  fTargetFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo
        ));

        PlaySFXSound(m_CamMoveSound);
        yield return new WaitForSeconds(1.5f);

        // Enabling noise captures the camera's rotation at this moment as the base, after the look
        // tween has ended.
        DoCameraNoise(true);

        if (IsZombieMale(m_Zombie)) PlaySFXSound(m_MaleZombieMoanSounds);
        else PlaySFXSound(m_FemaleZombieMoanSounds);

        yield return new WaitForSeconds(1);

        DoCameraNoise(false);

        float fZoomOutTime = 1.5f;
        iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", fTargetFOV, "to",  m_fBaseFOV, "time", fZoomOutTime, "onupdate", "OnFOVUpdate", "easetype", easeType
        ));

        iTween.MoveTo(m_Camera.gameObject, iTween.Hash(
            "position", m_vCameraPos, "time", fZoomOutTime, "easetype", easeType
        ));

        iTween.LookTo(m_Camera.gameObject, iTween.Hash(
            "looktarget", new Vector3(m_Zombie.transform.position.x, m_vCameraPos.y, m_Zombie.transform.position.z), "time", fZoomOutTime, "easetype", easeType
        ));

        PlaySFXSound(m_CamMoveSound);

        m_DistanceLabel.gameObject.SetActive(true);
        m_DistanceText.gameObject.SetActive(true);
        // The distance label sits 160 units, scaled by the screen and inch ratios, from screen
        // centre. The wind items below are offset from it.
        m_DistanceLabel.transform.position = GetScreenPos(0, (int) (160 * m_fScreenRatioV * m_fInchRatio), m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
        m_DistanceText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fDistanceValueOffsetY * m_fInchRatio, 0);
        m_DistanceText.Text = "0";

        // Counts the readout from 0 to the spawn distance over the zoom-out time, and the wait
        // adds 0.5 s after it.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to",  m_fSpawnDistance, "time", fZoomOutTime, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
        yield return new WaitForSeconds(fZoomOutTime + 0.5f);

        m_WindLabel.gameObject.SetActive(true);
        m_WindIndicator.gameObject.SetActive(m_fWindStrength > 0);
        m_WindText.gameObject.SetActive(true);
        m_WindLabel.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindLabelOffsetY * m_fInchRatio, 0);
        m_WindIndicator.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindIndicatorOffsetY * m_fInchRatio, 0);
        m_WindText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindValueOffsetY * m_fInchRatio, 0);
        m_WindText.Text = "0km";
   
        if (m_fWindStrength > 0) {
            // Influence mode skips the sound and the strength and angle tweens but still waits 2
            // s.
            if (m_iMode != Mode_Influence) {
                PlaySFXSound(m_WindIndicatorSound);
            
                iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to",  m_fWindStrength, "time", 1.0f, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
                iTween.ValueTo(gameObject, iTween.Hash("from", m_fLastWindAngle, "to",  m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
            }
            yield return new WaitForSeconds(2.0f);
        }
        else {
            // With no wind there is only a message-box sound and a shorter 1 s pause.
            PlaySFXSound(m_MessageBoxSound);
            yield return new WaitForSeconds(1.0f);
        }

        iTween.MoveTo(m_DistanceLabel.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(m_DistanceText.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

        iTween.MoveTo(m_WindLabel.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
        if (m_WindIndicator.gameObject.activeSelf) iTween.MoveTo(m_WindIndicator.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(m_WindText.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        // The previous zombie is unloaded only now, once the new one is placed and the camera has
        // returned.
        UnloadLastZombie();

        ShowHud(true);
        UpdateCountLabels();

        if (bShowGrenadeMessage) ShowMessageBox(m_GameInfo.GetLocalizedText("GrenadeTraining"));

        m_Weapon.SetState(ZGWeapon.State_Draw);

        // On the first body-parts zombie, targets are reset and the first body part is chosen. The
        // flag is then cleared so this runs once.
        if (m_bFirstBodyPartsHit && m_iMode == Mode_BodyParts) {
            m_Targets.Reset();
            GoToNextBodyPart();
            m_bFirstBodyPartsHit = false;
        }

        SetState(State_Aiming);

        // The tutorial keeps showing until both the aim and the new-aim tutorials are marked seen.
        if (!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial) {
            if (m_bIsTouch) StartCoroutine_Auto(ShowTutorial(0));
            else StartCoroutine_Auto(ShowTutorial(0));
        }

        // These per-zombie flags are reset last, after aiming begins, so the next shot starts
        // clean.
        m_bFirstZombie = false;
        m_bZombieKilled = false;
        m_bFirstGameModeZombie = false;

        m_bHitLeftArm = false;
        m_bHitRightArm = false;
        m_bHitLeftLeg = false;
        m_bHitRightLeg = false;
        m_bHitTorso = false;

        m_bForceMissVoice = true;
        m_iMissedAShot = false;
    }

    /// <summary>
    /// Both cameras get the same FOV so the background stays aligned with the main view.
    /// </summary>
    public virtual void OnFOVUpdate(float fFOV) {
        m_Camera.fieldOfView = fFOV;
        m_CameraBG.fieldOfView = fFOV;
    }

    public virtual void OnDistanceUpdate(float fDistance) {
        m_DistanceText.Text = Mathf.RoundToInt(fDistance) + "m";
    }
    
    public virtual void OnWindStrengthUpdate(float fWind) {
        m_WindText.Text = Mathf.RoundToInt(fWind) + "km";
    }

    /// <summary>
    /// Iterating a Transform visits its direct children. Each child is tilted -75° on X and spun
    /// about Z to the wind angle.
    /// </summary>
    public virtual void OnWindAngleUpdate(float fAngle) {
        foreach (Transform indicator in m_WindIndicator) {
            Quaternion rotation = indicator.localRotation;
            rotation.eulerAngles = new Vector3(-75, 0, fAngle);
            indicator.localRotation = rotation;
        }
    }

    /// <summary>
    /// Only enabling resets the noise value and strength and captures the base rotation. Disabling
    /// leaves them as they are.
    /// </summary>
    public virtual void DoCameraNoise(bool bDo) {
        m_bDoCameraNoise = bDo;

        if (bDo) {
            m_fCamNoiseValue = 0;
            m_fCamNoiseStrength = 0;
            m_qBaseCamRot = m_Camera.transform.rotation;
        }
    }

    /// <summary>
    /// A non-fire punch uses random ±1 on X and Y. A fire punch uses a fixed (-1, 0, 1). Either
    /// vector is turned into the view's yaw before a 0.5 s punch.
    /// </summary>
    public virtual void PunchCameraPosition(bool bFireShot) {
        Vector3 vPunch = RotateFromViewAngle(new Vector3(
            !bFireShot ? (Random.value <= 0.5f ? 1 : -1) : -1,
            !bFireShot ? (Random.value <= 0.5f ? 1: -1) : 0,
            !bFireShot ? 0 : 1
        ));

        iTween.PunchPosition(m_Camera.gameObject, iTween.Hash("amount", vPunch, "time", 0.5f));
    }

    /// <summary>
    /// Explosion punches are five times larger on X and Y and last 1 s.
    /// </summary>
    public virtual void PunchCameraPositionExplosion() {
        Vector3 vPunch = RotateFromViewAngle(new Vector3(Random.value <= 0.5f ? 5 : -5, Random.value <= 0.5f ? 5 : -5, 0));
        iTween.PunchPosition(m_Camera.gameObject, iTween.Hash("amount", vPunch, "time", 1.0f));
    }

    /// <summary>
    /// Builds a rotation-only matrix (zero translation, unit scale), so the vector is just turned
    /// about world up by -m_fSpawnAngle to match the player's facing.
    /// </summary>
    public virtual Vector3 RotateFromViewAngle(Vector3 vDir) {
        Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.AngleAxis(-m_fSpawnAngle, Vector3.up), new Vector3(1, 1, 1));
        return matrix.MultiplyVector(vDir);
    }

    public virtual void ShowSheet() {
        m_Sheet.SetActive(true);
        
        Vector3 sheetPosition = m_Sheet.transform.position;
        // Starting the sheet at y = -20 makes it rise into view as the tween moves it to 0 over
        // 0.5 s.
        sheetPosition.y = -20;
        m_Sheet.transform.position = sheetPosition;
        
        iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        PlayPaperSound();
    }

    public virtual void PlayPaperSound() {
        // PlayOneShot lets repeated paper or writing sounds overlap instead of cutting each other
        // off.
        m_SFXSoundSource.PlayOneShot(m_PaperSounds[Maths.RandomInt(m_PaperSounds.Length)]);
    }

    public virtual void PlayWritingSound() {
        m_SFXSoundSource.PlayOneShot(m_WritingSounds[Maths.RandomInt(m_WritingSounds.Length)]);
    }

    public virtual void OnMenu() {
        DoOnMenu();
    }

    public virtual void DoOnMenu() {
        // show ad
        if (m_fIntersticialTimer > m_fIntersticialDelay) {
            m_UIManager.LockInput();
            m_BlackScreen.SetActive(true);
            Color blackScreenColor = m_BlackScreen.renderer.material.color;
            blackScreenColor.a = 1;
            m_BlackScreen.renderer.material.color = blackScreenColor;
            
            print("menu request");
            Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
            Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
            Chartboost.cacheInterstitial("default");
            // With no answer from the ad service within 3 s, the timeout gives the menu back.
            StartCoroutine_Auto(TimeoutInterstitial());
            
            m_fIntersticialTimer = 0;
            m_iIntersticialKills = 0;
            m_bDisplayMenuIntersticial = true;
        }
        
        StartCoroutine_Auto(GoToInGameMenu());
    }

    /// <summary>
    /// Hides the tutorial, slides the three buttons to y = -12 in 0.25 s, holsters the weapon, and
    /// switches to the in-game menu state after 0.5 s.
    /// </summary>
    public virtual IEnumerator GoToInGameMenu() {
        StartCoroutine_Auto(ShowTutorial(-1));
        iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
        iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
        iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
        
        m_Weapon.SetState(ZGWeapon.State_Holstered);
        ShowHud(false);
        
        yield return new WaitForSeconds(0.5f);
        StartCoroutine_Auto(SetState(ZGGame.State_InGameMenu, true));
    }

    public virtual void OnResultsMenuRetry() {
        PlayVoiceSound(m_RetryVoices);

        StartCoroutine_Auto(HideSheet());
        // The button is looked up by child name, so the results sheet needs a child called
        // "ButtonRetry" (and "ButtonAbort" below).
        PunchButton(m_SheetResults.transform.Find("ButtonRetry").gameObject);
    }

    public virtual void OnResultsMenuAbort() {
        PlayVoiceSound(m_DoneVoices);
        StartCoroutine_Auto(SetState(ZGGame.State_MainMenu, true));
        PunchButton(m_SheetResults.transform.Find("ButtonAbort").gameObject);
        
        // Only influence mode fades out the wind sound on leaving.
        if (m_iMode == Mode_Influence) StartCoroutine_Auto(StopWind());
    }

    public virtual IEnumerator StopWind() {
        // Fades the wind to silence in 0.2 s, and the matching wait means Stop runs only once the
        // volume has reached 0.
        iTween.AudioTo(m_WindSound.gameObject, iTween.Hash(
            "volume", 0, "time", 0.2f, "easetype", iTween.EaseType.linear
        ));

        yield return new WaitForSeconds(0.2f);
        m_WindSound.Stop();
    }
}
