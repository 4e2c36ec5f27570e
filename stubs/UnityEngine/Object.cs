// A stand-in for the Unity engine: objects, GameObjects and components, with only the members
// that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Gives the bare name, unlike Unity, which appends the object's type in parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Player.destroyAt(obj, Time.time + t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Player.destroyNow(obj);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Includes inactive GameObjects and their components, unlike Unity, which leaves out
        /// objects that are not active.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Player.scene)
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Casts to GameObject, so passing a Component throws InvalidCastException here, unlike
        /// Unity, which clones the component's whole GameObject and returns the cloned component.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Transform from = ((GameObject)original).transform;
            return Instantiate(original, from.position, from.rotation);
        }

        // Clones a GameObject with copies of its components' fields, then Awakes the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<Component> added = new List<Component>();
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = copy.attach(c.GetType());
                // Copies every field, private and non-serialized ones too, and leaves references
                // pointing at the source's objects. Unity copies only serialized fields and remaps
                // references within the clone. Child objects are not cloned here, and the copy is
                // always active.
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(clone, f.GetValue(c));
                    }
                }
                added.Add(clone);
            }
            foreach (Component c in added)
            {
                Player.send(c, "Awake");
            }
            return copy;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private Transform ownTransform;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            ownTransform = (Transform)attach(typeof(Transform));
            if (inScene)
            {
                Player.scene.Add(this);
            }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Sends no OnDisable or OnEnable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (!value)
            {
                foreach (Component c in components)
                {
                    Player.stopCoroutines(c as MonoBehaviour);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component c = attach(type);
            Player.send(c, "Awake");
            return c;
        }

        // Adds the component without Awake. What a scene's loading gives a new script: null public
        // arrays become empty, and null Texture and AudioClip fields get a blank placeholder.
        internal Component attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (f.FieldType.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    }
                    else if (typeof(Texture).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(AudioClip))
                    {
                        Object placeholder = (Object)Activator.CreateInstance(f.FieldType, true);
                        placeholder.name = f.Name;
                        f.SetValue(c, placeholder);
                    }
                }
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            deliver(methodName, new object[] { value }, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            deliver(methodName, new object[0], options);
        }

        private void deliver(string methodName, object[] args, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && Player.find(c.GetType(), methodName) != null)
                {
                    received = true;
                    Player.send(c, methodName, args);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return gameObject.GetComponents<T>();
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 local;
        /// <summary>
        /// A plain world rotation that is never combined with the parent's, unlike Unity's rotation
        /// property.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        /// <summary>
        /// Adds only the parent's position and ignores its rotation and scale, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.startCoroutine(this, routine);
        }

        // Stops only coroutines started by that name; nothing here starts one by name.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            Player.stopCoroutines(this);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Sends no Awake or OnEnable to the new instance, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float resumeAt;
        internal Coroutine waitFor;
        internal int steppedFrame;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
