/*
 * These tests drive Game_page through text commands and check what each tracked card does, under
 * EasyAR by default and under Vuforia when the vuforia flag is set. Each test loads the scene with
 * the GameTest helpers and sends commands such as "found pig", "lost pig", "wait 0.3" or "click
 * pig" through Do. It then reads the game's static state, mostly Manager's fields, along with
 * renderers, animations and the log. Locked cards behave differently once a key has been written
 * to PlayerPrefs, which LoadGameWithKey does before Game_page loads.
 */
using System;
using System.Linq;
using EasyAR;
using UnityEngine;
using Vuforia;
using Xunit;

public class ArTests : GameTest
{
    /// <summary>
    /// True when the named object's renderer is enabled; Get gives null for a missing name, so this
    /// then throws instead of returning false.
    /// </summary>
    static bool Shown(string figure) => Get(figure).GetComponent<Renderer>().enabled;

    /// <summary>
    /// Gives the hand's z rotation in degrees, from 0 to under 360, and assumes a rotation about z
    /// only: such a quaternion has z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) gives θ in
    /// (−360°, 360°], and adding 720 before the modulo keeps the result non-negative. Example: z =
    /// −0.7071 and w = 0.7071 give −90°, then (−90 + 720) % 360 = 270.
    /// </summary>
    static double Angle(string hand)
    {
        var q = Get(hand).transform.localRotation;
        return (2 * Math.Atan2(q.z, q.w) * 180 / Math.PI + 720) % 360;
    }

    static void AssertAngle(double expected, double actual, double tolerance)
    {
        // Measures the shortest distance around the circle: adding 540 keeps the left side
        // positive for expected ≥ 0 and actual < 360, and subtracting 180 after the modulo centres
        // it on zero. Example: expected 2 and actual 358 give (2 − 358 + 540) % 360 − 180 = 4, not
        // 356.
        double difference = Math.Abs((expected - actual + 540) % 360 - 180);
        Assert.True(difference <= tolerance, "expected " + expected + "°, got " + actual + "°");
    }

    // The key is computed by the First_page's CheckDevice; the test stores it itself.
    void LoadGameWithKey(bool vuforia)
    {
        Load("First_page");
        // Writes 1 under the PlayerPrefs key named by CheckDevice.ha, the state both stored-key
        // tests need before fox is found.
        PlayerPrefs.SetInt(CheckDevice.ha, 1);
        Scenes.Register(vuforia);
        // Game_page is entered through Host.Load, not Load, which would call Program.Start again.
        // Scenes.Register is given the engine choice first, and one frame runs before any command
        // is sent.
        Host.Load("Game_page");
        Frames(1);
    }

    [Fact]
    public void EasyARFreeCardShowsAndFillsManagerUntilLost()
    {
        Load("Game_page");
        Assert.False(Shown("pig"));
        Do("found pig");
        // Finding a free card enables its figure's renderer and the loop particle's collider, and
        // sets Manager's flags, name and list. It also hands Manager the figure, still inactive,
        // the card's Plane and four cubes.
        Assert.True(Shown("pig"));
        Assert.True(Get("P_pig_loop").GetComponent<Collider>().enabled);
        Assert.True(Manager.isFound && Manager.cutIng);
        Assert.Equal("pig", Manager.str);
        Assert.Equal(new[] { "pig" }, Manager.list);
        Assert.Same(Get("pig"), Manager.MoXing);
        Assert.False(Manager.MoXing.activeSelf);
        Assert.Equal("ImageTargetB_pig/Plane", Manager.color_plane.transform.parent.name + "/" + Manager.color_plane.name);
        Assert.Equal(new[] { "CubeA", "CubeB", "CubeC", "CubeD" }, new[] { Manager.Cube1, Manager.Cube2, Manager.Cube3, Manager.Cube4 }.Select(c => c.name));
        // isShowTou_JH stays false for a free card, unlike fox in the next test.
        Assert.False(PlayGame.isShowTou_JH);
        // A second card is ignored while pig is shown, and its loss leaves pig's state alone.
        Do("found fox", "lost fox");
        Assert.True(Manager.isFound && Manager.cutIng);
        Assert.Equal("pig", Manager.str);

        // Losing the card clears the same state and makes pig active again.
        Do("lost pig");
        Assert.False(Shown("pig"));
        Assert.False(Manager.isFound || Manager.cutIng);
        Assert.Empty(Manager.list);
        Assert.Equal(string.Empty, Manager.str);
        Assert.True(Get("pig").activeSelf);
    }

