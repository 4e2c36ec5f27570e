/*
 * Exercises the game's audio scripts by driving the stub Player loop and reading the results. Each
 * test loads a scene through Scenes, advances time with Player.Frame or Player.Run, and feeds keys
 * and clicks. Keys and clicks only take effect on the next frame. It then finds AudioSources by
 * their clip's name and checks volume, play and mute state, along with what the GUI drew and which
 * level is loaded. Faded volumes are checked within 0.049 to 0.051 or below 0.001, because fades
 * stepped in 0.02-second frames end near their targets rather than exactly on them.
 */
using UnityEngine;
using Xunit;

public class AudioTests
{
    // A level with plants and machines far apart, so that none fight and the balance holds.
    private static MainAudio level(int plants, int machines)
    {
        Scenes.load("level1");
        for (int i = 0; i < plants; i++)
            Program.addTile(i * 2, 0, 1, TileType.Plant);
        for (int i = 0; i < machines; i++)
            Program.addTile(i * 2, 10, 1, TileType.Machine);
        return Scenes.find<MainAudio>();
    }

    private static float volume(string clipName)
    {
        // Scenes.source gives null once no source plays that clip, which the last check of the
        // effects test relies on.
        return Scenes.source(clipName).volume;
    }

    [Fact]
    public void escapeOrHoldPausesTheMusicAndPlaysThePauseAmbienceUntilReleased()
    {
        level(1, 0);
        // One second of frames lets Start run and the music begin before Escape is pressed.
        Player.Run(1);
        AudioSource pause = Scenes.source("pauseAmbienceClip");
        AudioSource plant = Scenes.source("mainPlantClip");
        // The key reaches Input only on the next Frame, which takes the pending keys.
        Player.Press(KeyCode.Escape);
        Player.Frame(0.02f);
        Assert.Equal(0.05f, pause.volume);
        Assert.True(pause.isPlaying);
        Assert.True(pause.ignoreListenerPause);
        Assert.False(plant.isPlaying);
        Assert.True(AudioListener.pause);
        Assert.True(Scenes.drew("restart lvl"));
        Player.Press(KeyCode.Escape);
        Player.Frame(0.02f);
        Assert.Equal(0f, pause.volume);
        Assert.True(plant.isPlaying);
        Assert.False(AudioListener.pause);
        Assert.False(Scenes.drew("restart lvl"));

        // A click at (30, 80) in GUI coordinates, outside the pause, is expected to stop the music
        // and draw the menu screen.
        Scenes.click(30, 80);
        Assert.False(plant.isPlaying);
        Assert.True(Scenes.drew("menu Screen"));
    }

