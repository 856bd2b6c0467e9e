/*
 * Covers the Game scene's highscores, rating and links, ads, the ending and intro buttons, and
 * leaving. A local HighscoreServer serves the online scores, and static fields switch the ad
 * stubs. The constructor resets TestWorld and clears AdMob.banner so that one test's banner does
 * not reach the next. StartProgression marks every hint and tutorial as seen before pressing
 * Progression, so play goes straight to aiming. Shoot fires from a fixed point and reports a hit
 * after the bullet has flown.
 */
using UnityEngine;
using Xunit;

// Highscores (local and online), rating and links, ads, the intro and ending scenes, and leaving: played as the player does.
public class OnlineTests
{
    public OnlineTests()
    {
        TestWorld.Reset();
        AdMob.banner = null;
    }

    static bool Printed(string line)
    {
        return TestWorld.Output.Contains(line);
    }

    static ZGGame LoadGame()
    {
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        return (ZGGame)Scenes.Scripts[0];
    }

    // Progression at the given level, hints and tutorials already seen, up to the first aim.
    static ZGGame StartProgression(int level)
    {
        // The settings go into the live ZGPlayerInfo after the scene loads and before Progression
        // is pressed.
        ZGGame game = LoadGame();
        ZGPlayerInfo info = ZGPlayerInfo.GetInstance();
        info.m_iProgressionLevel = level;
        info.m_bSeenProgressionHint = info.m_bSeenNewWeapon = true;
        info.m_bSeenAimTutorial = info.m_bSeenFireTutorial = info.m_bSeenInfluenceTutorial = true;
        info.m_bSeenNewAimTutorial = info.m_bSeenNewFireTutorial = info.m_bSeenNewInfluenceTutorial = true;
        TestWorld.Play("press OnProgression", "wait 2", "press OnConfirmationYes", "wait 15");
        return game;
    }

