/*
 * Drives the small screens through Game's command lines (send, click, key, wait, show) and checks
 * engine state and the text that show prints. Each test starts over with Game.Boot, which stops at
 * the title, or Game.Play, which reaches the main screen signed up. The "Engine" collection, with
 * parallel runs turned off, keeps the tests from sharing the global engine at once.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The small screens: settings, the exit box, message box and board, news, announcements and version label,
// QR code, screenshot, public activity and share reward.
[Collection("Engine")]
public class ScreenTests
{
    [Fact]
    public void SettingsSetTheVolumesAndGoBackToTheTitle()
    {
        // Play ends on the main screen, where Escape opens the settings; at the title, as the
        // exit-box test shows, the same key opens the quit box instead.
        Game.Play();
        Game.Run("key Escape");
        Assert.Equal(UIViewType.UI_SETTING, UIManager.instance._mainView);
        var setting = UI_Setting.instance;
        setting.BackGroundSound.value = 0.3f;                                  // the sliders dragged: their onChange runs
        setting.SoundEffect.value = 0.6f;
        Assert.Equal(0.3f, (float)Global.Instance.newPlayer.bgMusicSound);
        Assert.Equal(0.6f, (float)Global.Instance.newPlayer.effectSound);
        // The effect slider moves from 0.6 to 0.5 here, while the music stays at 0.3.
        Game.Run("key UpArrow", "wait 1", "key Return");                       // the cursor onto the effect slider's middle
        Assert.Equal(0.5f, (float)Global.Instance.newPlayer.effectSound);

        Game.Run("click \"UI Root/UI_Setting/Panel/btn_ExitGame\"");
        Assert.Contains("text \"是否返回主界面？\"", Game.Run("show \"UI Root/UIMessageBox\""));   // the box's text shows
        // The left button confirms, and the three seconds give the title scene time to load.
        Game.Run("click \"UI Root/UIMessageBox/Panels/0/GoldButtonLeft\"", "wait 3");
        Assert.Equal("Startup", Application.loadedLevelName);
        Assert.Equal(BGMusicType.MainMenu, SoundManager.inst.mCurMusicType);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheExitBoxQuitsOnlyWhenConfirmed()
    {
        Game.Boot();
        // The eight seconds reach the title, so this Escape opens the quit box and not the
        // settings.
        Game.Run("wait 8", "key Escape");
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.Equal("是否退出游戏？", UIString._s_cMessage);
        // The right button declines: the box closes and no quit is asked of the engine.
        Game.Run("click \"UI Root/UIMessageBox/Panels/0/GoldButtonRight\"", "wait 1");
        Assert.False(UIMessageBox.instance.IsOpenWindow);
        Assert.False(Engine.QuitRequested);

        // Escape opens the box again, and the left button confirms the quit.
        Game.Run("key Escape", "click \"UI Root/UIMessageBox/Panels/0/GoldButtonLeft\"");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheMessageBoxClosesFirstAndTheBoardGoesAfterItsTime()
    {
        Game.Boot();
        // Unlike Play, nothing closes the start-up box here, so it is still up when the checks
        // begin.
        Game.Run("wait 8", Game.FirstSea, "wait 5");
        Assert.True(UIMessageBox.instance.IsOpenWindow);                       // no APK version off a device
        Assert.Equal("ApkVersion没有初始化！", UIString._s_cMessage);
        Assert.Contains("GoldButtonLeft", Game.Run("show \"UI Root/UIMessageBox\""));
        Game.Run("key Escape", "wait 1");
        Assert.False(UIMessageBox.instance.IsOpenWindow);
        Assert.DoesNotContain("GoldButtonLeft", Game.Run("show \"UI Root/UIMessageBox\""));

        // The hint how to call the cursor: shown at the start, queued once more, then every 30 s.
        var board = UI_MessageBoard.Instance.MsgBoard;
        Assert.Contains("\"菜单键或1键呼出手指！\"", Game.Run("show \"UI Root/UI_MessageBoard\""));
        // Until gives up after that many rounds: 30 half-second waits allow up to 15 s for the
        // board to go, and 70 allow up to 35 s for it to come back, enough for the 30 s repeat.
        Assert.True(Game.Until(() => !board.activeSelf, 30, "wait 0.5"));
        Assert.True(Game.Until(() => board.activeSelf, 70, "wait 0.5"));
        Assert.Contains("\"菜单键或1键呼出手指！\"", Game.Run("show \"UI Root/UI_MessageBoard\""));
    }

    [Fact]
    public void TheFishBookNewsShowsAfterTheTenthCatch()
    {
        Game.Play();
        var news = UI_News.Instance;
        // Up to 2000 rounds of a shot and 0.2 s, about 400 s of play, for the tenth catch.
        Assert.True(Game.Until(() => news.FishBookInform.activeSelf, 2000, "key Space", "wait 0.2"));
        Assert.Contains("\"小黄鱼\"", Game.Run("show \"UI Root/UI_News\""));
        Assert.True(news.FishBook.transform.GetChild(0).gameObject.activeSelf);    // the first star
        // The notice is expected gone after 3.5 s.
        Game.Run("wait 3.5");
        Assert.False(news.FishBookInform.activeSelf);
        Assert.False(UIInformEffect.singleton.isUpdating);                          // the next notice may come
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheTitleShowsTheDownloadedAnnouncementsAndTheVersion()
    {
        Game.Boot();
        Game.Run("wait 8");                                  // shown once downloaded, before a tab is picked
        Assert.Contains("\"本地测试服务器：暂无活动公告。", Game.Run("show \"UI Root/UI_Announcement\""));
        // The tab button is passed as the handler's argument; this tab shows the same text that
        // was up before any pick.
        Game.Run("send \"UI Root/UI_Announcement\" OnClickBUtton \"UI Root/UI_Announcement/btnGroup/activeButton\"");
        Assert.Contains("\"本地测试服务器：暂无活动公告。", Game.Run("show \"UI Root/UI_Announcement\""));
        Game.Run("send \"UI Root/UI_Announcement\" OnClickBUtton \"UI Root/UI_Announcement/btnGroup/updateButton\"");
        string shown = Game.Run("show \"UI Root/UI_Announcement\"");
        Assert.Contains("\"本地测试服务器：暂无更新信息。", shown);
        // After the switch, no highlight is left in the window's output.
        Assert.DoesNotContain("highlight", shown);
        Assert.StartsWith("VersionNumber \"版本号:V1.00.", Game.Run("show \"UI Root/VersionNumber\""));
    }

    [Fact]
    public void TheQrCodeWindowShowsTheDownloadedImage()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_2DCode\"", "wait 1");
        Assert.Equal(UIViewType.UI_2DCode, UIManager.instance._mainView);
        var qr = (Texture2D)UI_2DCode.instance.myUITexture.mainTexture;
        byte[] png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "www", "qrcode.png"));   // what the server hands out
        // By the PNG format, bytes 16 to 19 hold the width big-endian; byte 19 is its last byte,
        // which equals the whole width only while it is under 256.
        Assert.Equal(png[19], qr.width);
        Assert.Equal(TextureFormat.RGB24, qr.format);                                // its colour type: not a blank texture
        // The waiting object is hidden once the image has been set.
        Assert.False(UI_2DCode.instance.waitGameObject.activeSelf);
    }

    [Fact]
    public void TheScreenshotIsShownAndSavedAsAPng()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_Main\" ShowScreenshotUI", "wait 1");
        Assert.Equal(UIViewType.UI_SCREENSHOTSHARE, UIManager.instance._mainView);
        // The window shows the full-screen shot, so its texture is as wide as the screen.
        Assert.Equal(Screen.width, UI_ScreenshotShare.Instance.mShareImage.mainTexture.width);

        // The file is read right after Reset, so it must be written by the time Reset returns.
        Game.Run("send \"UI Root/UI_ScreenshotShare\" Reset");
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Screenshot", "Screenshot.png"));
        // These four bytes open every PNG signature.
        Assert.Equal(new[] { (byte)0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
        // Width and height are read from the low two bytes of the IHDR fields: a width of 1280 is
        // 0x05 0x00, so (0x05 << 8) | 0x00 = 1280.
        Assert.Equal((Screen.width, Screen.height), ((png[18] << 8) | png[19], (png[22] << 8) | png[23]));   // the shot's size
    }

    [Fact]
    public void ThePublicActivityListsTheActivitiesAndLeadsToTheirWindows()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_PublicActive\" OnOpen");
        string rows = Game.Run("show \"UI Root/UI_PublicActive/Grid\"");
        Assert.Contains("\"充值有礼\"", rows);
        Assert.Contains("\"截图分享\"", rows);
        // The fifth row, index 4, leads to the boat window.
        Game.Run("send \"UI Root/UI_PublicActive\" ButtonOnClick \"UI Root/UI_PublicActive/Grid/4\"", "wait 1");
        Assert.Equal(UIViewType.UI_BOAT, UIManager.instance._mainView);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ThePublicActivitysLoginRewardRowPaysItsGoldOnce()
    {
        Game.ToSea();
        // OnOk signs the player up; the five seconds let the server's answer arrive.
        Game.Run("send \"UI Root/UI_PlayerInfo\" OnOk", "wait 5");               // the day's login reward waits
        Player p = Global.Instance.newPlayer;
        int gold = p.gold, diamonds = p.diamondNum, reward = p.activityAttribute.TodayLoginGoldReward;
        Assert.True(reward > 0);
        string claim = "send \"UI Root/UI_PublicActive\" ButtonOnClick \"UI Root/UI_PublicActive/Grid/2\"";
        // The row is claimed twice with the window reopened in between, so the assert below checks
        // that the second claim pays nothing.
        Game.Run("send \"UI Root/UI_PublicActive\" OnOpen", claim, "send \"UI Root/UI_PublicActive\" OnOpen", claim);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "key Escape", "wait 1");   // the login window closes: nothing more
        // Gold rises by exactly one reward and diamonds stay as they were.
        Assert.Equal((gold + reward, diamonds), ((int)p.gold, (int)p.diamondNum));
    }

    [Fact]
    public void TheShareRewardWindowListsTheRewardsAndMarksOneReceived()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_PicShareReward\"");
        Assert.Equal(UIViewType.UI_PICSHAREREWARD, UIManager.instance._mainView);
        // item0 is expected to show x500 before it is claimed.
        Assert.Contains("\"x500\"", Game.Run("show \"UI Root/UI_PicShareReward/Grid/item0\""));
        Game.Run("send \"UI Root/UI_PicShareReward\" OnReceiveBtnDown \"UI Root/UI_PicShareReward/Grid/item0\"");
        var item = UI_PicShareReward.Instance.Grid.transform.GetChild(0);
        // Receiving hides the third child and shows the fourth and fifth.
        Assert.False(item.GetChild(2).gameObject.activeSelf);
        Assert.True(item.GetChild(3).gameObject.activeSelf && item.GetChild(4).gameObject.activeSelf);
    }
}
