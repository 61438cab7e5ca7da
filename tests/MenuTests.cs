/*
 * Drives the main menu through text commands passed to Program.Command, then reads panel
 * visibility, the loaded scene name, captured console output and engine flags. Program.Begin
 * starts at the splash screen and ends on MainMenu; only the reload test builds and loads its own
 * scene instead. Waits are in seconds, and checks placed on either side of a deadline pin down
 * when a delayed action fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Utility;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMainMenuWithItsAds()
    {
        Program.Begin();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Get("MainMenu").activeSelf);
        // The ad calls are seen only as lines that SabloSdk prints, which the base class captures
        // from standard output.
        Assert.Contains("SabloSdk: ShowBanner", output.ToString());
        Assert.Contains("SabloSdk: LogScreen(MainMenu)", output.ToString());
    }

    [Fact]
    public void MenuButtonsOpenAndCloseTheirPanels()
    {
        Program.Begin();
        Run("click btn_Play");
        Assert.True(Get("ModePanel").activeSelf);
        Run("click btn_help");
        Assert.True(Get("HelpScreen").activeSelf && AudioListener.pause);
        Run("click help_Back");
        Assert.True(Get("MainMenu").activeSelf && !Get("HelpScreen").activeSelf && !AudioListener.pause);
        Run("click btn_Exit", "click btn_Exit_No");
        Assert.True(Get("MainMenu").activeSelf && !Get("ExitPanel").activeSelf);
        Run("click btn_nothing");
        // Clicking a name that no active script handles prints a message instead of throwing, so
        // the run goes on to the exit check.
        Assert.Contains("no active script has btn_nothing", output.ToString());
        Run("click btn_Exit", "click btn_Exit_Yes");
        Assert.True(Engine.quitting);
    }

    [Theory]
    [InlineData("btn_rate_yes")]
    [InlineData("btn_RateNo")]
    public void EveryEighthVisitAsksForARating(string answer)
    {
        // Seven stored visits make the Begin visit the eighth, which shows the rating panel
        // instead of the menu; either answer returns to the menu.
        Preferences.Instance.RateUs = 7;
        Program.Begin();
        Assert.True(Get("RateUsPanel").activeSelf && !Get("MainMenu").activeSelf);
        Run("click " + answer);
        Assert.True(Get("MainMenu").activeSelf && !Get("RateUsPanel").activeSelf);
    }

    [Fact]
    public void CharacterQueuesItsClipsFromTheSecondOnEachRepeat()
    {
        Program.Begin();
        Run("wait 25");
        Assert.Equal(new[] { "Roar", "Attack", "Roar", "Attack" }, Get<Animation>("Character").queued);
    }

    [Fact]
    public void PressedButtonsTintOrSwapTheirSpriteUntilReleased()
    {
        Program.Begin();
        Run("press BtnPlay", "press BtnHelp");
        Assert.Equal(Color.red, Get<Image>("BtnPlay").color);
        Assert.Equal("help_pressed", Get<Image>("BtnHelp").sprite.name);
        Run("release BtnPlay", "release BtnHelp");
        Assert.Equal(Color.white, Get<Image>("BtnPlay").color);
        Assert.Equal("help", Get<Image>("BtnHelp").sprite.name);
    }

    [Fact]
    public void TimedEntriesActAfterTheirDelays()
    {
        Program.Begin();
        // References are taken before the waits, so a destroyed object then compares equal to null
        // while Glow, which is only deactivated, stays non-null. Flash is gone by 1.1 s, Smoke
        // goes between 1.1 and 2.1 s, and Glow is turned off by 3.1 s.
        GameObject glow = Get("Glow"), smoke = Get("Smoke"), flash = Get("Flash");
        Run("wait 1.1");
        Assert.True(glow.activeSelf && flash == null && smoke != null);
        Run("wait 1");
        Assert.True(smoke == null);
        Run("wait 1");
        Assert.False(glow.activeSelf);
    }

    [Fact]
    public void ReloadLevelEntryLoadsTheSceneAgain()
    {
        // The Reload scene has a single Timers object whose one entry reloads after 1 s; the first
        // instance survives 0.9 s and has been replaced by 1.1 s.
        Engine.Register("Reload", () => new GameObject("Timers").AddComponent<TimedObjectActivator>().entries.entries =
            new[] { new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 1 } });
        Engine.Load("Reload");
        var first = Get("Timers");
        Run("wait 0.9");
        Assert.True(first != null);
        Run("wait 0.2");
        Assert.True(first == null && Get("Timers") != null);
    }
}
