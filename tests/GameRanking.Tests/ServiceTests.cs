/*
 * Each test starts from Game.Play and drives the feedback window or the mall through text
 * commands. It reads results from the player's fields, from UIString._s_cMessage (the message box
 * text) and from toasts. Toasts is internal so that other test classes, such as RedPacketTests,
 * can check their own toasts with it.
 */
using System.Threading;
using UnityEngine;
using Xunit;

// The player's services: feedback from its window (5006), a gift code and lost-order recovery from the mall
// (5005, 5010).
[Collection("Engine")]
public class ServiceTests
{
    const string Mall = "\"UI Root/UI_Mall\"";

    // What the message board shows over the next seconds: a toast waits for those before it.
    internal static string Toasts()
    {
        string seen = "";
        // Sixteen polls half a second apart cover about 8 s of game time, and every snapshot is
        // concatenated, so a toast that shows anywhere in that span is found by Contains.
        for (int i = 0; i < 16; i++) seen += Game.Run("show \"UI Root/UI_MessageBoard\"", "wait 0.5");
        return seen;
    }

    [Fact]
    public void FeedbackGoesToTheServerOncePerInterval()
    {
        Game.Play();
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_FeedBack\"", "wait 1");
        Assert.Contains("mContent \"客服QQ:10000  客服邮箱:gm@localhost\"", Game.Run("show \"UI Root/UI_FeedBack\""));
        var input = UI_FeedBack.Instance.mInputMessage;
        input.value = "太快";
        Game.Run("send \"UI Root/UI_FeedBack\" OnSendAdvice");
        // "太快" has 2 characters, below the minimum of 5, so only the toast comes back.
        Assert.Contains("\"请至少输入5个字！\"", Toasts());

        input.value = "The fish swim too fast";
        Game.Run("send \"UI Root/UI_FeedBack\" OnSendAdvice", "wait 1");
        Assert.StartsWith("发送成功", UIString._s_cMessage);                   // the server took it
        // OnOk closes the success box, and the immediate resend falls inside the interval, so it
        // is refused.
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "send \"UI Root/UI_FeedBack\" OnSendAdvice");
        Assert.Contains("\"发送太频繁，请稍候再试!\"", Toasts());
    }

    [Fact]
    public void AGiftCodeGivesItsGoodsOnce()
    {
        Game.Play();
        var p = Global.Instance.newPlayer;
        // Gold and diamonds are read before redeeming, so the grant can be checked as exactly
        // +1000 and +10.
        int gold = p.gold, diamonds = p.diamondNum;
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Mall, "wait 1", "send " + Mall + " ServiceButton");
        Game.Run("type \"UI Root/UI_Mall/uiInput\" LOCALGIFT", "send " + Mall + " GetReward");
        Assert.Equal(gold + 1000, (int)p.gold);
        Assert.Equal(diamonds + 10, (int)p.diamondNum);
        Assert.Contains("\"兑换获得\"", Toasts());
        Assert.False(UI_Mall.Instance.ConversionCodePanel.activeSelf);

        Game.Run("send " + Mall + " ServiceButton");
        // Redeeming the same code again fails with the general failure message and leaves gold and
        // diamonds at their first-grant values.
        Game.Run("type \"UI Root/UI_Mall/uiInput\" LOCALGIFT", "send " + Mall + " GetReward");   // used already
        Assert.Equal("请求失败，请稍候再试！", UIString._s_cMessage);
        Assert.Equal(gold + 1000, (int)p.gold);
        Assert.Equal(diamonds + 10, (int)p.diamondNum);
    }

    [Fact]
    public void LostOrderRecoveryFindsNothingWhenNothingWasPaid()
    {
        Game.Play();
        var p = Global.Instance.newPlayer;
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Mall, "wait 1", "send " + Mall + " SingleSupplementBUtton");
        Assert.Contains("\"请求太频繁，请稍候再试！\"", Toasts());                 // not within 10 s (real time) of the start
        // Thread.Sleep lets 10 s of real time pass, which is what the limit counts, before the
        // second try.
        Thread.Sleep(10000);
        Game.Run("send " + Mall + " SingleSupplementBUtton");
        Assert.Contains("\"没有可补回的订单，谢谢您的支持！\"", Toasts());
        Assert.Equal(0, (int)p.rechargeDiamond);                                        // nothing granted
        Assert.Empty(p.OrderList);
    }
}
