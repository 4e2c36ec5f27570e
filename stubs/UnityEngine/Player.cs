// A stand-in for the Unity engine: Player is its own driver, doing the part of Unity's player
// loop that the game's scripts need. The example host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public class Drawn
        {
            public Rect rect;
            public string name;
            public float alpha;
        }

        public static Action<string> sceneLoader;
        public static List<string> log = new List<string>();
        public static List<Drawn> drawn = new List<Drawn>();

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<string> scenes = new List<string>();
        internal static string pendingLevel;
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<KeyCode> pendingKeys = new List<KeyCode>();
        private static bool pendingClick;
        private static GameObject pointed;
        private static int frameCount;

        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
            {
                destroyNow(go);
            }
            coroutines.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            log.Clear();
            drawn.Clear();
            pendingKeys.Clear();
            pendingClick = false;
            pendingLevel = null;
            pointed = null;
            frameCount = 0;
            Time.time = 0;
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = "";
            Application.loadedLevel = 0;
            Screen.isFullScreen = false;
            AudioListener.pause = false;
            GUI.color = Color.white;
            Input.mousePosition = Vector3.zero;
        }

        // One frame: Start, mouse messages, Update, coroutines, OnGUI, then destroys and a pending
        // scene load.
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            Input.keys = pendingKeys;
            pendingKeys = new List<KeyCode>();
            Input.fire1Up = pendingClick;
            pendingClick = false;
            foreach (MonoBehaviour b in behaviours())
            {
                if (!b.started)
                {
                    b.started = true;
                    send(b, "Start");
                }
            }
            if (Input.fire1Up)
            {
                // Both messages go out in the same frame for one click, unlike Unity, which sends
                // OnMouseDown on the press and OnMouseUp on a later release.
                mouse(pointed, "OnMouseDown");
                mouse(pointed, "OnMouseUp");
            }
            foreach (MonoBehaviour b in behaviours())
            {
                if (b.started && b != null)
                {
                    send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    coroutines.Remove(c);
                }
                else if (c.steppedFrame != frameCount && Time.time >= c.resumeAt && (c.waitFor == null || c.waitFor.done))
                {
                    step(c);
                }
            }
            drawn.Clear();
            foreach (MonoBehaviour b in behaviours())
            {
                if (b.started && b != null)
                {
                    // OnGUI is sent once per frame, unlike Unity, which calls it several times a
                    // frame, once for each GUI event.
                    send(b, "OnGUI");
                }
            }
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroys.Remove(pending);
                    destroyNow(pending.Key);
                }
            }
            if (pendingLevel != null)
            {
                loadLevel();
            }
            Input.keys = new List<KeyCode>();
            Input.fire1Up = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
            {
                Frame(0.02f);
            }
        }

        // x and y in GUI coordinates: 640x480, y down.
        public static void MoveMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        }

        public static void PointAt(GameObject go)
        {
            mouse(pointed, "OnMouseExit");
            pointed = go;
            mouse(pointed, "OnMouseEnter");
        }

        public static void Click()
        {
            pendingClick = true;
        }

        public static void Press(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void write(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        internal static void draw(Rect rect, string name)
        {
            Drawn d = new Drawn();
            d.rect = rect;
            d.name = name;
            d.alpha = GUI.color.a;
            drawn.Add(d);
        }

        /// <summary>
        /// Destroys every object, since nothing here marks objects to survive a load. Levels are
        /// numbered by the order in which they were first loaded, unlike Unity's loadedLevel, which
        /// is the build index.
        /// </summary>
        private static void loadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in scene.ToArray())
            {
                destroyNow(go);
            }
            if (!scenes.Contains(level))
            {
                scenes.Add(level);
            }
            Application.loadedLevelName = level;
            Application.loadedLevel = scenes.IndexOf(level);
            Time.timeSinceLevelLoad = 0;
            if (sceneLoader != null)
            {
                sceneLoader(level);
            }
        }

        /// <summary>
        /// Scripts here have no enabled flag, so every script on an active object gets messages,
        /// unlike Unity, which skips disabled ones.
        /// </summary>
        private static List<MonoBehaviour> behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
            {
                if (go.activeSelf)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour)
                        {
                            found.Add((MonoBehaviour)c);
                        }
                    }
                }
            }
            return found;
        }

        private static void mouse(GameObject go, string message)
        {
            if (go != null && go.activeSelf)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        send(c, message);
                    }
                }
            }
        }

        // The method of that name, public or not, with one parameter or none.
        internal static MethodInfo find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void send(Component c, string message)
        {
            send(c, message, new object[0]);
        }

        // As in Unity, an exception in a script is logged and the loop goes on.
        internal static void send(Component c, string message, object[] args)
        {
            MethodInfo m = find(c.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString(), c);
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.stack.Push(routine);
            coroutines.Add(c);
            step(c);
            return c;
        }

        internal static void stopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if ((object)owner != null && ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                }
            }
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds game time, a Coroutine its
        // end, and a nested IEnumerator runs to its own end first.
        private static void step(Coroutine c)
        {
            c.steppedFrame = frameCount;
            c.waitFor = null;
            c.resumeAt = 0;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString(), c.owner);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    c.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                c.waitFor = top.Current as Coroutine;
                WaitForSeconds wait = top.Current as WaitForSeconds;
                if (wait != null)
                {
                    c.resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }

        internal static void destroyAt(Object obj, float time)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        // A GameObject takes its components with it; OnDestroy is sent to each script.
        internal static void destroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            // Objects parented through Transform are not destroyed along with this one, and no
            // OnDisable is sent, unlike Unity.
            if (go != null)
            {
                foreach (Component c in go.components.ToArray())
                {
                    destroyNow(c);
                }
                scene.Remove(go);
            }
            else if (component is MonoBehaviour)
            {
                stopCoroutines((MonoBehaviour)component);
                send(component, "OnDestroy");
                component.gameObject.components.Remove(component);
            }
            else if (component != null)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}
