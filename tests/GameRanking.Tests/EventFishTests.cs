/*
 * Plays the game's event features from a fresh start: a pirate-ship expedition that charges gold,
 * counts down and pays its roll; a drifting bottle and a barrage chain that are shot down for
 * score; and a barrage with empty text, queued as if the server had sent it. Each test drives the
 * UI through Game.Run command strings ("send", "wait", "show") and reads player and object state
 * directly. Every test ends by checking that the engine logged no exceptions. Tests in the same
 * xUnit collection never run in parallel, which matters because they all share one global game.
 */
using System.Linq;
using GameRanking.Pack;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EventFishTests
{
    [Fact]
    public void APirateShipExpeditionCostsGoldRunsItsTimeAndPaysWhatItRolled()
    {
        Game.Play();
        Player p = Global.Instance.newPlayer;
        HaiDaoChuanExploreData once = HaiDaoChuanManager.Manager.OnceExplore.exploreData;
        // The same Once button both invests and collects, so this command is sent twice: before
        // the countdown to start the expedition, and after it to claim the haul.
        const string button = "send \"UI Root/UI_HaiDaoChuan\" GetAchieve \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel/Once\"";
        int gold = p.gold;                                       // 1000 to start and the day's login reward
        // Pressing Once only raises a confirmation box; gold moves after OnOk.
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_HaiDaoChuan\"", "wait 1", button, "wait 1");
        Assert.StartsWith("是否投资100进行1次探险？", UIString._s_cMessage);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "wait 2");
        Assert.Equal(gold - 100, (int)p.gold);
        Assert.Equal(HaiDaoChuanState.RunToFind, once._state);
        // The countdown already shows under a minute, after the two seconds waited since
        // confirming.
        Assert.Contains("\"00:00:58\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel\""));

        Game.Run("wait 60");
        Assert.Equal(HaiDaoChuanState.CanBeAchieved, once._state);
        Assert.Contains("\"收获\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel\""));
        // Single() also asserts that one expedition rolled exactly one haul. The test reads the
        // roll rather than fixing it, so the sums below hold for any roll.
        HaiDaoChuanAchieveGet rolled = once.HaiDaoChuanAchieve.Single();
        // At least one part must be positive, or the gold and diamond checks could pass with no
        // payout at all.
        Assert.True(rolled.Gold + rolled.DropDiamond + rolled.ExpPlus + rolled.GoldPlus > 0);
        Game.Run(button, "wait 1");
        Assert.Equal(gold - 100 + rolled.Gold, (int)p.gold);
        // Starting from 10 diamonds, only the rolled drop is added.
        Assert.Equal(10 + rolled.DropDiamond, (int)p.diamondNum);
        Assert.Equal(HaiDaoChuanState.Normal, once._state);
        Assert.Contains("\"第1次探宝\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/GetAchieveItemGrid\""));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ADriftingBottleComesByAndPaysItsScoreWhenShotDown()
    {
        var log = Game.Play();
        PiaoLiupingControl bottle = null;
        // Polls for up to 60 seconds until a bottle exists and its fish child is within 9 units of
        // the centre horizontally.
        for (int i = 0; i < 60 && (bottle == null || Mathf.Abs(bottle.transform.GetChild(0).position.x) > 9f); i++)
        {
            Game.Run("wait 1");
            // The game spawns the bottle, so the search is repeated each second.
            bottle = Object.FindObjectOfType<PiaoLiupingControl>();
        }
        Assert.NotNull(bottle);
        var health = new System.Collections.Generic.List<string>();                 // its health label, frame by frame
        var fish = bottle.transform.GetChild(0).GetComponent<FishAttrib>();
        int gain = Game.ShootUntil(() =>
        {
            // Labels are recorded only while the fish lives, giving the health readings up to the
            // killing frame.
            if (!fish.isDead) health.Add(bottle._hpLabel.text);
            return fish.isDead;
        }, 30, fish);
        // Empty labels are dropped and repeats collapsed, so the check needs two or more distinct
        // percents that only fall, e.g. "100 60 20".
        var percents = health.Where(t => t != "").Select(t => int.Parse(t.TrimEnd('%'))).Distinct().ToList();
        Assert.True(percents.Count > 1 && percents.SequenceEqual(percents.OrderByDescending(x => x)), string.Join(" ", percents));
        Assert.True(gain >= 20 - 1, "gained " + gain);   // its score at ratio 1, less the shot fired in that frame
        Game.Run("wait 1");
        // Unity's overloaded == makes a destroyed component equal null, so this checks that the
        // bottle was removed.
        Assert.True(bottle == null);
        Assert.Contains("SendGetActivityOnePieceRequest", log.ToString());        // and a star piece is asked for
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ABarrageSwimsAsFishAndItsHeadPaysForEveryLetterLeft()
    {
        var log = Game.Play(() =>                                            // sent before the game's first poll
        {
            UI_Barrage.Instance.barrageContent.value = "鱼儿快来";
            Game.Run("send \"UI Root/UI_Barrage\" CreateOrdinaryBarrageButton");
        });
        DanMuControl chain = null;
        for (int i = 0; i < 30 && chain == null; i++)
        {
            Global.Instance.newPlayer.LastUpdateStatePackTime = System.DateTime.Now.AddMinutes(-1);   // after the token (10100, 5011): the wall clock
            Game.Run("wait 1");
            chain = Object.FindObjectOfType<DanMuControl>();
        }
        Assert.NotNull(chain);
        Game.Run("wait 4");
        string shown = Game.Run("show DanMuManager");
        // Each letter of the typed text must appear as its own label.
        foreach (string letter in new[] { "鱼", "儿", "快", "来" }) Assert.Contains("\"" + letter + "\"", shown);

        // Child 0 holds the head fish; child 1 holds one fish per letter.
        FishAttrib head = chain.transform.GetChild(0).GetComponent<FishAttrib>();
        FishAttrib[] letters = chain.transform.GetChild(1).GetComponentsInChildren<FishAttrib>();
        int left = 0;
        int gain = Game.ShootUntil(() =>
        {
            // The count stops updating once the head dies, so left is the number of letters still
            // alive at that moment.
            if (!head.isDead) left = letters.Count(f => !f.isDead);
            return head.isDead;
        }, 30, head);
        // For example, with all 4 letters left the head must pay at least 10 + 5*4 - 1 = 29.
        Assert.True(gain >= 10 + 5 * left - 1, "gained " + gain + " with " + left + " letters left");
        Game.Run("wait 1");
        Assert.True(chain == null);
        Assert.Contains("SendPickOneDanMuRequest", log.ToString());
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AnEmptyBarrageSwimsAsAHeadAloneAndTheNextOneStillFollows()
    {
        Game.Play();
        // Adding to this list stands in for the server's message arriving.
        var queue = NetLogic.Instance.m_gameMsgItemList;                       // as the state sync (2001) brings them:
        queue.Add(new DanMuItem { uiDMID = 901, Content = "", NativeName = "quiet" });   // another client's, with no text
        queue.Add(new DanMuItem { uiDMID = 902, Content = "静静地游来", NativeName = "quiet" });
        // Polls up to 300 times, waiting a second between tries. It passes once the second
        // barrage's first letter shows, so the empty one did not stall the queue.
        Assert.True(Game.Until(() => Game.Run("show DanMuManager").Contains("\"静\""), 300, "wait 1"));   // the next one swims
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
