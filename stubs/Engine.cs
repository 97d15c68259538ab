// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform, coroutines and scenes). It does the engine's
// work on the console: life cycle messages, frames in real time, coroutines, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's operator: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            if (!(obj is null)) Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // This stub marks the root of whatever object is passed; Unity applies
            // DontDestroyOnLoad only to root objects and warns when given a child.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public override string ToString()
        {
            // Unity's ToString adds the type in parentheses after the name; this stub gives the
            // bare name.
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            Engine.objects.Add(this);
            Engine.built?.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return transform is T t ? t : components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return activeInHierarchy ? transform.Subtree().Where(t => t.gameObject.activeInHierarchy)
                .Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null) : default(T);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (Transform t in transform.Subtree().ToList()) Engine.Refresh(t.gameObject);
        }

        /// <summary>Active objects only; a name with '/' matches the end of the object's path.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.Is(name));
        }

        internal bool Is(string path)
        {
            return name == path || path.Contains("/") && ("/" + transform.Path()).EndsWith("/" + path);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, live;
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == this)) co.done = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal bool done, atEndOfFrame;
        internal long frame;
        internal double until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>The player loop: objects, messages, coroutines, scenes. ConsolePlayer drives it.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> built;
        internal static string pendingScene;
        internal static bool quit;
        internal static long frameCount;
        internal static float deltaTime;
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static double Now => clock.Elapsed.TotalSeconds;

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(c => c.live);
        }

        /// <summary>Calls a message if the script has it; an exception is printed and ends only that call.</summary>
        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour mb)) return;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try
            {
                // Any message method that returns IEnumerator runs as a coroutine here; Unity
                // accepts that for Start but rejects a coroutine Update with a script error.
                if (m.Invoke(c, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Brings a component's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        internal static void Refresh(Component c)
        {
            if (built != null || c.destroyed) return;
            GameObject go = c.gameObject;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            bool live = c.awoken && go.activeInHierarchy && !c.destroyed && (!(c is Behaviour b) || b.enabled);
            if (live == c.live) return;
            c.live = live;
            Send(c, live ? "OnEnable" : "OnDisable");
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Refresh(c);
            if (!go.activeInHierarchy) StopCoroutines(go);
        }

        static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner.gameObject == go)) co.done = true;
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            co.wait = co.routine.Current;
            co.frame = frameCount;
            if (co.wait is WaitForSeconds w) co.until = Now + w.seconds;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame && (frameCount > co.frame || !co.atEndOfFrame);
            if (endOfFrame || frameCount == co.frame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Now >= co.until;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !Ready(co, endOfFrame)) continue;
                co.atEndOfFrame = endOfFrame;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Frame()
        {
            double start = Now;
            frameCount++;
            foreach (MonoBehaviour c in Live().Where(c => !c.started).ToList())
            {
                c.started = true;
                Send(c, "Start");
            }
            // FixedUpdate runs exactly once before each Update in this stub, whereas Unity runs it
            // on its fixed timestep, zero or more times a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour c in Live().Where(c => c.started).ToList())
                    if (c.live) Send(c, message);
            Resume(false);
            foreach (AsyncOperation op in loads.ToList())
            {
                // Every load climbs 0.01 a frame and stops at 0.9 until allowSceneActivation is
                // set, so one takes about 90 frames, near 1.5 s at the 16 ms pace; in Unity the
                // rate depends on what is loaded.
                op.progress = Math.Min(0.9f, op.progress + 0.01f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    pendingScene = op.scene;
                    op.progress = 1;
                    op.isDone = true;
                    loads.Remove(op);
                }
            }
            foreach (MonoBehaviour c in Live().Where(c => c.started).ToList())
                if (c.live) Send(c, "OnGUI");
            Event.current = new Event();
            Resume(true);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingScene != null) LoadScene();
            Input.keysDown.Clear();
            int rest = 16 - (int)((Now - start) * 1000);
            if (rest > 0) System.Threading.Thread.Sleep(rest);
            deltaTime = (float)(Now - start);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyNow(c);
                    StopCoroutines(t.gameObject);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParent(null, false);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                if (c.live)
                {
                    c.live = false;
                    Send(c, "OnDisable");
                }
                if (c.awoken) Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                foreach (Coroutine co in coroutines.Where(x => x.owner == c)) co.done = true;
            }
            else o.destroyed = true;
        }

        /// <summary>Destroys all but DontDestroyOnLoad objects, builds the scene, then wakes what it built.</summary>
        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            Application.loadedLevelName = name;
            var list = built = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                built = null;
            }
            foreach (GameObject go in list) Refresh(go);
            Debug.Log("Scene " + name + " loaded");
        }
    }
}
