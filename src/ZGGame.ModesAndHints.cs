/*
 * Holds the game-side helpers for choosing a mode, explaining it and reacting to menu buttons. It
 * also converts player input into aim and crosshair positions and activates hit decals. Several
 * methods hand state to one another. ShowHint and ShowConfirmation store an id in m_iHint or
 * m_iConfirmation, and the OK, Yes and No handlers later branch on that stored id.
 * UpdateAimingValues writes m_vAimPos, m_fAimX and m_fAimY, which UpdateCrosshair reads, so it
 * must run first in a frame. CheckAchievements and PostLocalScore read and write the counters and
 * score arrays held on m_PlayerInfo.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class ZGGame : DTMonoBehaviour
{
    /// <summary>
    /// Maps a target constant to its localized body-part name by comparing against each Target_
    /// constant in turn; any id that matches none of the six yields an empty string rather than
    /// null.
    /// </summary>
    public virtual string GetTargetName(int iTarget)
    {
        return (iTarget == Target_Head) ? m_GameInfo.GetLocalizedText("Head") :
            (iTarget == Target_Torso) ? m_GameInfo.GetLocalizedText("Torso") :
            (iTarget == Target_LeftArm) ? m_GameInfo.GetLocalizedText("LeftArm") :
            (iTarget == Target_RightArm) ? m_GameInfo.GetLocalizedText("RightArm") :
            (iTarget == Target_LeftLeg) ? m_GameInfo.GetLocalizedText("LeftLeg") :
            (iTarget == Target_RightLeg) ? m_GameInfo.GetLocalizedText("RightLeg") : "";
    }

    /// <summary>
    /// Every mode id below Mode_Grenade counts as a rifle mode and takes its tuning from
    /// m_GameplayParams at the same index. Mode_Grenade and any larger id fall to the grenade
    /// weapon and the single grenade parameter set.
    /// </summary>
    public virtual void SetGameMode(int iMode)
    {
        // The mode is recorded before the weapon and parameters change, so anything those calls
        // read sees the new mode.
        m_iMode = iMode;
        if (m_iMode < Mode_Grenade)
        {
            ZGWeapon rifle = m_Rifle;
            SetWeapon(rifle);
            // Indexed directly by mode id, so m_GameplayParams must hold one entry per rifle mode,
            // in the same order as the Mode_ constants.
            SetGameplayParams(m_GameplayParams[iMode]);
        }
        else
        {
            ZGWeapon grenade = m_Grenade;
            SetWeapon(grenade);
            SetGameplayParams(m_GameplayParamsGrenade);
        }
    }

    /// <summary>
    /// Copies each tuning value from the given set into the game's own fields, so spawning, wind,
    /// gravity and bullet impulse then read from these fields rather than from the set itself.
    /// </summary>
    public virtual void SetGameplayParams(GameplayParams @params)
    {
        m_fMinSpawnDistance = @params.m_fMinSpawnDistance;
        m_fMaxSpawnDistance = @params.m_fMaxSpawnDistance;
        m_fMinWindStrength = @params.m_fMinWindStrength;
        m_fMaxWindStrength = @params.m_fMaxWindStrength;
        m_fInfluenceStrength = @params.m_fInfluenceStrength;
        m_fInfluenceCloseBonus = @params.m_fInfluenceCloseBonus;
        m_fGravity = @params.m_fGravity;
        m_vBulletImpulse = @params.m_vBulletImpulse;
        m_vBulletImpulseMin = @params.m_vBulletImpulseMin;
        m_fWindStrengthRatio = @params.m_fWindStrengthRatio;
    }

    /// <summary>
    /// Activates one pre-placed decal under the hit object, the one nearest the bullet's impact
    /// point. It looks for a "decals" child on the collider first and then on the collider's
    /// parent, and does nothing if neither has one.
    /// </summary>
    public virtual void SpawnDecal(GameObject collider, GameObject bullet)
    {
        Transform decals = collider.transform.Find("decals");
        if (!decals) decals = collider.transform.parent.Find("decals");

        if (!decals) return;

        Transform decalToSpawn = null;
        // Starting sentinel for the nearest-distance search; because the test is a strict
        // less-than, a decal 999999 units or more away is never chosen.
        float minDistance = 999999;

        foreach (Transform child in decals)
        {
            // Decals are split by name prefix: the bow only uses "zarrow" decals, and every other
            // weapon skips them, so the two sets never mix.
            if (m_Weapon != m_Bow && child.name.StartsWith("zarrow")) continue;
            if (m_Weapon == m_Bow && !child.name.StartsWith("zarrow")) continue;

            Vector3 pos = child.position;
            // Flattening the candidate onto the bullet's depth makes the distance depend on x and
            // y only. For example, decals at (0,1) and (0,3) with the bullet at (0,2.5) give 1.5
            // and 0.5, so the second is picked.
            pos.z = bullet.transform.position.z;
            float distance = (pos - bullet.transform.position).magnitude;
            if (distance < minDistance)
            {
                minDistance = distance;
                decalToSpawn = child;
            }
        }

        // If the folder is empty or every child was filtered out, decalToSpawn stays null and
        // nothing is activated.
        if (decalToSpawn) decalToSpawn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the same collider-then-parent lookup for the "decals" folder as SpawnDecal. It turns on
    /// every decal in it except the arrow ones, so a bow hit is never shown here.
    /// </summary>
    public virtual void SpawnAllDecals(GameObject collider)
    {
        Transform decals = collider.transform.Find("decals");
        if (!decals) decals = collider.transform.parent.Find("decals");

        if (!decals) return;

        foreach (Transform child in decals)
        {
            if (child.name.StartsWith("zarrow")) continue;

            child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each stat has three tiers. A tier is completed when its flag in m_completedAchievements is
    /// still false and the stat has reached that tier's threshold. Every line is checked on each
    /// call, so a stat that jumps past several thresholds at once completes all of those tiers in
    /// the same call.
    /// </summary>
    public virtual void CheckAchievements()
    {
        // Convert.ToBoolean turns the stored flag into a bool; only tiers whose flag is still
        // false lead to a CompleteAchievement call.
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots1]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots1Count) CompleteAchievement(ZGAchievement.TotalHeadShots1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots2]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots2Count) CompleteAchievement(ZGAchievement.TotalHeadShots2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots3]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots3Count) CompleteAchievement(ZGAchievement.TotalHeadShots3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence1]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence1Count) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence2]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence2Count) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence3]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence3Count) CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence3);

        // From here, the Best counters drive the per-run tiers, while the Total counters above and
        // below drive the cumulative tiers.
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots1]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots1Count) CompleteAchievement(ZGAchievement.HeadShots1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots2]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots2Count) CompleteAchievement(ZGAchievement.HeadShots2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots3]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots3Count) CompleteAchievement(ZGAchievement.HeadShots3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo1]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo1Count) CompleteAchievement(ZGAchievement.LimitedAmmo1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo2]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo2Count) CompleteAchievement(ZGAchievement.LimitedAmmo2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo3]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo3Count) CompleteAchievement(ZGAchievement.LimitedAmmo3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence1]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence1Count) CompleteAchievement(ZGAchievement.Influence1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence2]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence2Count) CompleteAchievement(ZGAchievement.Influence2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence3]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence3Count) CompleteAchievement(ZGAchievement.Influence3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts1]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts1Count) CompleteAchievement(ZGAchievement.BodyParts1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts2]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts2Count) CompleteAchievement(ZGAchievement.BodyParts2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts3]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts3Count) CompleteAchievement(ZGAchievement.BodyParts3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow1]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow1Count) CompleteAchievement(ZGAchievement.BodyPartsInARow1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow2]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow2Count) CompleteAchievement(ZGAchievement.BodyPartsInARow2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow3]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow3Count) CompleteAchievement(ZGAchievement.BodyPartsInARow3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts1]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts1Count) CompleteAchievement(ZGAchievement.TotalBodyParts1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts2]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts2Count) CompleteAchievement(ZGAchievement.TotalBodyParts2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts3]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts3Count) CompleteAchievement(ZGAchievement.TotalBodyParts3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore1]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore1Count) CompleteAchievement(ZGAchievement.Hardcore1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore2]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore2Count) CompleteAchievement(ZGAchievement.Hardcore2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore3]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore3Count) CompleteAchievement(ZGAchievement.Hardcore3);

        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar1]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar1Count) CompleteAchievement(ZGAchievement.HeadShotsFar1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar2]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar2Count) CompleteAchievement(ZGAchievement.HeadShotsFar2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar3]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar3Count) CompleteAchievement(ZGAchievement.HeadShotsFar3);

        // Progression tiers compare against the stored zero-based progression level, not the
        // one-based level shown to the player elsewhere.
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression1]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression1Count) CompleteAchievement(ZGAchievement.Progression1);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression2]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression2Count) CompleteAchievement(ZGAchievement.Progression2);
        if (!System.Convert.ToBoolean(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression3]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression3Count) CompleteAchievement(ZGAchievement.Progression3);
    }

    /// <summary>
    /// Returns the player's own score array for the mode, not a copy, so changes made by the caller
    /// land in m_PlayerInfo. A mode with no matching branch returns null.
    /// </summary>
    public virtual UnityScript.Lang.Array GetLocalScores(int iMode)
    {
        UnityScript.Lang.Array scores = null;

        if (iMode == Mode_HeadShots) scores = m_PlayerInfo.m_HeadshotsScores;
        else if (iMode == Mode_LimitedAmmo) scores = m_PlayerInfo.m_LimitedAmmoScores;
        else if (iMode == Mode_Influence) scores = m_PlayerInfo.m_InfluenceScores;
        else if (iMode == Mode_Hardcore) scores = m_PlayerInfo.m_HardcoreScores;
        else if (iMode == Mode_BodyParts) scores = m_PlayerInfo.m_BodyPartsScores;
        else if (iMode == Mode_Grenade) scores = m_PlayerInfo.m_GrenadeScores;

        return scores;
    }

    /// <summary>
    /// Records the current zombie count in the mode's local score list. Runs that scored zero or
    /// less are not recorded.
    /// </summary>
    public virtual void PostLocalScore()
    {
        if (m_iZombies <= 0) return;

        UnityScript.Lang.Array scores = GetLocalScores(m_iMode);
        scores.Add(m_iZombies);
        // Sorting ascending and then reversing leaves the list best-first. For example, [30,10]
        // plus 20 becomes [10,20,30] and then [30,20,10].
        scores.Sort();
        scores.Reverse();
    }

    /// <summary>
    /// Builds the how-to-play sheet for one mode from localized lines joined by newlines, with
    /// numeric limits passed to the text lookup as arguments. It remembers the hint id for
    /// OnHintOK, then switches to State_Hint. An id matching no branch leaves both texts null.
    /// </summary>
    public virtual void ShowHint(int iHint)
    {
        m_iHint = iHint;
        string title = null;
        string hint = null;

        /// Progression
        if (m_iHint == Hint_Progression)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            hint

                = m_GameInfo.GetLocalizedText("HintDifficultyLevel")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintInfiniteAmmo")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintAim")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFire")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintInfluence");
        }

        /// Limited Ammo
        else if (m_iHint == Hint_LimitedAmmo)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            // The counts shown here are the same constants the mode's rules refer to, so editing
            // LimitedAmmoModeBullets or the per-kill refunds changes the text automatically.
            hint

                = m_GameInfo.GetLocalizedText("HintNbBullets", LimitedAmmoModeBullets)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintNbBulletsPerHeadshot", BulletsPerKill)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintNbBulletsPerOneShotHeadshot", BulletsPerKillPlus)
                + "\n" +
                m_GameInfo.GetLocalizedText("HintAimShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFireShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintInfluenceShort");
        }

        /// Body Parts
        else if (m_iHint == Hint_BodyParts)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            hint

                = m_GameInfo.GetLocalizedText("HintBodyParts")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintMissesAllowed", BodyPartsModeBullets)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintAimShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFireShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintInfluenceShort");
        }

        /// Influence
        else if (m_iHint == Hint_Influence)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            hint

                = m_GameInfo.GetLocalizedText("HintVaryingWind")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintHighInfluence")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintNoGravity")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintMissesAllowed", InfluenceModeBullets)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintAimShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFireShort")
                + "\n" +
                m_GameInfo.GetLocalizedText("HintInfluenceShort");
        }

        /// Hardcore
        else if (m_iHint == Hint_Hardcore)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            // Unlike the other modes, the Hardcore list has no HintInfluenceShort line.
            hint

                = m_GameInfo.GetLocalizedText("HintNoInfluence")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintMissesAllowed", HardcoreModeBullets)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintAimShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFireShort");
        }

        /// Head Shots
        else if (m_iHint == Hint_Headshots)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");
            hint = m_GameInfo.GetLocalizedText("HintHeadshots") + "\n" + m_GameInfo.GetLocalizedText("HintAimShort") + "\n" + m_GameInfo.GetLocalizedText("HintFireShort") + "\n" + m_GameInfo.GetLocalizedText("HintInfluenceShort");
        }

        /// Grenade
        else if (m_iHint == Hint_Grenade)
        {
            title = m_GameInfo.GetLocalizedText("HintHowToPlay");

            hint

                = m_GameInfo.GetLocalizedText("HintNbGrenades", GrenadeModeGrenades)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintNbGrenadesPerKill", GrenadesPerKill)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintNbGrenadesPerOneShotKill", GrenadesPerKillPlus)
                + "\n"
                + m_GameInfo.GetLocalizedText("HintAimShort")
                + "\n"
                + m_GameInfo.GetLocalizedText("HintFireShort")
                + "\n" +
                m_GameInfo.GetLocalizedText("HintInfluenceShort");
        }

        ((m_SheetHint.transform.Find("Title").GetComponent(typeof(SpriteText))) as SpriteText).Text = title;
        ((m_SheetHint.transform.Find("Hint").GetComponent(typeof(SpriteText))) as SpriteText).Text = hint;
        // The state changes only after both labels are filled, so the sheet never appears with the
        // previous hint's text.
        SetState(State_Hint);
    }

    /// <summary>
    /// Starts the mode whose hint was last shown by ShowHint. If m_iHint matches no hint id, only
    /// the button animation plays.
    /// </summary>
    public virtual void OnHintOK()
    {
        PunchButton(m_SheetHint.transform.Find("ButtonOk").gameObject);

        if (m_iHint == Hint_Progression) OnProgression();
        else if (m_iHint == Hint_LimitedAmmo) OnLimitedAmmo();
        else if (m_iHint == Hint_BodyParts) OnBodyParts();
        else if (m_iHint == Hint_Influence) OnInfluence();
        else if (m_iHint == Hint_Hardcore) OnHardcore();
        else if (m_iHint == Hint_Headshots) OnHeadShots();
        else if (m_iHint == Hint_Grenade) OnGrenade();
    }

    /// <summary>
    /// Dismisses the rating prompt without opening the store link.
    /// </summary>
    public virtual void OnRateIgnore()
    {
        PunchButton(m_SheetRate.transform.Find("ButtonIgnore").gameObject);
        StartCoroutine_Auto(HideSheet());
    }

    /// <summary>
    /// Unlike the ignore path, no button punch is played here; the sheet is hidden and the rating
    /// link is opened.
    /// </summary>
    public virtual void OnRateRate()
    {
        StartCoroutine_Auto(HideSheet());
        OpenRateLink();
    }

    /// <summary>
    /// Only Confirmation_NewProgression has a message; any other id sets the label to null before
    /// the sheet is shown.
    /// </summary>
    public virtual void ShowConfirmation(int iConfirmation)
    {
        m_iConfirmation = iConfirmation;
        string confirmation = null;

        // The level shown is one-based and capped at the last level. With NbProgressionLevels 100,
        // a stored level of 150 gives min(150, 99) + 1 = 100.
        if (iConfirmation == Confirmation_NewProgression) confirmation = m_GameInfo.GetLocalizedText("CurrentProgress", Mathf.Min(m_PlayerInfo.m_iProgressionLevel, (NbProgressionLevels - 1)) + 1) + "\n\n" + m_GameInfo.GetLocalizedText("CurrentProgressHint");

        ((m_SheetConfirmation.transform.Find("Message").GetComponent(typeof(SpriteText))) as SpriteText).Text = confirmation;
        SetState(State_Confirmation);
    }

    /// <summary>
    /// Yes continues from the stored progression level.
    /// </summary>
    public virtual void OnConfirmationYes()
    {
        PunchButton(m_SheetConfirmation.transform.Find("ButtonYes").gameObject);
        if (m_iConfirmation == Confirmation_NewProgression) StartProgressionMode();
    }

    /// <summary>
    /// No discards progression, including the seen-ending flag and the saved spawn parameters. It
    /// does this before StartProgressionMode, so the mode begins from level 0.
    /// </summary>
    public virtual void OnConfirmationNo()
    {
        PunchButton(m_SheetConfirmation.transform.Find("ButtonNo").gameObject);
        if (m_iConfirmation == Confirmation_NewProgression)
        {
            m_PlayerInfo.m_iProgressionLevel = 0;
            m_PlayerInfo.m_bSeenEnding = false;
            m_PlayerInfo.m_bHasPreviousSpawnParams = false;
            StartProgressionMode();
        }
    }

    /// <summary>
    /// Back leaves progress unchanged and returns to whatever state was active before the
    /// confirmation sheet.
    /// </summary>
    public virtual void OnConfirmationBack()
    {
        PunchButton(m_SheetConfirmation.transform.Find("ButtonBack").gameObject);
        HideConfirmation();
    }

    public virtual void HideConfirmation()
    {
        SetState(m_iPreviousState);
    }

    /// <summary>
    /// Tweens the camera field of view from its current value, not a fixed start, so reversing the
    /// zoom in the middle of a tween continues smoothly. OnFOVUpdate receives each intermediate
    /// value over the half-second ease.
    /// </summary>
    public virtual void SetAimZoom(bool bAim)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", m_Camera.fieldOfView, "to", !bAim ? m_fBaseFOV : m_fAimFOV, "time", 0.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
    }

    /// <summary>
    /// Moves m_vAimPos toward the latest input position, either instantly when bForce is set or
    /// eased at rate 10 per frame. It then converts the offset from the press point into stick-like
    /// values in -1..1.
    /// </summary>
    public virtual void UpdateAimingValues(bool bForce)
    {
        if (bForce)
        {
            m_vAimPos.x = m_vNewPos.x;
            m_vAimPos.y = m_vNewPos.y;
        }
        else
        {
            m_vAimPos.x = Maths.DeltaInterpolateTo(m_vAimPos.x, m_vNewPos.x, Time.deltaTime, 10);
            m_vAimPos.y = Maths.DeltaInterpolateTo(m_vAimPos.y, m_vNewPos.y, Time.deltaTime, 10);
        }

        float fMaxAimingX;
        fMaxAimingX = 0.0f;
        float fMaxAimingY;
        fMaxAimingY = 0.0f;

        // Touch input uses its own maximum travel, so the same finger distance can give a
        // different aim strength than a mouse.
        if (m_bIsTouch)
        {
            fMaxAimingX = m_fMaxTouchAimingX;
            fMaxAimingY = m_fMaxTouchAimingY;
        }
        else
        {
            fMaxAimingX = m_fMaxAimingX;
            fMaxAimingY = m_fMaxAimingY;
        }

        // Example: press x 100, aim x 160 and max 120 give 0.5; aim x 300 gives 1.67, which is
        // clamped to 1.
        m_fAimX = Mathf.Clamp(((m_vAimPos.x - m_vPressPos.x) / fMaxAimingX), -1, 1);
        m_fAimY = Mathf.Clamp(((m_vAimPos.y - m_vPressPos.y) / fMaxAimingY), -1, 1);
    }

    /// <summary>
    /// Positions the crosshair from the values UpdateAimingValues just produced, changing only x
    /// and y so its depth is kept.
    /// </summary>
    public virtual void UpdateCrosshair()
    {
        Vector3 vPos;
        vPos = new Vector3();

        Vector3 vWorldPos;
        vWorldPos = new Vector3();

        float fCrosshairX;
        fCrosshairX = 0;

        float fCrosshairY;
        fCrosshairY = 0;

        if (m_bIsTouch)
        {
            // On touch the crosshair is placed by scaling the aim ratio, not by following the
            // finger. For example, aim 0.5 × range 2 × inch ratio 1.5 puts it at x = 1.5.
            fCrosshairX = m_fAimX * m_fRulerBarHRange * m_fInchRatio;
            vPos = m_Crosshair.transform.position;
            vPos.x = fCrosshairX;
            m_Crosshair.transform.position = vPos;

            fCrosshairY = m_fAimY * m_fRulerBarYRange * m_fInchRatio;
            vPos = m_Crosshair.transform.position;
            vPos.y = fCrosshairY;
            m_Crosshair.transform.position = vPos;
        }
        else
        {
            // With a mouse or cursor, the crosshair follows the aim point by projecting its screen
            // pixels through the 2D camera at the near plane.
            vWorldPos = m_Camera2D.ScreenToWorldPoint(new Vector3(m_vAimPos.x, m_vAimPos.y, m_Camera2D.nearClipPlane));
            fCrosshairX = vWorldPos.x;
            vPos = m_Crosshair.transform.position;
            vPos.x = fCrosshairX;
            m_Crosshair.transform.position = vPos;

            fCrosshairY = vWorldPos.y;
            vPos = m_Crosshair.transform.position;
            vPos.y = fCrosshairY;
            m_Crosshair.transform.position = vPos;
        }
    }

    /// <summary>
    /// Compares the one-based progression level with a fixed threshold per mode. For example, a
    /// stored level of 9 becomes 10, which unlocks Limited Ammo but not Grenade at 40. Any mode not
    /// listed, such as progression itself, returns false.
    /// </summary>
    public virtual bool IsGameModeUnlocked(int iMode)
    {
        int level = m_PlayerInfo.m_iProgressionLevel + 1;

        return
            iMode == Mode_LimitedAmmo ? (level >= 10) :
            iMode == Mode_BodyParts ? (level >= 25) :
            iMode == Mode_Influence ? (level >= 50) :
            iMode == Mode_Hardcore ? (level >= 75) :
            iMode == Mode_HeadShots ? (level >= 100) :
            iMode == Mode_Grenade ? (level >= 40) : false;
    }

    /// <summary>
    /// Converts a pixel position to a world position at the given depth. It overwrites the
    /// alignment of the shared m_ScreenPlacement, and that alignment remains in place for its later
    /// users.
    /// </summary>
    public virtual Vector3 GetScreenPos(int x, int y, float z, EZScreenPlacement.HORIZONTAL_ALIGN h, EZScreenPlacement.VERTICAL_ALIGN v)
    {
        m_ScreenPlacement.relativeTo.horizontal = h;
        m_ScreenPlacement.relativeTo.vertical = v;
        Vector3 position = m_ScreenPlacement.ScreenPosToWorldPos(new Vector3(x, y, 0.0f));
        position.z = z;
        return position;
    }

    /// <summary>
    /// Coroutine that switches the tutorial label. When a tutorial is already showing, its running
    /// tween is stopped and the label waits 0.1 s before changing. Passing -1 hides the label.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowTutorial(int iTutorial)
    {
        if (m_iTutorial != -1)
        {
            iTween.Stop(m_TutorialLabel.gameObject);
            yield return new WaitForSeconds(0.1f);
        }

        m_iTutorial = iTutorial;

        m_TutorialLabel.gameObject.SetActive(!(iTutorial == -1));
        // Frames are grouped three per language, so the frame index is language × 3 + tutorial.
        // For example, language 2 with tutorial 1 selects frame 7.
        if (iTutorial != -1) SetSpriteFrame(m_TutorialLabel.gameObject, (UnityBuiltins.parseInt((int)m_GameInfo.m_eLanguage) * 3 + m_iTutorial));
        // The pulse is started even when iTutorial is -1 and the label has just been hidden.
        DoTutorialScalePulse();
    }
}
