/*
 * Checks single game components in an otherwise empty scene. Each test starts with Scenes.load,
 * which resets Player and the static game settings. It then builds its GameObjects by hand and
 * drives pointer, clicks and time through Player. Finally it checks component state, draw calls,
 * audio sources or Player.log lines. A click usually shows its effect only after the Player.Frame
 * that follows it, so most clicks are paired with a frame.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Stores the string handed to OnButtonPress, so the button test can see which value reached
    /// the object set as sendMessageObject.
    /// </summary>
    private class Receiver : MonoBehaviour
    {
        public string value;

        void OnButtonPress(string pressed)
        {
            value = pressed;
        }
    }

    [Fact]
    public void clickingAMenuButtonShowsOnlyItsMenu()
    {
        Scenes.load("empty");
        // Index 0 is expected to be the menu shown at start, and index 2 the one matching
        // ToggleMenu.State.Credits.
        GameObject[] menus = { new GameObject("Main"), new GameObject("Choose"), new GameObject("Credits") };
        new GameObject("Menus").AddComponent<ToggleMenu>().menus1 = menus;
        GameObject button = new GameObject("To credits");
        button.AddComponent<MenuButtonScript>().state = ToggleMenu.State.Credits;
        // One frame lets ToggleMenu apply its starting state before the first assertions.
        Player.Frame(0.02f);
        Assert.True(menus[0].activeSelf);
        Assert.False(menus[2].activeSelf);
        Player.PointAt(button);
        Player.Click();
        Player.Frame(0.02f);
        // After the click and a frame, only the credits menu stays active; the other two are both
        // hidden.
        Assert.False(menus[0].activeSelf);
        Assert.False(menus[1].activeSelf);
        Assert.True(menus[2].activeSelf);
    }

    [Fact]
    public void buttonTexturesFollowThePointerAndAClickSoundsAndSendsItsValue()
    {
        Scenes.load("empty");
        Receiver receiver = new GameObject("Target").AddComponent<Receiver>();
        GameObject go = new GameObject("Button");
        ButtonScipt button = go.AddComponent<ButtonScipt>();
        button.sendMessageObject = receiver.gameObject;
        button.value = "play";
        GUITexture texture = go.GetComponent<GUITexture>();
        // The texture name goes from normal, to mouseOver on hover, to mouseDown after a click and
        // a frame, and back to normal once the pointer leaves.
        Assert.Equal("normal", texture.texture.name);
        Player.PointAt(go);
        Assert.Equal("mouseOver", texture.texture.name);
        Player.Click();
        Player.Frame(0.02f);
        Assert.Equal("mouseDown", texture.texture.name);
        Assert.Equal("play", receiver.value);
        // The click must also start an audio source whose clip is named Knap.
        Assert.True(Scenes.source("Knap").isPlaying);
        Player.PointAt(null);
        Assert.Equal("normal", texture.texture.name);
    }

    [Fact]
    public void namedButtonsTintOnHoverAndExitQuits()
    {
        Scenes.load("empty");
        GameObject english = new GameObject("English");
        english.AddComponent<Renderer>();
        english.AddComponent<ButtonnameDependedScript>();
        Player.PointAt(english);
        // Hovering a named button tints its material cyan.
        Assert.Equal(Color.cyan, english.GetComponent<Renderer>().material.color);
        Player.Click();
        Player.Frame(0.02f);
        Assert.Contains("Log: Language: English", Player.log);
        // Clicking a button named English only logs the language choice and must not quit.
        Assert.DoesNotContain("Application.Quit", Player.log);

        GameObject exit = new GameObject("Exit");
        exit.AddComponent<Renderer>();
        exit.AddComponent<ButtonnameDependedScript>();
        Player.PointAt(exit);
        // Pointing at another button restores the first button's colour to white.
        Assert.Equal(Color.white, english.GetComponent<Renderer>().material.color);
        Player.Click();
        Player.Frame(0.02f);
        Assert.Contains("Application.Quit", Player.log);
    }

    /// <summary>
    /// Returns -1 when nothing named blackScreen was drawn, so an equality check on 0 fails instead
    /// of passing by accident.
    /// </summary>
    private static float fadeAlpha()
    {
        foreach (Player.Drawn d in Player.drawn)
        {
            if (d.name == "blackScreen")
                return d.alpha;
        }
        return -1;
    }

    [Fact]
    public void fadeToBlackFadesTheScreenInAndOut()
    {
        Scenes.load("empty");
        FadeToBlack fade = new GameObject("Fade").AddComponent<FadeToBlack>();
        Player.Frame(0.02f);
        Assert.Equal(0f, fadeAlpha());
        fade.fadeToBlack(1);
        Player.Run(0.5f);
        // With a 1-second fade, alpha halfway through is expected between 0.4 and 0.6, i.e. a
        // roughly linear ramp.
        Assert.InRange(fadeAlpha(), 0.4f, 0.6f);
        Player.Run(1);
        Assert.InRange(fadeAlpha(), 0.95f, 1f);
        fade.unFade(1);
        Player.Run(1.1f);
        Assert.InRange(fadeAlpha(), 0f, 0.05f);
        // After the fade, GUI.color alpha must be back at 1 so later GUI drawing is not tinted.
        Assert.Equal(1f, GUI.color.a);
    }

    [Fact]
    public void smallComponentsDoTheirParts()
    {
        Scenes.load("empty");
        GameObject go = new GameObject("Flame");
        ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
        // activate(1) turns emission on at once and off again by 1.1 seconds.
        go.AddComponent<FlameThrower>().activate(1);
        Assert.True(emitter.emit);
        Player.Run(1.1f);
        Assert.False(emitter.emit);

        GameObject target = new GameObject("Target");
        Follower follower = new GameObject("Follower").AddComponent<Follower>();
        follower.target = target.transform;
        Follower once = new GameObject("Once").AddComponent<Follower>();
        once.target = target.transform;
        once.initOnly = true;
        target.transform.position = new Vector3(1, 2, 3);
        // The first frame copies (1,2,3) to both followers. After the second frame only the plain
        // follower has moved on to x = 4.
        Player.Frame(0.02f);
        target.transform.position = new Vector3(4, 5, 6);
        Player.Frame(0.02f);
        Assert.Equal(4f, follower.transform.position.x);
        Assert.Equal(1f, once.transform.position.x);

        GameObject old = new GameObject("Old");
        old.AddComponent<Analyzer>();
        Player.Frame(0.02f);
        // Analyzer removes only itself, not its GameObject, and logs the warning text exactly as
        // written, spacing included.
        Assert.Null(old.GetComponent<Analyzer>());
        Assert.True(old != null);
        Assert.Contains("Warning: Analyzer is not used anymore. Remove it from scene please. Im attached to: Oldin scene: empty (Old)", Player.log);

        // Destroying a SingleSound is expected to lower the shared TileSound.soundsPlaying counter
        // by one, from 2 to 1.
        TileSound.soundsPlaying = 2;
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<SingleSound>();
        Object.Destroy(sound);
        Player.Frame(0.02f);
        Assert.Equal(1, TileSound.soundsPlaying);
    }

    [Fact]
    public void logDataSendsTheEscapedTextAndThePlayerId()
    {
        Scenes.load("level1");
        WELLETIXAnalysis.logData(42, "won level 1 & more");
        // The request is read from the last log entry, so nothing may be logged after logData.
        string request = Player.log[Player.log.Count - 1];
        Assert.StartsWith("GET http://analytics.example/WELLETIXAnalysis.php?", request);
        Assert.Contains("playerID=42", request);
        // Spaces in the text become + and & becomes %26; LevelName comes from the scene loaded at
        // the time of the call.
        Assert.Contains("text=won+level+1+%26+more", request);
        Assert.Contains("LevelName=level1", request);
    }
}
