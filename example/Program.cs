/*
 * Runs the game without a display, driven by a script. Main reads the scene name and its options,
 * then Start clears the engine, sets the screen size, registers the scenes, loads the named one
 * and runs one frame. After that, each line read from standard input goes through Run. Run turns
 * the line into presses, releases, keys, text, tracking events or a printout, then runs frames so
 * the game can react. Objects are looked up in two ways: GameObject.Find for active objects only,
 * and Named, which searches every object, inactive ones included. Quit sends OnApplicationQuit
 * once input runs out or the game sets Host.Quitting.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: loads the scene named on the command line, then reads commands
/// from standard input, one a line, and runs frames after each.
///   dotnet run --project example -- SCENE [--sdk vuforia] [--screen WxH] [--data DIR] &lt; input.txt
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = null, sdk = "easyar", data = "data";
        int width = 1280, height = 720;
        // Each option takes the next argument as its value by advancing i. Any other word becomes
        // the scene name, so when there are two such words the later one wins.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                // Only the exact value vuforia is tested below, so any other value keeps the
                // EasyAR scenes.
                case "--sdk": sdk = args[++i]; break;
                case "--data": data = args[++i]; break;
                case "--screen":
                    // The size is written WIDTHxHEIGHT with a lowercase x; for example, 800x600
                    // gives width 800 and height 600.
                    var size = args[++i].Split('x');
                    width = int.Parse(size[0]);
                    height = int.Parse(size[1]);
                    break;
                default: scene = args[i]; break;
            }
        }
        if (scene == null)
        {
            Console.Error.WriteLine("usage: example SCENE [--sdk vuforia] [--screen WxH] [--data DIR] < input");
            // Exit code 2 marks a usage error, while a normal run returns 0.
            return 2;
        }
        Start(scene, sdk == "vuforia", width, height, data);
        string line;
        while (!Host.Quitting && (line = Console.ReadLine()) != null) Run(line);
        // This is reached when input ends and also when Host.Quitting stops the loop early.
        Quit();
        return 0;
    }

    /// <summary>
    /// Reset has to come first because it restores the default 1280x720 screen and clears the
    /// registered scenes. The data path and screen size are set after it, and Register must run
    /// before Load can find the scene. The final Frame runs Start and the first Update of the new
    /// scene's scripts.
    /// </summary>
    public static void Start(string scene, bool vuforia = false, int width = 1280, int height = 720, string data = "data")
    {
        Host.Reset();
        Host.DataPath = data;
        Screen.width = width;
        Screen.height = height;
        Scenes.Register(vuforia);
        Host.Load(scene);
        Host.Frame();
    }

    public static void Quit() => Host.SendToAll("OnApplicationQuit");

    public static void Run(string line)
    {
        // Text after '#' is a comment. A blank line or a comment-only line prints nothing and runs
        // no frame.
        var words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Host.Print("> " + string.Join(" ", words));
        string arg = words.Length > 1 ? words[1] : null;
        Vector3 p;
        switch (words[0])
        {
            // Press and release fall in separate frames, so the game sees the button go down in
            // one frame and come up in the next.
            case "click":
                // If the object is unknown or inactive, the command ends without running any
                // frame.
                if (!At(arg, out p)) return;
                Host.Press(p); Host.Frame();
                Host.Release(p); break;
            case "press":
                if (!At(arg, out p)) return;
                Host.Press(p); break;
            case "release":
                // With no object named, the release happens wherever the pointer already is, for
                // example after a press.
                p = Input.mousePosition;
                if (arg != null && !At(arg, out p)) return;
                Host.Release(p); break;
            case "tap":
                // tap and swipe take screen pixels, x before y, written with a dot as the decimal
                // separator.
                p = Point(words, 1);
                Host.Press(p); Host.Frame();
                Host.Release(p); break;
            case "swipe":
                Vector3 from = Point(words, 1), to = Point(words, 3);
                Host.Press(from); Host.Frame();
                // The pointer visits four in-between points, at 1/5 to 4/5 of the way, one frame
                // each. For example, swipe 0 0 100 0 passes x 20, 40, 60 and 80, then releases at
                // 100.
                for (int i = 1; i < 5; i++) { Input.mousePosition = from + (to - from) * (i / 5f); Host.Frame(); }
                Host.Release(to); break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key)) { Host.Print("[example] unknown key " + arg); return; }
                Host.Key(key); break;
            case "type":
                var field = UnityEngine.Object.FindObjectOfType<UnityEngine.UI.InputField>();
                // The text is the rest of the line after the four-letter command word, with any
                // comment removed and trimmed: 'type  ab c # note' sets 'ab c'. Nothing happens if
                // no active InputField exists.
                if (field) field.text = line.Split('#')[0].Trim().Substring(4).Trim();
                break;
            case "found": case "lost": Track(arg, words[0] == "found"); break;
            case "move":
                var target = Target(arg);
                // Only x and y change; the target keeps its z.
                if (target) target.transform.position = new Vector3(Number(words[2]), Number(words[3]), target.transform.position.z);
                break;
            case "pause": case "resume": Host.SendToAll("OnApplicationPause", words[0] == "pause"); break;
            case "wait":
                // Seconds become frames at 30 per second. The loop runs one frame fewer because
                // the frame after the switch completes the count: wait 1 gives 29 frames here plus
                // 1, making 30. wait 0 still runs that one frame, and quitting ends the wait
                // early.
                for (int i = (int)Math.Round(Number(arg) * 30); i > 1 && !Host.Quitting; i--) Host.Frame();
                break;
            case "show": Show(arg); break;
            default: Host.Print("[example] unknown command " + words[0]); return;
        }
        // The frame that takes the input, and one that shows what it did.
        Host.Frame();
        // wait skips this extra frame so that its frame count stays exact.
        if (!Host.Quitting && words[0] != "wait") Host.Frame();
    }

    /// <summary>
    /// Invariant culture makes '1.5' parse the same under every system locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static Vector3 Point(string[] words, int i) => new Vector3(Number(words[i]), Number(words[i + 1]));
    static GameObject Named(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
    /// <summary>
    /// A card name such as fox first finds the image target ImageTargetB_fox. Only if that is
    /// missing does it look for an object named fox.
    /// </summary>
    static GameObject Target(string card) => Named("ImageTargetB_" + card) ?? Named(card);

    // The screen point over NAME's collider, as the main camera sees it.
    static bool At(string name, out Vector3 point)
    {
        // Without a main camera, the point stays at zero but the object still counts as found.
        var go = GameObject.Find(name);
        point = go && Camera.main ? Camera.main.WorldToScreenPoint(go.transform.position) : default;
        if (!go) Host.Print("[example] no active object " + name);
        return go;
    }

    /// <summary>
    /// A target may carry an EasyAR image target, a Vuforia trackable, or both, and each one is
    /// told. Host.Call prints any exception from the game's handlers instead of ending the run.
    /// </summary>
    static void Track(string card, bool seen)
    {
        var target = Target(card);
        if (!target) { Host.Print("[example] no card " + card); return; }
        var easy = target.GetComponent<EasyAR.ImageTargetBaseBehaviour>();
        var vuforia = target.GetComponent<Vuforia.TrackableBehaviour>();
        if (easy) Host.Call(() => easy.Track(seen));
        if (vuforia) Host.Call(() => vuforia.SetStatus(seen ? Vuforia.TrackableBehaviour.Status.TRACKED : Vuforia.TrackableBehaviour.Status.NOT_FOUND));
    }

    static void Show(string name)
    {
        var go = Named(name);
        if (!go) { Host.Print("[show] " + name + ": none"); return; }
        var t = go.transform;
        var parts = new System.Collections.Generic.List<string>
        {
            "active=" + go.activeInHierarchy, "position=" + t.position,
            "rotation=" + (2 * Math.Atan2(t.localRotation.z, t.localRotation.w) * 180 / Math.PI).ToString("0.##", CultureInfo.InvariantCulture),
            "renderers on=" + string.Join(",", go.GetComponentsInChildren<Renderer>(true).Where(r => r.enabled).Select(r => r.name)),
        };
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite) parts.Add("sprite=" + sprite.sprite);
        var renderer = go.GetComponent<Renderer>();
        if (renderer)
        {
            // All material names are listed, with '-' for a nameless one, but only the first
            // material's colour and texture are shown.
            var texture = renderer.material.mainTexture;
            parts.Add("materials=" + string.Join(",", renderer.materials.Select(m => m.name ?? "-")) + " color=" + renderer.material.color
                + " texture=" + (texture ? texture.name + " " + texture.width + "x" + texture.height : "none"));
        }
        var text = go.GetComponent<TextMesh>();
        if (text) parts.Add("text=" + text.text);
        var audio = go.GetComponent<AudioSource>();
        if (audio) parts.Add("clip=" + audio.clip + " playing=" + audio.isPlaying);
        var animation = go.GetComponent<Animation>();
        // Shows the name of the first enabled animation state, or nothing after motion= when no
        // state is enabled.
        if (animation) parts.Add("motion=" + animation.Cast<AnimationState>().FirstOrDefault(s => s.enabled)?.name);
        var particles = go.GetComponent<ParticleSystem>();
        if (particles) parts.Add("particles playing=" + particles.isPlaying);
        Host.Print("[show] " + name + ": " + string.Join(" ", parts));
    }
}
