using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SubmarineTests
{
    [Fact]
    public void HiredWithDiamondsTheSubmarineSwimsAndFiresAndUpgradesUntilTheDiamondsRunOut()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        SubmarineAttrib sub = p.submarineAttirb["sub1"];
        Assert.Equal(10, (int)p.diamondNum);

        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_Boat\"", "wait 1");
        Assert.Equal(UIViewType.UI_BOAT, UIManager.instance._mainView);
        Assert.Contains("\"租1小时\"", Game.Run("show \"UI Root/UI_Boat/m_HireButton\""));

        // The arrow to the second submarine shows its price and the arrow back; back shows the first's again.
        Game.Run("send \"UI Root/UI_Boat\" SelectNextSubmarine");
        Assert.Contains("\"20\"", Game.Run("show \"UI Root/UI_Boat/m_HireButton\""));
        Assert.True(Commands.Find("UI Root/UI_Boat/mArrowPrevious").activeSelf);
        Assert.False(Commands.Find("UI Root/UI_Boat/mArrowNext").activeSelf);
        Game.Run("send \"UI Root/UI_Boat\" SelectPreviousSubmarine");
        Assert.Contains("\"10\"", Game.Run("show \"UI Root/UI_Boat/m_HireButton\""));
        Assert.True(Commands.Find("UI Root/UI_Boat/mArrowNext").activeSelf);

        // Hiring takes the 10 diamonds and puts the submarine to use for an hour.
        Game.Run("send \"UI Root/UI_Boat\" OnHireSubmarine", "wait 1");
        Assert.Equal(0, (int)p.diamondNum);
        Assert.True(sub.upgradingLocked && sub.upgradingSignalled && SubmarineControl.Instance.IsUsing);
        Assert.Contains("\"00:59:", Game.Run("show \"UI Root/UI_Boat/m_LeaseTimeInfo\""));

        // The first upgrade of a property costs nothing (and succeeds for sure); the next costs 10 diamonds.
        const string upgrade = "send \"UI Root/UI_Boat\" PropertyLevelUp \"UI Root/UI_Boat/m_UIGridTransform/BulletCount\"";
        Game.Run(upgrade, "wait 1");
        Assert.Equal(1, sub.GetCurLevel("BulletCount"));
        Assert.Equal(2f, SubmarineControl.Instance.attackTimes.Value);
        Game.Run(upgrade, "wait 1");
        Assert.Equal(1, sub.GetCurLevel("BulletCount"));
        string box = Game.Run("show \"UI Root/UIMessageBox/Panels\"");   // the recommended diamond buy
        Assert.Contains("\"钻石不足，请购买\"", box);
        Assert.Contains("\"￥10元\"", box);

        // Back on the main screen the submarine fires its volleys along its path.
        Game.Run("key Escape", "key Escape", "wait 10");
        Assert.Contains("mBulletObj(Clone)", Game.Run("show Bullets"));
        Assert.True(sub.useDayPassCount >= 10);
        Assert.True(Game.Until(() => sub.Last_Count != 0, 240, "wait 0.5"));            // the day's catches less its shots
        string info = Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_Boat\"", "show \"UI Root/UI_Boat/m_lbSubmarineInfo\"");
        Assert.Contains("\"潜艇今日总得分:[FF0000]", info);
        Assert.DoesNotContain("[FF0000]0[-]", info);                                   // the window shows that day score

        // With no gold left it fires nothing, and its day score stays.
        p.gold = 0;
        Game.Run("key Escape", "wait 3");
        int score = sub.Last_Count;
        Game.Run("wait 10");
        Assert.Equal((score, 0), ((int)sub.Last_Count, (int)p.gold));
        Assert.Equal(0, (int)p.diamondNum);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
