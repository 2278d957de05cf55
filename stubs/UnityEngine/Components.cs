// Stand-in for Unity's components and assets (UnityEngine): cameras, colliders, renderers, textures,
// audio, legacy animation and particle systems, kept as state only; nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, looking along +z from its position.</summary>
    public class Camera : Behaviour
    {
        const float orthographicSize = 5;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
        float PixelsPerUnit => Screen.height / 2f / orthographicSize;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    /// <summary>A box around its transform's position, sized by its scale.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// Here material and sharedMaterial return the same object, whereas in Unity material makes
        /// and returns a copy for this renderer.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
        public Material sharedMaterial { get => materials[0]; set => materials[0] = value; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshFilter : Component { }
    public class TextMesh : Component { public string text = ""; }
    public class Animator : Behaviour { }
    public struct AnimatorStateInfo { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }
    public class Sprite : Object { }
    public class Texture : Object { public int width, height; }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }

        // Copies the screen, which nothing draws: the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }
        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
        public void Apply() { }
    }

    public class GUIStyle { public string name; }
    public class GUISkin : Object
    {
        internal readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        /// <summary>
        /// A missing style throws KeyNotFoundException here, whereas Unity logs a warning and
        /// returns its error style.
        /// </summary>
        public GUIStyle GetStyle(string styleName) => styles[styleName];
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && (loop || clip == null || Time.time < startedAt + clip.length);
        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Host.Print("[audio] " + name + " plays " + (clip ? clip.name : "no clip"));
        }
        public void Stop()
        {
            if (isPlaying) Host.Print("[audio] " + name + " stops " + (clip ? clip.name : "no clip"));
            playing = false;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public WrapMode wrapMode;
        public float time;
        public bool enabled;
        public float length => clip.length;
    }

    /// <summary>Legacy animation: the playing state's time advances each frame; a clip that doesn't loop stops at its end.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public bool playAutomatically = true;
        public AnimationClip clip;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public int GetClipCount() => states.Count;
        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
            if (this.clip == null) this.clip = clip;
        }
        /// <summary>
        /// Here the length is counted at 30 frames per second whatever the clip, so frames 0 to 60
        /// give 2 s; Unity uses the clip's own frame rate.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) =>
            AddClip(new AnimationClip { name = newName, length = (lastFrame - firstFrame) / 30f, wrapMode = clip.wrapMode }, newName);

        public bool Play(string animation)
        {
            Stop();
            var state = this[animation];
            if (state != null) state.enabled = true;
            return state != null;
        }
        public void Stop() => states.ForEach(s => { s.enabled = false; s.time = 0; });
        public void Rewind() => states.ForEach(s => s.time = 0);

        void Update()
        {
            foreach (var s in states.Where(s => s.enabled))
            {
                s.time += Time.deltaTime;
                // A clip that does not loop stays at its last time here, whereas Unity's
                // WrapMode.Once stops it and rewinds it to the start.
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length) { s.time = s.length; s.enabled = false; }
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int maxParticles = 1000;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Simulate(float t) { }
    }
}
