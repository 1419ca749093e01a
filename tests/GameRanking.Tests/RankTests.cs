using GameRanking.Pack;
using UnityEngine;
using Xunit;

// The rank lists (2006) by tab and page, and the rank reward (2003): from the first scene, through the main
// screen's and the rank list's handlers.
[Collection("Engine")]
public class RankTests
{
    const string Ranks = "\"UI Root/UI_RankList\"";

    // Thirty other players' clients sign up (2004), get a token (5011) and report their scores (2001) through the network library.
    static void Rivals()
    {
        for (int i = 1; i <= 30; i++)
        {
            var signUp = Net.Instance.GetRequestPack<Request2004Pack>(ActionType.RegisterUser);
            signUp.uid = "rival" + i;
            signUp.nickname = "Rival" + i;
            int id = 0;
            Net.Instance.Send(ActionType.RegisterUser, (code, r) => id = r.GetValue<Response2004Pack>().userId, false, Net.eEncodeType.ET_Com1);
            var token = Net.Instance.GetRequestPack<Request5011Pack>(ActionType.GetTokenCode);   // the server answers 2001 only with a token
            token.userId = id;
            Net.Instance.Send(ActionType.GetTokenCode, null, false, Net.eEncodeType.ET_Com1);
            var state = Net.Instance.GetRequestPack<Request2001Pack>(ActionType.UpdateState);
            state.userId = id;
            state.uid = signUp.uid;
            state.expPercent = 100 * i;                                              // fish score
            state.expValue = 10 * (31 - i);                                          // fire score
            Net.Instance.Send(ActionType.UpdateState, null, false, Net.eEncodeType.ET_Com1);
        }
    }

    static string Row(int row) => Game.Run($"show \"UI Root/UI_RankList/rankItemGrid/{row}\"");

    [Fact]
    public void ShowsTheListsByTabAndPageThenHandsOutTheReward()
    {
        Game.ToSea();
        AccountTests.FillIn("Ranker", 1, 0);
        Game.Run("click \"UI Root/UI_PlayerInfo/Panel/okBtn\"", "wait 1");
        Rivals();
        var rank = Global.Instance.newPlayer.rankAttirb;

        Game.Run("send \"UI Root/UI_Main\" OpenWindow " + Ranks, "wait 1");          // 2006
        Assert.True(rank.FishScoreRankList.Count > 25);
        Assert.Equal("Rival30", rank.FishScoreRankList[0].nickName);
        Assert.Equal("Rival1", rank.FireScoreList[0].nickName);

        // The lists of the 2006 answer are the local tab's; the national tab shows the g* lists, which nothing fills.
        Game.Run($"send {Ranks} SelectLocalButton");
        Assert.Contains("\"Rival30\"", Row(1));
        Assert.Contains("\"" + rank.FishScoreRankList[24].nickName + "\"", Row(25));

        // The right arrow scrolls to the end of the page, then turns it (the first time at the end it counts the pages).
        Game.Run("click \"UI Root/UI_RankList/RightArrow\"", "wait 1", "click \"UI Root/UI_RankList/RightArrow\"", "wait 1");
        Assert.Equal(1f, UI_RankList.Instance.scrollBar.value);
        Game.Run("click \"UI Root/UI_RankList/RightArrow\"", "wait 1");
        Assert.Contains("\"" + rank.FishScoreRankList[25].nickName + "\"", Row(1));
        Assert.Equal(0f, UI_RankList.Instance.scrollBar.value);
        Game.Run("click \"UI Root/UI_RankList/LeftArrow\"", "wait 1");                // at the top: back to page 1
        Assert.Contains("\"Rival30\"", Row(1));
        UI_RankList.Instance.scrollBar.numberOfSteps = 5;                            // a bar of five steps: a quarter a click
        Game.Run("click \"UI Root/UI_RankList/RightArrow\"", "wait 1");
        Assert.Equal(0.25f, UI_RankList.Instance.scrollBar.value);

        // The fire tab lists the fire scores.
        Game.Run($"send {Ranks} SelectHuolibang");
        Assert.Contains("\"Rival1\"", Row(1));
        Assert.Contains("[fish_phb_hl]", Game.Run($"show {Ranks}/rankTitleObject"));

        // The reward the server holds for the player shows on the button; claiming it (2003) adds it to the gold.
        int reward = rank.NationFishRed, gold = Global.Instance.newPlayer.gold;
        Assert.True(reward > 0);
        Assert.Contains("[fish_Set_anniu_h]", Game.Run($"show {Ranks}/getRewardButton"));
        Game.Run($"send {Ranks} GetTheRewards", "wait 1");
        Assert.Equal(gold + reward, (int)Global.Instance.newPlayer.gold);
        Assert.Equal(0, (int)rank.NationFishRed);
        Assert.Contains("[fish_Set_anniu_h2]", Game.Run($"show {Ranks}/getRewardButton"));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
