using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Same version scheme as the other records. Version 1 carried no fields that are read, so real
/// data starts at version 2.
/// </summary>
[Serializable]
public class BottleAttrib : ISerializable
{
    /// <summary>
    ///页码
    /// </summary>
    public int[] PIARY = new int[16];

    /// <summary>
    ///活动ID
    /// </summary>
    public ObscuredInt ACTID;

    /// <summary>
    ///活动名
    /// </summary>
    public string ACTINME;

    /// <summary>
    ///开始时间
    /// </summary>
    public System.DateTime STRTI;

    /// <summary>
    ///结束时间
    /// </summary>
    public System.DateTime __ENTI;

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
    public ObscuredFloat CUREVL;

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
    public string RENALV1;
    public string RENALV2;
    public string RENALV3;

    /// <summary>
    /// 标识是第一次创建，如果是的话，第一次将1个星拿出来算出领取时间|extralevel.Equals(0)
    /// </summary>
    public ObscuredBool BAFSTRCDG;
    /// <summary>
    ///红包领取数据列表
    /// </summary>
    public List<RedPacketUserItem> BARARDURLST = new List<RedPacketUserItem>();

    /// <summary>
    ///红包时间数据列表
    /// </summary>
    public ObscuredFloat BAEXRENM;

    public BottleAttrib()
    {
    }

    protected BottleAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");

            if (version >= 1)
            {
            }
            if (version >= 2)
            {
                PIARY = (int[])info.GetValue("PIARY", PIARY.GetType());
                ACTID = (ObscuredInt)info.GetInt32("ACTID");
                ACTINME = info.GetString("ACTINME");
                STRTI = (DateTime)info.GetValue("STRTI", STRTI.GetType());
                // The key is "ENTI", not the field name "__ENTI". It must match the key written in
                // GetObjectData.
                __ENTI = (DateTime)info.GetValue("ENTI", __ENTI.GetType());
                REWTY = (ObscuredInt)info.GetInt32("REWTY");
                REWMAVV = (ObscuredFloat)info.GetSingle("REWMAVV");
                REWMIVV = (ObscuredFloat)info.GetSingle("REWMIVV");
                CUREVL = (ObscuredFloat)info.GetSingle("CUREVL");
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
                RENALV1 = info.GetString("RENALV1");
                RENALV2 = info.GetString("RENALV2");
                RENALV3 = info.GetString("RENALV3");
            }
            if (version >= 6)
            {
                BAFSTRCDG = (ObscuredBool)info.GetBoolean("BAFSTRCDG");
            }
            if (version >= 7)
            {
                BARARDURLST = (List<RedPacketUserItem>)info.GetValue("BARARDURLST", BARARDURLST.GetType());
            }
            if (version >= 8)
            {
                BAEXRENM = (ObscuredFloat)info.GetSingle("BAEXRENM");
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
        // The version is written inline here. Raise it together with a new read block in the
        // constructor.
        info.AddValue("version", 8);
        info.AddValue("PIARY", this.PIARY);
        info.AddValue("ACTID", this.ACTID);
        info.AddValue("ACTINME", this.ACTINME);
        info.AddValue("STRTI", this.STRTI);
        info.AddValue("ENTI", this.__ENTI);
        info.AddValue("REWTY", this.REWTY);
        info.AddValue("REWMAVV", this.REWMAVV);
        info.AddValue("REWMIVV", this.REWMIVV);
        info.AddValue("CUREVL", this.CUREVL);
        info.AddValue("CGREW", this.CGREW);
        info.AddValue("PHNUB", this.PHNUB);
        info.AddValue("RENALV1", this.RENALV1);
        info.AddValue("RENALV2", this.RENALV2);
        info.AddValue("RENALV3", this.RENALV3);
        info.AddValue("BAFSTRCDG", this.BAFSTRCDG);
        info.AddValue("BARARDURLST", this.BARARDURLST);
        info.AddValue("BAEXRENM", this.BAEXRENM);
    }

    /// <summary>
    /// Sums every page entry in PIARY. For example, entries 1, 2, 0 and then all zeros give 3. An
    /// all-zero array gives 0.
    /// </summary>
    public int GetStarCount()
    {
        int count = 0;
        for (int i = 0; i < PIARY.Length; i++)
        {
            count += PIARY[i];
        }
        return count;
    }
}
