/*
 * Holds a player's sign-in, month card, red packet and activity state and moves it to and from a
 * SerializationInfo under short string keys, so a binary formatter can save and load it.
 * GetObjectData writes every saved field plus a version number each time it runs. The protected
 * constructor reads that version first and then each numbered block at or below it, so an older
 * save loads with its later fields left at their defaults or initializers. RedPacketUserItem uses
 * the same versioned pattern and is saved as the elements of RedPacketUserList. Fields that have
 * no key are never written, so each load leaves them at their declared values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// With [Serializable] and ISerializable together, the formatter calls GetObjectData when saving
/// and the protected (SerializationInfo, StreamingContext) constructor when loading, rather than
/// copying fields itself.
/// </summary>
[Serializable]
public class ActivityAttrib : ISerializable
{
    /// <summary>
    /// Written under "version". It must equal the highest block number the constructor reads, or
    /// fields in a newer block would never be loaded from fresh saves.
    /// </summary>
    const int m_version = 15;

    //临时-加强国庆活动每日首次签到领取大红包
    //上次领取一次性登陆红包的日期
    public ObscuredInt TodayLoginGoldReward;
    //充值马上返利-签到
    public ObscuredInt GetOnlineGold;
    /// <summary>
    /// Saved under "LGRGDII" from version 3 onward. Keys, not field names, tie a value to a save,
    /// so a field can be renamed but its key string cannot change.
    /// </summary>
    public ObscuredInt TodayLoginDiamondReward;
    public ObscuredInt LGRGDNN;

    //--------活动-节日红包------------
    //临时-加强国庆活动红包
    //临时-加强国庆活动-领取过的鱼池ID-Value:数量
    //缓存用-签到领取记录
    public Dictionary<int, int> ListLoginRewardDone = new Dictionary<int, int>();
    //缓存用-发射炮弹累计值列表(计数列表)
    public Dictionary<int, int> ListOnlineRewardDone = new Dictionary<int, int>();
    //临时-加强国庆活动签到领取日期
    //红包-上次领取一次性登陆红包的日期
    public DateTime TodayLoginTime = DateTime.Now.AddDays(-1);
    //节日红包-签到领取红包(第几天签到-1 0第1天领取)
    public ObscuredInt TodayMonthlyCardGold;
    //节日红包-活动开始时间
    public DateTime LastMonthCardTime;

    /// <summary>
    /// Neither GetObjectData nor the constructor touches ability or the Dummy fields, so every
    /// loaded object gets these initializer values again.
    /// </summary>
    public ObscuredInt ability = (ObscuredInt)32222314;
    public ObscuredInt DummyValue = (ObscuredInt)0;
    public ObscuredInt DummyStamp = (ObscuredInt)4645564;
    public ObscuredShort DummyFlag = (ObscuredShort)(short)0;
    public ObscuredInt DummyIndex = (ObscuredInt)0;
    public ObscuredInt DummyCount = (ObscuredInt)0;
    public ObscuredShort DummyCode = (ObscuredShort)(short)5133;

    //节日红包-领取红包日期  签到后一天领取红包
    public DateTime ACLGOLRSDT = DateTime.Now.AddDays(-1);

    //(211005)兑换鱼券活动
    //活动-开始点点的临时代码  玩家进入炮台场才记录
    public ObscuredInt SpeedSkillTimes;
    //活动-持续的时间(分钟)
    public ObscuredInt ChargeSkillTimes;
    //累计保存游戏时，如果时间差大于2分钟
    //活动-结束时间  游戏发统计数据时，如果时间到了则触发一次领取活动
    public DateTime ACLLSCTDTM = DateTime.Now.AddDays(-1);
    //活动-在线时长奖励(天),时间到了结束后，保留一下数据，第二天计算领吗，发邮件，然后再数据破坏，等待时间到了再重新计时启动
    public ObscuredInt ACLREDVLDY;

    //红包活动
    //活动-领取红包口令ID
    public int ActivityId;
    //活动-开始日期
    public DateTime RedPacketBeginTime;
    //临时-红包兑换比1:N
    public ObscuredInt ACRMNSM;
    //活动-活动服务器抽取随机数Range small,
    public ObscuredInt ACRSPNM;
    //活动-领取的口令(格式：口令,领取金额)
    public string ACPRMS;
    //活动-兑换券名称
    public string WeChatId;
    //活动-实领取日期
    public string ACLRETM;
    //活动-领取口令时得到的列表-成功后清理里面的数据。等待下次领取
    public List<RedPacketUserItem> RedPacketUserList = new List<RedPacketUserItem>();

    //临时-活动红包(附庸风雅)
    //活动中的最低倍率(第一次可领取的红包倍率)
    public ObscuredInt ACMXURDE;
    //活动领取时间戳小时整点(当前时间-当前倍率可得的红包时间)
    public ObscuredInt ACLTMYSMD;

    //--------全活动-节日红包------
    //活动签到标识
    public bool ACMSGNED;

    //--------活动-卡神捕虐------(原武林榜)
    //活动领取时间戳小时整点-每次启动，当前时间-当前倍率可得的红包时间 到小时点做整，
    //如果记录的值与当前时间不同则进行消息重置(第二天可12点重新可领取)
    //如果记录的值和当前检查的最低活动职是一样的则不重置
    public ObscuredInt AAMGNUTD;
    //活动-捕鱼击杀数量(活动状态中，每次击杀鱼，增加)
    public ObscuredInt SpeedCount;
    //活动-玩家当前体验场以上的最低倍数
    public ObscuredInt ContinueShotCount;

    //活动-挂满攻速的时常-秒
    public ObscuredFloat AAGMNGTME;

    //(210001)1-keeplive
    //活动-玩家策略检测间隔(当达到几天之内每天达到玩家设置的次数达到几次以上则符合捕鱼王领取条件)
    public ObscuredInt AAGPLPGDONTDY;

    // Login, month card, red packet and play state kept for the current run; not saved.
    public ObscuredInt ContinueDay;
    public ObscuredInt ClearingTimes;
    public ObscuredInt CurSubmarine;
    public ObscuredInt SubmarineDestroyCount;
    public ObscuredInt LotteryDifficulty;
    public ObscuredInt IsStartReq;
    public ObscuredInt SignEndTime;
    public ObscuredInt RedPacketDistTime;
    public ObscuredInt RedPacketState;
    public ObscuredInt TotalValue;
    public ObscuredInt UserCount;
    public ObscuredInt RewardedValue;
    public ObscuredInt StartRechargedValue;
    public ObscuredInt curTimes;
    public ObscuredInt curObtain;
    public ObscuredInt remainTimes;
    public ObscuredInt curHongLianTimes;
    public ObscuredInt curPlacard;
    public ObscuredFloat PlayMinutes;
    public DateTime LastMoneyChangTime;
    public DateTime MonthlyCardEndTime;
    public DateTime RedPacketEndTime;
    public DateTime ServerTime;
    public DateTime NetEndTime;
    public DateTime LastServerTime;
    public DateTime netDisconnectTime;
    public DateTime valetTimes;
    public bool IsSignedUp;
    public bool iconTipHaveShow;
    public string Conditions;
    public string m_redPacketActivityRequestMoney;
    public string m_redPacketMoneyNum;
    public int m_redPacketWinnerCount;
    public int m_redPacketTypeCombine;
    public int m_redPacketMoneyType;
    public int m_redPacketWinnerMessage;
    public int RedPacketRecord;

    /// <summary>
    /// RedPacketBeginTime starts 100 days in the past. It keeps that value when a save older than version 10
    /// is loaded, because only version 10 and later read it.
    /// </summary>
    public ActivityAttrib()
    {
        RedPacketBeginTime = DateTime.Now.AddDays(-100);
    }

    /// <summary>
    /// Runs before any field is used. It takes values only from the blocks the saved version
    /// covers, so a version 12 save fills blocks 1 to 12 and leaves AAMGNUTD, SpeedCount,
    /// ContinueShotCount, AAGMNGTME and AAGPLPGDONTDY at 0.
    /// </summary>
    protected ActivityAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // A save with no "version" key throws here, and the catch below reports that failure.
            // A version above 15 reads every block and ignores any keys it does not know.
            int version = info.GetInt32("version");

            if (version >= 1)
            {
                // TodayLoginGoldReward uses the key "LGRGN" and GetOnlineGold uses "OLRGN". These
                // must match the keys written in GetObjectData exactly.
                TodayLoginGoldReward = (ObscuredInt)info.GetInt32("LGRGN");
                GetOnlineGold = (ObscuredInt)info.GetInt32("OLRGN");
            }
            if (version >= 2)
            {
            }
            if (version >= 3)
            {
                TodayLoginDiamondReward = (ObscuredInt)info.GetInt32("LGRGDII");
                LGRGDNN = (ObscuredInt)info.GetInt32("LGRGDNN");
            }
            if (version >= 4)
            {
                // The dictionary type passed here comes from the initialized field, so ListLoginRewardDone
                // and ListOnlineRewardDone must not be null when the constructor starts.
                ListLoginRewardDone = (Dictionary<int, int>)info.GetValue("REGOLIST", ListLoginRewardDone.GetType());
                ListOnlineRewardDone = (Dictionary<int, int>)info.GetValue("REDIALIST", ListOnlineRewardDone.GetType());
            }
            if (version >= 5)
            {
                // For saves older than version 5, TodayLoginTime keeps its initializer value: one day
                // before the object was created.
                TodayLoginTime = (DateTime)info.GetValue("LGLRSDT", TodayLoginTime.GetType());
            }
            if (version >= 6)
            {
                TodayMonthlyCardGold = (ObscuredInt)info.GetInt32("ACMOLYCDGDS");
            }
            // LastMonthCardTime has no initializer, so a save older than version 7 leaves it at
            // DateTime.MinValue.
            if (version >= 7)
            {
                LastMonthCardTime = info.GetDateTime("ACMOLYCDSTTM");
            }
            // Like TodayLoginTime, ACLGOLRSDT and, below version 9, ACLLSCTDTM keep their
            // initializer value of one day before creation when their block is skipped.
            if (version >= 8)
            {
                ACLGOLRSDT = info.GetDateTime("ACLGOLRSDT");
            }
            if (version >= 9)
            {
                // The keys "ACLSPSKUTM" and "ACLCFSKUSTI" belong to SpeedSkillTimes and
                // ChargeSkillTimes.
                SpeedSkillTimes = (ObscuredInt)info.GetInt32("ACLSPSKUTM");
                ChargeSkillTimes = (ObscuredInt)info.GetInt32("ACLCFSKUSTI");
                ACLLSCTDTM = info.GetDateTime("ACLLSCTDTM");
                ACLREDVLDY = (ObscuredInt)info.GetInt32("ACLREDVLDY");
            }
            // Before version 10, ActivityId stays 0, the three strings stay null and
            // RedPacketUserList stays the empty list from its initializer.
            if (version >= 10)
            {
                ActivityId = info.GetInt32("ACPKIDT");
                RedPacketBeginTime = info.GetDateTime("ACRPSTTM");
                ACRMNSM = (ObscuredInt)info.GetInt32("ACRMNSM");
                ACRSPNM = (ObscuredInt)info.GetInt32("ACRSPNM");
                // A null string saved by GetObjectData comes back as null, so ACPRMS, WeChatId and
                // ACLRETM may be null after a load.
                ACPRMS = info.GetString("ACPRMS");
                WeChatId = info.GetString("ACWXNBE");
                ACLRETM = info.GetString("ACLRETM");
                // Each element of the list is rebuilt through the RedPacketUserItem
                // deserialization constructor, which applies that class's own version checks.
                RedPacketUserList = (List<RedPacketUserItem>)info.GetValue("ACLLRWUSLT", RedPacketUserList.GetType());
            }
            if (version >= 11)
            {
                ACMXURDE = (ObscuredInt)info.GetInt32("ACMXURDE");
                ACLTMYSMD = (ObscuredInt)info.GetInt32("ACLTMYSMD");
            }
            if (version >= 12)
            {
                ACMSGNED = (bool)info.GetBoolean("ACMSGNED");
            }
            if (version >= 13)
            {
                AAMGNUTD = (ObscuredInt)info.GetInt32("AAMGNUTD");
                // SpeedCount is read from "AASKUDTMSM" and ContinueShotCount from "AACFGUDTMSM".
                SpeedCount = (ObscuredInt)info.GetInt32("AASKUDTMSM");
                ContinueShotCount = (ObscuredInt)info.GetInt32("AACFGUDTMSM");
            }
            if (version >= 14)
            {
                AAGMNGTME = (ObscuredFloat)info.GetSingle("AAGMNGTME");
            }
            if (version >= 15)
            {
                AAGPLPGDONTDY = (ObscuredInt)info.GetInt32("AAGPLPGDONTDY");
            }
        }
        catch (Exception e)
        {
            // A missing key or a wrong type, for example, raises an exception from the
            // SerializationInfo getters. It is logged here and rethrown, so the load fails instead
            // of returning a half-filled object.
            Debug.LogError("Load ActivityAttrib exception:" + e);
            throw;
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Every key below is written on each call, whatever the object's current values. A new
        // field needs a key here, a matching block in the constructor and a higher m_version.
        info.AddValue("version", m_version);
        info.AddValue("LGRGN", TodayLoginGoldReward);
        info.AddValue("OLRGN", GetOnlineGold);
        info.AddValue("LGRGDII", TodayLoginDiamondReward);
        info.AddValue("LGRGDNN", LGRGDNN);
        // The two dictionaries are stored as whole objects. The constructor reads them back with
        // GetValue and the runtime type of the initialized fields.
        info.AddValue("REGOLIST", ListLoginRewardDone);
        info.AddValue("REDIALIST", ListOnlineRewardDone);
        info.AddValue("LGLRSDT", TodayLoginTime);
        info.AddValue("ACMOLYCDGDS", this.TodayMonthlyCardGold);
        info.AddValue("ACMOLYCDSTTM", this.LastMonthCardTime);
        info.AddValue("ACLGOLRSDT", this.ACLGOLRSDT);
        info.AddValue("ACLSPSKUTM", this.SpeedSkillTimes);
        info.AddValue("ACLCFSKUSTI", this.ChargeSkillTimes);
        info.AddValue("ACLLSCTDTM", this.ACLLSCTDTM);
        info.AddValue("ACLREDVLDY", this.ACLREDVLDY);
        info.AddValue("ACPKIDT", this.ActivityId);
        info.AddValue("ACRPSTTM", this.RedPacketBeginTime);
        info.AddValue("ACRMNSM", this.ACRMNSM);
        info.AddValue("ACRSPNM", this.ACRSPNM);
        info.AddValue("ACPRMS", this.ACPRMS);
        // WeChatId is stored under "ACWXNBE".
        info.AddValue("ACWXNBE", this.WeChatId);
        info.AddValue("ACLRETM", this.ACLRETM);
        // The list is written as a whole object, and the formatter calls GetObjectData on each
        // RedPacketUserItem inside it.
        info.AddValue("ACLLRWUSLT", this.RedPacketUserList);
        info.AddValue("ACMXURDE", this.ACMXURDE);
        info.AddValue("ACLTMYSMD", this.ACLTMYSMD);
        info.AddValue("ACMSGNED", ACMSGNED);
        info.AddValue("AAMGNUTD", this.AAMGNUTD);
        info.AddValue("AASKUDTMSM", this.SpeedCount);
        info.AddValue("AACFGUDTMSM", this.ContinueShotCount);
        info.AddValue("AAGMNGTME", this.AAGMNGTME);
        info.AddValue("AAGPLPGDONTDY", this.AAGPLPGDONTDY);
    }
}

/// <summary>
/// 玩家领取红包的数据,跟服务器数据对比，如果成功就表示成功
/// </summary>
[Serializable]
public class RedPacketUserItem : ISerializable
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int UserId;
    /// <summary>
    /// 玩家领取的红包
    /// </summary>
    public float RewardMoney;
    /// <summary>
    /// 玩家的昵称
    /// </summary>
    public string NickName;
    /// <summary>
    /// 玩家的省份
    /// </summary>
    public string Region;
    /// <summary>
    /// 玩家的城市
    /// </summary>
    public string RPUCTNM;
    /// <summary>
    /// 玩家领取的时间戳
    /// </summary>
    public int CreateTime;
    /// <summary>
    /// 红包领取名称
    /// </summary>
    public string prize_value;

    // Shown by the red packet and reward lists; not saved.
    public string OpenId;
    public string UserName;
    public string tel;
    public int RedHeadChar;
    public int RechargeValue;
    public int CompletedNum;
    public int TotalNum;
    public int act_rev;
    public int exchange;
    public int VipNum;

    /// <summary>
    /// Used when an entry is built in code. Loaded entries go through the protected constructor
    /// instead.
    /// </summary>
    public RedPacketUserItem() { }

    /// <summary>
    /// Records written as version 1 leave prize_value null.
    /// </summary>
    protected RedPacketUserItem(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // The same cumulative version check as ActivityAttrib: a version 1 record fills the
            // first six fields and skips prize_value.
            int version = info.GetInt32("version");

            if (version >= 1)
            {
                UserId = info.GetInt32("RPUUID");
                RewardMoney = info.GetSingle("RPUMNY");
                NickName = info.GetString("RPUNKNM");
                Region = info.GetString("RPUSTENM");
                RPUCTNM = info.GetString("RPUCTNM");
                // CreateTime is stored under the key "RPURHVUE".
                CreateTime = info.GetInt32("RPURHVUE");
            }
            if (version >= 2)
            {
                prize_value = info.GetString("RPURWDNME");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load RedPacketUser exception:" + e);
            throw;
        }
    }
    /// <summary>
    /// Writes all seven saved fields and the version each time. OpenId through VipNum are left out,
    /// so they are 0 or null after a load.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // This version is local to the method. It must match the highest block the constructor
        // reads.
        const int version = 2;
        info.AddValue("version", version);
        info.AddValue("RPUUID", this.UserId);
        info.AddValue("RPUMNY", this.RewardMoney);
        info.AddValue("RPUNKNM", this.NickName);
        info.AddValue("RPUSTENM", this.Region);
        info.AddValue("RPUCTNM", this.RPUCTNM);
        info.AddValue("RPURHVUE", this.CreateTime);
        info.AddValue("RPURWDNME", this.prize_value);
    }
}
