/*
 * Helpers shared by every test class: scene reset and loading, clicking, and lookups over scene
 * objects, draw calls and audio sources. Tests run one at a time because these helpers and the
 * tests rewrite static state such as GameSettings, MainGUI.helpRef and Player.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the scenes through the example host's scene loader, with the game's settings as at start.
public static class Scenes
{
    public static void load(string scene)
    {
        // Player is reset first, then every static flag the tests touch, so no test sees unlocks,
        // mutes, language or help state left by another.
        Player.Reset();
        GameSettings.musikMuted = false;
        GameSettings.effectsMuted = false;
        GameSettings.level2unlocked = false;
        GameSettings.level3unlocked = false;
        GameSettings.level4unlocked = false;
        GameSettings.levelRandomUnlocked = false;
        GameSettings.haveSpecial1 = false;
        GameSettings.getInstance().selectedLanguage = Language.English;
        MainGUI.helpRef = MainGUI.helpReferance.noPage;
        Cloud.cloudPower = 0;
        AudioLoader.resetRect();
        // The loader must be in place before LoadLevel; the trailing frame lets the new scene's
        // objects run once before the caller looks at them.
        Player.sceneLoader = Program.loadScene;
        Application.LoadLevel(scene);
        Player.Frame(0.02f);
    }

    public static void click(float x, float y)
    {
        Player.MoveMouse(x, y);
        Player.Click();
        Player.Frame(0.02f);
        // Two frames follow each click, and callers read the loaded level and drawn textures right
        // afterwards.
        Player.Frame(0.02f);
    }

    public static T find<T>() where T : Object
    {
        // Returns the first object of type T found, or null when none exists.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    public static bool drew(string name)
    {
        foreach (Player.Drawn d in Player.drawn)
        {
            if (d.name == name)
                return true;
        }
        return false;
    }

    public static AudioSource source(string clipName)
    {
        foreach (AudioSource s in (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)))
        {
            // Sources without a clip are skipped. A null result is what the tests use to prove
            // that a sound's source has been removed.
            if (s.clip != null && s.clip.name == clipName)
                return s;
        }
        return null;
    }

    public static int count(System.Type type)
    {
        return Object.FindObjectsOfType(type).Length;
    }
}
