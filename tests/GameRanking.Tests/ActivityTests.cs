using UnityEngine;
using Xunit;

// The star lottery: the window asks for the running activity (4004), a star piece is asked for on each catch and
// from the operator's editor (4005), the prize claim takes a phone number typed twice (4006). The stand-in runs no
// activity (213).
[Collection("Engine")]
public class ActivityTests
{
    const string Window = "\"UI Root/UI_Reward\"";

    static void Apply(string phone, string again)
    {
        Game.Run("send " + Window + " OnApplyReward");
        UI_Reward.Instance.mInputPhoneNum.value = phone;
        UI_Reward.Instance.mInputPhoneNumAgain.value = again;
    }

    [Fact]
    public void WithNoActivityTheWindowSaysSoAStarIsNotGivenAndAClaimGrantsNothing()
    {
        Assert.Contains("action 4004 -> 213", BarrageTests.ServerLog(ScreenTests.Play));   // asked right after the sign-up
        Player p = Global.Instance.newPlayer;
        Assert.Equal("无活动", p.bottleAttrib.ActivityName);
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Assert.Contains("mLabel_active2 \"[FF0000]无[-]\"", Game.Run("show " + Window));
        Game.Run("send " + Window + " CloseWindow", "wait 1");

        Application.isEditor = true;
        Assert.Contains("action 4005 -> 213", BarrageTests.ServerLog("key F9", "send \"UI Root/UI_ActivityEditor\" AddPieces", "key F9"));
        Assert.Equal(0, p.bottleAttrib.GetStarCount());

        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Apply("13800138000", "13800138000");
        Assert.True(UI_Reward.Instance.mInputWindow.activeSelf);
        int gold = p.gold;
        Assert.Contains("action 4006 -> 213", BarrageTests.ServerLog("send " + Window + " OnInputNumberOk", "wait 1"));
        Assert.Equal(gold, (int)p.gold);
        Assert.False(UIMessageBox.instance.IsOpenWindow);                         // "no activity" is shown by no box
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheClaimGoesOutOnlyWithTheSamePhoneNumberTwiceOfElevenCharacters()
    {
        ScreenTests.Play();
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Apply("13800138000", "13800138001");
        Assert.DoesNotContain("4006", BarrageTests.ServerLog("send " + Window + " OnInputNumberOk"));
        Assert.Contains("\"两次输入的手机号不同，请重新输入！\"", ServiceTests.Toasts());
        Apply("1380013800", "1380013800");
        Assert.DoesNotContain("4006", BarrageTests.ServerLog("send " + Window + " OnInputNumberOk"));
        Assert.Contains("\"请输入合法的手机号！\"", ServiceTests.Toasts());
        Apply("13800138000", "13800138000");
        Assert.Contains("action 4006", BarrageTests.ServerLog("send " + Window + " OnInputNumberOk"));
    }
}
