using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EventFishTests
{
    string log = "";

    // Into the game scene, signed up; what the player does right after sign-up, then the notice and the login
    // gift are closed.
    void ToGame(System.Action afterSignUp = null)
    {
        Game.Boot();
        Engine.LogHandler = (type, line) => log += line + "\n";
        Game.Run("wait 8", "send \"UI Root/UI_SelectScene\" GoToNextScene \"UI Root/UI_SelectScene/Grid/scene1\"", "wait 5",
            "send \"UI Root/UI_PlayerInfo\" OnOk", "wait 1");
        afterSignUp?.Invoke();
        Game.Run("wait 4", "key Escape", "key Escape", "wait 1");
    }

    // The player holds the mouse on the fish until it dies; returns the gold gained in the frame it died.
    static int ShootDown(FishAttrib fish, float seconds, System.Action beforeFrame = null)
    {
        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        Player p = Global.Instance.newPlayer;
        for (float t = 0; t < seconds && !fish.isDead; t += Engine.FrameTime)
        {
            beforeFrame?.Invoke();
            int gold = p.gold;
            Engine.SetMousePosition(camera.WorldToScreenPoint(fish.transform.position));
            Engine.PressMouse(0);
            Engine.Step();
            if (fish.isDead)
            {
                Engine.ReleaseMouse(0);
                return p.gold - gold;
            }
        }
        Engine.ReleaseMouse(0);
        return 0;
    }

    [Fact]
    public void APirateShipExpeditionCostsGoldRunsItsTimeAndPaysWhatItRolled()
    {
        ToGame();
        Player p = Global.Instance.newPlayer;
        HaiDaoChuanExploreData once = HaiDaoChuanManager.Manager.OnceExplore.exploreData;
        const string button = "send \"UI Root/UI_HaiDaoChuan\" GetAchieve \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel/Once\"";
        int gold = p.gold;                                       // 1000 to start and the day's login reward
        Game.Run("send \"UI Root/UI_Main\" OpenWindow \"UI Root/UI_HaiDaoChuan\"", "wait 1", button, "wait 1");
        Assert.StartsWith("是否投资100进行1次探险？", UIString._s_cMessage);
        Game.Run("send \"UI Root/UIMessageBox\" OnOk", "wait 2");
        Assert.Equal(gold - 100, (int)p.gold);
        Assert.Equal(HaiDaoChuanState.RunToFind, once._state);
        Assert.Contains("\"00:00:58\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel\""));

        Game.Run("wait 60");
        Assert.Equal(HaiDaoChuanState.CanBeAchieved, once._state);
        Assert.Contains("\"收获\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/Views/Main/LevelOnePanel\""));
        HaiDaoChuanAchieveGet rolled = once.HaiDaoChuanAchieve.Single();
        Assert.True(rolled.Gold + rolled.DropDiamond + rolled.ExpPlus + rolled.GoldPlus > 0);
        Game.Run(button, "wait 1");
        Assert.Equal(gold - 100 + rolled.Gold, (int)p.gold);
        Assert.Equal(10 + rolled.DropDiamond, (int)p.diamondNum);
        Assert.Equal(HaiDaoChuanState.Normal, once._state);
        Assert.Contains("\"第1次探宝\"", Game.Run("show \"UI Root/UI_HaiDaoChuan/GetAchieveItemGrid\""));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ADriftingBottleComesByAndPaysItsScoreWhenShotDown()
    {
        ToGame();
        PiaoLiupingControl bottle = null;
        for (int i = 0; i < 60 && (bottle == null || Mathf.Abs(bottle.transform.GetChild(0).position.x) > 9f); i++)
        {
            Game.Run("wait 1");
            bottle = Object.FindObjectOfType<PiaoLiupingControl>();
        }
        Assert.NotNull(bottle);
        var health = new System.Collections.Generic.List<string>();                 // its health label, frame by frame
        int gain = ShootDown(bottle.transform.GetChild(0).GetComponent<FishAttrib>(), 30, () => health.Add(bottle._hpLabel.text));
        var percents = health.Where(t => t != "").Select(t => int.Parse(t.TrimEnd('%'))).Distinct().ToList();
        Assert.True(percents.Count > 1 && percents.SequenceEqual(percents.OrderByDescending(x => x)), string.Join(" ", percents));
        Assert.True(gain >= 20 - 1, "gained " + gain);   // its score at ratio 1, less the shot fired in that frame
        Game.Run("wait 1");
        Assert.True(bottle == null);
        Assert.Contains("SendGetActivityOnePieceRequest", log);               // and a star piece is asked for
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ABarrageSwimsAsFishAndItsHeadPaysForEveryLetterLeft()
    {
        ToGame(() =>                                                         // sent before the game's first poll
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
        foreach (string letter in new[] { "鱼", "儿", "快", "来" }) Assert.Contains("\"" + letter + "\"", shown);

        FishAttrib head = chain.transform.GetChild(0).GetComponent<FishAttrib>();
        FishAttrib[] letters = chain.transform.GetChild(1).GetComponentsInChildren<FishAttrib>();
        int left = 0;
        int gain = ShootDown(head, 30, () => left = letters.Count(f => !f.isDead));
        Assert.True(head.isDead);
        Assert.True(gain >= 10 + 5 * left - 1, "gained " + gain + " with " + left + " letters left");
        Game.Run("wait 1");
        Assert.True(chain == null);
        Assert.Contains("SendPickOneDanMuRequest", log);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
