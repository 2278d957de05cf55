// Stand-in for Unity's static services (UnityEngine): application and scenes, screen, time, input, GUI
// buttons, physics raycasts, the Resources folder, PlayerPrefs, logging, file downloads and yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The platform is always Android in this stub, whereas Unity reports the platform the
        /// player is actually running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath => Directory.CreateDirectory(Host.DataPath).FullName;
        public static string loadedLevelName { get; internal set; }

        // The scene changes at the end of the frame.
        public static void LoadLevel(string name) => Host.pendingScene = name;
        public static AsyncOperation LoadLevelAsync(string name) => Host.loading = new AsyncOperation { scene = name };
        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Host.Print("[app] open URL " + url);
        /// <summary>
        /// Prints and sets the host's flag without ending the process, whereas Unity closes the
        /// application.
        /// </summary>
        public static void Quit() { Host.Print("[app] quit"); Host.Quitting = true; }
    }

    /// <summary>
    /// A fixed, writable 1280×720 here, whereas Unity reports the real display size through
    /// read-only properties.
    /// </summary>
    public static class Screen { public static int width = 1280, height = 720; }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/30 second here, unlike Unity, which measures real frame
        /// time.
        /// </summary>
        public static float deltaTime => 1 / 30f;
        public static float time => Host.frame / 30f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up, held;
        internal static KeyCode key;
        /// <summary>
        /// Any button other than 0 is always false in this stub, while Unity reports the right and
        /// middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 mousePosition;
    }

    public static class GUI
    {
        // True on a release inside the rectangle (GUI y runs down from the top).
        public static bool Button(Rect position, string text, GUIStyle style) =>
            Event.current != null && Event.current.type == EventType.MouseUp && position.Contains(Event.current.mousePosition);
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Each collider is treated as an axis-aligned box sized by the transform's lossyScale,
            // so rotation and the collider's real shape are ignored. Only the collider is filled
            // in, not the point or distance that Unity's hit carries.
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Vector3 p = c.transform.position, s = c.transform.lossyScale;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { p.x - Math.Abs(s.x) / 2, p.y - Math.Abs(s.y) / 2, p.z - Math.Abs(s.z) / 2 };
                float[] hi = { p.x + Math.Abs(s.x) / 2, p.y + Math.Abs(s.y) / 2, p.z + Math.Abs(s.z) / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Reads the game's Resources folder, copied beside the program: .wav files as clips, .guiskin files as skins.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => LoadAll(Path.GetDirectoryName(path))
            .FirstOrDefault(o => o.name == Path.GetFileName(path));
        public static Object Load(string path, Type systemTypeInstance) => Load(path);
        public static Object[] LoadAll(string path)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Read).Where(o => o != null).ToArray();
        }
        /// <summary>
        /// Does nothing and returns null, whereas Unity starts the unload and returns an
        /// AsyncOperation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => null;

        static Object Read(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".wav":
                    var wav = File.ReadAllBytes(file);
                    return new AudioClip { name = name, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
                case ".guiskin":
                    var skin = new GUISkin { name = name };
                    foreach (var style in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
                        skin.styles[style.Trim()] = new GUIStyle { name = style.Trim() };
                    return skin;
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory, so values are lost when the process ends, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static bool HasKey(string key) => key != null && prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? v : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Print("[warning] " + message);
        public static void LogError(object message) => Host.Print("[error] " + message);
    }

    /// <summary>
    /// The machine name stands in for Unity's per-device identifier.
    /// </summary>
    public static class SystemInfo { public static string deviceUniqueIdentifier => Environment.MachineName; }
    /// <summary>
    /// Reports success without clearing anything.
    /// </summary>
    public static class Caching { public static bool CleanCache() => true; }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool allowSceneActivation = true, isDone;
    }

    /// <summary>Reads a file: URL into a texture (its size taken from a PNG header).</summary>
    public class WWW : YieldInstruction
    {
        public readonly Texture2D texture;
        /// <summary>
        /// Reading is synchronous and only handles local paths, unlike Unity's WWW, which downloads
        /// asynchronously and also takes http URLs.
        /// </summary>
        public bool isDone => true;
        public WWW(string url)
        {
            var path = url.StartsWith("file:") ? "/" + url.Substring(5).TrimStart('/') : url;
            var bytes = File.ReadAllBytes(path);
            bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            texture = new Texture2D(png ? Big(bytes, 16) : 0, png ? Big(bytes, 20) : 0) { name = Path.GetFileName(path) };
        }
        static int Big(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }

    // The Android side: no Java is here, so every call prints its class, method and arguments.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) => Print(className, methodName, args);

        internal static void Print(string className, string method, object[] args) =>
            Host.Print("[android] " + className + "." + method + "(" + string.Join(", ", args.Select(Text)) + ")");
        static string Text(object a) =>
            a is System.Collections.IEnumerable list && !(a is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]" : a?.ToString() ?? "null";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public void CallStatic(string methodName, params object[] args) => Print(className, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) { Print(className, methodName, args); return default; }
        /// <summary>
        /// Only "currentActivity" yields an object; any other field gives default instead of the
        /// Java static value.
        /// </summary>
        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject(fieldName) : default;
    }

    public static class AndroidJNI
    {
        public static IntPtr NewStringUTF(string bytes) { AndroidJavaObject.Print("AndroidJNI", "NewStringUTF", new object[] { bytes }); return IntPtr.Zero; }
    }
}

namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour { public string text = ""; }
}