    [Fact]
    public void EasyARLockedCardAsksForActivationAndIsShownAsWritten()
    {
        Load("Game_page");
        Do("found fox");
        // Without a stored key, finding fox sets isShowTou_JH but still shows the figure.
        // Btn_Audio of the handler outside the Vuforia namespace, named with global::, stays
        // false.
        Assert.True(PlayGame.isShowTou_JH);
        Assert.True(Shown("fox"));
        Assert.False(global::DefaultTrackableEventHandler.Btn_Audio);
    }

    [Fact]
    public void EasyARLockedCardWithStoredKeyTurnsOnAudio()
    {
        LoadGameWithKey(false);
        Do("found fox");
        // With the key stored, the prompt flag stays false and Btn_Audio turns on.
        Assert.False(PlayGame.isShowTou_JH);
        Assert.True(global::DefaultTrackableEventHandler.Btn_Audio);
    }

    [Fact]
    public void VuforiaBehavioursStartAndCardsFollowTheLists()
    {
        // Cleared first so that the IsType check below shows this load set the factory, not an
        // earlier test.
        BehaviourComponentFactory.Instance = null;
        Load("Game_page", vuforia: true);
        Assert.True(Logged("[vuforia] unity player AndroidUnityPlayer"));
        Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
        // Under Vuforia the pig target carries no mesh components and TurnOffWord has no
        // MeshRenderer. No object named Text exists, and every MaskOut material is named mask.
        Assert.Null(Get("ImageTargetB_pig").GetComponent<MeshRenderer>());
        Assert.Null(Get("ImageTargetB_pig").GetComponent<MeshFilter>());
        Assert.Null(Get("TurnOffWord").GetComponent<MeshRenderer>());
        Assert.Null(Get("Text"));
        Assert.All(Get("MaskOut").GetComponent<Renderer>().sharedMaterials, m => Assert.Equal("mask", m.name));
        Assert.False(Shown("frog"));

        // Without a stored key, neither frog nor fox is shown here, unlike fox under EasyAR, while
        // pig appears and fills Manager as in the EasyAR test.
        Do("found frog");
        Assert.False(Shown("frog"));
        Assert.True(PlayGame.isShowTou_JH);
        Do("found fox");
        Assert.False(Shown("fox"));
        Do("found pig");
        Assert.True(Shown("pig"));
        Assert.Equal("pig", Manager.str);
        Assert.Same(Get("pig"), Manager.MoXing);
        Do("found fox", "lost fox");
        Assert.True(Manager.isFound);
        Assert.Equal("pig", Manager.str);
        Do("lost pig");
        Assert.False(Shown("pig"));
        Assert.Equal(string.Empty, Manager.str);
        Assert.Empty(Manager.list);
    }

    [Fact]
    public void VuforiaLockedCardWithStoredKeyIsShown()
    {
        LoadGameWithKey(true);
        Do("found fox");
        Assert.True(Shown("fox"));
        Assert.True(Vuforia.DefaultTrackableEventHandler.Btn_Audio);
        // frog stays hidden even with the key stored.
        Do("lost fox", "found frog");
        Assert.False(Shown("frog"));
    }

    [Fact]
    public void WireframeTargetTurnsItsPartsOnAndOff()
    {
        Load("Game_page", vuforia: true);
        var frame = Get("wireframe");
        Do("found wire");
        // The status is then set straight to EXTENDED_TRACKED, and the renderer, collider and
        // WireframeBehaviour are all expected on in that state.
        Get("wire").GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.True(frame.GetComponent<Renderer>().enabled && frame.GetComponent<Collider>().enabled && frame.GetComponent<WireframeBehaviour>().enabled);
        Do("lost wire");
        Assert.False(frame.GetComponent<Renderer>().enabled || frame.GetComponent<Collider>().enabled || frame.GetComponent<WireframeBehaviour>().enabled);
    }

    [Fact]
    public void DrawingIsCapturedAfterHalfASecondAndPutOnTheFigure()
    {
        Load("Game_page");
        Do("found pig", "wait 0.3");
        var plane = Manager.color_plane.GetComponent<MeshRenderer>();
        // At 0.3 s the Plane is shown with Image_color 1 and nothing captured. By 0.7 s, past the
        // half second, oam is set, the Plane is hidden, cutIng is cleared and a 360 × 288 M_tex is
        // on pig.
        Assert.True(plane.enabled);
        Assert.Equal(1, Manager.Image_color);
        Assert.Null(Manager.oam);
        Do("wait 0.4");
        Assert.NotNull(Manager.oam);
        Assert.False(plane.enabled);
        Assert.False(Manager.cutIng);
        Assert.Equal(360, Manager.M_tex.width);
        Assert.Equal(288, Manager.M_tex.height);
        Assert.Same(Manager.M_tex, Get("pig").GetComponent<Renderer>().material.mainTexture);
        Assert.True(Get("pig").activeSelf);
    }

