/*
 * These tests check the game's figure rules directly on bare GameObjects, without loading a scene.
 * They cover OldActionMotion's clip order, Music's audio slots, Particle's matching by name and
 * number range, and ARsign's joining of cards that share a name prefix. Figures come from
 * GameTest.Figure, whose clips last 1 s and loop only for dj names, and frames are advanced
 * through Host.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    public RuleTests()
    {
        // Each test starts with Manager.MoXing set to a fresh object named figure; GameTest puts
        // the static field back afterwards.
        Manager.MoXing = new GameObject("figure");
    }

    // Runs frames with the figure's motions driven, as CropPicture drives them.
    static void Drive(OldActionMotion motion, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            motion.judgeMotionState();
        }
    }

    /// <summary>
    /// Returns the name of the first enabled AnimationState, or null when no clip is playing.
    /// </summary>
    static string Playing(OldActionMotion motion) => motion.cur_ani.Cast<AnimationState>().FirstOrDefault(s => s.enabled)?.name;

    [Fact]
    public void MotionsPlayInOrderWrapAndFallBackToTheLoop()
    {
        var motion = new OldActionMotion(Figure("bear", null, "dj_0", "hd_1", "hd_2"));
        motion.MotionStart();
        Assert.Equal("dj_0", Playing(motion));
        // With three clips, the Index setter gives 0 for both 3 and −1; −1 does not wrap to 2.
        motion.Index = 3;
        Assert.Equal(0, motion.Index);
        motion.Index = -1;
        Assert.Equal(0, motion.Index);

        motion.playMotion();
        Assert.Equal("hd_1", Playing(motion));
        // A tap while hd_1 is still playing is ignored. Once hd_1 ends nothing plays, and once the
        // last motion, hd_2, ends, dj_0 resumes with Index back at 0.
        motion.playMotion();
        Assert.Equal("hd_1", Playing(motion));
        Drive(motion, 35);
        Assert.Null(Playing(motion));
        motion.playMotion();
        Assert.Equal("hd_2", Playing(motion));
        Drive(motion, 35);
        Assert.Equal("dj_0", Playing(motion));
        Assert.Equal(0, motion.Index);

        // Without an intro or an idle loop nothing plays until a tap, and each round starts at motion 0.
        var once = new OldActionMotion(Figure("cow", null, "hd_0", "hd_1"));
        once.MotionStart();
        Drive(once, 1);
        once.playMotion();
        Assert.Equal("hd_0", Playing(once));
        // Each tap here starts the next motion only after the previous one has ended.
        Drive(once, 35);
        once.playMotion();
        Assert.Equal("hd_1", Playing(once));
        Drive(once, 35);
        once.playMotion();
        Assert.Equal("hd_0", Playing(once));
    }

    [Fact]
    public void OutOfOrderPlaySkipsTheIdleClipAndReturnsToIt()
    {
        var motion = new OldActionMotion(Figure("bear", null, "dj_0", "hd_1", "hd_2"));
        motion.MotionStart();
        // With argument 1 the clip played is hd_2, and when it ends hd_1 is playing.
        motion.playMotion(1);
        Assert.Equal("hd_2", Playing(motion));
        Drive(motion, 35);
        Assert.Equal("hd_1", Playing(motion));
    }

    [Fact]
    public void MusicSlotZeroInterruptsAndSlotOneWaits()
    {
        var music = new Music(Figure("pig", null, "dj_0"));
        // Slot 1 keeps cc_0 when hd_1 is asked for next, while slot 0 replaces it at once with
        // hd_1, looped as asked.
        music.playMusic("cc_0", false, 1);
        music.playMusic("hd_1", false, 1);
        Assert.Equal("cc_0", music.m_audios[1].clip.name);
        music.playMusic("cc_0", false, 0);
        music.playMusic("hd_1", true, 0);
        Assert.Equal("hd_1", music.m_audios[0].clip.name);
        Assert.True(music.m_audios[0].loop);
        // Slot 2 lies outside the slots and only logs an error. After stopAllMusic and one frame,
        // the object named pig, two spaces and audioSource is gone.
        music.stopMusic(2);
        Assert.True(Logged("[error] out of array bound"));
        music.stopAllMusic();
        Frames(1);
        Assert.Null(Get("pig  audioSource"));
    }

    [Fact]
    public void ParticlesStartLoopsAndPlayByNameOrNumberRange()
    {
        var bear = new GameObject("bear");
        foreach (var name in new[] { "P_bear_loop", "P_bear_2-4", "P_bear_5-6", "P_bear_hd_1" })
        {
            var system = new GameObject(name);
            system.transform.parent = bear.transform;
            system.AddComponent<ParticleSystem>();
        }
        // This particle system is not a direct child of bear, and list holds only the four direct
        // ones.
        var nested = new GameObject("P_bear_inner");
        nested.transform.parent = Get("P_bear_hd_1").transform;
        nested.AddComponent<ParticleSystem>();
        Func<string, bool> playing = name => Get(name).GetComponent<ParticleSystem>().isPlaying;

        var particles = new Particle(bear);
        Assert.Equal(4, particles.list.Count);
        // P_bear_loop plays from construction. hd_3 picks P_bear_2-4 because 3 lies within 2 to 4,
        // hd_5 switches to P_bear_5-6 and stops the other, and hd_1 matches P_bear_hd_1 by its
        // full name.
        Assert.True(playing("P_bear_loop"));
        particles.playParticle("P_bear_hd_3");
        Assert.True(playing("P_bear_2-4"));
        Assert.False(playing("P_bear_5-6") || playing("P_bear_hd_1"));
        particles.playParticle("P_bear_hd_5");
        Assert.False(playing("P_bear_2-4"));
        Assert.True(playing("P_bear_5-6"));
        particles.playParticle("P_bear_hd_1");
        Assert.True(playing("P_bear_hd_1"));
    }

    static GameObject Card(string name, params string[] figures)
    {
        var card = new GameObject(name);
        // Every figure gets the clips dj_0 and hd_1 and becomes a child of the card.
        foreach (var figure in figures) Figure(figure, card.transform, "dj_0", "hd_1");
        return card;
    }

    [Fact]
    public void CardsOfOnePrefixCombineAndSeparateAgain()
    {
        var first = Card("shijing_1", "shijing_1");
        var second = Card("shijing_2", "shijing_2", "shijing_1+shijing_2");
        var sign = new ARsign();
        sign.addToList("shijing_1");
        sign.addToList("shijing_2");
        // With both cards added, shijing_2's figure moves under the first card, the
        // shijing_1+shijing_2 figure sits at the origin, and shijing_1's figure is pushed to x
        // 1000. playThis then plays the combined figure's hd_1.
        var combined = sign.motion_dic["shijing_1+shijing_2"];
        Assert.Same(first.transform, sign.motion_dic["shijing_2"].animation_obj.transform.parent);
        Assert.Equal(Vector3.zero, combined.animation_obj.transform.localPosition);
        Assert.Equal(1000, sign.motion_dic["shijing_1"].animation_obj.transform.localPosition.x);

        sign.playThis();
        Assert.True(combined.cur_ani["hd_1"].enabled);

        // Removing shijing_2 puts its figure back under its own card and leaves shijing_1 alone at
        // the origin, with SignNum 1.
        sign.removeFromList("shijing_2");
        Assert.NotNull(second.transform.Find("shijing_2"));
        Assert.Null(first.transform.Find("shijing_2"));
        Assert.Equal(new[] { "shijing_1" }, sign.motion_dic.Keys);
        Assert.Equal(Vector3.zero, sign.motion_dic["shijing_1"].animation_obj.transform.localPosition);
        Assert.Equal(1, sign.SignNum);
    }

    [Fact]
    public void CardsOfOtherPrefixesStayApartButFindTheSwappedCombination()
    {
        // "cat" is shorter than the new card's prefix "dog_".
        var order = new Hashtable { { "cat", null }, { "dog_2", null } }.Keys.Cast<string>().ToList();
        // order holds the two names as the Hashtable enumerates them. The combined figure is named
        // in the reverse of that order, which addToList must still find.
        Card("cat", "cat");
        Card("dog_2", "dog_2", order[1] + "+" + order[0]);
        var sign = new ARsign();
        sign.addToList("cat");
        sign.addToList("dog_2");
        // dog_2's figure stays under its own card, the combined figure is at the origin, and cat's
        // figure is moved to x 1000.
        Assert.Equal("dog_2", sign.motion_dic["dog_2"].animation_obj.transform.parent.name);
        Assert.Equal(Vector3.zero, Get(order[1] + "+" + order[0]).transform.localPosition);
        Assert.Equal(1000, sign.motion_dic["cat"].animation_obj.transform.localPosition.x);
    }
}
