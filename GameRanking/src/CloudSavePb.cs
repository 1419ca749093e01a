/*
 * Save records for barrage messages, per-player barrage counters, HaiDaoChuan progress and ratio
 * upload data, each written and read through ISerializable by a formatter. Every class writes a
 * "version" entry followed by short string keys in GetObjectData. Its protected constructor reads
 * the version first and then only the keys that version or an earlier one introduced, so older
 * saves load with the other fields left at their initializers. Nested records (the barrage list,
 * the explore data and its achievement list) are stored as whole objects and rebuilt by their own
 * constructors, each with its own version number. A read failure is logged through Unity and
 * rethrown, so a bad entry aborts the load.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// 弹幕状态属性
/// </summary>
[System.Serializable]
public class DanMuStateAttrib : ISerializable
{
    public DanMuStateAttrib()
    {

    }
    /// <summary>
    /// Called by the formatter on load. A version below 1 reads nothing and leaves every property
    /// at its default. A version of 1 or more needs all eight keys, and a missing key throws inside
    /// the try.
    /// </summary>
    protected DanMuStateAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                danMuId = info.GetInt32("DMSTID");
                _dmStIndx = info.GetInt32("DMSTINDX");
                goldType = info.GetInt32("DMSTITP");
                beginTime = info.GetInt64("DMSTISTT");
                createtime = info.GetInt64("DMSTICTT");
                uid = info.GetInt32("DMPUNM");
                _dmpMogED = info.GetInt32("DMPMOGED");
                strMessage = info.GetString("DMPMOGTXTD");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load DanMuStateAttrib exception:" + e);
            // The plain rethrow keeps the original exception and stack for the caller. Swallowing
            // it would hand back a record with only some properties filled.
            throw;
        }
    }
    public int danMuId { get; set; }
    public int _dmStIndx { get; set; }
    public int goldType { get; set; }
    public long beginTime { get; set; }
    public long createtime { get; set; }
    public int uid { get; set; }
    public int _dmpMogED { get; set; }
    public string strMessage { get; set; }
    // Shown by the barrage lists and sent by NetLogic; not saved.
    public string region;
    public int msgRedHeadChar;
    public int team;
    public int nComboCount;
    public int kost;
    public int IsVip;
    public long EndTiem;
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Keys written here must match the reads in the constructor exactly. Raising the version
        // means adding a matching version branch there.
        info.AddValue("version", 1);
        info.AddValue("DMSTID", danMuId);
        info.AddValue("DMSTINDX", _dmStIndx);
        info.AddValue("DMSTITP", goldType);
        info.AddValue("DMSTISTT", beginTime);
        info.AddValue("DMSTICTT", createtime);
        info.AddValue("DMPUNM", uid);
        info.AddValue("DMPMOGED", _dmpMogED);
        info.AddValue("DMPMOGTXTD", strMessage);
    }
}

/// <summary>
/// 弹幕属性
/// </summary>
[System.Serializable]
public class DanMuAttrib : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _dmLevel = 0;
    public List<DanMuStateAttrib> listDanMu = new List<DanMuStateAttrib>();
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt UserSingleDayGiftCount;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt UserSingleDayCount;
    public DateTime lastUpdateDanMuTime = DateTime.Now;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _cwAsEd;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _darknessLevel = 324;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _firstShowMsgLine = 0;
    public bool _isFirstDanMuDanMu = true;
    // Seconds left on the special barrage, counted down by NetLogic; not saved.
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RemainSecond;
    public DanMuAttrib()
    {

    }
    protected DanMuAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // Version 1 saves hold only the list. Saves older than 3 keep lastUpdateDanMuTime at DateTime.Now,
            // the load time, and saves older than 5 keep _isFirstDanMuDanMu true.
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                // listDanMu.GetType() takes the runtime type of the list built by the field
                // initializer, which runs before this constructor body. Each element is rebuilt by
                // the DanMuStateAttrib load constructor.
                listDanMu = (List<DanMuStateAttrib>)info.GetValue("DAMSIL", listDanMu.GetType());
            }
            if (version >= 2)
            {
                // The stored int converts implicitly to ObscuredInt. GetObjectData casts back to
                // int, so the entry is a plain Int32 that GetInt32 reads.
                UserSingleDayGiftCount = info.GetInt32("DMMRGO");
            }
            if (version >= 3)
            {
                UserSingleDayCount = info.GetInt32("DMSETI");
                lastUpdateDanMuTime = (DateTime)info.GetValue("DMLSDA", lastUpdateDanMuTime.GetType());
            }
            if (version >= 4)
            {
                _cwAsEd = info.GetInt32("CWASE");
            }
            if (version >= 5)
            {
                _isFirstDanMuDanMu = info.GetBoolean("FIRDMU");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load DanMuAttrib exception:" + e);
            throw;
        }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Always writes version 5 with all six keys, so a save made here passes every version
        // branch of the constructor on load.
        info.AddValue("version", 5);
        info.AddValue("DAMSIL", listDanMu);
        info.AddValue("DMMRGO", (int)UserSingleDayGiftCount);
        info.AddValue("DMSETI", (int)UserSingleDayCount);
        info.AddValue("DMLSDA", lastUpdateDanMuTime);
        info.AddValue("CWASE", (int)_cwAsEd);
        info.AddValue("FIRDMU", _isFirstDanMuDanMu);
    }
}

/// <summary>
/// 航道传成就获取历史
/// </summary>
[System.Serializable]
public class HaiDaoChuanAchieveGet : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Gold;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DropDiamond;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ExpPlus;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GoldPlus;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _specmAmt = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _specmName = 534;

    public HaiDaoChuanAchieveGet()
    {

    }
    /// <summary>
    /// Only the four counters are read, all under version 1. _specmAmt and _specmName have no keys,
    /// so a loaded record holds 0 and 534 from their initializers.
    /// </summary>
    protected HaiDaoChuanAchieveGet(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                Gold = info.GetInt32("HDCGGGD");
                DropDiamond = info.GetInt32("HDCGGDND");
                ExpPlus = info.GetInt32("HDCGGWOD");
                GoldPlus = info.GetInt32("HDCGGFE");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load HaiDaoChuanAchieveGet exception:" + e);
            throw;
        }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Each ObscuredInt is cast to int so the stored entry is a plain integer, matching
        // GetInt32 on load.
        info.AddValue("version", 1);
        info.AddValue("HDCGGGD", (int)Gold);
        info.AddValue("HDCGGDND", (int)DropDiamond);
        info.AddValue("HDCGGWOD", (int)ExpPlus);
        info.AddValue("HDCGGFE", (int)GoldPlus);
    }
}

/// <summary>
/// 航道传探险体系数据
/// </summary>
[System.Serializable]
public class HaiDaoChuanExploreData : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt HaiDaoChuanTime;
    public HaiDaoChuanState _state;
    public List<HaiDaoChuanAchieveGet> HaiDaoChuanAchieve = new List<HaiDaoChuanAchieveGet>();
    public HaiDaoChuanExploreData()
    {

    }
    protected HaiDaoChuanExploreData(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                HaiDaoChuanTime = info.GetInt32("HDCEDTM");
                // _state.GetType() gives the enum type even while _state holds its default, so the
                // formatter is asked for the enum type. The boxed result is then unboxed through
                // int before the cast back to HaiDaoChuanState.
                _state = (HaiDaoChuanState)(int)info.GetValue("HDCEDST", _state.GetType());
                // The list and each of its entries come from the versioned constructor of
                // HaiDaoChuanAchieveGet.
                HaiDaoChuanAchieve = (List<HaiDaoChuanAchieveGet>)info.GetValue("HDCEDASL", HaiDaoChuanAchieve.GetType());
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load HaiDaoChuanExploreData exception:" + e);
            throw;
        }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("version", 1);
        info.AddValue("HDCEDTM", (int)HaiDaoChuanTime);
        // The enum is added as a boxed enum, not as an int, which is why the load side reads it
        // with GetValue and the enum type.
        info.AddValue("HDCEDST", _state);
        info.AddValue("HDCEDASL", HaiDaoChuanAchieve);
    }
}

/// <summary>
/// 航道传属性
/// </summary>
[System.Serializable]
public class HaiDaoChuanAttrib : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt HaiDaoChuanLevel;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ExpProgress;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GoldProgress;

    /// <summary>
    /// OnceData and TenData are two separate explore records of one type, each saved under its own
    /// key and loaded as its own object.
    /// </summary>
    public HaiDaoChuanExploreData OnceData = new HaiDaoChuanExploreData();
    public HaiDaoChuanExploreData TenData = new HaiDaoChuanExploreData();
    /// <summary>
    /// new DateTime() is DateTime.MinValue. A version 1 save keeps that value, since this key
    /// arrived in version 2.
    /// </summary>
    public DateTime InvestMentTime = new DateTime();
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt OneNumber;

    public HaiDaoChuanAttrib()
    {

    }
    protected HaiDaoChuanAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                HaiDaoChuanLevel = info.GetInt32("HDCLVL");
                ExpProgress = info.GetInt32("HDCWOD");
                GoldProgress = info.GetInt32("HDCFE");
                // OnceData.GetType() and TenData.GetType() rely on the initializers having created
                // both objects before this body runs. With a null field the call would throw and
                // the load would fail.
                OnceData = (HaiDaoChuanExploreData)info.GetValue("HDCEODT", OnceData.GetType());
                TenData = (HaiDaoChuanExploreData)info.GetValue("HDCEOTDD", TenData.GetType());
            }
            if (version >= 2)
            {
                // GetDateTime reads the value that GetObjectData stores with AddValue(DateTime),
                // under the same key.
                InvestMentTime = (DateTime)info.GetDateTime("HDLUDTTM");
                OneNumber = info.GetInt32("HDUSTMODY");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load HaiDaoChuanAttrib exception:" + e);
            throw;
        }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Always writes version 2 with all seven keys. The two nested records are written whole
        // and bring their own version numbers.
        info.AddValue("version", 2);
        info.AddValue("HDCLVL", (int)HaiDaoChuanLevel);
        info.AddValue("HDCWOD", (int)ExpProgress);
        info.AddValue("HDCFE", (int)GoldProgress);
        info.AddValue("HDCEODT", OnceData);
        info.AddValue("HDCEOTDD", TenData);
        info.AddValue("HDLUDTTM", InvestMentTime);
        info.AddValue("HDUSTMODY", (int)OneNumber);
    }
}

/// <summary>
/// 上传Ratio数据
/// </summary>
[System.Serializable]
public class RatioAttrib : ISerializable
{
    /// <summary> 第一次获取字节数 </summary>
    public int leftScore;
    /// <summary> 第一次获取类型 </summary>
    public GetRatioType curRatioType;
    /// <summary>获取时间</summary>
    public DateTime cachedTime;
    /// <summary>获取一天已获取次数</summary>
    public int leftDiamondTimes;

    /// <summary>第一次提交字节数</summary>
    public int muslastGoldChance;
    /// <summary>第一次提交时间</summary>
    public int leftTimes;
    /// <summary>第一次提交金额</summary>
    public int maxTimes;
    /// <summary>第一次提交获得Mags</summary>
    public int maxScore;

    public RatioAttrib()
    {

    }
    protected RatioAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // Fields were added in four steps. A version 1 save fills only the byte count and
            // type, and a version 3 save leaves maxScore at 0.
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                leftScore = info.GetInt32("CUGEGO");
                // Same enum pattern as the explore state: the enum type comes from the
                // default-valued field, and the result is unboxed through int.
                curRatioType = (GetRatioType)(int)info.GetValue("CUGERA", curRatioType.GetType());
            }
            if (version >= 2)
            {
                // cachedTime and leftDiamondTimes arrived together in version 2. Before that they stay at
                // DateTime.MinValue and 0.
                cachedTime = (DateTime)info.GetValue("CUGEDTI", cachedTime.GetType());//获取时间
                leftDiamondTimes = info.GetInt32("CUGEDINU");//获取一天已获取次数
            }
            if (version >= 3)
            {
                muslastGoldChance = info.GetInt32("EATIGOL");//第一次提交字节数
                // leftTimes is stored as an int; the type written and the type read must stay the same.
                leftTimes = info.GetInt32("SETICUTI");
                maxTimes = info.GetInt32("SETITIAMT");
            }
            if (version >= 4)
            {
                maxScore = info.GetInt32("SETITIMAGS");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load RatioAttrib exception:" + e);
            throw;
        }
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Always writes all eight keys under version 4, the highest branch the constructor reads,
        // so a record saved here reloads every field.
        info.AddValue("version", 4);
        info.AddValue("CUGEGO", leftScore);
        info.AddValue("CUGERA", curRatioType);
        info.AddValue("CUGEDTI", cachedTime);
        info.AddValue("CUGEDINU", leftDiamondTimes);
        info.AddValue("EATIGOL", muslastGoldChance);
        info.AddValue("SETICUTI", leftTimes);
        info.AddValue("SETITIAMT", maxTimes);
        info.AddValue("SETITIMAGS", maxScore);
    }
}
