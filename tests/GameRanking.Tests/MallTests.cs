/*
 * Exercises the mall and VIP windows from a fresh game. Charged swaps Engine.LogHandler in for the
 * length of some commands and keeps the goodsId and money from each "CallPayMoney" line, so a test
 * can compare what the platform was asked to charge without any payment completing. The first test
 * buys on every tab and checks that the player gained nothing. The second pays a cannon upgrade in
 * diamonds and is refused once too few remain. The third checks VIP gaps worked out from a saved
 * recharge total, and the order key the server returns.
 */
using System.Text;
using UnityEngine;
using Xunit;

// The mall: its tabs, the purchases (each goes to PayManager, the server's order key and the platform, which
// answers unpaid off a device: nothing is granted), the diamond-priced cannon upgrade, and the VIP screen.
[Collection("Engine")]
public class MallTests
{
    /// <summary>
    /// Failed is the message expected after a platform purchase; its trailing space is part of the
    /// compared text.
    /// </summary>
    const string Mall = "\"UI Root/UI_Mall\"", Vip = "\"UI Root/UI_VIP\"", Failed = "支付失败，ChannelIdentify值无效！ ";

    /// <summary>
    /// For example, Send("BuyOther", Goods("GOLD", 11)) gives: send "UI Root/UI_Mall" BuyOther "UI
    /// Root/UI_Mall/Panel/GOLD/scrollView/itemRoot/11".
    /// </summary>
    static string Send(string method, string arg = null) => "send " + Mall + " " + method + (arg == null ? "" : " \"UI Root/UI_Mall/" + arg + "\"");
    static string Goods(string tab, int id) => "Panel/" + tab + "/scrollView/itemRoot/" + id;

    // What the platform was asked to charge while the lines ran ("goodsId:W42 money:10"), from its log.
    static string Charged(params string[] lines)
    {
        var log = new StringBuilder();
        // Only lines starting with CallPayMoney are kept, cut from "goodsId" on, with one newline
        // each so several charges concatenate in order.
        Engine.LogHandler = (type, text) => { if (text.StartsWith("CallPayMoney")) log.Append(text.Substring(text.IndexOf("goodsId"))).Append('\n'); };
        Game.Run(lines);
        // The handler is cleared so logs from later commands are not captured.
        Engine.LogHandler = null;
        return log.ToString();
    }

    [Fact]
    public void EachTabShowsItsGoodsAndNothingBoughtIsGrantedUnpaid()
    {
        Game.Play();
        var p = Global.Instance.newPlayer;
        // These snapshots are compared at the end to show that no purchase granted anything.
        int gold = p.gold, diamonds = p.diamondNum, weapons = p.weaponListAttirb.Count;
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Mall, "wait 1");             // the gold tab first
        string page = Game.Run("show \"UI Root/UI_Mall/Panel\"");
        Assert.Contains("Child0 \"5000金币\"", page);
        Assert.Contains("Child2 \"￥5元\"", page);
        Assert.DoesNotContain("JEWEL", page);
        // Charges build up across all tabs and are checked once, as one ordered string.
        string charged = Charged(Send("BuyOther", Goods("GOLD", 11)));
        Assert.Equal(Failed, UIString._s_cMessage);

        Game.Run(Send("SelectJewelMall"));
        Assert.Contains("Child0 \"100钻石\"", Game.Run("show \"UI Root/UI_Mall/Panel/JEWEL\""));
        charged += Charged(Send("BuyOther", Goods("JEWEL", 22)));

        // Cannon 42 is selected first, so the weapon tab's buy and upgrade buttons refer to it.
        Game.Run(Send("SelectWeaponMall"), Send("SelectCannon", Goods("WEAPON", 42)));
        Assert.Contains("Child3 \"双管炮\"", Game.Run("show \"UI Root/UI_Mall/Panel/WEAPON\""));
        // The three buttons for one cannon yield three charges, W42, R42 and U42, in that order.
        charged += Charged(Send("BuyWeapon", "Panel/WEAPON/ButtonYellow"), Send("BuyWeapon", "Panel/WEAPON/ButtonGreen"),
            Send("BuyUpGradeCannonButton", "grid_dataGrid/CIR"));

        Game.Run(Send("SelectGiftBag"));
        page = Game.Run("show \"UI Root/UI_Mall/Panel/GiftBag\"");
        Assert.Contains("Child3 \"新手礼包\"", page);
        Assert.Contains("Child0 \"￥6元\"", page);
        Assert.Equal(page, Game.Run(Send("Refresh"), "show \"UI Root/UI_Mall/Panel/GiftBag\""));   // refreshed, the same
        charged += Charged(Send("BuyOther", Goods("GiftBag", 101)), Send("BuyOther", Goods("GiftBag", 121)));

