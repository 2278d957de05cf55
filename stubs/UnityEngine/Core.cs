// Stand-in for the Unity engine (UnityEngine): a headless engine. It holds the objects and their
// components, runs fixed frames of 1/30 s with the scripts' messages and coroutines, loads the scenes
// that the host registers and takes the host's input. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;

        // Destroy takes effect at the end of the frame, DestroyImmediate at once.
        public static void Destroy(Object o) { if (o) Host.pendingDestroy.Add(o); }
        public static void DestroyImmediate(Object o) { if (o) o.Kill(); }
        internal virtual void Kill() => destroyed = true;

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the root of whatever object is given, so passing a child keeps its whole
            // hierarchy. Unity applies DontDestroyOnLoad only to root objects and warns for any
            // other.
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type) =>
            Host.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>())
                .ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // Only Awake is sent when an object is activated. Unity also sends OnEnable, and
            // OnDisable on deactivation, which this stub never sends.
            if (activeInHierarchy)
                foreach (var g in Tree(false)) g.components.ToList().ForEach(Host.Awake);
        }

        public void SetActiveRecursively(bool value)
        {
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Host.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform)
                foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
        }

        // By name, or by a path "a/b" from an object named a; active objects only.
        public static GameObject Find(string name)
        {
            var parts = name.Split(new[] { '/' }, 2);
            foreach (var g in Host.objects.Where(o => o.name == parts[0] && o.activeInHierarchy))
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal override void Kill()
        {
            foreach (Transform child in transform) child.gameObject.Kill();
            foreach (var c in components.ToList()) c.Kill();
            transform.parent = null;
            Host.objects.Remove(this);
            base.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal override void Kill()
        {
            gameObject?.components.Remove(this);
            base.Kill();
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Positions add up along the parents; rotation and scale stay local.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        /// <summary>
        /// relativeTo is ignored here, so the turn is always applied in local space; in Unity,
        /// Space.World turns about the world axes.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) =>
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string name) => Find(name);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so changing it sends no OnEnable or OnDisable as Unity's
        /// property does.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool late;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }
        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>What Unity itself does for a game: scenes, frames, messages, coroutines and input.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Event> events = new List<Event>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static AsyncOperation loading;
        static bool building, endOfFrame;
        public static int frame;
        public static bool Quitting;
        public static string DataPath = "data";
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Log = new List<string>();
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Print(string line) { Log.Add(line); Output(line); }

        /// <summary>A fresh engine: no objects, scenes, prefs, input or time.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) g.Kill();
            pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); events.Clear(); scenes.Clear(); Log.Clear();
            PlayerPrefs.prefs.Clear();
            pendingScene = null; loading = null; frame = 0; Quitting = false;
            Screen.width = 1280; Screen.height = 720;
            Input.mousePosition = Vector3.zero; Input.down = Input.up = Input.held = false; Input.key = KeyCode.None;
        }

        public static void Scene(string name, Action build) => scenes[name] = build;

        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var g in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) g.Kill();
            Application.loadedLevelName = name;
            building = true;
            try { build(); } finally { building = false; }
            Print("[scene] loaded " + name);
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) g.components.ToList().ForEach(Awake);
        }

        internal static void Awake(Component c)
        {
            if (building || !(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Sends a message, as Unity does: an IEnumerator result runs as a coroutine, an exception is logged.</summary>
        public static void Send(Behaviour b, string message, params object[] args)
        {
            var m = Method(b.GetType(), message);
            if (m != null) Call(() => { if (m.Invoke(b, args) is IEnumerator e) ((MonoBehaviour)b).StartCoroutine(e); });
        }

        /// <summary>Runs a call of the engine's into the game; an exception is logged as an error line.</summary>
        public static void Call(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("[error] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
            }
        }

        static List<Behaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();

        public static void SendToAll(string message, params object[] args) => Live().ForEach(b => Send(b, message, args));

        internal static void Step(Coroutine c)
        {
            while (true)
            {
                var top = c.stack.Peek();
                bool moved = false;
                Call(() => moved = top.MoveNext());
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    coroutines.Remove(c);
                    return;
                }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.frame = frame;
                c.late = endOfFrame;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (ready(c)) Step(c);
            }
        }

        static bool Ready(Coroutine c) => c.frame < frame && !(c.wait is WaitForEndOfFrame) &&
            (!(c.wait is WaitForSeconds) || Time.time >= c.until) && (!(c.wait is AsyncOperation a) || a.isDone);

        public static void Press(Vector3 at) { Input.mousePosition = at; Input.down = Input.held = true; AddEvent(EventType.MouseDown); }
        public static void Release(Vector3 at) { Input.mousePosition = at; Input.up = true; Input.held = false; AddEvent(EventType.MouseUp); }
        public static void Key(KeyCode key) => Input.key = key;
        static void AddEvent(EventType type) =>
            events.Add(new Event { type = type, mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) });

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            RaycastHit hit;
            // Only OnMouseDown is sent, and only to the MonoBehaviours on the hit object. Unity
            // also sends OnMouseUp, OnMouseUpAsButton, OnMouseDrag and the enter, over and exit
            // messages.
            if (Input.down && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, "OnMouseDown"));
            foreach (var b in Live().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Live().Where(b => b.started)) Send(b, "Update");
            Resume(Ready);
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            // Each queued event, then a Repaint, goes to OnGUI. Unity also sends Layout events,
            // which this stub never sends.
            foreach (var e in events.Append(new Event { type = EventType.Repaint }).ToList())
            {
                Event.current = e;
                foreach (var b in Live()) Send(b, "OnGUI");
            }
            Event.current = null;
            endOfFrame = true;
            Resume(c => c.wait is WaitForEndOfFrame && (c.frame < frame || !c.late));
            endOfFrame = false;
            foreach (var o in pendingDestroy.ToList()) o.Kill();
            pendingDestroy.Clear();
            if (loading != null)
            {
                // Loading progress rises by a fixed 0.1 per frame up to 0.9, and the scene is
                // swapped in at the end of a frame once activation is allowed. In Unity, progress
                // follows the actual loading.
                if (loading.allowSceneActivation && loading.progress >= 0.9f) { pendingScene = loading.scene; loading.progress = 1; loading.isDone = true; loading = null; }
                else loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
            Input.down = Input.up = false;
            Input.key = KeyCode.None;
            events.Clear();
            frame++;
        }
    }
}
