using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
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

        Game.Run("send \"UI Root/UI_SelectScene\" GoToNextScene \"UI Root/UI_SelectScene/Grid/scene1\"", "wait 5");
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
        Game.Run("send \"UI Root/UI_SelectScene\" GoToNextScene \"UI Root/UI_SelectScene/Grid/scene1\"", "wait 14");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.False(DataManager._reDownloadXml);
        Game.Run("wait 4");
        Assert.True(DataManager._reDownloadXml);
        Assert.Equal("test_wh1", Application.loadedLevelName);
    }
}
