/*
 * Registers a builder for each scene name and assembles the scenes from a few helpers. Obj makes a
 * positioned object, optionally inactive and under an optional parent. Button adds a sprite and a
 * collider so that the pointer can hit it. Art and Click supply named sprites and the click sound.
 * Each page builder makes its camera, attaches the page's scripts and fills their public fields
 * with the objects it creates, so the fields are set before the scripts' Awake and Start run after
 * the build. Register's flag picks an EasyAR or a Vuforia game page, built from one Card per card
 * name.
 */
using System;
using UnityEngine;
using EasyAR;

/// <summary>
/// Builds each scene of the game as Unity would load it: only the objects, components and placeholder
/// art that the scripts look up or bind.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The two games share pig and fox. The third card is clock in the EasyAR game and frog in the
    /// Vuforia one, and only clock gets hands in Card.
    /// </summary>
    static readonly string[] Cards = { "pig", "fox", "clock" };
    static readonly string[] VuforiaCards = { "pig", "fox", "frog" };

    public static void Register(bool vuforia)
    {
        Host.Scene("First_page", FirstPage);
        Host.Scene("loading", Loading);
        // Both game scene names build the same scene, chosen by the flag.
        Host.Scene("Game_page", vuforia ? (Action)VuforiaGame : EasyARGame);
        Host.Scene("Game_page3", vuforia ? (Action)VuforiaGame : EasyARGame);
        Host.Scene("Team_page", TeamPage);
        Host.Scene("Help_page", HelpPage);
        Host.Scene("gallery", Gallery);
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are relative to the parent; a null
    /// parent makes a root object.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    // A pressable object: a sprite with a collider.
    static GameObject Button(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        var go = Obj(name, x, y, z, parent);
        // The sprite carries the object's own name.
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        // The collider is what lets a pointer ray hit the button.
        go.AddComponent<Collider>();
        return go;
    }

    static Sprite Art(string name) => new Sprite { name = name };
    /// <summary>
    /// Click is a property, so each use loads the clip again.
    /// </summary>
    static AudioClip Click => Resources.Load("audio/btn_click", typeof(AudioClip)) as AudioClip;

    static GameObject MainCamera(string name = "Main Camera")
    {
        // The camera sits at z -10 and is tagged MainCamera, so Camera.main finds it.
        var go = Obj(name, 0, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        return go;
    }

    static GameObject CameraWithSound()
    {
        var go = MainCamera();
        go.AddComponent<AudioSource>().clip = Click;
        return go;
    }

    // The share panel starts out of view; PopMessageBox slides it to uPos.
    static void SharePanel(Camera camera)
    {
        var panel = Obj("SharePanel", 0, -20, -2);
        var share = panel.AddComponent<ShareToMutilPlatform>();
        share.shareCamera = camera;
        share.uPos = new Vector3(0, -3.5f, -2);
        // Makes five share buttons named by the platform constants, spaced 2 apart from x -4 to x
        // 4. They are children of the panel, so they move when it slides.
        string[] logos = { ShareToMutilPlatform.WECHAT, ShareToMutilPlatform.WECHATMOMENTS, ShareToMutilPlatform.QQ, ShareToMutilPlatform.QZONE, ShareToMutilPlatform.WEIBO };
        for (int i = 0; i < logos.Length; i++) Button(logos[i], -4 + 2 * i, 0, 0, panel);
    }

    static void FirstPage()
    {
        var cam = CameraWithSound();
        // All of the first page's scripts sit on the camera.
        var page = cam.AddComponent<Page>();
        var check = cam.AddComponent<yanzheng>();
        cam.AddComponent<ShareTo>();

        var start = Button("start", -4, 1);
        Button("team", 0, 1);
        Button("more", 4, 1);
        Button("share", 6.5f, 3.5f);
        Obj("audio_btn").AddComponent<AudioSource>().clip = Click;
        // The dark versions of start and team start hidden, half a unit in front of their buttons
        // at the same x and y.
        page.start_black = Obj("start_black", -4, 1, -0.5f, active: false);
        page.team_black = Obj("team_black", 0, 1, -0.5f, active: false);
        page.start_W = Art("start_W");
        page.camera_this = cam.GetComponent<Camera>();

        // The activation window starts inactive. Until it is shown, nothing under it is active in
        // the hierarchy, so GameObject.Find and FindObjectOfType do not see its buttons or its
        // InputField.
        var window = Obj("window", 0, 0, -1, active: false);
        check.window = window;
        check.Tishi_pic = new Sprite[6];
        // Makes six hint sprites, Tishi_pic0 to Tishi_pic5; the text window starts out showing the
        // first.
        for (int i = 0; i < 6; i++) check.Tishi_pic[i] = Art("Tishi_pic" + i);
        check.myTxtWindow = Obj("myTxtWindow", 0, 0, 0.5f, window);
        check.myTxtWindow.AddComponent<SpriteRenderer>().sprite = check.Tishi_pic[0];
        check.myTxt = Obj("myTxt", 0, 1, 0, window);
        check.myTxt.AddComponent<TextMesh>();
        page.inputfield = Obj("InputField", 0, 0, 0, window).AddComponent<UnityEngine.UI.InputField>();
        page.inputfield_text = Obj("inputfield_text", 0, 0, 0, window);
        check.btn_ok = Button("btn_ok", -2, -2, 0, window);
        check.btn_b = Button("btn_b", 0, -2, 0, window);
        Button("close", 3, 2, 0, window);
        Button("testing_btn", 2, -2, 0, window);
        check.btn_cam = Button("btn_cam", -3, 2, 0, window);
        check.jump_btn = Button("jump_btn", 0, -3.5f, 0, window);
        // yanzheng also gets close as a plain sprite, separate from the close button above.
        check.close = Art("close");

        var audio = Obj("Audio_");
        audio.AddComponent<AudioSource>();
        // Audio_ gets an AudioSource with no clip, next to its Audio_DontDes script.
        audio.AddComponent<Audio_DontDes>();
        Obj("soundCtrl").AddComponent<soundCtrl>();
        var layout = Obj("screenCheck").AddComponent<screenCheck>();
        // Both the pad and the phone layouts start hidden.
        layout.pad = Obj("pad", active: false);
        layout.phone = Obj("phone", active: false);
        Obj("hand", -4, -1.5f).AddComponent<shouAnim>();
        SharePanel(cam.GetComponent<Camera>());
    }

    static void Loading()
    {
        MainCamera();
        // The loading script's zhezhao sits below the centre, at y -3.
        Obj("loading").AddComponent<loadingProgress>().zhezhao = Obj("zhezhao", 0, -3);
    }

    // A card: its image target, the figure with its clips and particles, the plane and corner cubes.
    static GameObject Card(string card)
    {
        // The ImageTargetB_ prefix is the name Program looks up for found, lost and move.
        var target = Obj("ImageTargetB_" + card);
        target.AddComponent<MeshRenderer>();
        var figure = Obj(card, 0, 0, 0, target);
        // The figure is scaled 2 by 2.
        figure.transform.localScale = new Vector3(2, 2, 1);
        var animation = figure.AddComponent<Animation>();
        // Adds three clips: cc_0 plays once for 1 s, dj_0 loops for 2 s, and hd_1 plays once for
        // 1.5 s.
        animation.AddClip(new AnimationClip { name = "cc_0", length = 1, wrapMode = WrapMode.Once }, "cc_0");
        animation.AddClip(new AnimationClip { name = "dj_0", length = 2, wrapMode = WrapMode.Loop }, "dj_0");
        animation.AddClip(new AnimationClip { name = "hd_1", length = 1.5f, wrapMode = WrapMode.Once }, "hd_1");
        figure.AddComponent<MeshRenderer>();
        figure.AddComponent<Collider>();
        // The hd_1 particles are a child of the figure, named P_<card>_hd_1.
        Obj("P_" + card + "_hd_1", 0, 0, 0, figure).AddComponent<ParticleSystem>();
        if (card == "clock")
        {
            // The clock's hands Shi, Fen and Miao sit slightly in front of the face.
            var clock = figure.AddComponent<Clock_time>();
            clock.Shi = Obj("Shi", 0, 0, -0.1f, figure);
            clock.Fen = Obj("Fen", 0, 0, -0.1f, figure);
            clock.Miao = Obj("Miao", 0, 0, -0.1f, figure);
        }
        // The looping particles, the card's looping dj_0 music and a collider share one object
        // beside the figure.
        var loop = Obj("P_" + card + "_loop", 3.5f, -1, 0, target);
        loop.AddComponent<ParticleSystem>();
        var music = loop.AddComponent<AudioSource>();
        music.clip = Resources.Load("Audios/" + card + "/dj_0") as AudioClip;
        music.loop = true;
        loop.AddComponent<Collider>();
        // The plane lies just behind the figure.
        Obj("Plane", 0, 0, 0.1f, target).AddComponent<MeshRenderer>();
        // The four corner cubes mark a 5 by 4 rectangle centred on the target: A top left, B top
        // right, C bottom left, D bottom right.
        Obj("CubeA", -2.5f, 2, 0, target);
        Obj("CubeB", 2.5f, 2, 0, target);
        Obj("CubeC", -2.5f, -2, 0, target);
        Obj("CubeD", 2.5f, -2, 0, target);
        return target;
    }

    static void EasyARGame()
    {
        var startup = Obj("EasyAR_Startup");
        startup.AddComponent<EasyARBehaviour>().Key = string.Empty;
        startup.AddComponent<CameraDeviceBehaviour>();
        startup.AddComponent<ImageTrackerBehaviour>();
        // In the EasyAR scene, the render camera is the main camera and a child of the startup
        // object.
        var render = MainCamera("RenderCamera");
        render.transform.parent = startup.transform;
        render.AddComponent<RenderCameraBehaviour>();
        render.AddComponent<Cards_Bear>().camera_1 = render.GetComponent<Camera>();
        render.AddComponent<CropPicture>();
        render.AddComponent<Click_par>();
        // Each card's handler is given the card's name.
        foreach (var card in Cards)
            Card(card).AddComponent<DefaultTrackableEventHandler>().Name = card;
    }

    static void VuforiaGame()
    {
        // In the Vuforia scene, the ARCamera is the main camera and carries Cards_Bear and
        // Click_par. Its child RenderCamera has a camera that is not tagged MainCamera, plus
        // CropPicture.
        var ar = MainCamera("ARCamera");
        ar.AddComponent<Vuforia.VuforiaBehaviour>();
        ar.AddComponent<Vuforia.KeepAliveBehaviour>();
        ar.AddComponent<Vuforia.VideoBackgroundBehaviour>();
        ar.AddComponent<Cards_Bear>().camera_1 = ar.GetComponent<Camera>();
        ar.AddComponent<Click_par>();
        var render = Obj("RenderCamera", 0, 0, 0, ar);
        render.AddComponent<Camera>();
        render.AddComponent<CropPicture>();
        // The background plane lies far in front of the AR camera along z.
        Obj("BackgroundPlane", 0, 0, 20, ar).AddComponent<Vuforia.BackgroundPlaneBehaviour>();
        foreach (var card in VuforiaCards)
        {
            var target = Card(card);
            // Each card's image target takes the card's name as its trackable name.
            target.AddComponent<Vuforia.ImageTargetBehaviour>().TrackableName = card;
            target.AddComponent<MeshFilter>();
            target.AddComponent<Vuforia.TurnOffBehaviour>();
            target.AddComponent<Vuforia.DefaultTrackableEventHandler>();
        }
        // A wire target sits off to the left, with a wireframe child that the pointer can hit.
        var wire = Obj("wire", -6, 0);
        wire.AddComponent<Vuforia.ImageTargetBehaviour>().TrackableName = "wire";
        wire.AddComponent<Vuforia.WireframeTrackableEventHandler>();
        var frame = Obj("wireframe", 0, 0, 0, wire);
        frame.AddComponent<MeshRenderer>();
        frame.AddComponent<Collider>();
        frame.AddComponent<Vuforia.WireframeBehaviour>();
        var mask = Obj("MaskOut", 0, 0, 5);
        // The mask-out object's renderer has two materials, ground and sky, and its
        // MaskOutBehaviour gets a third, named mask.
        mask.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "ground" }, new Material { name = "sky" } };
        mask.AddComponent<Vuforia.MaskOutBehaviour>().maskMaterial = new Material { name = "mask" };
        // A TurnOffWord object sits to the right, with a child named Text.
        var word = Obj("TurnOffWord", 6, 0);
        word.AddComponent<MeshRenderer>();
        word.AddComponent<Vuforia.TurnOffWordBehaviour>();
        Obj("Text", 0, 0, 0, word);
    }

    static void TeamPage()
    {
        var thanks = CameraWithSound().AddComponent<Thanks_>();
        // The dark back button starts hidden, in front of back_thank at the top left.
        thanks.back_black = Obj("back_black", -7, 4, -0.5f, active: false);
        Button("back_thank", -7, 4);
        var credits = Obj("credits");
        // The credits object is 6 by 4 units, with a collider and Move_.
        credits.transform.localScale = new Vector3(6, 4, 1);
        credits.AddComponent<Collider>();
        credits.AddComponent<Move_>();
    }

    static void HelpPage()
    {
        var help = CameraWithSound().AddComponent<Help_Page>();
        // Help_Page gets three help pictures, the two back-button sprites, the back button itself
        // and the plane that shows the pictures.
        help.picture = new[] { Art("help0"), Art("help1"), Art("help2") };
        help.picPlane = Obj("picPlane");
        help.picPlane.AddComponent<SpriteRenderer>();
        help.help_back = Button("help_back", -7, 4);
        help.back_black = Art("back_black");
        help.back_w = Art("back_w");
    }

    static void Gallery()
    {
        var cam = CameraWithSound();
        var pics = cam.AddComponent<aboutPics3>();
        cam.AddComponent<gallery>();
        pics.plane = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Places six picture planes in a 3 by 2 grid. i % 3 picks x -5, 0 or 5, the first
            // three go to y 2 and the rest to y -2, so pic4 is at (0, -2). Each plane has a hidden
            // del child just in front of it.
            pics.plane[i] = Obj("pic" + i, -5 + 5 * (i % 3), i < 3 ? 2 : -2);
            pics.plane[i].transform.localScale = new Vector3(4, 3, 1);
            pics.plane[i].AddComponent<MeshRenderer>();
            pics.plane[i].AddComponent<Collider>();
            Obj("del" + i, 0, 0, -0.1f, pics.plane[i], false).AddComponent<SpriteRenderer>();
        }
        // The enlarged view starts hidden. Its background, frame and picture plane stack towards
        // the camera at z -1.5, -1.8 and -2.
        pics.viewPicPl = Obj("viewPicPl", 0, -0.5f, -2, active: false);
        pics.viewPicPl.AddComponent<MeshRenderer>();
        pics.viewPicPl.AddComponent<Collider>();
        pics.viewPicBg = Obj("viewPicBg", 0, 0, -1.5f, active: false);
        pics.viewPicKuang = Obj("viewPicKuang", 0, -0.5f, -1.8f, active: false);
        pics.text01 = Obj("text01", 0, 4).AddComponent<TextMesh>();
        pics.skin2 = Resources.Load("GUISkin2") as GUISkin;
        // The gallery reuses the share panel with its own camera.
        SharePanel(cam.GetComponent<Camera>());
    }
}