    [Fact]
    public void heldOverlayRestartsGoesToMenuAndQuits()
    {
        Scenes.load("level2");
        Player.Frame(0.02f);
        InGameCameraScriptMenuOnGui overlay = Scenes.find<InGameCameraScriptMenuOnGui>();
        // The first click opens the overlay menu. The later clicks at heights 190, 110 and 150 are
        // expected to quit, restart the level and go to the main menu.
        Scenes.click(30, 80);
        Scenes.click(90, 190);
        Assert.Contains("Application.Quit", Player.log);
        Scenes.click(90, 110);
        Assert.Equal("level2", Application.loadedLevelName);
        // Reloading the level destroys the overlay, and the stub's == then reports it as null.
        Assert.True(overlay == null);
        Assert.False(Scenes.drew("menu Screen"));
        Scenes.click(30, 80);
        Scenes.click(90, 150);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ambienceOpensThenTheLeadingPlantThemeAndDrumFadeIn()
    {
        level(2, 1);
        // At 20 seconds the opening still plays, so only the ambience is heard. By 62 seconds,
        // with two plants to one machine, the plant theme and its drum are expected at full level.
        Player.Run(20);
        Assert.InRange(volume("gameAmbienceClip"), 0.049f, 0.051f);
        Assert.True(volume("mainPlantClip") < 0.001f);
        Assert.True(volume("plantDrumBigLoopClip") < 0.001f);
        Player.Run(42);
        Assert.True(volume("gameAmbienceClip") < 0.001f);
        Assert.InRange(volume("mainPlantClip"), 0.049f, 0.051f);
        Assert.InRange(volume("plantDrumBigLoopClip"), 0.049f, 0.051f);
        Assert.True(volume("mainMachineClip") < 0.001f);

        // Machines counted before MainAudio starts: the opening still plays the ambience alone.
        Scenes.load("level1");
        TileController.getInstance(false).tileCount[TileType.Machine] = 2;
        TileController.getInstance(false).tileCount[TileType.Plant] = 1;
        Player.Run(20);
        Assert.True(volume("mainMachineClip") < 0.001f);
        Assert.True(volume("machineDrumBigLoopClip") < 0.001f);
    }

    [Fact]
    public void machineLeadCrossfadesToTheMachineThemeAndThemesPastThresholdsFadeIn()
    {
        MainAudio audio = level(1, 2);
        AudioClip low = new AudioClip();
        low.name = "low";
        AudioClip high = new AudioClip();
        high.name = "high";
        // The clip list and thresholds are swapped in before the first frame, so MainAudio's Start
        // sees the new ones. With one plant to two machines, the lower clip is expected up and the
        // higher one silent.
        audio.machineThemeList = new AudioClip[] { low, high };
        audio.threshholds = new float[] { 0.2f, 0.5f };
        Player.Run(62);
        Assert.InRange(volume("mainMachineClip"), 0.049f, 0.051f);
        Assert.True(volume("mainPlantClip") < 0.001f);
        Assert.InRange(volume("machineDrumBigLoopClip"), 0.049f, 0.051f);
        Assert.InRange(volume("low"), 0.049f, 0.051f);
        Assert.Equal(0f, volume("high"));
    }

    [Fact]
    public void winOrLoseFadesEverythingToTheEndAmbienceAndNoThemeFadesInAfter()
    {
        // Won while the plant theme's 30-second fade runs; then the machines take the lead.
        level(2, 1);
        Player.Run(40);
        MainAudio.winGame();
        TileController.getInstance(false).tileCount[TileType.Machine] = 5;
        Player.Run(30);
        Assert.InRange(volume("winAmbienceClip"), 0.049f, 0.051f);
        Assert.True(Scenes.source("winAmbienceClip").isPlaying);
        Assert.True(volume("mainPlantClip") < 0.001f);
        Assert.True(volume("plantDrumBigLoopClip") < 0.001f);
        Assert.True(volume("mainMachineClip") < 0.001f);

        // Lost during the opening: its end at 30 seconds turns no theme on.
        level(2, 1);
        Player.Run(1);
        MainAudio.loseGame();
        Player.Run(40);
        Assert.InRange(volume("loseAmbienceClip"), 0.049f, 0.051f);
        Assert.True(volume("gameAmbienceClip") < 0.001f);
        Assert.True(volume("mainPlantClip") < 0.001f);
    }

    [Fact]
    public void mutedMusicStartsMutedAndUnmutesToTheLeadingLayers()
    {
        level(2, 1);
        // Muting is set before the first frame, so every source is expected to start muted.
        GameSettings.musikMuted = true;
        Player.Run(62);
        AudioSource[] sources = Scenes.find<AudioListener>().GetComponents<AudioSource>();
        Assert.Equal(7, sources.Length);
        foreach (AudioSource s in sources)
            Assert.True(s.mute);
        MainAudio.unMute();
        foreach (AudioSource s in sources)
            Assert.False(s.mute);
        Assert.InRange(volume("mainPlantClip"), 0.049f, 0.051f);
        Assert.True(volume("gameAmbienceClip") < 0.001f);
    }

    [Fact]
    public void audioLoaderMakesOneListenerAndLoadsThemeMusicOutsideTheTutorial()
    {
        Scenes.load("level1");
        AudioListener listener = Scenes.find<AudioListener>();
        Camera camera = Scenes.find<Camera>();
        Assert.Equal("Microphone", listener.name);
        Assert.Same(camera.transform, listener.transform.parent);
        Assert.Same(listener.transform, Scenes.find<MainAudio>().transform.parent);

        // A second AudioLoader added to the camera is expected to be gone after one frame, with
        // still only one listener.
        camera.gameObject.AddComponent<AudioLoader>();
        Player.Frame(0.02f);
        Assert.Single(camera.GetComponents<AudioLoader>());
        Assert.Equal(1, Scenes.count(typeof(AudioListener)));

        Scenes.load("tutorial");
        Assert.Null(Scenes.find<MainAudio>());
        Assert.NotNull(Scenes.find<AudioListener>());
    }

    [Fact]
    public void audioEffectsPlaysOnTheMainCameraAndFadeToEndRemovesTheSound()
    {
        Scenes.load("level1");
        Camera camera = Scenes.find<Camera>();
        AudioEffects effects = camera.gameObject.AddComponent<AudioEffects>();
        AudioClip clip = new AudioClip();
        clip.name = "effect";
        int id = AudioEffects.RegisterSound(clip);
        AudioSource source = Scenes.source("effect");
        Assert.Same(camera.gameObject, source.gameObject);
        Assert.True(source.isPlaying);
        effects.StartCoroutine(effects.fadeToEnd(id));
        // One second into fadeToEnd the volume is expected near half. By 2.2 seconds the sound's
        // source has been removed.
        Player.Run(1);
        Assert.InRange(source.volume, 0.4f, 0.6f);
        Player.Run(1.2f);
        Assert.Null(Scenes.source("effect"));
    }

    [Fact]
    public void menuAndTutorialMusicFollowsTheMusicMute()
    {
        Scenes.load("MainMenu");
        // One frame lets Start set up the menu music before its volume and loop are read.
        Player.Frame(0.02f);
        AudioSource music = Scenes.find<MenuAndTutSound>().audio;
        Assert.Equal(0.5f, music.volume);
        Assert.True(music.loop);
        GameSettings.musikMuted = true;
        Player.Frame(0.02f);
        Assert.Equal(0f, music.volume);
        GameSettings.musikMuted = false;
        Player.Frame(0.02f);
        Assert.Equal(0.5f, music.volume);
    }
}
