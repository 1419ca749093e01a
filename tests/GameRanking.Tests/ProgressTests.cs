using UnityEngine;
using Xunit;

// Progress: levels and what they unlock, the trial cannon and its offer, the energy meter's barrage cannon and
// the card draw after it, the fish book's rewards.
[Collection("Engine")]
public class ProgressTests
{
    const string Box = "\"UI Root/UIMessageBox\"";

    [Fact]
    public void LevelTwoPaysItsRewardAndUnlocksTheSecondCannonForGood()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        p.exp = 99;                                              // one hit short of level 2 (100)
        Game.ShootUntil(() => (int)p.level == 2, 60);
        int diamonds = p.diamondNum;
        string board = "";                                       // the board's messages over the next 6 s
        for (int i = 0; i < 12; i++) board += Game.Run("show \"UI Root/UI_MessageBoard\"", "wait 0.5");
        Assert.Contains("\"解锁永久武器:双管炮！\"", board);
        Assert.Contains("\"LV 2\"", Game.Run("show \"UI Root/UI_Main/levelObj\""));
        Assert.Equal(diamonds + 1, (int)p.diamondNum);            // the reward of level 1's row flies in
        Assert.Equal(0, (int)p.weaponListAttirb[WeaponType.SE02_TWO_CANNON].UnlockMode);   // "weapon:TWO_CANNON:0": for good
        Game.Run("key DownArrow");
        Assert.Equal(WeaponType.SE02_TWO_CANNON, WeaponManager.Instance.curWeaponType);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void LevelThreeLendsACannonForATrialAndItsOfferOrdersIt()
    {
        var log = Game.Play();
        Player p = Global.Instance.newPlayer;
        p.exp = 99;                                              // level 2 gives the second cannon for good
        Game.ShootUntil(() => (int)p.level == 2, 60);
        p.exp = 199;                                             // one hit short of level 3: "ExperienceNewWeapon"
        Game.ShootUntil(() => (int)p.level == 3, 60);
        Game.Run("wait 13");                                     // the ten-second countdown, then the cannon flies in
        WeaponType lent = WeaponManager.Instance.curWeaponType;  // one of the cannons not owned
        Assert.True(lent > WeaponType.SE02_TWO_CANNON && lent != WeaponType.SE14_DANMUPAO_CANNON, lent.ToString());
        Assert.Equal(5, (int)p.weaponRatioAttrib.currentRatio);
        Assert.Equal(TypeSkill.TS_BaoZouTiYan, MainLogic.instance.curSkillState);

        for (int i = 0; i < 25 && !UIMessageBox.instance.IsOpenWindow; i++) Game.Run("wait 10");   // TimeLimit 0.05 h
        Assert.Equal(1, (int)p.weaponRatioAttrib.currentRatio);
        Assert.True(UIMessageBox.instance.IsOpenWindow);
        Assert.EndsWith(":" + lent.ToString().Substring(5) + ":ExperieceWeapon", UIString._s_cMessage);   // the offer to keep it
        string offer = Game.Run("show " + Box);
        Assert.Contains("NowPrice \"￥10元\"", offer);

        Game.Run("send " + Box + " PreferentialButton " + Box, "wait 1");
        Assert.Matches(@"orderKey:S-\d+n\d+-e\d+\n", log.ToString());          // the server gave the offer's order
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AFullEnergyMeterFiresTheBarrageCannonThenACardDrawPaysACard()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        TaskManager task = UI_Main.Instance.taskManager;
        MainLogic.instance.UpdataEnergyProcess(995);             // the meter a few hits short of full (1000)
        Assert.Equal("99%", task.energyProgress.GetComponent<UILabel>().text);
        Game.ShootUntil(() => task.IsEnergyFullTiger, 60);
        Game.Run("wait 1");
        Assert.Equal(WeaponType.SE14_DANMUPAO_CANNON, WeaponManager.Instance.curWeaponType);
        Assert.True(task.doTask);

        Game.ShootUntil(() => UIManager.instance._mainView == UIViewType.UI_Draw, 100);   // the run's winnings are the draw's stake
        Assert.Equal(WeaponType.SE01_BLAST_CANNON, WeaponManager.Instance.curWeaponType);
        Assert.Equal("0%", task.energyProgress.GetComponent<UILabel>().text);
        Game.Run("wait 8");                                      // the first (free) shuffle
        var draw = UI_DrawKaPai.instance;
        Assert.Equal(10, draw.kaPaiList.Count);
        Assert.True(draw.canOpen);

        int gold = p.gold;
        Game.Run("send \"UI Root/UI_DrawKaPai/kaPaiGrid/kaPaiTemplate(Clone)\" OpenKaPai", "wait 1.5");
        ItemKaPai card = draw.kaPaiList[0];
        if (card.kapaiType == TypeKaPai.TKP_Gold) Assert.Equal(gold + card.kapaiGoldCount, (int)p.gold);
        else Assert.Equal(card.kapaiGoldCount, (int)p.telephoneFare);
        Game.Run("wait 3");
        Assert.Contains("shuffleCostLabel \"X10\"", Game.Run("show \"UI Root/UI_DrawKaPai\""));

        int diamonds = p.diamondNum;
        Game.Run("send \"UI Root/UI_DrawKaPai\" Shuffle", "wait 8");   // the second shuffle costs 10 diamonds
        Assert.Equal(diamonds - 10, (int)p.diamondNum);
        Game.Run("send \"UI Root/UI_DrawKaPai\" Shuffle");       // the third costs 20: too few
        Assert.Equal("20:钻石不足！:翻牌", UIString._s_cMessage);
        Assert.Equal(2, draw.shuffleCount);
    }

    [Fact]
    public void TheFishListPaysTheFishBooksStarReward()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        var book = new FishBookAttrib { checkNum = 9 };          // one catch short of fish01's first star (10)
        p.fishbookAttirb["fish01"] = book;
        Game.ShootUntil(() => book.ifNew, 120);
        Game.Run("wait 4", "send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_FishList\"", "wait 1");
        var list = UI_FishList.Instance;
        Assert.Contains("\"10/10\"", Game.Run("show \"UI Root/UI_FishList/mGridTrans/fish01\""));
        Assert.True(list.mReceiveCircle.activeSelf);

        int diamonds = p.diamondNum;
        Game.Run("send \"UI Root/UI_FishList\" OnReceiveBtnDown", "wait 1");
        Assert.Equal(diamonds + 1, (int)p.diamondNum);
        Assert.Contains("\"0/20\"", Game.Run("show \"UI Root/UI_FishList/mGridTrans/fish01\""));   // on to the second star
        Assert.False(list.mReceiveCircle.activeSelf);
        Game.Run("send \"UI Root/UI_FishList\" OnReceiveBtnDown", "wait 1");     // nothing more to claim
        Assert.Equal(diamonds + 1, (int)p.diamondNum);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
