/*
 * Keeps the state of one bottle activity: reward pages, timing, reward type and limits, drawn
 * values and a list of red packet claims. The state is saved and loaded through ISerializable
 * under short keys with a version number. The constructor reads blocks 1 to 8 cumulatively, up to
 * the saved version. Fields left out of a given save keep their initializers. GetStarCount adds up
 * the page values in RewardOneStar.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class BottleAttrib : ISerializable
{
    /// <summary>
    ///页码
    /// </summary>
    public int[] RewardOneStar = new int[16];

    /// <summary>
    ///活动ID
    /// </summary>
    public ObscuredInt ActivityId;

    /// <summary>
    ///活动名
    /// </summary>
    public string ActivityName;

    /// <summary>
    ///开始时间
    /// </summary>
    public System.DateTime BeginTime;

    /// <summary>
    ///结束时间
    /// </summary>
    public System.DateTime EndTime;

    /// <summary>
    /// 兑换卡类型（0兑换劵，1金币,2实际红包)
    /// </summary>
    public ObscuredInt REWTY;

    /// <summary>
    ///兑换劵最大兑换值或金币最大值(金币最大值时 需要乘以倍率1000)
    /// </summary>
    public ObscuredFloat REWMAVV;

    /// <summary>
    ///兑换劵最小兑换值
    /// </summary>
    public ObscuredFloat REWMIVV;

    /// <summary>
    ///抽取数值
    /// </summary>
    public ObscuredFloat DrawValue;

    /// <summary>
    ///抽取奖励方式(true按星级数值计算，false按抽取时间计算（相同时间相同奖励）)
    /// </summary>
    public ObscuredBool CGREW = (ObscuredBool)false;

    /// <summary>
    ///抽取时间(星级)
    /// </summary>
    public string PHNUB;

    /// <summary>
    ///抽取后存储的原始本地区输出(进度1|进度2|进度3)
    /// </summary>
    public string mRewardFirst = "";
    public string mRewardSecond = "";
    public string mRewardThird = "";

    /// <summary>
    /// 标识是第一次创建，如果是的话，第一次将1个星拿出来算出领取时间|extralevel.Equals(0)
    /// </summary>
    public ObscuredBool firstDraw;
    /// <summary>
    ///红包领取数据列表
    /// </summary>
    public List<RedPacketUserItem> m_listRedPacketItem = new List<RedPacketUserItem>();

    /// <summary>
    ///红包时间数据列表
    /// </summary>
    public ObscuredFloat mOnceRecharge;

    // Activity state from the server and the reward window; not saved.
    public ObscuredFloat GoldValue;
    public ObscuredFloat Spend;
    public ObscuredFloat SpendGolds;
    public ObscuredInt OpenType;
    public string Banner;
    public string PanelImageName;
    public string PicName;
    public string openId;
    public bool mIsExchange;
    public int mIsRecharge;
    public int mActivityStatus;

    /// <summary>
    /// Leaves every field at its initializer. A new bottle therefore has 16 zero pages, empty
    /// reward strings and an empty claim list.
    /// </summary>
    public BottleAttrib()
    {
    }

    protected BottleAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // A version 1 save restores nothing, since its block is empty. Each later version adds
            // the fields in its own block.
            int version = info.GetInt32("version");

            if (version >= 1)
            {
            }
            if (version >= 2)
            {
                // The array is read back with the length it was saved with, so GetStarCount then
                // loops over that length.
                RewardOneStar = (int[])info.GetValue("PIARY", RewardOneStar.GetType());
                ActivityId = (ObscuredInt)info.GetInt32("ACTID");
                ActivityName = info.GetString("ACTINME");
                BeginTime = (DateTime)info.GetValue("STRTI", BeginTime.GetType());
                // The key is "ENTI", not the field name "EndTime". It must match the key written in
                // GetObjectData.
                EndTime = (DateTime)info.GetValue("ENTI", EndTime.GetType());
                REWTY = (ObscuredInt)info.GetInt32("REWTY");
                REWMAVV = (ObscuredFloat)info.GetSingle("REWMAVV");
                REWMIVV = (ObscuredFloat)info.GetSingle("REWMIVV");
                // DrawValue is stored under the key "CUREVL".
                DrawValue = (ObscuredFloat)info.GetSingle("CUREVL");
            }
            if (version >= 3)
            {
                CGREW = (ObscuredBool)info.GetBoolean("CGREW");
            }
            if (version >= 4)
            {
                PHNUB = info.GetString("PHNUB");
            }
            if (version >= 5)
            {
                // Saves older than version 5 keep these three strings as "" rather than null.
                mRewardFirst = info.GetString("RENALV1");
                mRewardSecond = info.GetString("RENALV2");
                mRewardThird = info.GetString("RENALV3");
            }
            if (version >= 6)
            {
                firstDraw = (ObscuredBool)info.GetBoolean("BAFSTRCDG");
            }
            if (version >= 7)
            {
                // Saves older than version 7 keep the empty list. Entries come back through the
                // RedPacketUserItem deserialization constructor.
                m_listRedPacketItem = (List<RedPacketUserItem>)info.GetValue("BARARDURLST", m_listRedPacketItem.GetType());
            }
            if (version >= 8)
            {
                mOnceRecharge = (ObscuredFloat)info.GetSingle("BAEXRENM");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load BottleAttrib exception:" + e);
            throw;
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The version number 8 must match the highest block in the constructor. The fields from
        // GoldValue onward are not written.
        info.AddValue("version", 8);
        info.AddValue("PIARY", this.RewardOneStar);
        info.AddValue("ACTID", this.ActivityId);
        info.AddValue("ACTINME", this.ActivityName);
        info.AddValue("STRTI", this.BeginTime);
        info.AddValue("ENTI", this.EndTime);
        info.AddValue("REWTY", this.REWTY);
        info.AddValue("REWMAVV", this.REWMAVV);
        info.AddValue("REWMIVV", this.REWMIVV);
        info.AddValue("CUREVL", this.DrawValue);
        info.AddValue("CGREW", this.CGREW);
        info.AddValue("PHNUB", this.PHNUB);
        info.AddValue("RENALV1", this.mRewardFirst);
        info.AddValue("RENALV2", this.mRewardSecond);
        info.AddValue("RENALV3", this.mRewardThird);
        info.AddValue("BAFSTRCDG", this.firstDraw);
        info.AddValue("BARARDURLST", this.m_listRedPacketItem);
        info.AddValue("BAEXRENM", this.mOnceRecharge);
    }

    /// <summary>
    /// Sums every page entry in RewardOneStar. For example, entries 1, 2, 0 and then all zeros give 3. An
    /// all-zero array gives 0.
    /// </summary>
    public int GetStarCount()
    {
        int count = 0;
        // The loop uses the array's current length, not a fixed 16.
        for (int i = 0; i < RewardOneStar.Length; i++)
        {
            count += RewardOneStar[i];
        }
        return count;
    }
}
