using UnityEngine;
using Xunit;

// The star lottery: the window asks for the running activity (4004), a star piece is asked for on each catch and
// from the operator's editor (4005), the prize claim takes a phone number typed twice (4006) and spends the stars.
// The stand-in server runs one activity.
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
    public void TheWindowShowsTheRunningActivityTwoPiecesLightAndAClaimSpendsTheStars()
    {
        Assert.Contains("action 4004 -> 0", Game.ServerLog(() => Game.Play()));    // asked right after the sign-up
        Player p = Global.Instance.newPlayer;
        Assert.NotEqual("无活动", p.bottleAttrib.ActivityName);
        Assert.False(string.IsNullOrEmpty(p.bottleAttrib.ActivityName));
        Assert.True(p.bottleAttrib.EndTime > System.DateTime.Now);
        Application.isEditor = true;

        // Two star pieces (the editor's button asks as a catch does) light two cells of the window.
        string log = Game.ServerLog("key F9", "send \"UI Root/UI_ActivityEditor\" AddPieces", "send \"UI Root/UI_ActivityEditor\" AddPieces", "key F9");
        Assert.Equal(2, log.Split("action 4005 -> 0").Length - 1);
        Assert.Equal(2, p.bottleAttrib.GetStarCount());
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Assert.Equal("2", UI_Reward.Instance.mLabel_goldCount.text);
        Assert.DoesNotContain("无", UI_Reward.Instance.mLabel_active2.text);             // the activity runs
        for (int i = 0; i < 3; i++)
            Assert.Equal(i < 2, UI_Reward.Instance.mRewards[i].transform.GetChild(1).gameObject.activeSelf);   // lit with one star

        // The phone number typed twice, the second time the same: the claim goes out and spends the stars.
        Apply("13800138000", "13800138001");
        Assert.DoesNotContain("4006", Game.ServerLog("send " + Window + " OnInputNumberOk"));
        Apply("13800138000", "13800138000");
        Assert.Contains("action 4006 -> 0", Game.ServerLog("send " + Window + " OnInputNumberOk", "wait 1"));
        Assert.Equal("已申请领奖，请等候奖品发放结果。", UIString._s_cMessage);
        Assert.Equal(0, p.bottleAttrib.GetStarCount());
        Assert.Equal("0", UI_Reward.Instance.mLabel_goldCount.text);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk");

        // With no stars left a claim is refused.
        Apply("13800138000", "13800138000");
        Assert.Contains("action 4006 -> 211", Game.ServerLog("send " + Window + " OnInputNumberOk", "wait 1"));
        Assert.Equal("请求失败，你的星星还未收集齐，请多努力哦！", UIString._s_cMessage);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheClaimGoesOutOnlyWithTheSamePhoneNumberTwiceOfElevenCharacters()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Apply("13800138000", "13800138001");
        Assert.DoesNotContain("4006", Game.ServerLog("send " + Window + " OnInputNumberOk"));
        Assert.Contains("\"两次输入的手机号不同，请重新输入！\"", ServiceTests.Toasts());
        Apply("1380013800", "1380013800");
        Assert.DoesNotContain("4006", Game.ServerLog("send " + Window + " OnInputNumberOk"));
        Assert.Contains("\"请输入合法的手机号！\"", ServiceTests.Toasts());
        Apply("13800138000", "13800138000");
        Assert.Contains("action 4006", Game.ServerLog("send " + Window + " OnInputNumberOk"));
    }
}
