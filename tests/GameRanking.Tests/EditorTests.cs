using System;
using System.IO;
using UnityEngine;
using Xunit;

// The operator editor (F9): every action carries the password the operator typed; the stand-in server
// refuses them all ("wrong password"), and the game shows the refusal.
[Collection("Engine")]
public class EditorTests
{
    const string Editor = "\"UI Root/UI_ActivityEditor\"";

    // Runs the commands with the server's console caught: what the server logged meanwhile.
    static string ServerLog(params string[] lines)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { Game.Run(lines); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    static void Type(UIInput input, string text) => input.value = text;

    // Whether the board shows the text within 15 s (the game's own hints may be queued before it).
    static bool OnTheBoard(string text) =>
        ScreenTests.Until(() => Game.Run("show \"UI Root/UI_MessageBoard\"").Contains("\"" + text + "\""), 30, "wait 0.5");

    [Fact]
    public void EachOperatorActionGoesOutWithThePasswordAndTheRefusalIsShown()
    {
        ScreenTests.Play();
        Application.isEditor = true;
        var editor = UI_ActivityEditor.Instance;
        Game.Run("key F9");
        Assert.True(editor.EditorRoot.activeSelf);
        Type(editor.ActPassword, "op-pass");

        Assert.Contains("operator action 4002 with password \"op-pass\": wrong password", ServerLog("send " + Editor + " GetCurActiveInfo"));
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.Equal("请求失败，密码错误！", UIString._s_cMessage);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk");

        Assert.Contains("operator action 4003 with password \"op-pass\"", ServerLog("send " + Editor + " StopThisActive"));
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk");

        Type(editor.ActID, "1"); Type(editor.ActName, "Spring"); Type(editor.Desc, "d"); Type(editor.Prize, "p"); Type(editor.GiftCode, "g");
        Type(editor.GiftNum, "1"); Type(editor.OpenLevel, "1"); Type(editor.OpenVip, "0"); Type(editor.CostMoneyType, "0"); Type(editor.CostMoneyVal, "1");
        Type(editor.StartTime, DateTime.Now.ToString("yyyy/MM/dd HH:mm")); Type(editor.EndTime, DateTime.Now.AddDays(7).ToString("yyyy/MM/dd HH:mm"));
        editor.GiftType.value = editor.GiftType.items[0];
        Assert.Contains("operator action 4001 with password \"op-pass\"", ServerLog("send " + Editor + " CommitChange"));
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk");

        Game.Run("send " + Editor + " ShowRedPacketEditor");
        Type(editor.PackActID, "2"); Type(editor.PackageEndTime, DateTime.Now.AddDays(1).ToString()); Type(editor.PackageMax, "10");
        Type(editor.PackageCount, "3"); Type(editor.PackageDesc, "0"); Type(editor.PackageMoneyType, "0"); Type(editor.PackageMoneyNum, "5");
        Type(editor.PackageTotalCountInput, "1"); Type(editor.PackageActRequestMoney, "vip:1");
        Assert.Contains("operator action 5013 with password \"op-pass\"", ServerLog("send " + Editor + " RedPacketCommit"));
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "send " + Editor + " ShowRedPacketEditor");

        // A notice carries the password in its colour field, as the code builds it; the refusal is on the board.
        Game.Run("send " + Editor + " ShowSysMessageEditor");
        Type(editor.CommonMessage, "hello");
        Assert.Contains("operator action 5007 with password \"op-pass\"", ServerLog("send " + Editor + " SendSysMsg"));
        Assert.True(OnTheBoard("无法发送消息，请检察网络是否开启!"));

        Game.Run("key F9");
        Assert.False(editor.EditorRoot.activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void WithoutAPasswordNothingIsSent()
    {
        ScreenTests.Play();
        Application.isEditor = true;
        Game.Run("key F9");
        string log = ServerLog("send " + Editor + " GetCurActiveInfo", "send " + Editor + " SendSysMsg");
        Assert.DoesNotContain("operator action", log);
        Assert.True(OnTheBoard("请输入密码！"));
    }
}
