/*
 * Runs one timed exploration slot. A paid start rolls every reward at once and stores them in
 * exploreData. A per-second coroutine then counts down the elapsed time kept there, and collecting
 * applies the stored rewards to the player. The state moves Normal → RunToFind → CanBeAchieved →
 * Normal inside exploreData, which comes from the player's attributes, so a slot reinitialised
 * mid-countdown resumes where it stopped. Init must run first, since it binds the player's
 * attribute object and the ID that scales both cost and roll count.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;

public class HaiDaoChuanExplore : MonoBehaviour
{
    /// <summary>
    /// Number of rolls and the cost multiplier. The manager passes 1 or 10, and the UI methods only
    /// react to those two values.
    /// </summary>
    public int ID;
    /// <summary>
    /// Key for the countdown length in seconds, read through GetHaiDaoChuanParaInt.
    /// </summary>
    public string PointName;
    /// <summary>
    /// Key for the diamond price of finishing the countdown early.
    /// </summary>
    public string PointDiamond;

    public HaiDaoChuanExploreData exploreData;

    /// <summary>
    /// Replaced in Init by the player's own attribute object. Before that, GatherHaiDaoChuanGet
    /// would change this private instance rather than the player's.
    /// </summary>
    private HaiDaoChuanAttrib HaiDaoChuan = new HaiDaoChuanAttrib();

    /// <summary>
    /// Set by DoneAchieve and read by the running coroutine to end the countdown early. The
    /// coroutine clears it when it finishes.
    /// </summary>
    public bool Done;
    
    public void Init(int _ID,string _PointName,string _PointDiamond, HaiDaoChuanExploreData _exploreData)
    {
        this.PointName = _PointName;
        this.ID = _ID;
        this.PointDiamond = _PointDiamond;
        exploreData = _exploreData;
        HaiDaoChuan = Global.Instance.newPlayer.haidaochuanAttrib;
        UI_HaiDaoChuan._UI_HaiDaoChuan.Refresh();
        // Restores the button for the saved state. A slot saved mid-countdown restarts its
        // coroutine, which continues from the stored elapsed seconds.
        switch (exploreData._state)
        {
            case HaiDaoChuanState.Normal: UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeToNormal(ID); break;
            case HaiDaoChuanState.RunToFind:
                UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeRunToFind(ID);
                StartCoroutine(IEStartExplore());
                break;
            case HaiDaoChuanState.CanBeAchieved: UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeCanBeAchieved(ID); break;
            default: break;
        }
    }

    public void StartExplore()
    {

        HaiDaoChuanData t = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID);

        // Cost scales with ID, so the ten-roll slot costs ten times the single price of the
        // current tier.
        if (Global.Instance.newPlayer.gold >= (t.Gold*ID ))
        {
            if (ID == 1)
            {
                Platform.Instance.CallSendGameStats("haidaochuan_one", (int)Global.Instance.newPlayer.level, "channel", Player.CurrentChannelName);
                // OneNumber is the daily counter checked against the manager's limit. The ten-roll
                // slot adds ten uses.
                Global.Instance.newPlayer.haidaochuanAttrib.OneNumber++;
            }
            else
            {
                Platform.Instance.CallSendGameStats("haidaochuan_ten", (int)Global.Instance.newPlayer.level, "channel", Player.CurrentChannelName);
                Global.Instance.newPlayer.haidaochuanAttrib.OneNumber += 10;
            }

            exploreData._state = HaiDaoChuanState.RunToFind;
            Global.Instance.newPlayer.gold -= t.Gold*ID;
            // Every reward is rolled now and stored in exploreData, so collecting later only
            // applies what was already drawn.
            for (int i = 0; i < ID; i++)
            {
                HaiDaoChuanRandeGet();
            }
            UI_Main.Instance.RefreshGoldCount();
            StartCoroutine(IEStartExplore());
        }
        else
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyGoldBox, ":金币不够请充值:HaiDaoChuan");
    }

    IEnumerator IEStartExplore()
    {
        int time = DataManager.Instance.GetHaiDaoChuanParaInt(PointName);
        UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeRunToFind(ID);
        for (; ; )
        {
            // Elapsed seconds live in exploreData rather than a local, so progress survives an
            // Init restart. Example: time 3600 and elapsed 1 leave 3599 remaining, shown as
            // 00:59:59.
            exploreData.HaiDaoChuanTime++;
            int surplustime = time - exploreData.HaiDaoChuanTime;
            string t = TimeSpan.FromSeconds(surplustime).ToString();
            UI_HaiDaoChuan._UI_HaiDaoChuan.SetTime(ID, t);
			// Checked before the wait, so a speed-up takes effect within one second.
			if(Done)
				break;
            yield return new WaitForSeconds(1.0f);
			// Checked after the wait, so the zero reading stays on screen for a second before
			// completion. Elapsed time is reset only on this path.
			if(surplustime <= 0)
			{
				exploreData.HaiDaoChuanTime = 0;
				break;
			}
        }
		Done = false;
        exploreData._state = HaiDaoChuanState.CanBeAchieved;
		// The star effect is refreshed only when _mainView is 0. Otherwise CloseWindow refreshes
		// it later.
		if(UIManager.instance._mainView == 0)
			HaiDaoChuanManager.Manager.RefreshEffect(); 
        UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeCanBeAchieved(ID);
    }

    /// <summary>
    /// Adds one reward bundle drawn against the current tier's _getScoreMax budget.
    /// </summary>
    public void HaiDaoChuanRandeGet()
    {
        HaiDaoChuanData t = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID);
        int a = t._getScoreMax;
        exploreData.HaiDaoChuanAchieve.Add(ReturnAchieveScore(a));
    }

    public void GatherHaiDaoChuanGet()
    {
        // The threshold row is fetched inside the loop because activeHaiDaoChuanID follows the
        // level. Rewards that come after a level-up therefore count toward the next tier.
        for (int i = 0; i < exploreData.HaiDaoChuanAchieve.Count; i++)
        {
            HaiDaoChuanAchieveGet t = exploreData.HaiDaoChuanAchieve[i];
            if (HaiDaoChuan.HaiDaoChuanLevel <= 2)
            {
                HaiDaoChuanData t1 = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID);
                HaiDaoChuan.ExpProgress += t.ExpPlus;
                HaiDaoChuan.GoldProgress += t.GoldPlus;
                // Both progress values must exceed their thresholds. Example: with needs of 100
                // and 100 and progress of 90 and 95, a reward of 20 and 10 gives 110 and 105. The
                // level rises, and 10 and 5 carry over.
                if (HaiDaoChuan.ExpProgress > t1.ExpProNeed && HaiDaoChuan.GoldProgress > t1.GoldProNeed)
                {
                    HaiDaoChuan.ExpProgress -= t1.ExpProNeed;
                    HaiDaoChuan.GoldProgress -= t1.GoldProNeed;
                    HaiDaoChuan.HaiDaoChuanLevel++;
                }
            }
            else
            {
                // Past level 2 the bars are pinned full and the reward's progress parts are
                // zeroed, so the reward list shows none.
                HaiDaoChuanData t1 = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID);
                HaiDaoChuan.ExpProgress = t1.ExpProNeed;
                HaiDaoChuan.GoldProgress = t1.GoldProNeed;
                t.ExpPlus = 0;
                t.GoldPlus = 0;
            }
            Global.Instance.newPlayer.gold += t.Gold;
            Global.Instance.newPlayer.diamondNum += t.DropDiamond;

        }
        exploreData._state = HaiDaoChuanState.Normal;
        UI_HaiDaoChuan._UI_HaiDaoChuan.Refresh();
        if (exploreData._state == HaiDaoChuanState.Normal)
            UI_HaiDaoChuan._UI_HaiDaoChuan.DisplayReward(exploreData.HaiDaoChuanAchieve);
        else
            Debug.LogError("Kuaile++++++++");
        // Cleared only after DisplayReward has built its entries from this list.
        exploreData.HaiDaoChuanAchieve.Clear();
        UI_HaiDaoChuan._UI_HaiDaoChuan.BtnStateChangeToNormal(ID);
    }

    /// <summary>
    /// Spends a budget in random chunks. Each chunk m comes from Random.Range(1, _Achieve), whose
    /// upper bound is exclusive, and picks the achieve row for m plus one reward kind. Example: on
    /// a budget of 10, draws of 4, 5 and 1 leave 6, 1 and 0. A budget of 1 yields m of 1, since
    /// equal bounds return the minimum, so the loop ends. A budget of 0 or less returns an empty
    /// bundle.
    /// </summary>
    public HaiDaoChuanAchieveGet ReturnAchieveScore(int _Achieve)
    {
        HaiDaoChuanAchieveGet haiDaoChuanAchieveGet = new HaiDaoChuanAchieveGet();
        while (_Achieve > 0)
        {
            int m = UnityEngine.Random.Range(1, _Achieve);
            HaiDaoChuanAchieveData data = DataManager.Instance.GetHaiDaoChuanAchieve(m);
            int index = 0;
			// Range(0, 20) yields 0–19: 17 of 20 draws give gold, and one each gives diamonds,
			// ExpPlus or GoldPlus. At level 3 the range 0–17 leaves only gold (17 of 18) and
			// diamonds (1 of 18).
			int Odds = 20;
			if(Global.Instance.newPlayer.haidaochuanAttrib.HaiDaoChuanLevel == 3)
			{
				Odds = 18;
			}
            int Odd = UnityEngine.Random.Range(0, Odds);
            if (Odd <= 16)
            {
                index = 0;
            }
            if (Odd == 17)
            {
                index = 1;
            }
            if (Odd == 18)
            {
                index = 2;
            }
            if (Odd == 19)
            {
                index = 3;
            }
            switch (index)
            {
                case 0: haiDaoChuanAchieveGet.Gold += UnityEngine.Random.Range(data._getGoldMin, data._getGoldMax); break;
                case 1: haiDaoChuanAchieveGet.DropDiamond += UnityEngine.Random.Range(data._getDiamondMin, data._getDiamondMax); break;
                case 2: haiDaoChuanAchieveGet.ExpPlus += UnityEngine.Random.Range(data._getWoodMin, data._getWoodMax); break;
                case 3: haiDaoChuanAchieveGet.GoldPlus += UnityEngine.Random.Range(data._getFeMin, data._getFeMax); break;
                default: break;
            }
            _Achieve -= m;
        }
        return haiDaoChuanAchieveGet;
    }

    /// <summary>
    /// Acts only while counting down. It charges diamonds and sets Done, and the coroutine
    /// completes the slot on its next tick.
    /// </summary>
    public void DoneAchieve()
    {
        int time = DataManager.Instance.GetHaiDaoChuanParaInt(PointDiamond);
        if (exploreData._state == HaiDaoChuanState.RunToFind)
        {
            if (Global.Instance.newPlayer.diamondNum >= time)
            {
                Done = true;
                Global.Instance.newPlayer.diamondNum -= time;
                exploreData.HaiDaoChuanTime = 0;
                UI_Main.Instance.RefreshDiamondCount();
            }
            else
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, time*2 + ":钻石不足，请购买:HaiDaoChuan");

        }
    }
}
