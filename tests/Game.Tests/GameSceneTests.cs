/*
 * Loads the Game scene, drives it through TestWorld script commands, then checks the printed
 * output lines and the saved PlayerPrefs values. Each test starts from TestWorld.Reset in the
 * constructor, and xUnit builds a new instance of the class for every test. The tests cover the
 * main menu reached from saved progress, the three sound options and the language cycle.
 */
using UnityEngine;
using Xunit;

// The Game scene up to its main menu, loaded and played as the player does.
public class GameSceneTests
{
    public GameSceneTests()
    {
        TestWorld.Reset();
    }

    /// <summary>
    /// Matches one whole output line exactly, not a substring of it.
    /// </summary>
    static bool Printed(string line)
    {
        return TestWorld.Output.Contains(line);
    }

    [Fact]
    public void GameStartsWithSavedProgressAtTheMainMenu()
    {
        PlayerPrefs.SetInt("Zombieshooter22", 1);
        // Saved level 5 is shown as 6/100 below, one past the saved level.
        PlayerPrefs.SetInt("m_iProgressionLevel", 5);
        PlayerPrefs.SetInt("m_bMusic", 1);
        Scenes.Load("Game");
        TestWorld.Play("wait 2", "show");

        Assert.True(Printed("text control_text: Play"));
        Assert.True(Printed("text m_ValueA: 6/100"));
        Assert.True(Printed("tween MoveTo m_Title"));
        Assert.True(Printed("show m_Sheet"));
        Assert.True(Printed("sound: m_Music"));
        Assert.True(Printed("state MainMenu"));
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    [Fact]
    public void MainMenuOptionsToggleTheirCheckboxAndSoundAndAreSaved()
    {
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        // Scenes.Scripts[0] is the scene's ZGGame script. Output is cleared after it so the checks
        // see only the presses.
        var game = (ZGGame)Scenes.Scripts[0];
        TestWorld.Output.Clear();

        // Each press turns its option from on to off. Checkbox frame 1 is the unticked box, and
        // each pref is saved as 0.
        TestWorld.Play("press OnMainMenuMusic", "press OnMainMenuSounds", "press OnMainMenuVoices");
        Assert.True(Printed("sound stopped: m_Music"));
        Assert.True(Printed("frame CheckboxMusic: 1"));
        Assert.True(Printed("frame CheckboxSounds: 1"));
        Assert.True(Printed("frame CheckboxVoices: 1"));
        Assert.Equal(0, PlayerPrefs.GetInt("m_bMusic"));
        Assert.Equal(0, PlayerPrefs.GetInt("m_bSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("m_bVoice"));
        // With sounds off the button's writing sound is no longer heard.
        TestWorld.Output.Clear();
        TestWorld.Play("press OnMainMenuMusic");
        Assert.True(Printed("sound: m_Music"));
        Assert.DoesNotContain(TestWorld.Output, line => line == "sound: m_WritingSounds");
        Assert.True(Printed("frame CheckboxMusic: 0"));
        Assert.Equal(1, PlayerPrefs.GetInt("m_bMusic"));
        // Turning music back on leaves the effects volume at 0, since sounds are still off.
        Assert.Equal(0, game.m_SFXSoundSource.volume);
    }

    [Fact]
    public void MainMenuLanguageCyclesEveryLabelThroughTheFiveLanguages()
    {
        Scenes.Load("Game");
        TestWorld.Play("wait 2");
        // Each press moves every label one language on. The fifth press ends on English, so the
        // check shows the cycle wraps back to the start.
        foreach (string play in new[] { "Jouer", "Jugar", "プレイ", "Играть", "Play" })
        {
            TestWorld.Output.Clear();
            TestWorld.Play("press OnMainMenuLanguage");
            Assert.True(Printed("text control_text: " + play));
        }
        Assert.Equal(Language.English, ZGGameInfo.GetInstance().m_eLanguage);
        Assert.True(Printed("frame Title: 0"));
    }
}
