/*
 * These tests drive First_page and its code window through text commands and check objects, loaded
 * scene names, sprites and the log. The activation tests point WebRequest.DefaultWebProxy at a
 * local endpoint so that the test receives the game's request. That endpoint is either a separate
 * server process started by StartServer or a TcpListener answered once by Answer, and both tests
 * restore the shared proxy in finally. Other tests cover layout by screen shape, menu sounds, the
 * hint hand's motion, the share panel and the exact log of each UnityCallAndroid call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuDarkensButtonsAndRunsTheirActions()
    {
        Load("First_page");
        // Press and release are separate commands: pressing darkens start_black, and releasing
        // hides it again and opens the window.
        Do("press start");
        Assert.True(Get("start_black").activeSelf);
        Do("release start");
        Assert.False(Get("start_black").activeSelf);
        Assert.True(Get("window").activeSelf);

        Do("click more");
        // The more button is checked only through the logged URL open.
        Assert.True(Logged("[app] open URL http://www.learning-site.example/"));
        Do("press team");
        Assert.True(Get("team_black").activeSelf);
        Do("release team");
        Assert.Equal("Team_page", Application.loadedLevelName);

        Load("First_page");
        // Escape on a freshly loaded First_page sets Host.Quitting.
        Do("key Escape");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void CodeWindowButtonsCloseItAndJumpLoadsGamePage3()
    {
        Load("First_page");
        // Each of the three buttons closes the window that start opened. jump_btn then goes
        // through the loading scene and reaches Game_page3 within a second.
        foreach (var button in new[] { "btn_ok", "btn_b", "close" })
        {
            Do("click start");
            Assert.True(Get("window").activeSelf);
            Do("click " + button);
            Assert.False(Get("window").activeSelf);
        }
        Do("click start", "click jump_btn");
        Assert.Equal("loading", Application.loadedLevelName);
        Do("wait 1");
        Assert.Equal("Game_page3", Application.loadedLevelName);
    }

    [Fact]
    public void ShortCodeShowsKeyErrorWithoutRequest()
    {
        Load("First_page");
        // A five-digit code shows Tishi_pic4 and keeps btn_b hidden, and no line containing
        // yanzhengStr is logged, unlike with the six-digit codes below.
        Do("click start", "type 12345", "click testing_btn", "wait 1");
        Assert.Equal("Tishi_pic4", SpriteOf("myTxtWindow").name);
        Assert.False(Logged("yanzhengStr"));
        Assert.False(Get("btn_b").activeSelf);
    }

    [Fact]
    public void ActivationServerRefusesCodeAndPromptShowsKeyError()
    {
        var server = StartServer(out int port);
        var proxy = WebRequest.DefaultWebProxy;
        try
        {
            // Pointing the default proxy at the stub server makes it receive the game's request.
            // DefaultWebProxy is process-wide, so the finally block puts it back and kills the
            // server even when an assertion fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            Load("First_page");
            Do("click start", "type 123456", "click testing_btn", "wait 1.5");
            // The refusal is logged with the server's JSON body, Tishi_pic4 is shown and nothing
            // is stored under CheckDevice.ha.
            Assert.True(Logged("content=========={\"result\":\"fail\",\"code\":\"USER_BARCODE_NOT_EXIST\"}"));
            Assert.Equal("Tishi_pic4", SpriteOf("myTxtWindow").name);
            Assert.False(PlayerPrefs.HasKey(CheckDevice.ha));
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
            server.Kill();
        }
    }

    [Fact]
    public async Task TooManyActivationsShowsItsOwnPrompt()
    {
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var proxy = WebRequest.DefaultWebProxy;
        try
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // Answer blocks on AcceptTcpClient, so it runs on a pool thread while the game sends
            // its request. Stopping the listener after the commands ends that wait if no request
            // came, and the await then throws.
            var answer = Task.Run(() => Answer(listener, "{\"result\":\"fail\",\"code\":\"MORE_THAN_THE_NUMBER_OF_ACTIVATION\"}"));
            Load("First_page");
            Do("click start", "type 654321", "click testing_btn", "wait 1.5");
            listener.Stop();
            // The request must carry the typed code as code=654321, and this refusal shows
            // Tishi_pic3 instead of Tishi_pic4.
            Assert.Contains("code=654321", await answer);
            Assert.Equal("Tishi_pic3", SpriteOf("myTxtWindow").name);
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
            listener.Stop();
        }
    }

    static Process StartServer(out int port)
    {
        // The server's folder is the test output folder with tests/bin swapped for
        // stubs/ActivationServer/bin, so both projects must build to matching relative paths.
        var folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "ActivationServer", "bin"));
        var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(folder, "ActivationServer.dll") + "\" --urls http://127.0.0.1:0")
        { RedirectStandardOutput = true, UseShellExecute = false });
        string line;
        // Reads stdout until the listening line appears. Because port 0 is passed on the command
        // line, the server picks a port, and the digits after that line's last colon are the port.
        // If the output ends first, line is null and the parse throws.
        while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("Now listening on:")) { }
        port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        return server;
    }

    // Reads one request and answers it with the given JSON; returns the request.
    static string Answer(TcpListener listener, string json)
    {
        using (var client = listener.AcceptTcpClient())
        {
            var stream = client.GetStream();
            var request = "";
            var buffer = new byte[4096];
            int end;
            // Keeps reading until the blank line that ends the headers has arrived and the text
            // after it is at least Content-Length long. Example: with headers ending at index 100
            // and Content-Length 20, reading stops once the text reaches 124 characters. A request
            // without a Content-Length header makes int.Parse fail on the empty group.
            while ((end = request.IndexOf("\r\n\r\n")) < 0 || request.Length - end - 4 < int.Parse(Regex.Match(request, @"Content-Length: (\d+)").Groups[1].Value))
                request += Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
            var body = Encoding.UTF8.GetBytes(json);
            // Content-Length counts the UTF-8 bytes of the body, and Connection: close matches the
            // client being disposed right after the reply.
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
            stream.Write(body);
            return request;
        }
    }

    [Fact]
    public void MenuSoundsKeepOneAudioObjectOnFirstPageOnly()
    {
        Load("First_page");
        // With the window open, Escape and one frame leave the scene on First_page with exactly
        // one Audio_ object.
        Do("wait 1", "click start", "key Escape");
        Frames(1);
        Assert.Equal("First_page", Application.loadedLevelName);
        Assert.Single(Host.Objects, g => g.name == "Audio_");
        Host.Quitting = false;
        // On Team_page no Audio_ object remains, and a single sounds object holds btn_click.
        Do("click team");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Audio_");
        Assert.Equal("btn_click", Get("sounds").GetComponent<AudioSource>().clip.name);
        Assert.Single(Host.Objects, g => g.name == "sounds");
    }

    [Theory]
    [InlineData(1280, 720, "phone", "pad")]
    [InlineData(1024, 768, "pad", "phone")]
    public void LayoutFollowsScreenShape(int width, int height, string shown, string removed)
    {
        // 1280 × 720 has a width-to-height ratio of about 1.78 and selects phone, while 1024 ×
        // 768, about 1.33, selects pad. The other layout's object is gone entirely, not just
        // inactive.
        Load("First_page", width: width, height: height);
        Assert.True(Get(shown).activeSelf);
        Assert.Null(Get(removed));
    }

    [Fact]
    public void HintHandMovesToOriginAndBack()
    {
        Load("First_page");
        var hand = Get("hand").transform;
        var start = hand.localPosition;
        // Every 15 frames the hand reaches the next end of its path: near the origin, then back at
        // its starting x, then near the origin again, each within 0.2.
        Frames(15);
        Assert.True(Math.Abs(hand.localPosition.x) < 0.2f && Math.Abs(hand.localPosition.y) < 0.2f);
        Frames(15);
        Assert.True(Math.Abs(hand.localPosition.x - start.x) < 0.2f);
        Frames(15);
        Assert.True(Math.Abs(hand.localPosition.x) < 0.2f);
    }

    [Fact]
    public void SharePanelSlidesInSharesToTappedPlatformAndSlidesOut()
    {
        Load("First_page");
        // After sliding in, the panel rests at y −3.5. Tapping logo_qq logs the native share call
        // with the picture, title, text and short link. The panel then slides back to y −20 and
        // clears allowShare.
        Do("wait 0.5", "click share", "wait 0.6");
        var panel = Get("SharePanel").transform;
        Assert.Equal(-3.5f, panel.localPosition.y, 2);
        Do("click logo_qq");
        Assert.True(Logged("[android] com.lanbevan.share.ShareNativeUtils.QQShareTuwen([http://a.picphotos.baidu.com/"));
        Assert.True(Logged(", 《魔幻砂画》, 我用一把砂子，还你一个世界！——《魔幻砂画》, http://dwz.cn/1HIM5j])"));
        Do("wait 0.6");
        Assert.Equal(-20f, panel.localPosition.y, 2);
        Assert.False(ShareToMutilPlatform.allowShare);
    }

    [Fact]
    public void AndroidCallsReachTheJavaSide()
    {
        // Runs without any scene loaded, and the log must hold exactly the lines below, in order.
        // getKey gives null here, and DownLoadList logs InitDownList followed by NewStringUTF for
        // its entry.
        UnityCallAndroid.CancelDownload();
        Assert.Null(UnityCallAndroid.getKey());
        UnityCallAndroid.QRCode();
        UnityCallAndroid.ShowLoading();
        UnityCallAndroid.HideLoading();
        UnityCallAndroid.ShowDebugMessage("hello");
        UnityCallAndroid.SavePicIntoDCIM("/pics/a.png");
        UnityCallAndroid.CopyPicToDCIM("/pics/a.png", "a.png");
        UnityCallAndroid.InitOss(new[] { "key", "secret", "bucket" });
        UnityCallAndroid.DownLoadList(new[] { "a|k|m" });
        UnityCallAndroid.BeginDownload();
        Assert.Equal(new[]
        {
            "[android] currentActivity.CancelDownLoad()",
            "[android] com.lanbevan.Tools.NativeUtils.GetTheKey()",
            "[android] currentActivity.Show()",
            "[android] currentActivity.ShowLoading()",
            "[android] currentActivity.HideLoading()",
            "[android] currentActivity.ShowMessage(hello)",
            "[android] currentActivity.SavePic(/pics/a.png)",
            "[android] com.lanbevan.Tools.NativeUtils.SavePicToDCIM(/pics/a.png, a.png)",
            "[android] currentActivity.InitOss([key, secret, bucket])",
            "[android] currentActivity.InitDownList([a|k|m])",
            "[android] AndroidJNI.NewStringUTF(a|k|m)",
            "[android] currentActivity.BeginDownLoad()",
        }, Host.Log);
    }
}
