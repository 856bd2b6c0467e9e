using UnityEngine;
using Xunit;

// The challenges, achievements and saved progress of the Game scene, played as the player does.
public class ModesTests
{
    ZGGame game;

    public ModesTests()
    {
        TestWorld.Reset();
    }

    static bool Printed(string line)
    {
        return TestWorld.Output.Contains(line);
    }

    // Saves progress at the level given (99 unlocks every challenge; the rating prompt already seen), then starts the scene.
    void Load(int level, bool seenTutorials = true)
    {
        ZGPlayerInfo info = ZGPlayerInfo.GetInstance();
        info.Reset();
        info.m_iProgressionLevel = level;
        info.m_bSeenRate = true;
        info.m_bSeenInfluenceTutorial = info.m_bSeenNewInfluenceTutorial = seenTutorials;
        info.SavePlayerInfo();
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        game = (ZGGame)Scenes.Scripts[0];
    }

    void Start(string challenge)
    {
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
        TestWorld.Play("hit " + (part.StartsWith("m_") ? part : "Zombie/Parts/" + part), "wait 20");
    }

    [Fact]
    public void ALockedChallengeRefusesAndHeadShotsEndAtTheFirstShotThatDoesNotKill()
    {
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
        Assert.Equal(1, game.m_iZombies);
        Assert.True(Printed("text m_MessageBox: New high score!"));
        Shot("zombie_uppertorso");
        Assert.Equal(ZGGame.State_Results, game.m_iState);
        Assert.True(Printed("text Result: Headshots: 1"));
        Assert.Equal("1", PlayerPrefs.GetString("m_HeadshotsScores"));
        Assert.Equal(1, PlayerPrefs.GetInt("m_iBestHeadshots"));

        TestWorld.Play("press OnResultsMenuRetry", "wait 20");
        Assert.Equal(ZGGame.State_Aiming, game.m_iState);
        Assert.Equal(0, game.m_iZombies);
        Shot("m_Ground");
        Assert.True(Printed("text Result: Headshots: 0"));
        TestWorld.Play("press OnResultsMenuAbort", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    [Fact]
    public void LimitedAmmoSpendsABulletPerShotAndGivesBulletsPerKill()
    {
        Load(99);
        Start("OnLimitedAmmo");
        Assert.True(Printed("text m_ValueA: 10"));
        Shot("zombie_head_angle1");
        Assert.Equal(11, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Headshots: 1\\nBullets +2"));
        Shot("m_Ground");
        Shot("zombie_head_angle1");
        Assert.Equal(10, game.m_iBullets);
        Assert.True(Printed("text m_MessageBox: Headshots: 2\\nBullets +1"));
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
        float wind = game.m_fWindAngle;
        TestWorld.Play("hold D", "wait 0.3");
        Assert.Equal(ZGGame.State_BulletCam, game.m_iState);
        Assert.True(game.m_bUsedInfluence);
        Assert.NotEqual(wind, game.m_fWindAngle);
        Assert.Equal(Vector3.zero, Physics.gravity);
        TestWorld.Play("hit Zombie/Parts/zombie_uppertorso", "release D", "wait 20");
        Assert.Equal(4, game.m_iBullets);
        Shot("zombie_head_angle1");
        Assert.Equal(4, game.m_iBullets);
        Assert.Equal(1, game.m_iInfluenceLevel);
    }
}
