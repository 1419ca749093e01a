/*
 * One test opens the red packet window from the main screen that Game.Play reaches and walks the
 * sign-up form through Game's text commands. After each step it checks the player's
 * activityAttribute, the window's widgets and the message text, first with a confirmation that
 * does not match and then with one that does.
 */
using System;
using UnityEngine;
using Xunit;

// The red packet event: the window asks the server for the running event (5014), the player signs up with a
// QQ number (5015).
[Collection("Engine")]
public class RedPacketTests
{
    const string Window = "\"UI Root/UI_RedPacket\"";

    [Fact]
    public void ThePlayerSignsUpForTheRunningEventWithHisQQNumber()
    {
        Game.Play();
        var activity = Global.Instance.newPlayer.activityAttribute;
        var window = UI_RedPacket.Instance;
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Assert.True(activity.RedPacketEndTime > DateTime.Now);                  // the server's event runs
        Assert.Contains("getRedPacketBtn at (0.00, 0.00)\n    Child0 \"抢QQ红包\"", Game.Run("show " + Window));
        Assert.True(window.getRedPacketBtn.isEnabled);

        Game.Run("send " + Window + " OnGetRedPBtn");                             // the sign-up form
        // The end-time label formats the server's end date as yyyy/M/d, so months and days carry
        // no leading zero: month 3, day 7 shows as /3/7.
        Assert.Contains("activityEndTimeLabel \"活动结束时间:" + activity.RedPacketEndTime.ToString("yyyy/M/d"), Game.Run("show " + Window));
        window.qqNumInput.value = "12345678";
        window.qqNumConfirmInput.value = "1234567";
        Game.Run("send " + Window + " OnCommitQQNum");                            // typed twice, not the same
        Assert.Contains("\"两次输入的QQ号不同!\"", ServiceTests.Toasts());
        Assert.False(activity.IsSignedUp);

        window.qqNumConfirmInput.value = "12345678";
        // The wait lets the server's reply arrive before the checks below; the mismatched try
        // above needed none.
        Game.Run("send " + Window + " OnCommitQQNum", "wait 1");
        Assert.True(activity.IsSignedUp);
        Assert.StartsWith("提交成功", UIString._s_cMessage);
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.False(window.commitWnd.activeSelf);
        // A finished sign-up changes both the button's label and its enabled state.
        Assert.Contains("Child0 \"已报名\"", Game.Run("show " + Window));
        Assert.False(window.getRedPacketBtn.isEnabled);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
