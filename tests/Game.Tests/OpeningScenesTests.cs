/*
 * Loads each scene that runs before or after the Game scene and checks its printed output, order
 * included, through Line. Chartboost.adAvailable decides whether the launch and exit scenes show
 * an ad or move on. The studio logo and disclaimer tests follow timed steps, so their waits add up
 * to the moments being checked.
 */
using UnityEngine;
using Xunit;

// The scenes before the game, loaded and played as the player does: the launch ad, the studio
// logo, the disclaimer and the exit ad.
public class OpeningScenesTests
{
    public OpeningScenesTests()
    {
        TestWorld.Reset();
    }

    static int Line(string line)
    {
        // IndexOf gives -1 for a missing line, which lets the tests check both absence and order.
        return TestWorld.Output.IndexOf(line);
    }

    [Fact]
    public void LaunchWithoutAnAdGoesStraightToTheLogo()
    {
        Scenes.Load("ChartboostIntro");
        TestWorld.Play("wait 0.2");
        Assert.True(Line("ad asked: default") >= 0);
        Assert.Equal(-1, Line("ad shown default"));
        Assert.True(Line("scene SDFIntro") >= 0);
    }

    [Fact]
    public void LaunchWithAnAdShowsItThenGoesToTheLogo()
    {
        Chartboost.adAvailable = true;
        Scenes.Load("ChartboostIntro");
        TestWorld.Play("wait 0.2");
        // The logo scene's index is the upper bound, so the ad must be shown before the logo scene
        // starts.
        Assert.InRange(Line("ad shown default"), 0, Line("scene SDFIntro"));
    }

    static Transform LogoPart(string path)
    {
        // Paths are looked up under the Parts child of the scene's first script.
        return Scenes.Scripts[0].transform.Find("Parts/" + path);
    }

    [Fact]
    public void StudioLogoLabelsItsButtonPlaysItsClipThenLoadsTheNextIntro()
    {
        ZGGameInfo.GetInstance().SetLanguage(Language.French);
        // SetLocalization after SetLanguage applies French, so the skip button reads Passer.
        ZGGameInfo.GetInstance().SetLocalization();
        Scenes.Load("SDFIntro");
        TestWorld.Play("wait 0.4");
        Assert.True(Line("text control_text: Passer") >= 0);
        Assert.Equal("SMART_BANNER BOTTOM_CENTER", AdMob.banner);
        // At 0.4 s the clip has not started yet; by 0.6 s it has.
        Assert.Equal(-1, Line("sound: SDFIntroMain"));

        TestWorld.Play("wait 0.2");
        Assert.True(Line("sound: SDFIntroMain") >= 0);
        TestWorld.Play("wait 1");
        // The eye part's position is read here and again 0.5 s later, and the check shows it has
        // moved.
        Vector3 eye = LogoPart("sdf_intro_12/Parts/sdf_intro_11").localPosition;
        Assert.NotEqual(-9999f, LogoPart("sdf_intro_8").position.x);
        TestWorld.Play("wait 0.5");
        Assert.NotEqual(eye, LogoPart("sdf_intro_12/Parts/sdf_intro_11").localPosition);

        // The remaining 9 s let the clip finish and the next intro load.
        TestWorld.Play("wait 9");
        Assert.True(Line("load AlvoTorIntro") >= 0);
        Assert.True(Line("scene AlvoTorIntro has no script here") >= 0);
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    [Fact]
    public void StudioLogoSkipsOrLeavesForTheExitAd()
    {
        Scenes.Load("SDFIntro");
        // Skip hides the button and loads the next intro at once. In a second load, Escape goes to
        // the exit ad scene instead.
        TestWorld.Play("wait 1", "press OnSkip");
        Assert.True(Line("hide m_Button") >= 0);
        Assert.True(Line("load AlvoTorIntro") >= 0);

        TestWorld.Output.Clear();
        Scenes.Load("SDFIntro");
        TestWorld.Play("wait 1", "key Escape");
        Assert.True(Line("scene ChartboostOutro") >= 0);
    }

    [Fact]
    public void DisclaimerFadesItsLocalizedTextInAndOutThenLoadsTheIntro()
    {
        Scenes.Load("Disclaimer");
        TestWorld.Play("wait 0.1");
        Assert.True(Line("text m_LoadingLabel: Loading") >= 0);
        Assert.True(Line("text control_text: Skip to Intro") >= 0);
        Assert.True(Line("text control_text: Skip to Game") >= 0);
        Assert.Contains(TestWorld.Output, line => line.StartsWith("text m_DisclaimerText: This game contains violence"));
        SpriteText text = ((Disclaimer)Scenes.Scripts[0]).m_Text;
        // At 0.1 s the text alpha is low while fading in. After 2 s more it is fully shown, and 3
        // s later fully faded. The intro loads only after a further 1.2 s.
        Assert.InRange(text.renderer.material.color.a, 0.01f, 0.2f);

        TestWorld.Play("wait 2");
        Assert.Equal(1f, text.renderer.material.color.a, 3);
        TestWorld.Play("wait 3");
        Assert.Equal(0f, text.renderer.material.color.a, 3);
        Assert.Equal(-1, Line("load Intro"));
        TestWorld.Play("wait 1.2");
        Assert.True(Line("show m_LoadingLabel") >= 0);
        Assert.True(Line("scene Intro has no script here") >= 0);
    }

    [Fact]
    public void DisclaimerButtonsAndEscapeLeaveForTheirScenes()
    {
        Scenes.Load("Disclaimer");
        // Each Load restarts the disclaimer, so every button and Escape is tried from a fresh
        // scene.
        TestWorld.Play("wait 0.5", "press OnSkipDisclaimer", "wait 1");
        Assert.True(Line("load Intro") >= 0);

        Scenes.Load("Disclaimer");
        TestWorld.Play("wait 0.5", "press OnSkipIntro", "wait 1");
        Assert.True(Line("load Game") >= 0);

        Scenes.Load("Disclaimer");
        TestWorld.Play("wait 0.5", "key Escape");
        Assert.True(Line("load ChartboostOutro") >= 0);
    }

    [Fact]
    public void ExitAdQuitsWhenThereIsNoAd()
    {
        Scenes.Load("ChartboostOutro");
        TestWorld.Play("wait 0.2");
        // With no ad, the scene reports none and asks to quit.
        Assert.True(Line("ad none: default") >= 0);
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void ExitAdShowsTheAdOnceThenQuits()
    {
        Chartboost.adAvailable = true;
        Scenes.Load("ChartboostOutro");
        TestWorld.Play("wait 0.2");
        // Assert.Single checks the ad is shown exactly once, and the quit line comes after it.
        Assert.Single(TestWorld.Output, "ad shown default");
        Assert.True(Line("quit") > Line("ad shown default"));
        Assert.True(Runtime.QuitRequested);
    }
}