    [Fact]
    public void CornerOutsideTheBandTurnsThePlaneRedAndRestartsTheTimer()
    {
        Load("Game_page");
        Do("found pig", "wait 0.3", "move pig 0 -1.5");
        // Moving the card by −1.5 in y gives Image_color 2 and a Plane alpha of 0.5; moving it
        // back restores 1.
        Assert.Equal(2, Manager.Image_color);
        Assert.Equal(0.5f, Manager.color_plane.GetComponent<MeshRenderer>().material.color.a);
        Do("move pig 0 1.5");
        Assert.Equal(1, Manager.Image_color);
        // At this point 0.3 + 0.4 = 0.7 s have passed since the find, which would already exceed
        // the half second, yet oam is still null. So the timer restarted at the move back, and 0.6
        // s after that move the capture is there.
        Do("wait 0.4");
        Assert.Null(Manager.oam);
        Do("wait 0.2");
        Assert.NotNull(Manager.oam);
    }

    [Fact]
    public void FigurePlaysIntroLoopsAndPlaysNextMotionOnClick()
    {
        Load("Game_page");
        Do("found pig", "wait 0.6");
        var animation = Get("pig").GetComponent<Animation>();
        // After 0.6 s cc_0 plays with its sound, and a second later dj_0 is on. A click then plays
        // hd_1 with its sound and the P_pig_hd_1 particles.
        Assert.True(animation["cc_0"].enabled);
        Assert.True(Logged("[audio] pig  audioSource plays cc_0"));
        Do("wait 1");
        Assert.True(animation["dj_0"].enabled);
        Do("click pig");
        Assert.True(animation["hd_1"].enabled);
        Assert.True(Logged("[audio] pig  audioSource plays hd_1"));
        Assert.True(Get("P_pig_hd_1").GetComponent<ParticleSystem>().isPlaying);
        // After 1.6 s dj_0 is back; losing the card clears oam and stops it.
        Do("wait 1.6");
        Assert.True(animation["dj_0"].enabled);
        Do("lost pig");
        Assert.Null(Manager.oam);
        Assert.False(animation["dj_0"].enabled);
    }

    [Fact]
    public void LoopParticleMusicPlaysOnClickAndStopsWhenCardIsLost()
    {
        Load("Game_page");
        var music = Get("P_pig_loop").GetComponent<AudioSource>();
        // Clicking P_pig_loop starts its AudioSource, and losing pig stops it.
        Do("found pig", "click P_pig_loop");
        Assert.True(music.isPlaying);
        Do("lost pig");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void ClockHandsShowTheTimeAndTick()
    {
        Load("Game_page");
        var now = DateTime.Now;
        // Expected angles grow 6° per second on Miao and 6° per minute plus 0.1° per second on
        // Fen. Shi gets 30° per hour plus 0.5° per minute and 1/120° per second. Example: 15:20:30
        // gives 180 on Miao, 123 on Fen and 90 + 10 + 0.25 = 100.25 on Shi. Hour 12 gives 360 and
        // more, which AssertAngle wraps to the same place as 0.
        AssertAngle(now.Second * 6, Angle("Miao"), 6);
        AssertAngle(now.Minute * 6 + now.Second / 10.0, Angle("Fen"), 0.5);
        AssertAngle((now.Hour > 12 ? now.Hour - 12 : now.Hour) * 30 + now.Minute * 0.5 + now.Second / 120.0, Angle("Shi"), 1);
        Do("found clock");
        Assert.True(Shown("clock"));
        var second = Angle("Miao");
        Do("wait 1");
        // One second of frames must move Miao by one 6° step, within 1.3°.
        AssertAngle(second + 6, Angle("Miao"), 1.3);
    }

    [Fact]
    public void EasyARKeyIsRefusedAndEngineHearsPauseResumeAndQuit()
    {
        Load("Game_page");
        // The EasyAR build fails and the key stays empty, yet pause, resume and Program.Quit still
        // reach the engine. They appear as the only three [easyar] log lines, in that order.
        Assert.True(Logged("[error] fail to build AR"));
        Assert.Equal(string.Empty, ARBuilder.Instance.Key);
        Do("pause", "resume");
        Program.Quit();
        Assert.Equal(new[] { "[easyar] pause", "[easyar] resume", "[easyar] quit" }, Host.Log.Where(l => l.StartsWith("[easyar]")));
    }
}
