using UnityEngine;
using Xunit;

// The daily login window (opened after the sign-up): the online (return) reward first (5004), then the login
// reward (5003); the online reward is asked for again while the game runs.
[Collection("Engine")]
public class LoginRewardTests
{
    [Fact]
    public void TheLoginWindowAsksForTheOnlineThenTheLoginRewardAndGrantsWhatTheServerGives()
    {
        Game.ToSea();
        string log = Game.ServerLog("send \"UI Root/UI_PlayerInfo\" OnOk", "wait 5");
        int online = log.IndexOf("action 5004 -> 0"), login = log.IndexOf("action 5003 -> 0");
        Assert.True(online >= 0 && login > online);
        Assert.Equal(UIViewType.UI_CONTINUOSLOGIN, UIManager.instance._mainView);

        // The first claim of the day: day 1 of LoginReward.xml is today's, its gold waits behind the claim button, and
        // the next online reward comes in the server's 4 hours.
        string shown = Game.Run("show \"UI Root/UI_ContinuousLogin\"");
        Assert.Contains("1\n      Child0 \"100\"\n      Child1\n      Child2 \"1\"\n", shown);
        Assert.Contains("7\n      Child0 \"700\"", shown);
        Assert.Contains("Child1 \"还有03:59:5", shown);
        Assert.Contains("ChildGetRewardButton", shown);
        Assert.Contains("天每天可领取[ff0000]3000[-]金币", shown);                     // the month card's daily gold

        Player p = Global.Instance.newPlayer;
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "key Escape", "wait 1");
        Assert.Equal(UIViewType.UI_NORMAL, UIManager.instance._mainView);
        Assert.Equal(1100, (int)p.gold);                                          // 1000 to start, 100 for day 1
        Assert.Equal(10, (int)p.diamondNum);

        // A second claim the same day (the mall's login button) grants nothing.
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_Mall\"", "wait 1");
        Assert.Contains("action 5003 -> 0", Game.ServerLog("send \"UI Root/UI_Mall\" OpenContinuousLoginWindow", "wait 2"));
        Assert.DoesNotContain("ChildGetRewardButton", Game.Run("show \"UI Root/UI_ContinuousLogin\""));
        Game.Run("key Escape", "wait 1");
        Assert.NotEqual(UIViewType.UI_CONTINUOSLOGIN, UIManager.instance._mainView);
        Assert.Equal(1100, (int)p.gold);

        Assert.Contains("action 5004 -> 0", Game.ServerLog("wait 125"));   // every 2 minutes while away
        Assert.Equal(UIViewType.UI_NORMAL, UIManager.instance._mainView);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
