/*
 * Holds a player's ranking data: scores, kill count, online seconds, the player's current and
 * g-prefixed ranks, eight lists of ranked users and server-set reward and day-window settings.
 * Saving and loading go through ISerializable with a version number, now 4. The constructor reads
 * four cumulative blocks. Version 1 covers scalars, version 2 the eight lists, version 3 the
 * server settings and version 4 the last score. Most keys match field names, but a few use short
 * keys, and those strings must stay fixed for existing saves to load. Dummy fields and the fields
 * NetLogic keeps between requests are never written.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class RankAttrib : ISerializable
{
    //-----------------用户载荷数据-------------
    //个人排名
    public ObscuredInt RankID;
    //当前用户分数
    public ObscuredFloat FishScore;
    //猎火分数
    public ObscuredFloat FireScore;
    //击杀鱼数量（体验场及以上倍率）
    public ObscuredInt killSharkNum;
    //在线时间，单位：秒
    public long ONLTIM;
    //当前用户排名-捕获鱼
    public ObscuredInt FishScoreRanking;
    //当前用户排名-猎火
    public ObscuredInt FireScoreRanking;
    //当前用户排名-猎鲨
    public ObscuredInt SharkKilledRanking;
    //当前用户排名-在线时长
    public ObscuredInt OnlineTimeRanking;
    //当前用户排名-捕鱼
    public ObscuredInt gFishScoreRanking;
    //当前用户排名-猎火
    public ObscuredInt gFireScoreRanking;
    //当前用户排名-猎鲨
    public ObscuredInt gSharkKilledRanking;
    //当前用户排名-在线时长
    public ObscuredInt gOnlineTimeRanking;
    /// <summary>
    /// NationFishRed is saved under "REWGONU" and NationFire under "REWDINU", not under their field
    /// names.
    /// </summary>
    public ObscuredInt NationFishRed;
    public ObscuredInt NationFire;
    //REWNMM-上个发奖日期记录
    public string REWNMM;

    //捕鱼榜
    public List<RankUser> FishScoreRankList = new List<RankUser>();
    //猎火榜
    public List<RankUser> FireScoreList = new List<RankUser>();
    //猎鲨榜
    public List<RankUser> SharkRankList = new List<RankUser>();
    //在线榜
    public List<RankUser> OnlineTimeRankList = new List<RankUser>();

    //捕鱼榜(今日-保存前一天的数据)
    public List<RankUser> gFishScoreRankList = new List<RankUser>();
    //猎火榜(今日-保存前一天的数据)
    public List<RankUser> gFireScoreList = new List<RankUser>();
    //猎鲨榜(今日-保存前一天的数据)
    public List<RankUser> gSharkRankList = new List<RankUser>();
    //在线榜(今日-保存前一天的数据)
    public List<RankUser> gOnlineTimeRankList = new List<RankUser>();

    //-----------------服务器控制数据-------------
    //发奖时间-小时整点
    public int IssueRewardHour;
    //猎鲨排行的天数限制
    public int SharkRankDays;
    //猎鲨排行限制-当前日期是所有统计中的第几天
    public int SharkRankDayIndex;
    //在线排行时间范围（天）
    public int OnlineTimeRankDays;
    //在线时间范围（天） 第几天的统计，0为今天，1为昨天
    public int OnlineTimeRankDayIndex;

    //Score-玩家上次排行的捕鱼成绩
    public ObscuredFloat Score;

    /// <summary>
    /// These fields are absent from GetObjectData and the constructor, so each load resets them to
    /// these initializer values.
    /// </summary>
    public ObscuredFloat DummyScore = (ObscuredFloat)2390.123f;
    public ObscuredInt DummyKillCount = (ObscuredInt)0;
    public ObscuredInt DummyOnlineTime = (ObscuredInt)5434834;
    public ObscuredInt DummyRankTime = (ObscuredInt)4334834;
    public ObscuredShort DummyFlag = (ObscuredShort)(short)0;

    // Server ranking state NetLogic keeps between requests; not saved.
    public ObscuredInt CatchRanking;
    public ObscuredInt OneShotRanking;
    public ObscuredInt BigFishRanking;
    public ObscuredInt SkillRanking;
    public ObscuredInt FishGoldRanking;
    public ObscuredInt FireGoldRanking;
    public ObscuredInt FishRedRankValue;
    public ObscuredInt SkillCountRanking;
    public ObscuredInt SkillLastRanking;
    public ObscuredInt SkillNumkillRanking;
    public ObscuredInt SkillRewardRanking;
    public string GoldLevel;
    public string RankList;
    public List<RankUser> FishRedRanking = new List<RankUser>();
    public List<RankUser> FishGoldRankingList = new List<RankUser>();
    public List<RankUser> FishSkillRanking = new List<RankUser>();
    public List<RankUser> FireRedRanking = new List<RankUser>();
    public List<RankUser> FireGoldRankingList = new List<RankUser>();
    public List<RankUser> FireSkillRanking = new List<RankUser>();

    /// <summary>
    /// 默认构造函数，用来做init
    /// </summary>
    public RankAttrib() { }

    /// <summary>
    /// 重写反序列化序列化构造函数，这是成功保存的关键
    /// </summary>
    /// <param name="info">序列化信息</param>
    /// <param name="context">内容结构</param>
    protected RankAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // For example, a version 2 save fills the scalars and the eight lists, then leaves
            // IssueRewardHour, the day settings and Score at 0.
            int version = info.GetInt32("version");

            if (version >= 1)
            {
                RankID = (ObscuredInt)info.GetInt32("RankID");
                // FishScore, FireScore and killSharkNum are stored under "FISCO", "FIRSCO" and
                // "SKNUMM".
                FishScore = (ObscuredFloat)info.GetSingle("FISCO");
                FireScore = (ObscuredFloat)info.GetSingle("FIRSCO");
                killSharkNum = (ObscuredInt)info.GetInt32("SKNUMM");
                // ONLTIM is a long, so it is read with GetInt64, matching the long passed to
                // AddValue.
                ONLTIM = info.GetInt64("ONLTIM");
                FishScoreRanking = (ObscuredInt)info.GetInt32("FishScoreRanking");
                FireScoreRanking = (ObscuredInt)info.GetInt32("FireScoreRanking");
                SharkKilledRanking = (ObscuredInt)info.GetInt32("SharkKilledRanking");
                OnlineTimeRanking = (ObscuredInt)info.GetInt32("OnlineTimeRanking");
                gFishScoreRanking = (ObscuredInt)info.GetInt32("gFishScoreRanking");
                gFireScoreRanking = (ObscuredInt)info.GetInt32("gFireScoreRanking");
                gSharkKilledRanking = (ObscuredInt)info.GetInt32("gSharkKilledRanking");
                gOnlineTimeRanking = (ObscuredInt)info.GetInt32("gOnlineTimeRanking");
                NationFishRed = (ObscuredInt)info.GetInt32("REWGONU");
                NationFire = (ObscuredInt)info.GetInt32("REWDINU");
                REWNMM = info.GetString("REWNMM");
            }
            if (version >= 2)
            {
                // Each list is read with the runtime type of its initialized field, so these
                // fields must not be null when the constructor starts.
                FishScoreRankList = (List<RankUser>)info.GetValue("FishScoreRankList", FishScoreRankList.GetType());
                FireScoreList = (List<RankUser>)info.GetValue("FireScoreList", FireScoreList.GetType());
                SharkRankList = (List<RankUser>)info.GetValue("SharkRankList", SharkRankList.GetType());
                OnlineTimeRankList = (List<RankUser>)info.GetValue("OnlineTimeRankList", OnlineTimeRankList.GetType());
                gFishScoreRankList = (List<RankUser>)info.GetValue("gFishScoreRankList", gFishScoreRankList.GetType());
                gFireScoreList = (List<RankUser>)info.GetValue("gFireScoreList", gFireScoreList.GetType());
                gSharkRankList = (List<RankUser>)info.GetValue("gSharkRankList", gSharkRankList.GetType());
                gOnlineTimeRankList = (List<RankUser>)info.GetValue("gOnlineTimeRankList", gOnlineTimeRankList.GetType());
            }
            if (version >= 3)
            {
                // These five ints are plain fields and need no cast. Saves older than version 3
                // leave them all at 0.
                IssueRewardHour = info.GetInt32("IssueRewardHour");
                SharkRankDays = info.GetInt32("SharkRankDays");
                SharkRankDayIndex = info.GetInt32("SharkRankDayIndex");
                OnlineTimeRankDays = info.GetInt32("OnlineTimeRankDays");
                OnlineTimeRankDayIndex = info.GetInt32("OnlineTimeRankDayIndex");
            }
            if (version >= 4)
            {
                // Score is stored under "PBFHSCRE".
                Score = (ObscuredFloat)info.GetSingle("PBFHSCRE");
            }
        }
        catch (Exception e)
        {
            // Logs the failure and rethrows, so a damaged save fails the load instead of producing
            // a partly filled RankAttrib.
            Debug.LogError("Load RankAttrib exception:" + e);
            throw;
        }
    }

    /// <summary>
    /// 这是成功保存的关键
    /// </summary>
    /// <param name="info">序列化信息</param>
    /// <param name="context">内容结构</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Bump this value and add a matching version block in the constructor whenever a key is
        // added below.
        const int version = 4;
        info.AddValue("version", version);
        info.AddValue("RankID", RankID);
        info.AddValue("FISCO", FishScore);
        info.AddValue("FIRSCO", FireScore);
        info.AddValue("SKNUMM", killSharkNum);
        info.AddValue("ONLTIM", ONLTIM);
        info.AddValue("FishScoreRanking", FishScoreRanking);
        info.AddValue("FireScoreRanking", FireScoreRanking);
        info.AddValue("SharkKilledRanking", SharkKilledRanking);
        info.AddValue("OnlineTimeRanking", OnlineTimeRanking);
        info.AddValue("gFishScoreRanking", gFishScoreRanking);
        info.AddValue("gFireScoreRanking", gFireScoreRanking);
        info.AddValue("gSharkKilledRanking", gSharkKilledRanking);
        info.AddValue("gOnlineTimeRanking", gOnlineTimeRanking);
        info.AddValue("REWGONU", NationFishRed);
        info.AddValue("REWDINU", NationFire);
        info.AddValue("REWNMM", REWNMM);
        // Null lists would be written as null and come back null, which replaces the empty
        // initializers.
        info.AddValue("FishScoreRankList", FishScoreRankList);
        info.AddValue("FireScoreList", FireScoreList);
        info.AddValue("SharkRankList", SharkRankList);
        info.AddValue("OnlineTimeRankList", OnlineTimeRankList);
        info.AddValue("gFishScoreRankList", gFishScoreRankList);
        info.AddValue("gFireScoreList", gFireScoreList);
        info.AddValue("gSharkRankList", gSharkRankList);
        info.AddValue("gOnlineTimeRankList", gOnlineTimeRankList);
        info.AddValue("IssueRewardHour", IssueRewardHour);
        info.AddValue("SharkRankDays", this.SharkRankDays);
        info.AddValue("SharkRankDayIndex", SharkRankDayIndex);
        info.AddValue("OnlineTimeRankDays", OnlineTimeRankDays);
        info.AddValue("OnlineTimeRankDayIndex", OnlineTimeRankDayIndex);
        info.AddValue("PBFHSCRE", Score);
    }
}
