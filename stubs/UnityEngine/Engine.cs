// A stand-in for the Unity engine: assets, the built-in components, GUI, input, the application,
// time and the log, with only the members that the game's scripts call. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public static class Resources
    {
        // Reads Resources/<path>.* beside the built game: .wav gives an AudioClip, .png a
        // Texture2D, .prefab a GameObject outside the scene with the components named in the file.
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
            foreach (string file in files)
            {
                string extension = Path.GetExtension(file);
                if (extension == ".wav")
                {
                    AudioClip clip = new AudioClip();
                    clip.name = path;
                    clip.length = wavLength(File.ReadAllBytes(file));
                    return clip;
                }
                if (extension == ".png")
                {
                    Texture2D texture = new Texture2D(1, 1);
                    texture.name = path;
                    return texture;
                }
                if (extension == ".prefab")
                {
                    GameObject prefab = new GameObject(path, false);
                    foreach (string line in File.ReadAllLines(file))
                    {
                        if (line.Trim().Length > 0)
                        {
                            prefab.attach(findType(line.Trim()));
                        }
                    }
                    return prefab;
                }
            }
            return null;
        }

        // The data chunk's size over the fmt chunk's bytes per second.
        private static float wavLength(byte[] data)
        {
            int byteRate = 0;
            int dataSize = 0;
            for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(data, at, 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(data, at + 16);
                }
                else if (id == "data")
                {
                    dataSize = BitConverter.ToInt32(data, at + 4);
                }
            }
            return byteRate == 0 ? 0 : (float)dataSize / byteRate;
        }

        private static Type findType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("No component type named " + typeName);
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool ignoreListenerVolume;
        // Plays on while AudioListener.pause is set.
        public bool ignoreListenerPause;
        // Silent at any volume.
        public bool mute;
        public bool playOnAwake = true;
        public float panLevel = 1;
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            // Here isPlaying stays true until Pause or Stop, even after the clip's length has
            // passed. Unity clears it when a clip that does not loop ends.
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Component
    {
        public static bool pause;
    }

    public class Camera : Component
    {
        // The first live Camera.
        public static Camera mainCamera
        {
            get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material ownMaterial;

        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                }
                return ownMaterial;
            }
        }
    }

    public class GUITexture : Component
    {
        public Texture texture;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float length;
    }

    // The clips are missing art: each is a blank placeholder of length 0.
    public class Animation : Component
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;

        public AnimationState this[string clipName]
        {
            get
            {
                // An unknown clip name gets a new state here; Unity returns null.
                if (!states.ContainsKey(clipName))
                {
                    states[clipName] = new AnimationState();
                }
                return states[clipName];
            }
        }

        public bool Play(string clipName)
        {
            playing = clipName;
            return true;
        }

        public void CrossFade(string clipName)
        {
            playing = clipName;
        }

        public bool IsPlaying(string clipName)
        {
            // Stays true for the last clip played or faded to; Unity returns false once that clip
            // has finished.
            return playing == clipName;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    // Records what this frame's GUI drew.
    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
            Player.draw(position, image == null ? null : image.name);
        }

        // True when Fire1 was released this frame with the pointer in the rect.
        public static bool Button(Rect position, string text)
        {
            Player.draw(position, text);
            return Input.fire1Up && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void FlexibleSpace()
        {
        }

        /// <summary>
        /// Lays out and records nothing here, so show never lists it; Unity draws the label.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void Box(Texture image, params GUILayoutOption[] options)
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }
    }

    public enum KeyCode
    {
        A,
        E,
        K,
        N,
        R,
        Escape,
    }

    public static class Input
    {
        internal static List<KeyCode> keys = new List<KeyCode>();
        internal static bool fire1Up;

        // Screen coordinates, y up.
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonName == "Fire1" && fire1Up;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isWebPlayer
        {
            get { return false; }
        }

        public static string absoluteURL
        {
            get { return ""; }
        }

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Player.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Player.scenes[index]);
        }

        public static void Quit()
        {
            Player.write("Application.Quit");
        }
    }

    public static class Screen
    {
        internal static bool isFullScreen;

        // The host shows the switch of the screen mode; here it is logged.
        public static bool fullScreen
        {
            get { return isFullScreen; }
            set
            {
                isFullScreen = value;
                Player.write("Screen.fullScreen " + value);
            }
        }

        public static int width
        {
            // Fixed at 640 by 480 here; Unity reports the real screen size.
            get { return 640; }
        }

        public static int height
        {
            get { return 480; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }

        public static float realtimeSinceStartup
        {
            // Same as Time.time here; Unity counts real time that is unaffected by time scale.
            get { return time; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Player.write("Log: " + message);
        }

        public static void Log(object message, Object context)
        {
            Player.write("Log: " + message + " (" + context + ")");
        }

        public static void LogWarning(object message)
        {
            Player.write("Warning: " + message);
        }

        public static void LogWarning(object message, Object context)
        {
            Player.write("Warning: " + message + " (" + context + ")");
        }

        public static void LogError(object message)
        {
            Player.write("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            Player.write("Error: " + message + " (" + context + ")");
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    // There is no network here: nothing is sent, and the request goes to the log.
    public class WWW
    {
        public WWW(string url)
        {
            Player.write("GET " + url);
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return "not sent: there is no network here"; }
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
