// Stand-in for the engine's object model and frame loop (not the engine itself): only the members
// that src/ and example/ call. Engine is a stand-in member of its own: the host fills
// Engine.Scenes and calls Engine.Frame() to run one frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The host's scene builders, by level name; Application.LoadLevel runs one.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<GameObject> ToDestroy = new List<GameObject>();
        internal static string LevelToLoad;
        internal static int FrameCount;

        public static void Frame()
        {
            FrameCount++;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            StartPending();
            if (Time.timeScale > 0)
                Physics2D.Step();
            foreach (var b in Running().ToList())
                if (b.enabled)
                    b.Send("Update");
            // Coroutines on a deactivated object pause here and resume when it is active again,
            // whereas Unity stops them.
            foreach (var b in Running().ToList())
                b.RunScheduled();
            DestroyPending();
            if (LevelToLoad != null)
                Load();
        }

        private static IEnumerable<MonoBehaviour> Running() =>
            Components.OfType<MonoBehaviour>().Where(b => b.started && b.gameObject.activeInHierarchy);

        private static void StartPending()
        {
            while (true)
            {
                var pending = Components.OfType<MonoBehaviour>()
                    .Where(b => !b.started && b.gameObject.activeInHierarchy).ToList();
                if (pending.Count == 0)
                    return;
                foreach (var b in pending)
                    b.started = true;
                foreach (var b in pending)
                    b.Send("Awake");
                // Start goes to disabled scripts too, unlike Unity, which holds it until the
                // script is enabled.
                foreach (var b in pending)
                    b.Send("Start");
            }
        }

        private static void DestroyPending()
        {
            foreach (var o in ToDestroy.ToList())
            {
                o.transform.parent = null;
                Objects.Remove(o);
                Components.RemoveAll(c => c.gameObject == o);
            }
            ToDestroy.Clear();
        }

        private static void Load()
        {
            var level = LevelToLoad;
            LevelToLoad = null;
            foreach (var o in Objects)
                o.destroyed = true;
            Objects.Clear();
            Components.Clear();
            Physics2D.Contacts.Clear();
            Application.loadedLevelName = level;
            Scenes[level]();
        }
    }

    /// <summary>
    /// There is no == overload, so a destroyed object stays non-null here, unlike Unity, where it
    /// compares equal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied; a component throws InvalidCastException here, where
            // Unity clones its object and returns the copy's component.
            var copy = Copy((GameObject)original, position);
            copy.transform.rotation = rotation;
            // The copy's scripts get Awake and Start on the next Frame, unlike Unity, which sends
            // Awake inside Instantiate.
            copy.SetActive(true);
            return copy;
        }

        private static GameObject Copy(GameObject original, Vector3 position)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
                copy.Add(c.CopyFor(copy));
            foreach (Transform child in original.transform)
                Copy(child.gameObject, position + child.position - original.transform.position)
                    .transform.parent = copy.transform;
            return copy;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>The components of that type on active objects, in the order they were added.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();

        /// <summary>The object and its children go at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted; a component throws InvalidCastException here, where
            // Unity removes just that component.
            var o = (GameObject)obj;
            if (o.destroyed)
                return;
            o.destroyed = true;
            Engine.ToDestroy.Add(o);
            foreach (Transform child in o.transform)
                Destroy(child.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            // Every object gets a RectTransform, where Unity's new GameObject gets a plain
            // Transform.
            Add(new RectTransform());
            Engine.Objects.Add(this);
        }

        public string tag { get; set; }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            Engine.Components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Any tag is accepted and an unknown one gives null, unlike Unity, which throws
        /// UnityException for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>A shallow copy of the fields, for Instantiate.</summary>
        internal virtual Component CopyFor(GameObject owner) => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;
        private List<(string method, float due, float rate)> invokes = new List<(string, float, float)>();
        private List<(IEnumerator routine, float resumeTime, int resumeFrame)> routines =
            new List<(IEnumerator, float, int)>();

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyFor(owner);
            copy.started = false;
            copy.invokes = new List<(string, float, float)>();
            copy.routines = new List<(IEnumerator, float, int)>();
            return copy;
        }

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the message by name, of any visibility, if the script has it.</summary>
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!Messages.TryGetValue(key, out var method))
                Messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length)
                return;
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException ex)
            {
                // As the engine does, an exception in a script is logged and the frame goes on.
                Console.Error.WriteLine(GetType().Name + "." + message + ": " + ex.InnerException);
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add((methodName, Time.time + time, repeatRate));

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        private void Step(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            var wait = routine.Current as WaitForSeconds;
            routines.Add((routine, wait == null ? 0 : Time.time + wait.seconds, Engine.FrameCount + 1));
        }

        internal void RunScheduled()
        {
            foreach (var i in invokes.ToList())
            {
                if (i.due > Time.time || !invokes.Contains(i))
                    continue;
                invokes.Remove(i);
                invokes.Add((i.method, i.due + i.rate, i.rate));
                Send(i.method);
            }
            foreach (var r in routines.ToList())
            {
                if (r.resumeTime > Time.time || r.resumeFrame > Engine.FrameCount || gameObject.destroyed)
                    continue;
                routines.Remove(r);
                Step(r.routine);
            }
        }
    }

    /// <summary>World positions: a child does not follow its parent.</summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; }

        public Vector3 right
        {
            get
            {
                var a = rotation.eulerAngles.z * Math.PI / 180;
                return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0);
            }
        }

        public Vector3 up
        {
            get
            {
                var a = rotation.eulerAngles.z * Math.PI / 180;
                return new Vector3(-(float)Math.Sin(a), (float)Math.Cos(a), 0);
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class UnityException : Exception
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at timeScale/60, about 0.0167 at scale 1, where Unity measures each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>The host sets the touch and keys through Touch, Release and PressKey (stand-in members).</summary>
    public static class Input
    {
        private static bool held;
        private static bool released;
        private static bool releasedThisFrame;
        private static KeyCode? pressed;
        private static KeyCode? pressedThisFrame;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;

        public static bool GetKeyDown(KeyCode key) => pressedThisFrame == key;

        public static void Touch(float x)
        {
            held = true;
            mousePosition = new Vector3(x, 0, 0);
        }

        public static void Release()
        {
            released = held;
            held = false;
        }

        public static void PressKey(KeyCode key) => pressed = key;

        internal static void BeginFrame()
        {
            releasedThisFrame = released;
            released = false;
            pressedThisFrame = pressed;
            pressed = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 540 here, where Unity reports the actual screen width.
        /// </summary>
        public static int width => 540;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>At the end of the frame the scene goes and the host's builder for the level runs.</summary>
        public static void LoadLevel(string name) => Engine.LevelToLoad = name;

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory, typed: a key read as another type than it was stored answers the default.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void SetFloat(string key, float value) => Values[key] = value;

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void DeleteAll() => Values.Clear();
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Every load answers a blank placeholder asset named by its path.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Texture));

        public static Object Load(string path, Type type)
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }
}
