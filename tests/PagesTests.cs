/*
 * These tests cover the smaller scenes: the loading bar, the help pages, the scrolling credits and
 * the picture gallery. Pictures seeds the data folder with eight fake PNG files in both smallPic
 * and bigPic and then loads gallery. It returns the small file names reversed, the order the
 * gallery tests expect across pages of six. Scene changes are checked through
 * Application.loadedLevelName and, for changes that go through loading, through
 * loadingProgress.loadName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PagesTests : GameTest
{
    [Fact]
    public void LoadingBarMovesUntilTheNamedSceneIsActive()
    {
        // loadName must be set before the scene loads. The loop samples the bar's x for up to 30
        // frames while loading is still active, and expects more than 5 samples and a bar that has
        // moved right.
        loadingProgress.loadName = "Team_page";
        Load("loading");
        var bar = Get("zhezhao").transform;
        var positions = new List<float>();
        for (int i = 0; i < 30 && Application.loadedLevelName == "loading"; i++)
        {
            positions.Add(bar.position.x);
            Host.Frame();
        }
        Assert.Equal("Team_page", Application.loadedLevelName);
        Assert.True(positions.Count > 5);
        Assert.True(positions.Last() > positions.First());
    }

    [Fact]
    public void HelpSwipesPageWithinBoundsAndBackLeavesForGamePage()
    {
        Load("Help_page");
        Assert.Equal("help0", SpriteOf("picPlane").name);
        // An 80-pixel leftward swipe keeps help0, while 81 pixels turns the page. The pages stop
        // at both ends: the third turning swipe left stays on help2, and the third swipe right
        // stays on help0.
        Do("swipe 300 300 220 300");
        Assert.Equal("help0", SpriteOf("picPlane").name);
        Do("swipe 300 300 219 300", "swipe 300 300 100 300", "swipe 300 300 100 300");
        Assert.Equal("help2", SpriteOf("picPlane").name);
        Do("swipe 100 300 300 300");
        Assert.Equal("help1", SpriteOf("picPlane").name);
        Do("swipe 100 300 300 300", "swipe 100 300 300 300", "swipe 300 300 100 300");
        Assert.Equal("help1", SpriteOf("picPlane").name);

        // Pressing help_back swaps in back_black and plays btn_click on Main Camera. Releasing it
        // goes to loading with Game_page named next.
        Do("press help_back");
        Assert.Equal("back_black", SpriteOf("help_back").name);
        Assert.True(Logged("[audio] Main Camera plays btn_click"));
        Do("release help_back");
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("Game_page", loadingProgress.loadName);
    }

    [Fact]
    public void CreditsScrollWrapDragAndGoBack()
    {
        Load("Team_page");
        var credits = Get("credits").transform;
        // Credits start at y −8.7 and rise about 0.5 per second. When placed at 11.99, two frames
        // later they are back below −8.6.
        Assert.Equal(-8.7f, credits.position.y, 1);
        Do("wait 2");
        Assert.Equal(-7.7f, credits.position.y, 1);
        credits.position = new Vector3(0, 11.99f, -1);
        Frames(2);
        Assert.True(credits.position.y < -8.6f);

        var y = credits.position.y;
        // The swipe starts at the credits' screen point and drags 144 pixels up, which must lift
        // them by more than 1.5 units.
        var at = Camera.main.WorldToScreenPoint(credits.position);
        Do($"swipe {at.x} {at.y} {at.x} {at.y + 144}");
        Assert.True(credits.position.y > y + 1.5f);

        // The back button and Escape both return to First_page.
        Do("press back_thank");
        Assert.True(Get("back_black").activeSelf);
        Do("release back_thank");
        Assert.Equal("First_page", Application.loadedLevelName);
        Load("Team_page");
        Do("key Escape");
        Assert.Equal("First_page", Application.loadedLevelName);
    }

    List<string> Pictures()
    {
        // A PNG signature and the start of its header, which holds the width.
        foreach (var (folder, width) in new[] { ("smallPic", 16), ("bigPic", 64) })
        {
            Directory.CreateDirectory(Path.Combine(Data, folder));
            // Only the first four signature bytes are set. Byte 19, the low byte of the big-endian
            // width at bytes 16 to 19, holds 16 or 64, and every other byte stays zero.
            var png = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
            png[19] = (byte)width;
            for (int i = 0; i < 8; i++) File.WriteAllBytes(Path.Combine(Data, folder, "p" + i + ".png"), png);
        }
        // The expected order is the reverse of Directory.GetFiles on smallPic, read before the
        // scene loads.
        var order = Directory.GetFiles(Path.Combine(Data, "smallPic")).Select(Path.GetFileName).Reverse().ToList();
        Load("gallery");
        Do("wait 0.5");
        return order;
    }

    static string Texture(string plane) => Get(plane).GetComponent<Renderer>().material.mainTexture.name;

    [Fact]
    public void GalleryFillsPagesAndOpensTheBigPicture()
    {
        var order = Pictures();
        // Page one holds six pictures. Page two holds the remaining two, so pic2 is off there, and
        // a further left swipe stays on it. The opened picture is the bigPic copy, 64 wide.
        for (int i = 0; i < 6; i++) Assert.Equal(order[i], Texture("pic" + i));
        Do("swipe 900 300 700 300", "wait 0.5");
        Assert.Equal(order[6], Texture("pic0"));
        Assert.Equal(order[7], Texture("pic1"));
        Assert.False(Get("pic2").activeSelf);
        Do("swipe 900 300 700 300", "wait 0.5");
        Assert.Equal(order[6], Texture("pic0"));

        Do("click pic1");
        Assert.True(Get("viewPicPl").activeSelf);
        Assert.Equal(order[7], Texture("viewPicPl"));
        Assert.Equal(64, Get("viewPicPl").GetComponent<Renderer>().material.mainTexture.width);
        Do("click viewPicPl");
        Assert.False(Get("viewPicPl").activeSelf);
        Do("swipe 700 300 900 300", "wait 0.5");
        // Swiping right returns to page one.
        Assert.Equal(order[0], Texture("pic0"));
    }

    [Fact]
    public void GalleryDeletesMarkedPicturesOfTheCurrentPage()
    {
        var order = Pictures();
        // On page two, a tap at (1040, 650) lets clicks mark pictures: pic1's del1 turns on, and
        // clicking pic0 twice leaves del0 off.
        Do("swipe 900 300 700 300", "wait 0.5", "tap 1040 650", "click pic1");
        Assert.True(Get("del1").activeSelf);
        Do("click pic0", "click pic0");
        Assert.False(Get("del0").activeSelf);
        // A second tap there deletes the marked order[7] from both folders, leaving seven files in
        // each, and page two then shows only order[6].
        Do("tap 1040 650", "wait 0.5");
        Assert.False(File.Exists(Path.Combine(Data, "smallPic", order[7])));
        Assert.False(File.Exists(Path.Combine(Data, "bigPic", order[7])));
        Assert.Equal(7, Directory.GetFiles(Path.Combine(Data, "smallPic")).Length);
        Assert.Equal(7, Directory.GetFiles(Path.Combine(Data, "bigPic")).Length);
        Assert.Equal(order[6], Texture("pic0"));
        Assert.False(Get("pic1").activeSelf);
    }

    [Fact]
    public void GallerySharesTheBigPictureAndGoesBack()
    {
        var order = Pictures();
        // The shared path is the bigPic copy under Application.persistentDataPath. A tap at (1210,
        // 650), like Escape, leaves for Game_page; the tap goes through loading.
        Do("click pic2", "tap 1080 650", "wait 0.6", "click logo_wechat");
        Assert.True(Logged("[android] com.lanbevan.share.ShareNativeUtils.WechatShareImageToFriend([" + Path.Combine(Application.persistentDataPath, "bigPic", order[2]) + ", 《魔幻砂画》"));
        Do("tap 1210 650");
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("Game_page", loadingProgress.loadName);
        Load("gallery");
        Do("key Escape", "wait 1");
        Assert.Equal("Game_page", Application.loadedLevelName);
    }
}
