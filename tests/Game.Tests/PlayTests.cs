/*
 * Plays the Game scene's progression mode, weapon switching and in-game menu. The constructor
 * loads the scene, waits 2 s and keeps the ZGGame script and the ZGPlayerInfo instance. So every
 * test starts at the main menu and can change player info before pressing Progression. Shoot fires
 * from the current aim and reports a hit, clicking once more if the shot stops in the influence
 * tutorial. Zombie finds the active spawned zombie among the runtime roots so its animation and
 * damage can be checked.
 */
using UnityEngine;
using Xunit;

// The Game scene played as the player does: progression shots, weapons, the in-game menu.
public class PlayTests
{
    readonly ZGGame game;
    readonly ZGPlayerInfo info;

    public PlayTests()
    {
        TestWorld.Reset();
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        game = (ZGGame)Scenes.Scripts[0];
        info = ZGPlayerInfo.GetInstance();
    }

    static bool Printed(string line)
    {
        return TestWorld.Output.Contains(line);
    }

    static ZGFlashAnimatorZombie Zombie()
    {
        // Only an active clone named Zombie(Clone) counts, so callers must wait until a zombie has
        // spawned.
        GameObject zombie = Runtime.Roots.Find(go => go != null && go.name == "Zombie(Clone)" && go.activeSelf);
        return (ZGFlashAnimatorZombie)zombie.GetComponent(typeof(ZGFlashAnimatorZombie));
    }

    // From aiming: fire, catch up with the bullet, and it touches the object at path.
    void Shoot(string path)
    {
        TestWorld.Play("mousedown", "mouseup", "wait 0.7");
        // A shot in the tutorial stops there, and a second click leaves it so the hit lands in
        // play.
        if (game.m_iState == ZGGame.State_InfluenceTutorial)
            TestWorld.Play("mousedown", "mouseup");
        TestWorld.Play("hit " + path);
    }

    [Fact]
    public void ProgressionFromSavedLevelMissesHitsKillsAndUnlocksLimitedAmmo()
    {
        // Saved level 8 is offered as level 9.
        info.m_iProgressionLevel = 8;
        TestWorld.Play("press OnProgression", "wait 2");
        Assert.True(Printed("text Message: You are at level 9.\\n\\nContinue from this level, or restart from level 1?"));
        TestWorld.Play("press OnConfirmationBack", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
        // The first two starts show the hint, then the new weapons.
        TestWorld.Play("press OnProgression", "wait 2", "press OnConfirmationYes", "wait 2");
        Assert.True(Printed("text Title: How to Play"));
        TestWorld.Play("press OnHintOK", "wait 2", "press OnConfirmationYes", "wait 2");
        Assert.True(Printed("show m_SheetNewWeaponHint"));
        TestWorld.Play("press OnNewWeaponOK", "wait 16");
        // The distance is shown rounded to whole metres and the wind as its raw value. The zombie
        // stands at the spawn distance from the origin.
        Assert.True(Printed("text m_DistanceText: " + Mathf.RoundToInt(game.m_fSpawnDistance) + "m"));
        Assert.True(Printed("text m_WindText: " + game.m_fWindStrength + "km"));
        Assert.Equal(game.m_fSpawnDistance, Zombie().transform.position.magnitude, 3);
        Assert.True(Printed("text m_ValueA: 9/100"));

        // Moving from 512 384 to 600 450 sets the rulers to 29.3 and 33.0 and narrows the camera
        // to the aim field of view.
        TestWorld.Play("mouse 512 384", "wait 0.1", "mouse 600 450", "wait 0.6");
        Assert.True(Printed("show m_Crosshair"));
        Assert.True(Printed("text m_RulerValueH: 29.3"));
        Assert.True(Printed("text m_RulerValueV: 33.0"));
        Assert.Equal(game.m_fAimFOV, game.m_Camera.fieldOfView);

        Shoot("m_Ground");
        Assert.True(Printed("sound: m_GroundHitSounds"));
        TestWorld.Play("wait 2");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);

        // The torso hit plays the rifle torso animation and counts one rifle shot without a kill,
        // so aiming returns.
        Shoot("Zombie/Parts/zombie_uppertorso");
        Assert.True(Printed("show rifle1"));
        Assert.True(Printed("show m_BloodSplashPrefab(Clone)"));
        Assert.Equal("rifle_torso", Zombie().GetCurrentAnim());
        Assert.Equal(1, Zombie().m_TorsoDamageInfo.m_iRifleShots);
        TestWorld.Play("wait 2");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);

