// The example host: it does Unity's part for the game's scripts and no more. Its scene loader
// builds each scene's objects as the scenes would hold them; commands come from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads one command per line until standard input ends, and runs one 0.02-second frame after each
/// command that changes input or the scene.
/// </summary>
public class Program
{
    /// <summary>
    /// The tiles that addTile has made since the last scene load. They are used for neighbour links
    /// and for the tiles command.
    /// </summary>
    private static List<TileScript> tiles = new List<TileScript>();

    public static void Main(string[] args)
    {
        // LoadLevel only records the scene name as pending, so the loader has to be in place
        // before the first frame loads that scene.
        Player.sceneLoader = loadScene;
        Application.LoadLevel("MainMenu");
        // Runs one frame so that MainMenu is loaded before the first command is read.
        Player.Frame(0.02f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces still give the right words, and a blank
            // line gives no words and is skipped.
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // A missing word, a number that does not parse or an unknown enum name throws here
                // and is only reported, so one bad line does not end the loop.
                try
                {
                    command(words);
                }
                catch (Exception e)
                {
                    Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
                }
            }
        }
    }

    public static void loadScene(string name)
    {
        Console.WriteLine("scene " + name);
        // Each load starts a fresh tile list, so tiles from the last level are never linked to new
        // ones.
        tiles.Clear();
        GameObject go;
        switch (name)
        {
            case "MainMenu":
                new GameObject("Menu").AddComponent<Menu>();
                go = new GameObject("Menu music");
                go.AddComponent<AudioSource>();
                go.AddComponent<MenuAndTutSound>();
                break;
            case "credits":
                go = new GameObject("Credits");
                go.AddComponent<AudioSource>();
                go.AddComponent<Credits>();
                break;
            case "tutorial":
            case "level1":
            case "level2":
            case "level3":
            case "level4":
            case "random":
            case "tester":
                // The tutorial adds its own object, then carries on to the camera and
                // TileController that every level scene shares.
                if (name == "tutorial")
                {
                    go = new GameObject("Tutorial");
                    go.AddComponent<TutorialScript>();
                    go.AddComponent<AudioSource>();
                    go.AddComponent<MenuAndTutSound>();
                }
                go = new GameObject("Main Camera");
                go.AddComponent<Camera>();
                go.AddComponent<AudioLoader>();
                go.AddComponent<InGameCameraScriptMenuOnGui>();
                // TileController's Awake resets the win and lose flags and zeroes every tile count
                // for the new level.
                new GameObject("TileController").AddComponent<TileController>();
                break;
            default:
                Console.WriteLine("no scene named " + name);
                break;
        }
    }

    // A tile at (x, height, z) with a child model; its neighbours are the tiles one step away on x
    // or z.
    public static TileScript addTile(float x, float z, float height, TileType type)
    {
        GameObject go = new GameObject("Tile " + x + " " + z);
        go.transform.position = new Vector3(x, height, z);
        GameObject model = new GameObject("Model");
        model.transform.parent = go.transform;
        // Start calls changeType with currentType, and it runs on a later frame, so the fields set
        // below are in place by then.
        TileScript tile = go.AddComponent<TileScript>();
        tile.tileHeight = height;
        tile.currentType = type;
        tile.model = model.transform;
        tile.neighbors = new List<TileScript>();
        // Height is ignored and x and z must differ by exactly 1 in total: (0,0) and (1,0) link,
        // (1,1) does not (2), and a tile at the same spot (0) does not.
        foreach (TileScript other in tiles)
        {
            Vector3 d = other.transform.position - go.transform.position;
            if (Math.Abs(d.x) + Math.Abs(d.z) == 1)
            {
                other.neighbors.Add(tile);
                tile.neighbors.Add(other);
            }
        }
        // The tile is added after the loop, so it never becomes its own neighbour.
        tiles.Add(tile);
        return tile;
    }

    private static float number(string word)
    {
        // Parses in the invariant culture, so "1.5" reads the same in any locale and "1,5" throws.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void command(string[] words)
    {
        switch (words[0])
        {
            case "scene":
                Application.LoadLevel(words[1]);
                Player.Frame(0.02f);
                break;
            case "tile":
                // The words are "tile x z height type", for example "tile 1 0 2 plant". The type
                // name is case-insensitive, and no frame runs, so the tile starts with the next
                // frame.
                addTile(number(words[1]), number(words[2]), number(words[3]), (TileType)Enum.Parse(typeof(TileType), words[4], true));
                break;
            case "mouse":
                Player.MoveMouse(number(words[1]), number(words[2]));
                Player.Frame(0.02f);
                break;
            case "click":
                Player.Click();
                Player.Frame(0.02f);
                break;
            case "key":
                Player.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Player.Frame(0.02f);
                break;
            case "wait":
                // Hands the whole span of seconds to Player.Run instead of running a single frame.
                Player.Run(number(words[1]));
                break;
            case "show":
                // Lists what GUI recorded in the last frame.
                foreach (Player.Drawn d in Player.drawn)
                {
                    Console.WriteLine("drawn " + d.rect + " " + d.name + " alpha " + d.alpha);
                }
                break;
            case "tiles":
                foreach (TileScript t in tiles)
                {
                    Console.WriteLine("tile " + t.transform.position.x + " " + t.transform.position.z + " " + t.tileHeight + " " + t.currentType);
                }
                break;
            case "audio":
                foreach (AudioSource s in (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
                {
                    Console.WriteLine("audio " + s.gameObject.name + ": " + (s.clip == null ? "none" : s.clip.name) + " volume " + s.volume + " " + (s.isPlaying ? "playing" : "stopped") + (s.mute ? " muted" : ""));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }
}
