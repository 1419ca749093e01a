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
        Game.Boot();
        Game.Run("wait 8", "send \"UI Root/UI_SelectScene\" GoToNextScene \"UI Root/UI_SelectScene/Grid/scene1\"", "wait 5");
        string log = BarrageTests.ServerLog("send \"UI Root/UI_PlayerInfo\" OnOk", "wait 5");
        int online = log.IndexOf("action 5004 -> 0"), login = log.IndexOf("action 5003 -> 0");
        Assert.True(online >= 0 && login > online);
        Assert.Equal(UIViewType.UI_CONTINUOSLOGIN, UIManager.instance._mainView);

        // The stand-in has no reward for today (code -1) and none for the time away: no claim button, and the
        // next online reward in the server's 4 hours.
        string shown = Game.Run("show \"UI Root/UI_ContinuousLogin\"");
        Assert.Contains("1\n      Child0 \"100\"\n      Child1\n      Child2 \"1\"\n      Child3\n", shown);   // day 1 of LoginReward.xml
        Assert.Contains("7\n      Child0 \"700\"", shown);
        Assert.Contains("Child1 \"还有03:59:5", shown);
        Assert.DoesNotContain("ChildGetRewardButton", shown);
        Assert.Contains("天每天可领取[ff0000]3000[-]金币", shown);                     // the month card's daily gold

        Player p = Global.Instance.newPlayer;
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "key Escape", "wait 1");
        Assert.Equal(UIViewType.UI_NORMAL, UIManager.instance._mainView);
        Assert.Equal(1000, (int)p.gold);
        Assert.Equal(10, (int)p.diamondNum);

        Assert.Contains("action 5004 -> 0", BarrageTests.ServerLog("wait 125"));   // every 2 minutes while away
        Assert.Equal(UIViewType.UI_NORMAL, UIManager.instance._mainView);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
