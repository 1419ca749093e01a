using System;
using System.Linq;
using GameRanking.Pack;
using ZyGames.Framework.Common.Serialization;
using UnityEngine;
using Xunit;

// The barrage panel: the list from the server (3002), sending a plain or a golden barrage for diamonds (3004),
// the gift claim (3005).
[Collection("Engine")]
public class BarrageTests
{
    const string Window = "\"UI Root/UI_Barrage\"";

    [Fact]
    public void BarragesGoOutForDiamondsABadWordIsRefusedAndTheGiftIsClaimed()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        UIInput input = UI_Barrage.Instance.barrageContent;
        string type = "type \"UI Root/UI_Barrage/barrageContent\" ";
        Assert.Contains("action 3002 -> 0", Game.ServerLog("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1"));
        Assert.Contains("barrageCountPerDay \"[00ABFF]今日剩余次数:[F2EF4B]3/3[-]\"", Game.Run("show " + Window));
        string suggested = input.value;
        Assert.Contains(suggested, DataManager.Instance._danMuWeaponValueList);   // a sentence the game suggests

        // The first plain barrage is free; a golden one costs 5 diamonds (up to 10 characters) and a send of the day.
        Assert.Contains("action 3004 -> 0", Game.ServerLog("send " + Window + " CreateOrdinaryBarrageButton", "wait 1"));
        Assert.Equal(10, (int)p.diamondNum);
        Assert.Contains("action 3004 -> 0", Game.ServerLog(type + "大家好，一起来捕鱼", "send " + Window + " CreateGoldBarrageButton", "wait 1"));
        Assert.Equal(5, (int)p.diamondNum);
        string shown = Game.Run("show " + Window);
        Assert.Contains("1 [fish_dm_hj_1]\n      Child0 \"0\"\n      Child1 \"Local\"\n      Child3 \"大家好，一起来捕鱼\"", shown);
        Assert.Contains("Child1 \"Local\"\n      Child3 \"" + suggested + "\"", shown);     // other tests' barrages may sit between
        Assert.Contains("goldDiamond\n    parent\n      dest(Clone) [white_5]", shown);
        Assert.Contains("今日剩余次数:[F2EF4B]2/3[-]", shown);

        Assert.DoesNotContain("3004", Game.ServerLog(type + "有人说badword", "send " + Window + " CreateGoldBarrageButton"));
        Assert.Contains("\"含有敏感字符！\"", ServiceTests.Toasts());
        Assert.Equal(5, (int)p.diamondNum);

        // No gift yet: the claim button is grey. Another player's client gets the barrages with its state sync (2001)
        // and shoots down the golden one (3003): a gift for its sender, which enables the button; the claim pays it.
        Assert.Contains("barrageChineseSelected [fish_Set_anniu_h2]", Game.Run("show " + Window));
        var signUp = Net.Instance.GetRequestPack<Request2004Pack>(ActionType.RegisterUser);
        signUp.uid = "shooter";
        int id = 0;
        Net.Instance.Send(ActionType.RegisterUser, (code, r) => id = r.GetValue<Response2004Pack>().userId, false, Net.eEncodeType.ET_Com1);
        Net.Instance.GetRequestPack<Request5011Pack>(ActionType.GetTokenCode).userId = id;
        Net.Instance.Send(ActionType.GetTokenCode, null, false, Net.eEncodeType.ET_Com1);
        Net.Instance.GetRequestPack<Request2001Pack>(ActionType.UpdateState).userId = id;
        byte[] news = null;
        Net.Instance.Send(ActionType.UpdateState, (code, r) => news = r.GetValue<Response2001Pack>().danMuData, false, Net.eEncodeType.ET_Com1);
        var items = ProtoBufUtils.Deserialize<DanMuItemList>(NetReader.Decompression(news[4..])).items;
        var pick = Net.Instance.GetRequestPack<Request3003Pack>(ActionType.PickOneDanMu);
        pick.userId = id;
        pick.msgNo = items.Last(item => item.Content == "大家好，一起来捕鱼").uiDMID;
        Net.Instance.Send(ActionType.PickOneDanMu, null, false, Net.eEncodeType.ET_Com1);

        Game.Run("send " + Window + " CloseWindow", "wait 1");
        Assert.True(Game.Until(() =>                                          // told by the next 2001
        {
            p.LastUpdateStatePackTime = DateTime.Now.AddMinutes(-1);                 // the client spaces 2001 by the wall clock
            return p.danMuAttrib.UserSingleDayGiftCount > 0;
        }, 5, "wait 10"));
        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Window, "wait 1");
        Assert.Contains("barrageChineseSelected [fish_Set_anniu_h]", Game.Run("show " + Window));
        int gold = p.gold, gift = p.danMuAttrib.UserSingleDayGiftCount;
        Assert.Contains("action 3005 -> 0", Game.ServerLog("send " + Window + " ReceiveButton", "wait 1"));
        Assert.Equal(gold + gift, (int)p.gold);
        Assert.Equal(0, (int)p.danMuAttrib.UserSingleDayGiftCount);
        Assert.Contains("_parent\n    _propObj(Clone)", Game.Run("show " + Window));   // the gift flies to the counter
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
