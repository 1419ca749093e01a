using System;
using UnityEngine;
using Xunit;

// Signing up and editing the player info (2007, 2004, 2005), and the state sync (2001) with the system notices
// (5008) and a new token (5011): from the first scene, through the sign-up window's and the rank list's handlers.
[Collection("Engine")]
public class AccountTests
{
    const string Info = "\"UI Root/UI_PlayerInfo\"";

    // The player picks a province and a city (the list's buttons are named by their index) and types a name.
    internal static void FillIn(string name, int province, int city)
    {
        Game.Run($"send {Info} OnExpandBtnDown \"UI Root/UI_PlayerInfo/ProvinceBtn\"", $"send {Info} OnClickSelectAreaButton \"UI Root/UI_PlayerInfo/grid/{province}\"",
                 $"send {Info} OnExpandBtnDown \"UI Root/UI_PlayerInfo/CityBtn\"", $"send {Info} OnClickSelectAreaButton \"UI Root/UI_PlayerInfo/grid/{city}\"");
        Type(name);
    }

    // Typing into the name field: the input keeps the text and tells the window.
    static void Type(string name) => Game.Run($"type \"UI Root/UI_PlayerInfo/Panel/nickName\" {name}");

    [Fact]
    public void SignsUpThenEditsTheNameFromTheRankList()
    {
        Game.ToSea();
        var player = Global.Instance.newPlayer;
        FillIn("ab", 1, 0);                                                           // 广东, 广州
        Game.Run("click \"UI Root/UI_PlayerInfo/Panel/okBtn\"");
        Assert.Null(player.name);                                                     // too short: nothing sent
        Assert.Equal(0, (int)player.accountId);
        Assert.True(Game.Until(() => Game.Run("show \"UI Root/UI_MessageBoard\"").Contains("昵称名不能少于2个汉字或者4个字母/数字！"), 30, "wait 0.5"));

        Type("FishKing");
        Game.Run("click \"UI Root/UI_PlayerInfo/Panel/okBtn\"", "wait 1");                 // 2007 names the region server, 2004 the ids
        Assert.Equal("FishKing", player.name);
        Assert.NotEqual(0, (int)player.accountId);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, player.uid);
        Assert.Equal("Local", player.curRegionName);
        Assert.Equal("广东/广州", player.userName + "/" + player.guild);
        int signedUp = player.diamondNum;
        Game.Run("wait 1", "click \"UI Root/UI_PlayerInfo/Panel/okBtn\"", "wait 1");  // the window has closed: no second OK (2005)
        Assert.Equal(signedUp, (int)player.diamondNum);

        // The rank list's "change name" opens the window again; saving a new name costs diamonds (2005).
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_RankList\"", "wait 1", "send \"UI Root/UI_RankList\" OnChangeName");
        Assert.Contains("gameId \"ID: " + (int)player.accountId + "\"", Game.Run($"show {Info}"));
        int diamonds = player.diamondNum;
        FillIn("FishQueen", 0, 0);
        Game.Run("click \"UI Root/UI_PlayerInfo/Panel/saveChanges\"", "wait 1");
        Assert.Equal("FishQueen", player.name);                                       // the server's answer
        Assert.Equal("Local", player.curRegionName);                                  // the region server stays
        Assert.Equal(diamonds - DataManager.Instance.GetGlobalVarInt("DiamondsNumForModifyUserInfo"), (int)player.diamondNum);
        Assert.Contains("text \"修改成功.\"", Game.Run("show \"UI Root/UIMessageBox\""));
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "wait 1");
        Assert.False(UI_PlayerInfo.Get.bEnter);
        Game.Run("send \"UI Root/UI_RankList\" OnChangeName");                     // reopened: the new province and city
        Assert.Contains("provinceLabel \"北京\"", Game.Run($"show {Info}"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void SyncsTheStateThenGetsTheNoticesAndANewToken()
    {
        var log = Game.ToSea();
        var player = Global.Instance.newPlayer;
        FillIn("Syncer", 0, 0);
        Game.Run("click \"UI Root/UI_PlayerInfo/Panel/okBtn\"", "wait 1");                 // NetLogic.SendRegisterRequest: 2007, 2004
        Assert.Contains("get region succeed, server url:127.0.0.1:9001", log.ToString());
        Assert.NotEqual(0, (int)player.accountId);

        // The state loop (SendUpdateStateRequest, 2001): the server holds no token for the new user (10100); the
        // client drops its TCode and fetches a token (5011), which it keeps; the next 2001 is answered.
        string server = Game.ServerLog("wait 10");
        Assert.True(server.IndexOf("action 2001 -> 10100") >= 0 && server.IndexOf("action 5011 -> 0") > server.IndexOf("action 2001 -> 10100"));
        Assert.Contains("Invalid TCode:", log.ToString());
        Assert.False(string.IsNullOrEmpty(Global.Instance.appTcode));
        player.LastUpdateStatePackTime = DateTime.Now.AddMinutes(-1);                // the client spaces 2001 by the wall clock
        Assert.Contains("action 2001 -> 0", Game.ServerLog("wait 10"));
        Assert.Contains("OnUpdateStateCallback,rankID:1", log.ToString());
        Assert.Equal(1, (int)player.rankAttirb.RankID);                              // the server's rank period is taken

        // The answer names a notice the client lacks: it fetches it (5008) within a minute, and the marquee scrolls it.
        Assert.True(Game.Until(() => player.sysMsgAttrib.sysMsgShowList.Count > 0, 120, "wait 0.5"));
        Assert.True((int)player.sysMsgAttrib.lastSysMsgId >= 1);
        string notice = player.sysMsgAttrib.sysMsgShowList[0];
        Assert.True(Game.Until(() => Game.Run("show \"UI Root/UI_SystemMessage\"").Contains(notice), 150, "wait 0.5"));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
