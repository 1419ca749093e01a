using System;
using System.IO;
using UnityEngine;
using Xunit;

// The barrage panel: the list from the server (3002), sending a plain or a golden barrage for diamonds (3004),
// the gift claim (3005).
[Collection("Engine")]
public class BarrageTests
{
    const string Window = "\"UI Root/UI_Barrage\"";

    // Runs the player loop with the server's console caught: what the server logged meanwhile.
    internal static string ServerLog(Action run)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    internal static string ServerLog(params string[] lines) => ServerLog(() => Game.Run(lines));

    [Fact]
    public void BarragesGoOutForDiamondsABadWordIsRefusedAndTheGiftIsClaimed()
    {
        ScreenTests.Play();
        Player p = Global.Instance.newPlayer;
        UIInput input = UI_Barrage.Instance.barrageContent;
        string type = "type \"UI Root/UI_Barrage/barrageContent\" ";
        Assert.Contains("action 3002 -> 0", ServerLog("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1"));
        Assert.Contains("barrageCountPerDay \"[00ABFF]今日剩余次数:[F2EF4B]3/3[-]\"", Game.Run("show " + Window));
        Assert.Equal("欢迎光临", input.value);                                   // a sentence the game suggests

        // The first plain barrage is free; a golden one costs 5 diamonds (up to 10 characters) and a send of the day.
        Assert.Contains("action 3004 -> 0", ServerLog("send " + Window + " CreateOrdinaryBarrageButton", "wait 1"));
        Assert.Equal(10, (int)p.diamondNum);
        Assert.Contains("action 3004 -> 0", ServerLog(type + "大家好，一起来捕鱼", "send " + Window + " CreateGoldBarrageButton", "wait 1"));
        Assert.Equal(5, (int)p.diamondNum);
        string shown = Game.Run("show " + Window);
        Assert.Contains("1 [fish_dm_hj_1]\n      Child0 \"0\"\n      Child1 \"Local\"\n      Child3 \"大家好，一起来捕鱼\"", shown);
        Assert.Contains("Child1 \"Local\"\n      Child3 \"欢迎光临\"", shown);     // other tests' barrages may sit between
        Assert.Contains("goldDiamond\n    parent\n      dest(Clone) [white_5]", shown);
        Assert.Contains("今日剩余次数:[F2EF4B]2/3[-]", shown);

        Assert.DoesNotContain("3004", ServerLog(type + "有人说badword", "send " + Window + " CreateGoldBarrageButton"));
        Assert.Contains("\"含有敏感字符！\"", ServiceTests.Toasts());
        Assert.Equal(5, (int)p.diamondNum);

        // The stand-in reports no gifts for the player's barrages: the claim button is grey, a claim pays nothing.
        Assert.Contains("barrageChineseSelected [fish_Set_anniu_h2]", Game.Run("show " + Window));
        Assert.Contains("action 3005 -> 0", ServerLog("send " + Window + " ReceiveButton", "wait 1"));
        Assert.Equal(1000, (int)p.gold);
        Assert.Contains("_parent\n    _propObj(Clone)", Game.Run("show " + Window));   // the gift flies to the counter
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
