    /*
     * Runs ZGGame's shot and menu state machine. After a shot, StartBulletFlight enters a catch-up
     * state: it places the bullet or grenade with gravity zeroed and tweens the camera and skybox
     * onto it. The camera tween's callback, OnCatchUpDone, then moves to the bullet camera or to
     * an influence tutorial. SetState records the previous state, runs any entry work (launch
     * force, list building, result text) and animates the paper sheet, the title and the bottom
     * buttons, first waiting for the old sheet to leave when a sheet was showing. HideSheet and
     * its tween callback, OnSheetDown, close a sheet and choose the next state from the sheet that
     * was closed. ShowHighscores fills the score list from local scores or a '~'-separated web
     * reply, and IsModeDone tests the current mode's end condition.
     */
    using UnityEngine;
    using System;
    using System.Collections;
    using Boo.Lang.Runtime;

    public partial class ZGGame : DTMonoBehaviour
    {
        /// <summary>
        /// Coroutine started once per shot. It only places the projectile and holds it still. The
        /// launch force is applied later, when the camera catch-up tween calls OnCatchUpDone and
        /// that sets State_BulletCam.
        /// </summary>
        public virtual IEnumerator StartBulletFlight()
        {
            Vector3 vDir = default(Vector3);
            float fCatchUpTime = default(float);
            Vector3 vCamOffset = default(Vector3);
            float fChargeRatio = default(float);
            // The one-argument SetState starts the transition coroutine. Its code up to the first
            // yield, including the m_iState change, runs before this line returns.
            SetState(State_CatchUp);
            // Delay before the projectile appears: 0.4 s for the rifle, 0.1 s for any other
            // weapon.
            yield return new WaitForSeconds((!(m_Weapon == m_Rifle)) ? 0.1f : 0.4f);
            m_fBulletTime = 0;
            if (m_Weapon == m_Grenade)
            {
                m_GrenadeProjectile.SetActive(true);
                m_GrenadeLight.gameObject.SetActive(true);
                // Gravity is zeroed for the whole scene so the projectile hangs at its spawn point
                // during catch-up. Entering State_BulletCam restores m_fGravity.
                Physics.gravity = new Vector3(0, 0, 0);
                // The body must be non-kinematic so that the AddForce and AddTorque in
                // State_BulletCam take effect.
                m_GrenadeProjectile.rigidbody.isKinematic = false;
                m_GrenadeProjectile.rigidbody.velocity = Vector3.zero;
                m_GrenadeProjectile.rigidbody.angularVelocity = Vector3.zero;
                // Charge ratio is the time fire was held divided by the weapon's full charge time.
                // For example, 0.5 over 1 gives 0.5, so forward impulse lands halfway between
                // m_vBulletImpulseMin.z and m_vBulletImpulse.z. Mathf.Lerp clamps the ratio to
                // 0..1, so holding past full charge gives the maximum.
                fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
                vDir = new Vector3(m_fAimX * m_vBulletImpulse.x, m_fAimY * m_vBulletImpulse.y, Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
                // Normalized, this vector only sets the spawn point: one unit from m_vBulletPos
                // along the aim, in view space. RotateFromViewAngle then turns it into world
                // space.
                vDir.Normalize();
                m_GrenadeProjectile.transform.position = RotateFromViewAngle(m_vBulletPos + vDir * 1.0f);
                // MovePosition keeps the rigidbody in step with the teleported transform before
                // physics runs.
                m_GrenadeProjectile.rigidbody.MovePosition(m_GrenadeProjectile.transform.position);
                ((DontGoThroughThings)m_GrenadeProjectile.GetComponent(typeof(DontGoThroughThings))).Reset();
                // Catch-up time for the grenade; the bullet uses 0.15 s. The same value also times
                // the flight-sound fade-in at the end.
                fCatchUpTime = 0.1f;
                vCamOffset = RotateFromViewAngle(m_vBulletCamOffset);
                // Only the camera tween carries the oncomplete callback, so OnCatchUpDone fires
                // once. The skybox tween uses the same target and time, so it stays with the
                // camera.
                iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_GrenadeProjectile.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnCatchUpDone"));
                iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_GrenadeProjectile.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
                // Bounce count, timers and the exploded flag start fresh for each throw.
                m_iGrenadeBounce = 0;
                m_fGrenadeTimer = 0;
                m_fGrenadeBounceTime = 0;
                m_bGrenadeExploded = false;
            }else{
                m_Bullet.SetActive(true);
                Physics.gravity = new Vector3(0, 0, 0);
                m_Bullet.rigidbody.velocity = Vector3.zero;
                m_Bullet.rigidbody.angularVelocity = Vector3.zero;
                // The bullet starts with zero x and y scale and grows to m_fBulletScale through
                // the ScaleTo below, over the catch-up time. z stays 1.
                m_Bullet.transform.localScale = new Vector3(0, 0, 1);
                m_Bullet.transform.rotation = m_Camera.transform.rotation;
                // The rifle always fires at full charge (ratio 1); only the bow uses the held
                // time.
                fChargeRatio = 1;
                if (m_Weapon == m_Bow)
                {
                    fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
                }
                vDir = new Vector3(m_fAimX * m_vBulletImpulse.x, m_fAimY * m_vBulletImpulse.y, Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
                vDir.Normalize();
                m_Bullet.transform.position = RotateFromViewAngle(m_vBulletPos + vDir * 1.0f);
                m_Bullet.rigidbody.MovePosition(m_Bullet.transform.position);
                ((DontGoThroughThings)m_Bullet.GetComponent(typeof(DontGoThroughThings))).Reset();
                // Sprite frame 0 is used for the rifle and frame 1 for the bow.
                SetSpriteFrame(GetPackedSprite(m_Bullet, "Bullet").gameObject, (m_Weapon == m_Rifle) ? 0 : 1);
                fCatchUpTime = 0.15f;
                vCamOffset = RotateFromViewAngle(m_vBulletCamOffset);
                iTween.ScaleTo(m_Bullet.gameObject, iTween.Hash("scale", new Vector3(m_fBulletScale, m_fBulletScale, 1) , "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
                iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_Bullet.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnCatchUpDone"));
                iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_Bullet.transform.position + vCamOffset, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
                PlaySFXSound(m_CatchUpSound);
            }
            // The flight sound starts silent and fades up to volume 1 over the catch-up time, so
            // it swells as the camera arrives.
            m_BulletSound.Play();
            m_BulletSound.volume = 0;
            iTween.AudioTo(m_BulletSound.gameObject, iTween.Hash("volume", 1, "time", fCatchUpTime, "easetype", iTween.EaseType.easeInQuad));
        }

        /// <summary>
        /// Called by iTween when the camera catch-up finishes. Until both influence tutorial flags
        /// are set, it shows tutorial 2 and enters State_InfluenceTutorial. It sets both flags
        /// together, so this branch is taken at most once per PlayerInfo. Otherwise it goes
        /// straight to State_BulletCam.
        /// </summary>
        public virtual void OnCatchUpDone()
        {
            if ((!m_PlayerInfo.m_bSeenInfluenceTutorial || !m_PlayerInfo.m_bSeenNewInfluenceTutorial))
            {
                if (m_bIsTouch)
                {
                    StartCoroutine_Auto(ShowTutorial(2));
                }else{
                    StartCoroutine_Auto(ShowTutorial(2));
                }
                m_PlayerInfo.m_bSeenInfluenceTutorial = true;
                m_PlayerInfo.m_bSeenNewInfluenceTutorial = true;
                SetState(State_InfluenceTutorial);
            }else{
                SetState(State_BulletCam);
            }
            UpdateState();
        }

        /// <summary>
        /// Fire-and-forget wrapper, so callers cannot wait for the transition's delayed sheet
        /// animations.
        /// </summary>
        public virtual void SetState(int iState)
        {
            StartCoroutine_Auto(SetState(iState, true));
        }

        /// <summary>
        /// Main transition. The order is: record states, run entry actions, swap sheets, set
        /// buttons and panels. When the previous state was a sheet, the sheet swap waits 0.2 s and
        /// then 0.3 s, so every step after it runs about half a second later. Later steps read both
        /// the iState argument and the shared m_iState field.
        /// </summary>
        public virtual IEnumerator SetState(int iState, bool bTransition)
        {
            int i = default(int);
            Vector3 vDir = default(Vector3);
            float fChargeRatio = default(float);
            // OnSheetDown reads m_iPreviousState later, and the sheet-closing block below tests
            // it.
            m_iPreviousState = m_iState;
            m_iState = iState;
            if (m_iState == State_BulletCam)
            {
                if (m_Weapon == m_Grenade)
                {                    
                    // Same charge ratio as in StartBulletFlight, but vDir is not normalized here.
                    // Its full length is the force applied.
                    fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
                    vDir = new Vector3(m_fAimX * m_vBulletImpulse.x, m_fAimY * m_vBulletImpulse.y, Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
                    vDir = RotateFromViewAngle(vDir);
                    m_GrenadeProjectile.rigidbody.AddForce(vDir);
                    // The spin uses a random z torque from the integer overload of Random.Range,
                    // so values run from -10 to 9.
                    m_GrenadeProjectile.rigidbody.AddTorque(RotateFromViewAngle(new Vector3(60, 0, UnityEngine.Random.Range(-10, 10))));
                    // Gravity returns only now, so the arc starts from the point where the camera
                    // caught up.
                    Physics.gravity = new Vector3(0, m_fGravity, 0);
                    m_bFollowingBullet = true;
                }else{
                    fChargeRatio = 1;
                    if (m_Weapon == m_Bow)
                    {
                        fChargeRatio = m_fFireTime / m_Weapon.m_fFireTime;
                    }
                    vDir = new Vector3(m_fAimX * m_vBulletImpulse.x, m_fAimY * m_vBulletImpulse.y, Mathf.Lerp(m_vBulletImpulseMin.z, m_vBulletImpulse.z, fChargeRatio));
                    vDir = RotateFromViewAngle(vDir);
                    m_Bullet.rigidbody.AddForce(vDir);
                    // In influence mode, bullets keep the zero gravity set in StartBulletFlight
                    // and fly straight.
                    if (m_iMode != Mode_Influence)
                    {
                        Physics.gravity = new Vector3(0, m_fGravity, 0);
                    }
                    m_bFollowingBullet = true;
                }
            }else if (m_iState == State_BackToAiming) {
                m_Weapon.Reset(m_bZombieKilled);
                // A shot that killed, hit and touched nothing gets the fast sound and a 0.5 s
                // return. Any contact gives the normal sound and 1 s.
                PlaySFXSound((!m_bZombieKilled && !m_bZombieHit && !m_bZombieTouched) ? m_BackToAimingFastSound : m_BackToAimingSound);
                float fBackTime = (!m_bZombieKilled && !m_bZombieHit && !m_bZombieTouched) ? 0.5f : 1f;
                // The grenade has no bullet sprite to shrink.
                if (m_Weapon != m_Grenade)
                {
                    iTween.ScaleTo(m_Bullet.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
                }
                // The camera returns to its stored aiming position, and OnBackToAimingDone fires
                // when the tween ends. The skybox follows with the same timing.
                iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_vCameraPos, "time", fBackTime, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnBackToAimingDone"));
                iTween.MoveTo(m_SkyBox, iTween.Hash("position", m_vCameraPos, "time", fBackTime, "easetype", iTween.EaseType.easeInQuad));
            }else if (m_iState == State_Searching) {
                if (m_iMode == Mode_Progression)
                {
                    // Clamps the stored level to the last index. With 10 levels, a stored 10
                    // becomes 9 and the message shows "10/10".
                    m_PlayerInfo.m_iProgressionLevel = Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1);
                    ShowMessageBox(m_GameInfo.GetLocalizedText("Difficulty") + "\n" + (m_PlayerInfo.m_iProgressionLevel + 1) + "/" + NbProgressionLevels);
                }
                m_bWaitForSearchZombie = true;
            }
            // The title comes down only for these seven menu sheets, to y 6, or 7.5 on tablets.
            // Every other state, including the Hint, Rate and NewWeaponHint sheets, sends it to y
            // 17.
            if (m_iState == State_MainMenu || m_iState == State_ChallengesMenu || m_iState == State_InGameMenu || m_iState == State_Achievements || m_iState == State_Highscores || m_iState == State_Results || m_iState == State_Confirmation)
            {
                iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, (!m_bIsTablet) ? 6 : 7.5f, m_Title.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
            }else{
                iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, 17, m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
            }
            // Closing a previous sheet: buttons are disabled, and after 0.2 s the sheet slides to
            // y -29, the same target HideSheet uses. If another sheet follows, the camera tilts 2
            // degrees on x, which the RotateTo below resets. The 0.3 s wait lets the slide finish
            // before the next sheet rises.
            if (IsSheetState(m_iPreviousState))
            {
                PlayWritingSound();
                PlayPaperSound();
                EnableButtons(false, m_iPreviousState);
                yield return new WaitForSeconds(0.2f);
                iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, -29, m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
                if (IsSheetState(m_iState))
                {
                    iTween.RotateAdd(m_Camera.gameObject, iTween.Hash("amount", new Vector3(2, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
                }
                yield return new WaitForSeconds(0.3f);
            }
            if (IsSheetState(m_iState))
            {
                PlayPaperSound();
                m_Sheet.gameObject.SetActive(true);
                float fSheetY = (!m_bIsTablet) ? -11.3f : -10.3f;
                // The sheet rises over 0.5 s and calls OnSheetUp when done. At the same time the
                // camera's x rotation goes back to 0.
                iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, fSheetY, m_Sheet.transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "OnSheetUp"));
                iTween.RotateTo(m_Camera.gameObject, iTween.Hash("rotation", new Vector3(0, m_Camera.transform.rotation.eulerAngles.y, m_Camera.transform.rotation.eulerAngles.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
            }
            // Both menu panels get their local x reset to 0 on every transition, whatever state is
            // entered.
            Vector3 vMainMenuPos = m_SheetMainMenu.transform.localPosition;
            vMainMenuPos.x = 0;
            m_SheetMainMenu.transform.localPosition = vMainMenuPos;
            Vector3 vInGameMenuPos = m_SheetInGameMenu.transform.localPosition;
            vInGameMenuPos.x = 0;
            m_SheetInGameMenu.transform.localPosition = vInGameMenuPos;
            // Ten sheet panels; only the one matching iState stays active. A non-sheet state
            // deactivates all ten.
            m_SheetMainMenu.gameObject.SetActive(iState == State_MainMenu);
            m_SheetChallengesMenu.gameObject.SetActive(iState == State_ChallengesMenu);
            m_SheetInGameMenu.gameObject.SetActive(iState == State_InGameMenu);
            m_SheetAchievements.gameObject.SetActive(iState == State_Achievements);
            m_SheetHighscores.gameObject.SetActive(iState == State_Highscores);
            m_SheetResults.gameObject.SetActive(iState == State_Results);
            m_SheetHint.gameObject.SetActive(iState == State_Hint);
            m_SheetRate.gameObject.SetActive(iState == State_Rate);
            m_SheetNewWeaponHint.gameObject.SetActive(iState == State_NewWeaponHint);
            m_SheetConfirmation.gameObject.SetActive(iState == State_Confirmation);
            if (iState == State_MainMenu)
            {
                UpdateMainMenuOptions();
            }else if (iState == State_InGameMenu) {
                UpdateInGameMenuOptions();
            }
            // The bottom buttons and the weapon indicator are always activated. Only State_Aiming
            // tweens them to y -9; every other state sends them to y -12.
            m_ButtonMenu.gameObject.SetActive(true);
            m_ButtonSwitchWeapon.gameObject.SetActive(true);
            m_WeaponIndicator.gameObject.SetActive(true);
            UpdateWeaponIndicator();
            if (m_iState == State_Aiming)
            {
                iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("position", new Vector3(m_ButtonMenu.transform.position.x, -9, m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new Vector3(m_ButtonSwitchWeapon.transform.position.x, -9, m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("position", new Vector3(m_WeaponIndicator.transform.position.x, -9, m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
                // The rifle and the bow have parameter tables indexed by mode; the grenade has a
                // single set.
                if (m_Weapon == m_Rifle)
                {
                    SetGameplayParams(m_GameplayParams[m_iMode]);
                }else if (m_Weapon == m_Bow) {
                    SetGameplayParams(m_GameplayParamsBow[m_iMode]);
                }else{
                    SetGameplayParams(m_GameplayParamsGrenade);
                }
            }else{
                iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("position", new Vector3(m_ButtonMenu.transform.position.x, -12, m_ButtonMenu.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("position", new Vector3(m_ButtonSwitchWeapon.transform.position.x, -12, m_ButtonSwitchWeapon.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
                iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("position", new Vector3(m_WeaponIndicator.transform.position.x, -12, m_WeaponIndicator.transform.position.z), "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
            }
            if ((iState == State_MainMenu))
            {
                // The ending lock stays visible until the player has seen the ending.
                m_SheetMainMenu.transform.Find("EndingLock").gameObject.SetActive(!m_PlayerInfo.m_bEverSeenEnding);
            }else if (iState == State_ChallengesMenu) {
                // Each challenge lock is shown while its mode is still locked.
                m_SheetChallengesMenu.transform.Find("LimitedAmmoLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_LimitedAmmo));
                m_SheetChallengesMenu.transform.Find("BodyPartsLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_BodyParts));
                m_SheetChallengesMenu.transform.Find("InfluenceLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_Influence));
                m_SheetChallengesMenu.transform.Find("HardcoreLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_Hardcore));
                m_SheetChallengesMenu.transform.Find("HeadshotsLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_HeadShots));
                m_SheetChallengesMenu.transform.Find("GrenadeLock").gameObject.SetActive(!IsGameModeUnlocked(Mode_Grenade));
                // These hint flags are cleared every time the challenges menu opens.
                m_bSeenLimitedAmmoHint = false;
                m_bSeenBodyPartsHint = false;
                m_bSeenInfluenceHint = false;
                m_bSeenHardcoreHint = false;
                m_bSeenHeadshotsHint = false;
                m_bSeenGrenadeHint = false;
            }else if (iState == State_Achievements) {
                // The list is rebuilt from scratch on each entry, one item per achievement index
                // from 0 to ZGAchievement.Max - 1.
                m_AchievementsList.ClearList(true);
                m_AchievementsList.ScrollListTo(0);
                i = 0;
                while (i < ZGAchievement.Max)
                {
                    UIListItemContainer achievementItem = (UIListItemContainer) UnityEngine.Object.Instantiate(m_AchievementItemPrefab);
                    m_GameInfo.SetLocalizedFont((SpriteText)achievementItem.transform.Find("Name").GetComponent(typeof(SpriteText)));
                    // Hints are coerced to string through the Boo runtime when they are not
                    // strings already.
                    object hint = ZGAchievement.m_Hints[i];
                    if (!(hint is string))
                        hint = RuntimeServices.Coerce(hint, typeof(string));
                    ((SpriteText)achievementItem.transform.Find("Name").GetComponent(typeof(SpriteText))).Text = (string)hint;
                    // Checkbox frame 0 marks a completed achievement and frame 1 an open one.
                    SetSpriteFrame(achievementItem.transform.Find("Checkbox").gameObject, (RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[i])) ? 0 : 1);
                    m_AchievementsList.AddItem(achievementItem);
                    i = i + 1;
                }
            }else if (iState == State_Highscores) {
                m_bHighscoreListReady = true;
                // A true m_bDirectOnlineScore opens the score list directly (bMenu false) instead
                // of the mode menu. The flag is consumed here, so the next visit shows the menu.
                StartCoroutine_Auto(ShowHighscores(!m_bDirectOnlineScore));
                m_bDirectOnlineScore = false;
            }else if (iState == State_Results) {
                SpriteText resultSpriteText = (SpriteText) m_SheetResults.transform.Find("Result").GetComponent(typeof(SpriteText));
                // m_iZombies is shown as hits in body-parts mode, kills in grenade mode and
                // headshots in every other mode.
                if (m_iMode == Mode_BodyParts)
                {
                    m_GameInfo.SetLocalizedText(resultSpriteText, "ResultHits", m_iZombies);
                }else if (m_iMode == Mode_Grenade) {
                    m_GameInfo.SetLocalizedText(resultSpriteText, "ResultKills", m_iZombies);
                }else{
                    m_GameInfo.SetLocalizedText(resultSpriteText, "ResultHeadshots", m_iZombies);
                }
                // The name field and post button appear only while the score is unposted and above
                // zero. The message appears once the score is posted.
                m_SheetResults.transform.Find("Name").gameObject.SetActive((!m_bScorePosted && m_iZombies > 0));
                m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActive((!m_bScorePosted && m_iZombies > 0));
                m_SheetResults.transform.Find("Message").gameObject.SetActive(m_bScorePosted);
            }
            if (m_bIsTouch)
            {
                // On touch devices, the aim area is live only while aiming. The influence area is
                // live only during bullet cam or the influence tutorial, and never in hardcore.
                // The arrow is hidden on every transition.
                m_AimArea.SetActive(iState == State_Aiming);
                m_InfluenceArea.SetActive((iState == State_BulletCam || iState == State_InfluenceTutorial) && m_iMode != Mode_Hardcore);
                m_InfluenceArrow.SetActive(false);
            }
        }

        /// <summary>
        /// With bMenu true, it shows only the mode list and ends. With false, it shows the ranked
        /// list for m_iHighscoreMode from local storage or the online source chosen by
        /// m_bHighscoreModeLocal.
        /// </summary>
        public virtual IEnumerator ShowHighscores(bool bMenu)
        {
            int i = default(int);
            @String szName = null;
            @String szScore = null;
            UIListItemContainer highscoreItem = null;
            m_bHighscoresMenu = bMenu;
            m_HighscoresModeList.gameObject.SetActive(bMenu);
            m_HighscoresList.gameObject.SetActive(!bMenu);
            // The old rows and message are cleared first, so every call draws a fresh list.
            m_HighscoresList.ClearList(true);
            m_HighscoresList.ScrollListTo(0);
            ((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = string.Empty;
            if (!bMenu)
            {
                if (m_bHighscoreModeLocal)
                {
                    UnityScript.Lang.Array scores = GetLocalScores(m_iHighscoreMode);
                    if (scores.length > 0)
                    {
                        for (i = 0; i < scores.length; i++)
                        {
                            // Each local score is turned into text, and ranks are 1-based, for
                            // example "1)".
                            szScore = string.Empty + scores[i];
                            highscoreItem = (UIListItemContainer) UnityEngine.Object.Instantiate(m_HighscoreLocalItemPrefab);
                            ((SpriteText)highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText))).Text = szScore;
                            ((SpriteText)highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText))).Text = i + 1 + ")";
                            m_HighscoresList.AddItem(highscoreItem);
                        }
                    }else{
                        m_GameInfo.SetLocalizedText((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)), "NoScoreYet");
                    }
                }else{
                    m_GameInfo.SetLocalizedText((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)), "LoadingScores");
                    m_HSController.getScores(m_iHighscoreMode);
                    // Yielding the WWW object suspends this coroutine until the request completes.
                    // After that, error or text can be read.
                    yield return m_HSController.m_www;
                    if (!String.IsNullOrEmpty(m_HSController.m_www.error))
                    {
                        PlaySFXSound(m_ErrorSound);
                        m_GameInfo.SetLocalizedText((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)), "LoadingScoresError");
                    }else{
                        ((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = string.Empty;
                        @String szHighscores = m_HSController.m_www.text;
                        // The reply alternates name and score fields. For example, "A~12~B~9"
                        // splits into 4 fields, giving 2 rows: "1) A 12" and "2) B 9". Integer
                        // division drops an odd trailing field. A reply with no '~' yields one
                        // field and shows NoScoreYet.
                        @String[] szFields = szHighscores.Split(new char[] {
                            "~"[0]
                        });
                        if ((szFields.Length > 1))
                        {
                            for (i = 0; i < szFields.Length / 2; i++)
                            {
                                szName = szFields[i * 2 + 0];
                                szScore = szFields[i * 2 + 1];
                                highscoreItem = (UIListItemContainer) UnityEngine.Object.Instantiate(m_HighscoreItemPrefab);
                                ((SpriteText)highscoreItem.transform.Find("Rank").GetComponent(typeof(SpriteText))).Text = i + 1 + ")";
                                ((SpriteText)highscoreItem.transform.Find("Name").GetComponent(typeof(SpriteText))).Text = szName;
                                ((SpriteText)highscoreItem.transform.Find("Score").GetComponent(typeof(SpriteText))).Text = szScore;
                                m_HighscoresList.AddItem(highscoreItem);
                            }
                        }else{
                            m_GameInfo.SetLocalizedText((SpriteText)m_SheetHighscores.transform.Find("Message").GetComponent(typeof(SpriteText)), "NoScoreYet");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// List-selection callback. It reads the mode and the local/online choice from the
        /// HighscoresMode component on the chosen item, then redraws in list view.
        /// </summary>
        public virtual void OnHighscoresModeSelected()
        {
            HighscoresMode highscoresMode = (HighscoresMode) m_HighscoresModeList.SelectedItem.gameObject.GetComponent(typeof(HighscoresMode));
            m_iHighscoreMode = highscoresMode.m_iMode;
            m_bHighscoreModeLocal = highscoresMode.m_bLocal;
            PlayWritingSound();
            StartCoroutine_Auto(ShowHighscores(false));
        }

        public virtual void OnMoreGames()
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio");
        }

        /// <summary>
        /// Closes the current sheet without naming a target. It saves the sheet as m_iPreviousState
        /// and sets State_SheetDown directly, so SetState's entry actions do not run. After 0.2 s
        /// the sheet slides down, and the tween calls OnSheetDown to choose what follows.
        /// </summary>
        public virtual IEnumerator HideSheet()
        {
            m_iPreviousState = m_iState;
            iTween.MoveTo(m_Title, iTween.Hash("position", new Vector3(m_Title.transform.position.x, 17, m_Title.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
            PlayWritingSound();
            PlayPaperSound();
            EnableButtons(false, m_iState);
            m_iState = State_SheetDown;
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("position", new Vector3(m_Sheet.transform.position.x, -29, m_Sheet.transform.position.z), "time", 0.2f, "easetype", iTween.EaseType.easeInQuad, "oncompletetarget", gameObject, "oncomplete", "OnSheetDown"));
        }

        /// <summary>
        /// Called by iTween when the sheet is down; the next state depends on the sheet that was
        /// closed. Closing the in-game menu resumes play: the weapon draws, tutorial 0 shows until
        /// the aim tutorial flags are set, then Aiming and the HUD follow. Closing Rate goes to
        /// Searching. Any other sheet starts the game mode and enters Searching 0.5 s later.
        /// </summary>
        public virtual IEnumerator OnSheetDown()
        {
            if (m_iPreviousState == State_InGameMenu)
            {
                m_Weapon.SetState(ZGWeapon.State_Draw);
                if ((!m_PlayerInfo.m_bSeenAimTutorial || !m_PlayerInfo.m_bSeenNewAimTutorial))
                {
                    if (m_bIsTouch)
                    {
                        StartCoroutine_Auto(ShowTutorial(0));
                    }else{
                        StartCoroutine_Auto(ShowTutorial(0));
                    }
                }
                SetState(State_Aiming);
                ShowHud(true);
            }else if (m_iPreviousState == State_Rate) {
                SetState(State_Searching);
            }else{
                StartGameMode();
                yield return new WaitForSeconds(0.5f);
                SetState(State_Searching);
            }
        }

        /// <summary>
        /// Ten states use the paper sheet: the seven title-lowering menu states plus Hint, Rate and
        /// NewWeaponHint.
        /// </summary>
        public virtual bool IsSheetState(int iState)
        {
            return iState == State_MainMenu || iState == State_ChallengesMenu || iState == State_InGameMenu || iState == State_Achievements || iState == State_Results || iState == State_Highscores || iState == State_Hint || iState == State_Rate || iState == State_NewWeaponHint || iState == State_Confirmation;
        }

        /// <summary>
        /// Progression ends when the level reaches NbProgressionLevels, one past the last index
        /// used for display. The ammo modes end at zero bullets. Headshots mode ends on the first
        /// shot that kills nothing. Any other mode never reports done.
        /// </summary>
        public virtual bool IsModeDone()
        {
            if (m_iMode == Mode_Progression)
            {
                return m_PlayerInfo.m_iProgressionLevel == NbProgressionLevels;
            }else if (m_iMode == Mode_LimitedAmmo || m_iMode == Mode_Hardcore || m_iMode == Mode_BodyParts || m_iMode == Mode_Influence || m_iMode == Mode_Grenade) {
                return m_iBullets == 0;
            }else if (m_iMode == Mode_HeadShots) {
                return !m_bZombieKilled;
            }
            return false;
        }
    }
