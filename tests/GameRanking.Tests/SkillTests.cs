using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SkillTests
{
    const string Main = "send \"UI Root/UI_Main\" DoSkill \"UI Root/UI_Main/";

    [Fact]
    public void SkillsRunFromTheMainScreenWhileCountsLastAndTheBuyWindowOrdersMore()
    {
        var log = Game.Play();
        Player p = Global.Instance.newPlayer;
        Assert.Equal(3, (int)p.dayFirstShootCount);

        // Fire speed: the first use is free, each later one takes a count; with none left the buy window opens.
        Game.Run(Main + "skillAddSpeed\"", Main + "skillAddSpeed\"", Main + "skillAddSpeed\"", Main + "skillAddSpeed\"");
        Assert.Equal(2f, MainLogic.instance.m_FireSpeedRatio);
        Assert.Equal(0, (int)p.dayFirstShootCount);
        Assert.Contains("Child0 \"0\"", Game.Run("show \"UI Root/UI_Main/skillAddSpeed/m_SkillStateTrans\""));
        Game.Run(Main + "skillAddSpeed\"");
        Assert.Equal(UIViewType.UI_Skill, UIManager.instance._mainView);
        Assert.Contains("\"￥5元\"", Game.Run("show \"UI Root/UI_Skill/ArraySpear/BtnMany\""));   // the bigger offer shows first

        // Buying goes to PayManager and the server's order (MallTests follow an order on to the platform).
        Game.Run("send \"UI Root/UI_Skill\" BuyCounts \"UI Root/UI_Skill/ArraySpear/BtnMany\"", "wait 1");
        Assert.Matches(@"orderKey:S-\d+n\d+-a02", log.ToString());          // the server gave the order
        Game.Run("key Escape", "wait 30");
        Assert.Equal(1f, MainLogic.instance.m_FireSpeedRatio);

        // Super cannon (first use free): its own gun fires at no cost for 30 s, then pays out on the hit target.
        int gold = p.gold;
        Game.Run(Main + "skillChongFeng\"", "wait 1", "key Space", "key Space");
        Assert.Equal(10, (int)p.weaponRatioAttrib.currentRatio);
        Assert.Contains("BU30_Skill_ChongFengEx(Clone)", Game.Run("show Bullets"));
        Assert.True(p.gold >= gold);
        Game.ShootUntil(() => MainLogic.instance.m_HitCount >= 10, 20);        // the hits its progress counts
        Game.Run("wait 1");
        Assert.Matches("m_TimeLabel \"[1-9]%\"", Game.Run("show \"UI Root/UI_Main/skillChongFeng\""));
        Game.Run("wait 30");
        Assert.False(UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx());
        Assert.True(p.gold >= gold + 200);                                    // half of (50 - 10) hits x ratio 10, at least
        Assert.Equal(1, (int)p.weaponRatioAttrib.currentRatio);
        Assert.Equal(3, (int)p.dayCanFirstShootCount);
        Game.Run(Main + "skillChongFeng\"", "wait 1");                       // the next use takes a count
        Assert.True(UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx());
        Assert.Equal(2, (int)p.dayCanFirstShootCount);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
