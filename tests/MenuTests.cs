/*
 * Drives the MainMenu and credits scenes through screen-coordinate clicks via Scenes.click. The
 * tests check the loaded level name, GameSettings flags, MainGUI.helpRef, drawn texture names and
 * audio sources. The same coordinates act differently depending on state: while a help page is
 * shown, clicks page through help instead of reaching the buttons beneath.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reloads MainMenu every time, so a level loaded by the previous click does not carry over.
    /// The extra frame lets the menu draw once before the click lands.
    /// </summary>
    private static string clickInMenu(float x, float y)
    {
        Scenes.load("MainMenu");
        Player.Frame(0.02f);
        Scenes.click(x, y);
        return Application.loadedLevelName;
    }

    [Fact]
    public void buttonsLoadTheirScenesOrQuitAndLockedLevelsIgnoreClicks()
    {
        Assert.Equal("tutorial", clickInMenu(200, 280));
        Assert.Equal("level1", clickInMenu(310, 190));
        Assert.Equal("credits", clickInMenu(380, 440));
        // These level buttons stay put because Scenes.load resets every unlock flag to false, so
        // clicks on locked levels leave MainMenu loaded.
        Assert.Equal("MainMenu", clickInMenu(490, 170));
        Assert.Equal("MainMenu", clickInMenu(400, 100));
        Assert.Equal("MainMenu", clickInMenu(330, 30));
        clickInMenu(560, 440);
        // Quitting is observed through the log rather than by ending the run.
        Assert.Contains("Application.Quit", Player.log);

        Scenes.load("MainMenu");
        // Set after loading, since Scenes.load clears it; the frame lets the menu pick up the flag
        // before the click.
        GameSettings.level4unlocked = true;
        Player.Frame(0.02f);
        Scenes.click(490, 50);
        Assert.Equal("level4", Application.loadedLevelName);
    }

    [Fact]
    public void languageButtonsSwitchTutorialButtonAndHelpPages()
    {
        Scenes.load("MainMenu");
        Player.Frame(0.02f);
        Assert.True(Scenes.drew("learn_how_active"));
        Scenes.click(110, 440);
        // Switching language swaps both the tutorial and the level-4 button textures.
        Assert.True(Scenes.drew("laer_at_active"));
        Assert.True(Scenes.drew("level4_dk_inactive"));
        Scenes.click(10, 440);
        Assert.True(Scenes.drew("hr1Dk"));

        // Closes the help page opened by the info click, because while a page is open any click
        // only advances the help.
        MainGUI.helpRef = MainGUI.helpReferance.noPage;
        Scenes.click(60, 440);
        Assert.True(Scenes.drew("learn_how_active"));
        Scenes.click(10, 440);
        Assert.True(Scenes.drew("hr1Eng"));
    }

    [Fact]
    public void musicAndEffectsButtonsToggleTheirMutes()
    {
        Scenes.load("MainMenu");
        Player.Frame(0.02f);
        Scenes.click(180, 440);
        Assert.True(GameSettings.musikMuted);
        Assert.True(Scenes.drew("music_hover"));
        // The music button is a toggle: a second click clears the mute.
        Scenes.click(180, 440);
        Assert.False(GameSettings.musikMuted);
        Scenes.click(220, 440);
        Assert.True(GameSettings.effectsMuted);
        // Muting effects leaves the music flag untouched.
        Assert.False(GameSettings.musikMuted);
        Player.MoveMouse(300, 300);
        Player.Frame(0.02f);
        Assert.True(Scenes.drew("sound_inactive"));
    }

    [Fact]
    public void infoShowsHelpPagesInTurnAndAClickOnAPageLoadsNothing()
    {
        Scenes.load("MainMenu");
        Player.Frame(0.02f);
        Scenes.click(10, 440);
        Assert.Equal(MainGUI.helpReferance.page1, MainGUI.helpRef);
        Assert.True(Scenes.drew("hr1Eng"));
        // A click over a level button while page 1 is shown advances to page 2 and loads nothing.
        Scenes.click(310, 190);
        Assert.Equal(MainGUI.helpReferance.page2, MainGUI.helpRef);
        Assert.True(Scenes.drew("hr2Eng"));
        Scenes.click(10, 440);
        Assert.Equal(MainGUI.helpReferance.page3, MainGUI.helpRef);
        Scenes.click(10, 440);
        Assert.Equal(MainGUI.helpReferance.noPage, MainGUI.helpRef);
        // From page 3 the next click closes help, so no page is drawn afterwards.
        Assert.False(Scenes.drew("hr3Eng"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void fullscreenButtonTogglesAndKarenLoadsTester()
    {
        Scenes.load("MainMenu");
        Player.Frame(0.02f);
        Scenes.click(300, 440);
        Assert.True(Screen.fullScreen);
        Scenes.click(300, 440);
        Assert.False(Screen.fullScreen);

        KeyCode[] keys = { KeyCode.N, KeyCode.K, KeyCode.N, KeyCode.A, KeyCode.R, KeyCode.E };
        foreach (KeyCode key in keys)
        {
            Player.Press(key);
            Player.Frame(0.02f);
        }
        // The key sequence alone does nothing; the final N completes it and loads the tester
        // scene.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Player.Press(KeyCode.N);
        Player.Frame(0.02f);
        Assert.Equal("tester", Application.loadedLevelName);
    }

    [Fact]
    public void hoverSoundPlaysOncePerButtonAndClickSoundIsRemovedAfterItsClip()
    {
        Scenes.load("MainMenu");
        Player.MoveMouse(310, 190);
        Player.Frame(0.02f);
        AudioSource hover = Scenes.source("hover");
        Assert.True(hover.isPlaying);
        hover.Stop();
        Player.Frame(0.02f);
        // A stopped hover sound does not restart while the pointer stays on the same button.
        Assert.False(hover.isPlaying);
        Player.MoveMouse(200, 280);
        Player.Frame(0.02f);
        // Moving onto a different button plays the hover sound again.
        Assert.True(hover.isPlaying);

        Scenes.click(180, 440);
        Assert.True(Scenes.source("Knap").isPlaying);
        Assert.Equal(0.1f, AudioLoader.buttonVolume);
        Player.Run(0.2f);
        // Within 0.2 seconds the source playing the click sound has been removed.
        Assert.Null(Scenes.source("Knap"));

        GameSettings.effectsMuted = true;
        hover.Stop();
        Scenes.click(10, 440);
        Assert.Null(Scenes.source("Knap"));
        // With effects muted, a click neither creates a click-sound source nor plays the hover
        // sound.
        Assert.False(hover.isPlaying);
    }

    [Fact]
    public void creditsScrollAndReturnToMenuOnClickOrAtTheEnd()
    {
        Scenes.load("credits");
        Player.Run(1);
        // Index 1 of the draw list is expected to be the credits text. After 1 second its y lies
        // between 445 and 452.
        Player.Drawn text = Player.drawn[1];
        Assert.Equal("creditsTekst", text.name);
        Assert.InRange(text.rect.y, 445f, 452f);
        Scenes.click(10, 10);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Scenes.load("credits");
        Player.Run(49);
        Assert.Equal("credits", Application.loadedLevelName);
        Player.Run(2);
        // The credits are still showing at 49 seconds and have returned to MainMenu by 51 seconds.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
