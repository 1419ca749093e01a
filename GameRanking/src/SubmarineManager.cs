/*
 * Owns the player's submarines and the choice of the current one, and runs a time-based bonus that
 * scales bullet power. Init picks the current type from saved flags and registers two submarines
 * under the first two boat names. It sets SubKind on each and calls each one's Init before
 * StartUseing. It then starts two coroutines: IESubGetGold recomputes the current submarine's
 * StateMultiple every waitTime seconds, and IECountTime clears the hourly counters once the
 * free-use time is reached. Submarines read the current type back through GetCurSubmarineAttrib
 * and GetCurSubmarineData, so CurSubType decides whose stats and save entry they use.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SubBulletData
{
    public GameObject mBulletObj;                              //对应潜艇射出的子弹
    public List<SubBullet> mBulletList = new List<SubBullet>();      //子弹数据
}

public class SubmarineManager : MonoBehaviour
{
    private static SubmarineManager _instance;

    /// <summary>
    /// 当前潜艇的类型for  排行榜
    /// </summary>
    public string CurSubType;
    public Submarine m_Sub;                                          //当前的潜艇为全局使用


    //领取金币
    public int mCurSubCount;   //一段时间后的可领取子弹数量
    /// <summary>
    /// Seconds since the hourly window began, advanced by waitTime per update.
    /// </summary>
    public float m_fSubCountTime;       //计时

    public Dictionary<string, Submarine> SubDict = new Dictionary<string, Submarine>();


    public static SubmarineManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<SubmarineManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Expected bullets per hour for the current tier, recomputed in IESubGetGold.
    /// </summary>
    public int mWaveSubCount = 1;   //预计可获得的子弹数量

    public void Init()
    {
        // Defaults to the first boat, then takes the first saved entry that is open, unlocked and
        // flagged in use.
        CurSubType = DataManager.Instance._boatlist[0];

        foreach (var kv in Global.Instance.newPlayer.submarineAttirb)
        {

            if ((bool)kv.Value.Open && (bool)kv.Value.Unlock&&(bool)kv.Value.upgradingSignalled)
            {
                CurSubType = kv.Key;
                break;
            }
        }

        // Add throws on a repeated key, so Init can run only once; the m_Sub lookup throws if
        // CurSubType is not one of these two names.
        SubDict.Add(DataManager.Instance._boatlist[0],SubmarineControl.Instance);
        SubDict.Add(DataManager.Instance._boatlist[1], SubLieShaHao.Instance);

        m_Sub = SubDict[CurSubType];
        //初始化每个参数
        foreach (var kv in SubDict)
        {
            // SubKind must be set here, because GetCurSubUsing and the usage counter look up the
            // player's entry by it.
            kv.Value.SubKind = kv.Key;
            kv.Value.Init();
        }
        StartUseing();

        //领取的金币
        StartCoroutine(IESubGetGold());

        StartCoroutine(IECountTime());
    }
 
    IEnumerator IECountTime()
    {
        // Minutes, compared with Refresh_Use_Time, which is kept in minutes.
        float m_fUseTime = DataManager.Instance.GetSubmarine_EvritraExtInt("firstUseTime");
        while (true)
        {
            // Checked once a minute; the counters are cleared once and the coroutine ends.
            if ((bool)Global.Instance.newPlayer.submarineAttirb[CurSubType].upgradingSignalled && Global.Instance.newPlayer.submarineAttirb[CurSubType].Refresh_Use_Time >= m_fUseTime)
            {
                m_fSubCountTime = 0f;
                mCurSubCount = 0;
                break;
            }
            yield return new WaitForSeconds(60f);
        }
    }

    public void StartUseing()
    {
        if ((bool)GetCurSubmarineAttrib().Open && (bool)GetCurSubmarineAttrib().Unlock && (bool)GetCurSubmarineAttrib().upgradingSignalled)
        {
            m_Sub.SetSubUsing(true);
        }
        // An unlocked submarine not in use shows arrow tip 5.
        if ((bool)GetCurSubmarineAttrib().Unlock && !(bool)GetCurSubmarineAttrib().upgradingSignalled)
            UI_Main.Instance.ShowArrowTip(5, true);
    }

    /// <summary>
    /// 使用当前潜艇
    /// </summary>
    public void UsingCurSubmarine(string subKind)
    {
        // Order matters: SetSubUsing writes the flag on the entry named by CurSubType, so the old
        // submarine is switched off before CurSubType changes and the new one after.
        if (m_Sub != null)
        {
            Debug.Log("关闭"+m_Sub.name);
            m_Sub.SetSubUsing(false);
        }

        //计算出新潜艇类型
        CurSubType = subKind;
        m_Sub = SubDict[subKind];
        //潜艇的使用状态
        m_Sub.SetSubUsing(true);

    }

    /// <summary>
    /// 获取当前潜艇属性类
    /// </summary>
    public SubmarineAttrib GetCurSubmarineAttrib()
    {
        // A null CurSubType falls back to the first boat here and in the two getters below.
        if (CurSubType == null)
        {
            CurSubType = DataManager.Instance._boatlist[0];
        }
        return Global.Instance.newPlayer.submarineAttirb[CurSubType];
    }
    /// <summary>
    /// 获取当前潜艇基类
    /// </summary>
    /// <returns></returns>
    public SubmarineBaseData GetCurSubmarineData()
    {
        if (CurSubType == null)
        {
            CurSubType = DataManager.Instance._boatlist[0];
        }
        return DataManager.Instance.GetSubmarineData(CurSubType);
    }

    public string GetCurSubmarineType()
    {
        if (CurSubType == null)
        {
            CurSubType = DataManager.Instance._boatlist[0];
        }
        return CurSubType;
    }

    /// <summary>
    /// 解锁所有潜艇[七周年--赠潜艇]
    /// </summary>
    public void UnlockAllSubmarine()
    {
        foreach (var kv in Global.Instance.newPlayer.submarineAttirb)
        {
            kv.Value.Unlock = true;
        }
    }
    /// <summary>
    /// 解锁对应潜艇[七周年--赠潜艇]
    /// </summary>
    public void UnlockSubmarine(string subKind)
    {
        // An unknown key matches nothing and unlocks nothing.
        foreach (var kv in Global.Instance.newPlayer.submarineAttirb)
        {
            if (subKind == kv.Key)
            {
                kv.Value.Unlock = true;
            }
        }
    }

    /// <summary>
    /// 一天内获取的金币，刚开始潜艇时候
    /// </summary>
    /// <param name="goldCount"></param>
    public void SubmarineOneDayGoldsGet(int goldCount)
    {
        // DoFire passes a negative cost, so these totals drop with each shot.
        Global.Instance.newPlayer.submarineAttirb[CurSubType].Last_Count+= goldCount;
        Global.Instance.newPlayer.submarineAttirb[CurSubType].sbAutoGetTotalGoldSec+= goldCount;
    }

    public int GetCurSubmarineTodayCount
    {
        get
        {
            return (int)Global.Instance.newPlayer.submarineAttirb[CurSubType].sbAutoGetGoldDays;
        }
    }

    public float GetCurSubmarineRefreshTime
    {
        get
        {
            return (float)Global.Instance.newPlayer.submarineAttirb[CurSubType].Refresh_Use_Time;
        }
    }

    IEnumerator IESubGetGold()
    {
        int waitTime = DataManager.Instance.GetSubmarine_EvritraExtInt("waitTime");
        float WaveValue = DataManager.Instance.GetSubmarine_EvritraExtFloat("WaveValue");
        float refreshUseTime = DataManager.Instance.GetSubmarine_EvritraExtInt("firstUseTime");


        while (true)
        {
            if(m_Sub.InSub && m_Sub.IsUsing)
            {
                float refrsehTime = (float)Global.Instance.newPlayer.submarineAttirb[CurSubType].Refresh_Use_Time;
                int todayCount = (int)Global.Instance.newPlayer.submarineAttirb[CurSubType].sbAutoGetGoldDays;
                int index = 1;
                // Uses the tier before the first one whose Spention_Start_Count exceeds
                // todayCount: a tier with _idgold_mustsend 100, start 0 and ratio 10 gives 100 +
                // 200 / 10 = 120 for todayCount 200, in integer division. Past the last tier
                // nothing matches and mWaveSubCount keeps its previous value.
                for (; index < DataManager.Instance._submarine_EvritraExt_GoldList.Count; index++)
                {
                    if (todayCount < DataManager.Instance._submarine_EvritraExt_GoldList[index].Spention_Start_Count)
                    {
                        SubmarineExtData tmpData = DataManager.Instance._submarine_EvritraExt_GoldList[index - 1];
                        mWaveSubCount = tmpData._idgold_mustsend + (todayCount - DataManager.Instance._submarine_EvritraExt_GoldList[index - 1].Spention_Start_Count) / tmpData._idexchangeratio;        //2.几分钟获得多少子弹   
                        // Extra FirstUse bullets are added while the submarine's used minutes stay
                        // below firstUseTime.
                        if(refrsehTime< refreshUseTime)       //每次免费服务不能超过firstUseTime
                        {
                            mWaveSubCount += DataManager.Instance.GetSubmarine_EvritraExtInt("FirstUse");
                        }
                        break;
                    }
                }
                // With mWaveSubCount 120 and waitTime 60, the tenth update gives 600 s, a fraction
                // of 1/6 and an expected 20; if shots have taken mCurSubCount to −5, the gap is
                // 25, and with WaveValue 0.2 wave is 25·0.2/20 + 1 = 1.25, squared to 1.5625.
                m_fSubCountTime += waitTime;
                float biliValue = m_fSubCountTime / 3600.0f; //时间比例

                int scaledSubCount = (int)(mWaveSubCount * biliValue);
                var waveDelta = (float)scaledSubCount - mCurSubCount;       //预计下次刷新可获得的子弹数量
                var wave = waveDelta * WaveValue / scaledSubCount + 1f;    //波动
                // A negative value becomes 0.01, which squares to 0.0001, so the multiplier stays
                // above zero.
                wave = wave < 0 ? 0.01f : wave;           //保证存在数值
                wave = wave * wave;                                 //二次
                m_Sub.AddState(wave);
                // After an hour the window restarts, clearing both the timer and the spent count.
                if (m_fSubCountTime >= 3600f)
                {
                    m_fSubCountTime = 0f;
                    mCurSubCount = 0;
                }
            }

            // The wait runs even when the update was skipped, so ticks stay waitTime apart.
            yield return new WaitForSeconds((float)waitTime);      //计算这段时间内可获取的子弹数量
        }

    }
}