    static void Shoot(string target, float after)
    {
        // The wait is printed with the invariant culture, so 0.5 never turns into "0,5" under
        // another locale.
        TestWorld.Play("mouse 512 300", "wait 1", "mousedown", "wait 0.5", "mouseup", "wait 1", "hit " + target,
                       "wait " + after.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void LocalHighscoresListRanksAndScoresOrNoScoreYet()
    {
        PlayerPrefs.SetInt("Zombieshooter22", 1);
        // Scores are saved as one string split on '|'. They are listed as 7 then 3, with ranks 1)
        // and 2).
        PlayerPrefs.SetString("m_HeadshotsScores", "7|3");
        ZGGame game = LoadGame();
        TestWorld.Play("press OnMainMenuHighscores", "wait 2", "select m_HighscoresModeList 0", "press OnHighscoresModeSelected");
        Assert.Equal(new[] { "text Score: 7", "text Rank: 1)", "text Score: 3", "text Rank: 2)" },
                     TestWorld.Output.FindAll(line => line.StartsWith("text Score") || line.StartsWith("text Rank")));

        // Mode list entry 5 has no saved scores, so the sheet shows the empty message.
        TestWorld.Play("press OnBack", "select m_HighscoresModeList 5", "press OnHighscoresModeSelected");
        Assert.True(Printed("text Message: No scores yet."));
        TestWorld.Play("press OnBack", "press OnBack", "wait 2");
        Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
    }

    [Fact]
    public void ResultsPostTheTypedNameOnlineAndShowTheErrorsWithTheServerDown()
    {
        // The server is stopped in finally, so a failed assert does not leave it running.
        var server = new HighscoreServer(0);
        server.Start();
        try
        {
            ZGGame game = LoadGame();
            // The first post goes to port 1 on the loopback address, where the post fails and the
            // error and retry button show.
            game.m_HSController.m_szBaseURL = "http://127.0.0.1:1/";
            game.m_iMode = ZGGame.Mode_Grenade;
            game.m_iZombies = 4;
            // The results are set up directly, in grenade mode with 4 kills, so the posted score
            // is 4.
            game.SetState(ZGGame.State_Results);
            // The first press, with no name typed, only asks for a name and posts nothing.
            TestWorld.Play("wait 2", "press OnResultsMenuPostScore");
            Assert.True(Printed("text control_text: Enter name"));
            Assert.DoesNotContain("text Message: Posting score...", TestWorld.Output);

            TestWorld.Play("type Bob", "press OnResultsMenuPostScore", "wait 4");
            Assert.True(Printed("text Message: Could not post your score. Please try again."));
            Assert.True(Printed("show ButtonPostScore"));

            // Pointed at the test server, the same press posts again. The table then lists the
            // typed name at rank 1.
            game.m_HSController.m_szBaseURL = server.BaseUrl;
            TestWorld.Output.Clear();
            TestWorld.Play("press OnResultsMenuPostScore", "wait 4");
            Assert.True(Printed("text Message: Score posted!"));
            Assert.Equal(new[] { "text Rank: 1)", "text Name: Bob", "text Score: 4" },
                         TestWorld.Output.FindAll(line => line.StartsWith("text Rank") || line.StartsWith("text Name") || line.StartsWith("text Score")));

            // With the server stopped, loading mode 11's list shows the load error. The second
            // Stop in finally then runs on a stopped server.
            server.Stop();
            TestWorld.Play("press OnBack", "select m_HighscoresModeList 11", "press OnHighscoresModeSelected");
            Assert.True(Printed("text Message: Could not load the scores. Check your connection."));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void RateSheetAtItsLevelAndLinksOpenTheirPages()
    {
        // At level 5 the kill leads to the rate sheet instead of the next zombie. Rating opens the
        // store page and play goes back to searching.
        ZGGame game = StartProgression(5);
        Shoot("Zombie/Parts/zombie_head_angle1", 10);
        Assert.Equal(ZGGame.State_Rate, game.m_iState);
        TestWorld.Play("press OnRateRate", "wait 3");
        Assert.True(Printed("open https://play.google.com/store/apps/details?id=com.example.rangeofthedead"));
        Assert.Equal(ZGGame.State_Searching, game.m_iState);

        TestWorld.Output.Clear();
        TestWorld.Play("press OnMoreGames", "press OnActionShare", "press OnActionLab", "press OnActionQallamath", "press OnActionChinese");
        // The five presses give five opened pages.
        Assert.Equal(5, TestWorld.Output.FindAll(line => line.StartsWith("open http")).Count);
    }

    [Fact]
    public void InterstitialsShowAfterTheirDelayAndTheBannerComesBack()
    {
        // With an ad available and the timer set past its delay, the first shot only asks for an
        // ad. The next shot shows it along with the top banner.
        Chartboost.adAvailable = true;
        ZGGame game = StartProgression(5);
        game.m_fIntersticialTimer = game.m_fIntersticialDelay + 1;
        Shoot("m_Ground", 8);
        Assert.True(Printed("ad asked: default"));
        TestWorld.Output.Clear();
        Shoot("m_Ground", 8);
        Assert.True(Printed("ad shown default"));
        Assert.True(Printed("banner shown BANNER TOP_CENTER"));

        // The menu ad: black screen and locked input until the ad closes; the timeout then finds nothing to undo.
        game.m_fIntersticialTimer = game.m_fIntersticialDelay + 1;
        TestWorld.Output.Clear();
        // Input is locked right after the press and unlocked once the ad closes. The menu is still
        // open afterwards.
        TestWorld.Play("press OnMenu");
        Assert.True(game.m_UIManager.inputLocked);
        TestWorld.Play("wait 4");
        Assert.True(Printed("ad shown default"));
        Assert.True(Printed("banner shown BANNER TOP_CENTER"));
        Assert.True(Printed("log: TIME OUT!"));
        Assert.False(game.m_UIManager.inputLocked);
        Assert.Equal(ZGGame.State_InGameMenu, game.m_iState);
    }

    [Fact]
    public void EndingLockedUntilProgressionIsFinishedThenWatched()
    {
        // Before the last level is won, the ending button loads nothing. The kill at level 99 then
        // loads the ending and saves m_bEverSeenEnding as 1.
        StartProgression(99);
        TestWorld.Play("press OnWatchEnding", "wait 1");
        Assert.DoesNotContain("load Ending", TestWorld.Output);
        Shoot("Zombie/Parts/zombie_head_angle1", 30);
        Assert.True(Printed("load Ending"));
        Assert.Equal(1, PlayerPrefs.GetInt("m_bEverSeenEnding"));

        // In a fresh Game scene the ending and intro buttons load their scenes in the order
        // pressed.
        LoadGame();
        TestWorld.Output.Clear();
        TestWorld.Play("press OnEndingButton", "wait 1", "press OnIntroButton", "wait 1");
        // The scenes have no script here, so the Game scene stays, its black screen and loading label still shown.
        Assert.Equal(new[] { "show m_BlackScreen", "show m_LoadingLabel", "load Ending", "scene Ending has no script here",
                             "load Intro", "scene Intro has no script here" },
                     TestWorld.Output.FindAll(line => line.StartsWith("show m_") || line.StartsWith("load") || line.StartsWith("scene")));
    }

    [Fact]
    public void EscapeLeavesThroughTheOutroWithoutTheBanner()
    {
        // A banner is created first so that Escape has one to remove before the exit ad scene and
        // the quit request.
        AdMob.createBanner("", "", AdMobBanner.SMART_BANNER, AdMobLocation.BOTTOM_CENTER);
        LoadGame();
        TestWorld.Play("key Escape", "wait 1");
        Assert.True(Printed("banner removed"));
        Assert.True(Printed("scene ChartboostOutro"));
        Assert.True(Runtime.QuitRequested);
    }
}
