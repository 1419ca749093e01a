using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The engine's state is global: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in server on 127.0.0.1:9001 (where GlobalVar.xml points), started once per test run, and one data
// folder for the run (Player reads the folder once).
static class Game
{
    static readonly Lazy<string> dataDir = new Lazy<string>(() =>
    {
        if (!Listening())
        {
            Environment.SetEnvironmentVariable("OPERATOR_PASSWORD", "op-pass");   // as the server's README starts it for the editor
            var main = Assembly.Load("GameServer").EntryPoint;
            new Thread(() => main.Invoke(null, new object[] { new[] { "9001" } })) { IsBackground = true }.Start();
            for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(50);
        }
        string dir = Path.Combine(Path.GetTempPath(), "GameRanking.Tests");
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        return dir;
    });

    static bool Listening()
    {
        try { using (new TcpClient("127.0.0.1", 9001)) return true; }
        catch (SocketException) { return false; }
    }

    // A fresh engine with the host's scenes, an empty data folder, and the first scene loaded.
    public static string Boot()
    {
        string dir = dataDir.Value;
        Engine.Reset();
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        // The script bridge starts once per process, as the game runs once per process: start it again.
        foreach (var name in new[] { "s_Started", "s_Initialized" })
            typeof(FishScriptMain).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Scenes.Register();
        Engine.LoadFirstScene();
        return dir;
    }

    public static string Run(params string[] lines)
    {
        string output = "";
        foreach (var line in lines) output += Commands.Run(line);
        return output;
    }

    public const string FirstSea = "send \"UI Root/UI_SelectScene\" GoToNextScene \"UI Root/UI_SelectScene/Grid/scene1\"";

    // From the start into the first sea, where the sign-up window is up; the game's log is collected.
    public static StringBuilder ToSea()
    {
        Boot();
        var log = new StringBuilder();
        Engine.LogHandler = (type, text) => log.AppendLine(text);
        Run("wait 8", FirstSea, "wait 5");
        return log;
    }

    // On to the main screen: signed up (what the player does right after it, before the game's first poll), the
    // start-up message box and the daily login window closed.
    public static StringBuilder Play(Action afterSignUp = null)
    {
        var log = ToSea();
        Run("send \"UI Root/UI_PlayerInfo\" OnOk", "wait 1");
        afterSignUp?.Invoke();
        Run("wait 4", "key Escape", "key Escape", "wait 1");
        Assert.NotEqual(0, (int)Global.Instance.newPlayer.accountId);
        Assert.True(UIManager.instance.IsMainUI());
        return log;
    }

    // Runs the commands until the condition holds, at most that many times.
    public static bool Until(Func<bool> done, int times, params string[] lines)
    {
        for (int i = 0; i < times && !done(); i++) Run(lines);
        return done();
    }

    // Runs the player loop with the server's console caught: what the server logged meanwhile.
    public static string ServerLog(Action run)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static string ServerLog(params string[] lines) => ServerLog(() => Run(lines));

    // The player holds the mouse down on the fish (else on the first one swimming on screen) until done, at most
    // `seconds`; the gold the last frame brought.
    public static int ShootUntil(Func<bool> done, float seconds, FishAttrib fish = null)
    {
        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        Player p = Global.Instance.newPlayer;
        int gain = 0;
        for (float t = 0; t < seconds && !done(); t += Engine.FrameTime)
        {
            var target = fish ?? Object.FindObjectsOfType<FishAttrib>().FirstOrDefault(f =>
            {
                Vector3 at = camera.WorldToScreenPoint(f.transform.position);
                return !f.isDead && at.x > 50 && at.x < 1230 && at.y > 200 && at.y < 700;
            });
            if (target != null) Engine.SetMousePosition(camera.WorldToScreenPoint(target.transform.position));
            int gold = p.gold;
            Engine.PressMouse(0);
            Engine.Step();
            gain = p.gold - gold;
        }
        Engine.ReleaseMouse(0);
        Engine.Step();
        Assert.True(done());
        return gain;
    }
}

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void BootsFromTheFirstSceneIntoTheGameScene()
    {
        string dir = Game.Boot();
        Game.Run("wait 8");
        Assert.Equal("Startup", Application.loadedLevelName);
        Assert.True(DataManager.Instance.weaponPropList.Count > 0);                 // configs loaded
        Assert.True((bool)Global.Instance.newPlayer.isInited);                        // a new player made
        string sea2 = Game.Run("show \"UI Root/UI_SelectScene/Grid/scene2\"");       // the locked sea and its level
        Assert.Contains("Child2 [fish_lock]", sea2);
        Assert.Contains("Child0 \"10\"", sea2);

        Game.Run(Game.FirstSea, "wait 0.1");
        string tip = Game.Run("show \"UI Root/Loading/tips\"");                    // the Loading screen shows a tip
        Assert.Contains(Enumerable.Range(0, DataManager.Instance.GetLoadingTipCount()), i => tip.Contains("\"" + DataManager.Instance.GetLoadinTip(i) + "\""));
        Game.Run("wait 5");
        Assert.Equal("test_wh1", Application.loadedLevelName);
        Assert.Equal(0, (int)Global.Instance.newPlayer.accountId);

        Game.Run("send \"UI Root/UI_PlayerInfo\" OnOk", "wait 5");                    // the player signs up
        Assert.NotEqual(0, (int)Global.Instance.newPlayer.accountId);               // the server gave an id
        Assert.True(File.Exists(Path.Combine(dir, "FISH_LocalPlayer_Default_0_")));  // and the player is saved
        Assert.Contains("fish01 at", Game.Run("show FishSceneRoot"));               // fish swim
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void GameAwakeWaitsForThePlatformsChannelAnswer()
    {
        Platform.channelIdentifyError = false;
        Platform.ChannelIdentify = "";                 // a device: the channel request went out, no answer yet
        try
        {
            Game.Boot();
            Game.Run("wait 6");
            Assert.Equal("Logo", Application.loadedLevelName);
            GameObject.Find("GlobalObj").SendMessage("OnGetChannelCallback", "");
            Game.Run("wait 1");
            Assert.Equal("Startup", Application.loadedLevelName);
        }
        finally
        {
            Platform.ChannelIdentify = null;          // no channel, as off a device
            Player.CurrentChannelName = null;
        }
    }

    [Fact]
    public void TheVersionCheckGoesOnWhenUpToDateAndShowsTheDownloadOtherwise()
    {
        Game.Boot();
        Game.Run("wait 8");
        var logo = UI_Logo.Instance;
        Assert.False(logo.mUpgrade.activeSelf);       // no channel: the platform answered "ok"
        Assert.True(logo.mSelectPlatform.activeSelf);

        GameObject.Find("GlobalObj").SendMessage("OnVersionUpdated", "12.5 40");
        Assert.True(logo.mUpgrade.activeSelf);
        Assert.Equal("40MB", logo.mUpgrade.transform.GetChild(2).GetComponent<UILabel>().text);

        GameObject.Find("GlobalObj").SendMessage("OnVersionUpdated", "ok");
        Assert.False(logo.mUpgrade.activeSelf);
    }

    [Fact]
    public void LoadingGoesOnWhenTheConfigReloadNeverFinishes()
    {
        Game.Boot();
        Game.Run("wait 8");
        DataManager.Instance.ReloadGameData(false);
        DataManager.Instance.StopAllCoroutines();       // the download never answers
        Game.Run(Game.FirstSea, "wait 14");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.False(DataManager._reDownloadXml);
        Game.Run("wait 4");
        Assert.True(DataManager._reDownloadXml);
        Assert.Equal("test_wh1", Application.loadedLevelName);
    }
}
