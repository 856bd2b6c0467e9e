/*
 * Plays each challenge of the Game scene through TestWorld scripts: headshots, limited ammo,
 * influence, body parts, hardcore and grenades, then the achievements sheet and progress that
 * survives a restart. Load resets ZGPlayerInfo, sets it and saves it before the scene loads, so
 * the scene starts from that progress. Load must run before Start, Fire, Shot or Throw, since they
 * read or need game. Start opens a challenge and waits through its hint. Shot fires and then
 * reports what the bullet touches. Throw charges a grenade and waits until it is low enough to
 * land.
 */
using UnityEngine;
using Xunit;

// The challenges, achievements and saved progress of the Game scene, played as the player does.
public class ModesTests : System.IDisposable
{
    /// <summary>
    /// Set by Load, and again after a restart, to the scene's ZGGame script. It is null until Load
    /// runs.
    /// </summary>
    ZGGame game;

    public ModesTests()
    {
        TestWorld.Reset();
    }

    public void Dispose()
    {
        // xUnit calls Dispose after each test, so this check adds to every test's own asserts.
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    static bool Printed(string line)
    {
        return TestWorld.Output.Contains(line);
    }

    // Saves progress at the level given (99 unlocks every challenge; the rating prompt already seen), then starts the scene.
    void Load(int level, bool seenTutorials = true)
    {
        ZGPlayerInfo info = ZGPlayerInfo.GetInstance();
        // Reset comes first so that fields set by an earlier Load in the same test are not saved
        // again.
        info.Reset();
        info.m_iProgressionLevel = level;
        info.m_bSeenRate = true;
        // Passing false leaves the influence tutorials unseen, so the first influenced shot stops
        // in the tutorial.
        info.m_bSeenInfluenceTutorial = info.m_bSeenNewInfluenceTutorial = seenTutorials;
        info.SavePlayerInfo();
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        game = (ZGGame)Scenes.Scripts[0];
    }

    void Start(string challenge)
    {
        // The steps follow the menus: the challenge list, the challenge button, its hint sheet,
        // then a long wait until aiming begins.
        TestWorld.Play("press OnChallenges", "wait 2", "press " + challenge, "wait 1", "press OnHintOK", "wait 20");
    }

    // Aims at the zombie, fires, and reports what the bullet touches once it flies.
    void Fire()
    {
        TestWorld.Play("mouse 512 384", "wait 0.5", "mousedown", "wait 0.2", "mouseup", "wait 0.5");
    }

    void Shot(string part)
    {
        Fire();
        // Names starting with m_ are scene objects such as the ground, and any other name is a
        // part under Zombie/Parts. For example, "zombie_head_angle1" becomes "hit
        // Zombie/Parts/zombie_head_angle1".
        TestWorld.Play("hit " + (part.StartsWith("m_") ? part : "Zombie/Parts/" + part), "wait 20");
    }

    [Fact]
    public void ALockedChallengeRefusesAndHeadShotsEndAtTheFirstShotThatDoesNotKill()
    {
        // At level 0 every challenge is locked: pressing one plays the message box sound and stays
        // on the challenge menu.
        Load(0);
        TestWorld.Play("press OnChallenges", "wait 2", "press OnHeadShots", "wait 1");
        Assert.Equal(ZGGame.State_ChallengesMenu, game.m_iState);
        Assert.True(Printed("sound: m_MessageBoxSound"));
        TestWorld.Play("press OnBack", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);

        Load(99);
        TestWorld.Play("press OnChallenges", "wait 2", "press OnHeadShots", "wait 1");
        Assert.Equal(ZGGame.State_Hint, game.m_iState);
        Assert.Contains(TestWorld.Output, line => line.StartsWith("text Hint: Every shot must kill: one failed shot ends the game."));
        TestWorld.Play("press OnHintOK", "wait 20");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
        Shot("zombie_head_angle1");
        // The head shot counts one zombie and, as the first score, sets a new high score.
        Assert.Equal(1, game.m_iZombies);
        Assert.True(Printed("text m_MessageBox: New high score!"));
        // A torso hit does not kill, so the run ends at once with one headshot. That score is
        // saved both in the score list and as the best.
        Shot("zombie_uppertorso");
        Assert.Equal(ZGGame.State_Results, game.m_iState);
        Assert.True(Printed("text Result: Headshots: 1"));
        Assert.Equal("1", PlayerPrefs.GetString("m_HeadshotsScores"));
        Assert.Equal(1, PlayerPrefs.GetInt("m_iBestHeadshots"));

        TestWorld.Play("press OnResultsMenuRetry", "wait 20");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
        Assert.Equal(0, game.m_iZombies);
        // After Retry the count is back to 0, so a miss on the ground ends this run with 0.
        Shot("m_Ground");
        Assert.True(Printed("text Result: Headshots: 0"));
        TestWorld.Play("press OnResultsMenuAbort", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
    }

    [Fact]
    public void LimitedAmmoSpendsABulletPerShotAndGivesBulletsPerKill()
    {
        Load(99);
        Start("OnLimitedAmmo");
        // Ammo starts at 10. The head kill spends one bullet and gives two, so 10 - 1 + 2 = 11.
        Assert.True(Printed("text m_ValueA: 10"));
        Shot("zombie_head_angle1");
        Assert.Equal(11, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Headshots: 1\\nBullets +2"));
        // The miss spends one bullet (10). The next kill spends one and gives only one, leaving
        // 10.
        Shot("m_Ground");
        Shot("zombie_head_angle1");
        Assert.Equal(10, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Headshots: 2\\nBullets +1"));
        // Torso hits do not kill, so each one spends a bullet until none are left. The results
        // then show the two earlier headshots.
        while (game.m_iBullets > 0)
            Shot("zombie_uppertorso");
        Assert.Equal(ZGGame.State_Results, game.m_iState);
        Assert.True(Printed("text Result: Headshots: 2"));
    }

    [Fact]
    public void InfluenceShowsItsTutorialSteersTheBulletWithoutGravityInAChangingWind()
    {
        Load(99, false);
        Start("OnInfluence");
        Assert.True(Printed("tween AudioTo m_WindSound"));
        Fire();
        Assert.Equal(ZGGame.State_InfluenceTutorial, game.m_iState);
        Assert.True(Printed("frame m_TutorialLabel: 2"));
        // The wind angle is read before D is held, so the check shows that holding D changes it.
        // Holding D also leaves the tutorial for the bullet camera and marks influence as used,
        // and gravity is zero while the bullet flies.
        float wind = game.m_fWindAngle;
        TestWorld.Play("hold D", "wait 0.3");
        Assert.Equal(ZGGame.State_BulletCam, game.m_iState);
        Assert.True(game.m_bUsedInfluence);
        Assert.NotEqual(wind, game.m_fWindAngle);
        Assert.Equal(Vector3.zero, Physics.gravity);
        TestWorld.Play("hit Zombie/Parts/zombie_uppertorso", "release D", "wait 20");
        // The steered torso hit leaves 4 bullets. The head kill that follows keeps 4 and raises
        // the influence level to 1.
        Assert.Equal(4, game.m_iBullets);
        Shot("zombie_head_angle1");
        Assert.Equal(4, game.m_iBullets);
        Assert.Equal(1, game.m_iInfluenceLevel);
    }

    [Fact]
    public void BodyPartsNamesTheTargetPartThatMustBeHitSeenFromThePlayer()
    {
        Load(99);
        Start("OnBodyParts");
        // Target_Head .. Target_RightLeg; the zombie's left side is the player's right.
        string[] parts = { "zombie_head_angle1", "zombie_uppertorso", "zombie_rightupper_arm1/collider",
                           "zombie_leftupper_arm1/collider", "zombie_rightupper_leg/collider", "zombie_leftupper_leg/collider" };
        // The label names a target that is not fixed, so the shots index parts by game.m_iTarget.
        Assert.Contains(TestWorld.Output, line => line.StartsWith("text m_BodyPartLabel: Target: "));
        // Hitting the named part counts one hit and one zombie, and spends a bullet, leaving 5.
        Shot(parts[game.m_iTarget]);
        Assert.Equal(1, game.m_iZombies);
        Assert.Equal(5, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Hits: 1"));
        // Adding 1 modulo 6 always picks another part; for example, target 5 wraps to 0. The
        // off-target shot costs a bullet (4) but adds no zombie.
        Shot(parts[(game.m_iTarget + 1) % 6]);
        Assert.Equal(1, game.m_iZombies);
        Assert.Equal(4, game.m_iBullets);
        // The first hit blew off the target arm; its disabled collider lets the next shot through.
        Shot(parts[ZGGame.Target_RightArm]);
        Assert.True(Printed("cannot hit Zombie/Parts/zombie_leftupper_arm1/collider: its collider is disabled"));
        // A head shot off target kills the zombie without a hit; the next zombie comes.
        Assert.NotEqual(ZGGame.Target_Head, game.m_iTarget);
        Shot(parts[ZGGame.Target_Head]);
        // An off-target kill is not counted, so m_iZombies stays 1.
        Assert.Equal(1, game.m_iZombies);
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
    }

    [Fact]
    public void HardcoreCannotBeSteeredAndABodyHitCostsABullet()
    {
        Load(99);
        Start("OnHardcore");
        // Hardcore starts with 3 bullets. In the next step holding D changes nothing, and the
        // torso hit costs one bullet, leaving 2.
        Assert.True(Printed("text m_ValueA: 3"));
        Fire();
        TestWorld.Play("hold D", "wait 0.3", "hit Zombie/Parts/zombie_uppertorso", "release D", "wait 20");
        Assert.False(game.m_bUsedInfluence);
        Assert.Equal(2, game.m_iBullets);
        // A head kill keeps the count at 2 and counts one zombie.
        Shot("zombie_head_angle1");
        Assert.Equal(2, game.m_iBullets);
        Assert.Equal(1, game.m_iZombies);
    }

    // Throws with the charge held for that long; the grenade bounces where it falls to the ground and explodes.
    void Throw(string charge)
    {
        TestWorld.Play("mouse 512 434", "wait 0.5", "mousedown", "wait " + charge, "mouseup");
        // Waits in 0.03 s steps until the bullet camera is on and the grenade is at a height of
        // 0.3 or lower. Only then do the ground hits land where it falls.
        while (game.m_iState != ZGGame.State_BulletCam || game.m_GrenadeProjectile.transform.position.y > 0.3f)
            TestWorld.Play("wait 0.03");
        // The three ground hits are the bounces, and the long wait covers the explosion.
        TestWorld.Play("hit m_Ground", "hit m_Ground", "hit m_Ground", "wait 25");
    }

    [Fact]
    public void GrenadesAreChargedThrownBounceAndExplodeWithDamageByDistance()
    {
        Load(99);
        Start("OnGrenade");
        // A 0.6 s charge lands close enough to kill. That gives one kill, adds two grenades (6 in
        // all) and sets a first high score.
        Throw("0.6");
        Assert.True(Printed("sound: m_PullSound"));
        Assert.True(Printed("sound: m_GrenadeBounceLoudSound"));
        Assert.True(Printed("sound: m_GrenadeBounceQuietSound"));
        Assert.True(Printed("show m_Explosion"));
        Assert.Equal(1, game.m_iZombies);
        Assert.Equal(6, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Kills: 1\\nGrenades +2"));
        Assert.True(Printed("text m_MessageBox: New high score!"));
        // A 0.1 s charge kills nothing, spends one grenade (5) and sets m_iMissedAShot.
        Throw("0.1");
        Assert.Equal(1, game.m_iZombies);
        Assert.Equal(5, game.m_iBullets);
        Assert.True(game.m_iMissedAShot);
        // Each blast plays the explosion once.
        Assert.Equal(2, TestWorld.Output.FindAll(line => line == "show grenade10").Count);
    }

    // The achievements sheet lists each achievement with its box: frame 0 ticked, 1 empty.
    static void Listed(string name, int checkbox)
    {
        // LastIndexOf reads the newest listing when the sheet has been printed more than once. The
        // checkbox frame line must follow the name line directly.
        int at = TestWorld.Output.LastIndexOf("text Name: " + name);
        Assert.Equal("frame Checkbox: " + checkbox, TestWorld.Output[at + 1]);
    }

    [Fact]
    public void AchievementsAreCompletedInPlayAndListedWithTheirTicks()
    {
        // Hardcore has three bullets, all missed below. The first miss unlocks the achievement,
        // and the third ends the run at the results.
        Load(99);
        Start("OnHardcore");
        TestWorld.Play("press OnMenu", "wait 2", "press OnInGameMenuAchievements", "wait 2");
        Assert.Equal(ZGGame.State_Achievements, game.m_iState);
        Listed("Miss the zombie completely", 1);
        TestWorld.Play("press OnBack", "wait 2");
        Assert.Equal(ZGGame.State_InGameMenu, game.m_iState);
        TestWorld.Play("press OnResume", "wait 2");

        Shot("m_Ground");
        Assert.True(Printed("text m_MessageBox: Achievement unlocked!\\nMiss the zombie completely"));
        Shot("m_Ground");
        Shot("m_Ground");
        TestWorld.Play("press OnResultsMenuAchievements", "wait 2");
        Listed("Miss the zombie completely", 0);
        Listed("Blow off a zombie's jaw", 1);
        TestWorld.Play("press OnBack", "wait 2");
        Assert.Equal(ZGGame.State_Results, game.m_iState);
        TestWorld.Play("press OnResultsMenuAbort", "wait 2", "press OnMainMenuAchievements", "wait 2");
        // At level 99 the main menu's achievements list shows the 20-level achievement already
        // ticked.
        Listed("Complete 20 levels", 0);
        TestWorld.Play("press OnBack", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
    }

    [Fact]
    public void SavedProgressIsBackWhenTheGameStartsAgain()
    {
        Load(99, false);
        // After Load's reset the progression hint is unseen, so Progression shows the hint, a
        // confirmation and the new weapon sheet before aiming.
        TestWorld.Play("press OnProgression", "wait 2", "press OnConfirmationYes", "wait 2");
        Assert.Equal(ZGGame.State_Hint, game.m_iState);
        TestWorld.Play("press OnHintOK", "wait 2", "press OnConfirmationYes", "wait 2", "press OnNewWeaponOK", "wait 20");
        Fire();
        Assert.Equal(ZGGame.State_InfluenceTutorial, game.m_iState);
        // The tutorial is left with W and the shot ends on the ground, so both influence tutorial
        // flags are saved as seen.
        TestWorld.Play("key W", "hit m_Ground", "wait 20");
        // Music is turned off at the main menu so that the restart can check it is still off.
        TestWorld.Play("press OnMenu", "wait 2", "press OnAbort", "wait 2", "press OnMainMenuMusic");
        Start("OnHeadShots");
        Shot("zombie_head_angle1");
        Shot("m_Ground");
        Assert.Equal(ZGGame.State_Results, game.m_iState);

        // Leave the game, start it again.
        Runtime.Reset();
        // Output is cleared so the checks below see only the second start, which reads nothing but
        // what was saved.
        TestWorld.Output.Clear();
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        game = (ZGGame)Scenes.Scripts[0];
        ZGPlayerInfo info = ZGPlayerInfo.GetInstance();
        // 100/100 is level 99 shown one higher. The unticked music box, with no music playing, is
        // the saved option.
        Assert.True(Printed("text m_ValueA: 100/100"));
        Assert.True(Printed("frame CheckboxMusic: 1"));
        Assert.False(Printed("sound: m_Music"));
        Assert.Equal(1, info.m_iBestHeadshots);
        Assert.Equal(1, info.m_HeadshotsScores[0]);
        Assert.True(info.m_bSeenInfluenceTutorial && info.m_bSeenNewInfluenceTutorial);
        TestWorld.Play("press OnMainMenuAchievements", "wait 2");
        Listed("Miss the zombie completely", 0);
        TestWorld.Play("press OnBack", "wait 2", "press OnProgression", "wait 2", "press OnConfirmationYes", "wait 2");
        // With the tutorials saved as seen, progression now goes straight to searching.
        Assert.Equal(ZGGame.State_Searching, game.m_iState);
    }
}