        Game.Run(Send("OpenContinuousLoginWindow"), "wait 1");
        // The month card, bought from the login window, takes the same platform path and shows as
        // goodsId Y.
        charged += Charged("send \"UI Root/UI_ContinuousLogin\" BuyMonthCard", "wait 1");

        Assert.Equal("goodsId:11 money:5\ngoodsId:22 money:10\ngoodsId:W42 money:10\ngoodsId:R42 money:10\ngoodsId:U42 money:10\n"
            + "goodsId:101 money:6\ngoodsId:121 money:30\ngoodsId:Y money:30\n", charged);
        Assert.Equal(Failed, UIString._s_cMessage);
        Assert.Null(PayManager.Instance.payData);                                          // no payment left waiting
        Assert.Equal(gold, (int)p.gold);
        Assert.Equal(diamonds, (int)p.diamondNum);
        Assert.Equal(weapons, p.weaponListAttirb.Count);
        Assert.Equal(0, (int)p.rechargeDiamond);
        // The upgrade bought through the platform left the cannon's level at 0.
        Assert.Equal(0, (int)p.weaponAttribs[WeaponType.SE02_TWO_CANNON].levelExceed);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ACannonUpgradeIsPaidWithTheSavedDiamondsHere()
    {
        Game.Play();
        var p = Global.Instance.newPlayer;
        p.diamondNum = 15;                                                                // what the save holds
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Mall, "wait 1", Send("SelectWeaponMall"), Send("SelectCannon", Goods("WEAPON", 42)));
        Assert.Contains("CIR\n    Child0 \"暴击率\"", Game.Run("show \"UI Root/UI_Mall/grid_dataGrid\""));
        // An empty result means the upgrade made no platform call. Diamonds go from 15 to 5, so
        // this step cost 10.
        Assert.Equal("", Charged(Send("UpGradeCannonButton", "grid_dataGrid/CIR")));
        Assert.Equal(5, (int)p.diamondNum);
        Assert.Equal(1, (int)p.weaponAttribs[WeaponType.SE02_TWO_CANNON].levelExceed);
        Assert.Contains("\"属性升级！\"", Game.Run("show \"UI Root/UI_MessageBoard\""));
        string row = Game.Run("show \"UI Root/UI_Mall/grid_dataGrid/CIR\"");
        Assert.Contains("Child3 \"20\"\n", row);                                         // the next step's price
        Assert.Contains("Child0 \"5%\"\n    Child1\n    Child2 \"10%\"", row);

        Game.Run(Send("UpGradeCannonButton", "grid_dataGrid/CIR"));                      // 20 needed, 5 left
        // The refusal message carries the price needed, then the text, then the tab it points to.
        Assert.Equal("20:钻石不足，请购买:WeaponMall", UIString._s_cMessage);
        Assert.Equal(5, (int)p.diamondNum);
        Assert.Equal(1, (int)p.weaponAttribs[WeaponType.SE02_TWO_CANNON].levelExceed);
    }

    [Fact]
    public void TheVipScreenShowsLevelsAndGapsFromTheRechargeTotal()
    {
        var log = Game.Play();
        var p = Global.Instance.newPlayer;
        // The saved recharge total (VIP1 from 10, VIP2 from 50); the server's next state answer (every 10 s of
        // play) sets it back to what the server counted, so the screen is looked at within a few frames.
        p.rechargeDiamond = 20;
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Vip);                           // the next level first
        string shown = Game.Run("show " + Vip);
        Assert.Contains("labelGap \"VIP2 ￥40元\"", shown);
        // A recharge of 20 against VIP2's 50 leaves 30 to pay.
        Assert.Contains("labelTip \"再充值30元即可成为VIP2\"", shown);
        Assert.Contains("Child0 \"直接购买VIP2\"", shown);

        // Level 1 (from 10) is already reached at 20, so its buy button is disabled.
        Game.Run("send " + Vip + " OnChooseVIPLevel \"UI Root/UI_VIP/vipLevelGrid/1\"");
        shown = Game.Run("show " + Vip);
        Assert.Contains("labelGap \"已获得VIP1\"", shown);
        Assert.Contains("Child0 \"已获得\"", shown);
        Assert.False(UI_VIP.Instance.btnBuy.GetComponent<UIButton>().isEnabled);

        Game.Run("send " + Vip + " OnChooseVIPLevel \"UI Root/UI_VIP/vipLevelGrid/3\"");
        Assert.Contains("labelGap \"VIP3 ￥90元\"", Game.Run("show " + Vip));
        Game.Run("send " + Vip + " OnBuyVIP");
        // The order key ends in V3, the level chosen before buying.
        Assert.Matches(@"orderKey:S-\d+n\d+-V3\n", log.ToString());          // the server gave the order
    }
}