        // The head shot takes head health to 0, hides the head and changes the torso frame. The
        // kill moves the shown level from 9 to 10.
        Shoot("Zombie/Parts/zombie_head_angle1");
        TestWorld.Play("wait 0.1");
        Assert.Equal(0, Zombie().m_HeadDamageInfo.m_iHealth);
        Assert.True(Printed("hide zombie_head_angle1"));
        Assert.True(Printed("frame zombie_uppertorso: 1"));
        Assert.True(Printed("text m_ValueA: 10/100"));
        // Reaching level 10 unlocks Limited Ammo, announced after the wait.
        TestWorld.Play("wait 6");
        Assert.True(Printed("text m_MessageBox: Challenge unlocked!\\nLimited Ammo"));
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    [Fact]
    public void WeaponsSwitchToTheBowWhichBendsAsItChargesAndTheGrenadeModeKeepsTheGrenade()
    {
        info.m_iProgressionLevel = 45;
        info.m_bSeenProgressionHint = info.m_bSeenNewWeapon = true;
        // Setting the fully pulled arrow at y -1 gives the bend a known end for the range checked
        // after a 0.5 s pull.
        game.m_Bow.m_PulledPose.m_Arrow.localPosition = new Vector3(0, -1, 0);
        TestWorld.Play("press OnProgression", "wait 2", "press OnConfirmationYes", "wait 16", "mouse 512 100", "wait 0.5");

        // Switching passes through State_SwitchWeapon and back to aiming, and the icons swap.
        TestWorld.Play("press OnSwitchWeapon", "wait 0.5");
        Assert.Equal(ZGGame.State_SwitchWeapon, game.m_iState);
        TestWorld.Play("wait 1");
        Assert.True(Printed("show RifleIcon"));
        Assert.True(Printed("hide BowIcon"));
        Assert.True(Printed("sound: m_BowEquipSound"));
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);

        TestWorld.Play("mouse 512 384", "wait 0.5", "mousedown", "wait 0.5");
        Assert.True(Printed("sound: m_BowPullSound"));
        Assert.InRange(game.m_FireAreaFill.transform.localScale.x, 0.4f, 0.6f);
        Assert.InRange(game.m_Bow.m_ActualPose.m_Arrow.localPosition.y, -0.85f, -0.65f);
        TestWorld.Play("mouseup", "wait 0.3");
        Assert.True(Printed("frame Bullet: 1"));

        // Aborting and then starting the grenade challenge checks that switching weapons there
        // keeps the grenade drawn.
        TestWorld.Play("wait 3", "press OnMenu", "wait 2", "press OnAbort", "wait 3", "press OnChallenges", "wait 2",
                       "press OnGrenade", "wait 2", "press OnHintOK", "wait 16");
        Assert.True(Printed("show GrenadeIcon"));
        TestWorld.Play("press OnSwitchWeapon", "wait 1.5");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
        Assert.True(game.m_Grenade.GetState() != ZGWeapon.State_Holstered);
    }

    [Fact]
    public void InGameMenuPausesSetsItsOptionsAndResumesOrAborts()
    {
        info.m_bSeenProgressionHint = info.m_bSeenNewWeapon = true;
        // Opening the menu holsters the rifle.
        TestWorld.Play("press OnProgression", "wait 16", "mouse 512 100", "wait 0.5", "press OnMenu", "wait 2");
        Assert.Equal(ZGGame.State_InGameMenu, game.m_iState);
        Assert.True(Printed("show m_SheetInGameMenu"));
        Assert.Equal(ZGWeapon.State_Holstered, game.m_Rifle.GetState());

        TestWorld.Output.Clear();
        // The four options turn music, sounds and voices off and move the language to French, seen
        // in the Resume label.
        TestWorld.Play("press OnInGameMenuMusic", "press OnInGameMenuSounds", "press OnInGameMenuVoices", "press OnInGameMenuLanguage");
        Assert.True(Printed("sound stopped: m_Music"));
        Assert.True(Printed("frame CheckboxMusic: 1"));
        Assert.True(Printed("frame CheckboxSounds: 1"));
        Assert.True(Printed("frame CheckboxVoices: 1"));
        Assert.False(info.m_bMusic || info.m_bSound || info.m_bVoice);
        Assert.True(Printed("text control_text: Reprendre"));

        TestWorld.Play("press OnResume", "wait 2");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
        Assert.True(Printed("frame m_LabelA: 5"));
        // The menu opened again while the rifle is still being drawn keeps it holstered.
        TestWorld.Play("press OnMenu", "wait 2", "press OnResume", "wait 0.5", "press OnMenu", "wait 2");
        Assert.Equal(ZGWeapon.State_Holstered, game.m_Rifle.GetState());
        // Abort from the menu goes back to the main menu sheet.
        TestWorld.Play("press OnAbort", "wait 3");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
        Assert.True(Printed("show m_SheetMainMenu"));
    }
}
