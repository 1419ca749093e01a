using System;
using UnityEngine;
using Xunit;

// The operator editor (F9): every action carries the password the operator typed; the stand-in server takes
// them with its operator's password (OPERATOR_PASSWORD, op-pass in the tests) and refuses any other.
[Collection("Engine")]
public class EditorTests
{
    const string Editor = "\"UI Root/UI_ActivityEditor\"";

    static void Type(UIInput input, string text) => input.value = text;

    // Whether the board shows the text within 15 s (the game's own hints may be queued before it).
    static bool OnTheBoard(string text) =>
        Game.Until(() => Game.Run("show \"UI Root/UI_MessageBoard\"").Contains("\"" + text + "\""), 30, "wait 0.5");

    [Fact]
    public void TheOperatorReadsCreatesStopsTheActivitySendsANoticeAndCreatesARedPacketEvent()
    {
        Game.Play();
        Application.isEditor = true;
        var editor = UI_ActivityEditor.Instance;
        Game.Run("key F9");
        Assert.True(editor.EditorRoot.activeSelf);

        // A wrong password is refused, and the game shows the refusal.
        Type(editor.ActPassword, "nope"); Type(editor.ActID, "0");
        Assert.Contains("operator action 4002 with password \"nope\": wrong password", Game.ServerLog("send " + Editor + " GetCurActiveInfo"));
        Assert.Equal("请求失败，密码错误！", UIString._s_cMessage);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk");

        // The running activity is read into the editor (4002).
        Type(editor.ActPassword, "op-pass");
        Assert.Contains("action 4002 -> 0", Game.ServerLog("send " + Editor + " GetCurActiveInfo"));
        Assert.False(string.IsNullOrEmpty(editor.ActName.value));

        // A new one is created (4001, id 0 creates), read back, stopped (4003) and started again. The player's star
        // of the old one goes with it: his next piece is his only star.
        Game.Run("send " + Editor + " AddPieces");
        Type(editor.ActID, "0"); Type(editor.ActName, "Spring"); Type(editor.Desc, "d"); Type(editor.Prize, "p"); Type(editor.GiftCode, "g");
        Type(editor.GiftNum, "1"); Type(editor.OpenLevel, "1"); Type(editor.OpenVip, "0"); Type(editor.CostMoneyType, "0"); Type(editor.CostMoneyVal, "1");
        Type(editor.StartTime, DateTime.Now.ToString("yyyy/MM/dd HH:mm")); Type(editor.EndTime, DateTime.Now.AddDays(7).ToString("yyyy/MM/dd HH:mm"));
        editor.GiftType.value = editor.GiftType.items[0];
        Assert.Contains("action 4001 -> 0", Game.ServerLog("send " + Editor + " CommitChange"));
        Assert.StartsWith("创建活动成功,ActivityId:", UIString._s_cMessage);
        string id = UIString._s_cMessage.Substring(UIString._s_cMessage.IndexOf(':') + 1);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "send " + Editor + " AddPieces");
        Assert.Equal(1, Global.Instance.newPlayer.bottleAttrib.GetStarCount());
        Type(editor.ActName, ""); Type(editor.Prize, "");
        Game.Run("send " + Editor + " GetCurActiveInfo");
        Assert.Equal(id, editor.ActID.value);
        Assert.Equal("Spring", editor.ActName.value);
        Assert.Equal("p", editor.Prize.value);
        Assert.Contains("action 4003 -> 0", Game.ServerLog("send " + Editor + " StopThisActive"));
        Game.Run("send " + Editor + " GetCurActiveInfo");
        Assert.Contains("暂停", editor.ActiveTitle.text);
        Assert.Contains("action 4003 -> 0", Game.ServerLog("send " + Editor + " StartThisActive"));
        Game.Run("send " + Editor + " GetCurActiveInfo");
        Assert.Contains("开始", editor.ActiveTitle.text);

        // A red packet event is created (5013, id 0 creates).
        Game.Run("send " + Editor + " ShowRedPacketEditor");
        Type(editor.PackActID, "0"); Type(editor.PackageEndTime, DateTime.Now.AddDays(1).ToString()); Type(editor.PackageMax, "10");
        Type(editor.PackageCount, "3"); Type(editor.PackageDesc, "0"); Type(editor.PackageMoneyType, "0"); Type(editor.PackageMoneyNum, "5");
        Type(editor.PackageTotalCountInput, "1"); Type(editor.PackageActRequestMoney, "vip:1");
        Assert.Contains("action 5013 -> 0", Game.ServerLog("send " + Editor + " RedPacketCommit"));
        Assert.Equal("创建红包活动成功！", UIString._s_cMessage);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "send " + Editor + " ShowRedPacketEditor");

        // A notice (the password travels in its colour field, as the code builds it) that the marquee then scrolls.
        Game.Run("send " + Editor + " ShowSysMessageEditor");
        string notice = "hello " + id;
        Type(editor.CommonMessage, notice);
        Assert.Contains("action 5007 -> 0", Game.ServerLog("send " + Editor + " SendSysMsg"));
        Assert.True(OnTheBoard("发送成功!"));
        Game.Run("send " + Editor + " ShowSysMessageEditor", "key F9");
        Assert.False(editor.EditorRoot.activeSelf);
        Player p = Global.Instance.newPlayer;
        Assert.True(Game.Until(() =>
        {
            p.LastUpdateStatePackTime = DateTime.Now.AddMinutes(-1);                 // the client spaces 2001 by the wall clock
            return Game.Run("show \"UI Root/UI_SystemMessage\"").Contains("\"" + notice + "\"");
        }, 100, "wait 5"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void WithoutAPasswordNothingIsSent()
    {
        Game.Play();
        Application.isEditor = true;
        Game.Run("key F9");
        string log = Game.ServerLog("send " + Editor + " GetCurActiveInfo", "send " + Editor + " SendSysMsg");
        Assert.DoesNotContain("operator action", log);
        Assert.True(OnTheBoard("请输入密码！"));
    }
}
