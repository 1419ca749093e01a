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
    protected DanMuStateAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // Each "version >= n" block reads only the keys that version n first wrote, so an
            // older save loads and the fields it lacks keep their initial values.
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                _dmStId = info.GetInt32("DMSTID");
                _dmStIndx = info.GetInt32("DMSTINDX");
                _dmStITp = info.GetInt32("DMSTITP");
                _dmStISTt = info.GetInt64("DMSTISTT");
                _dmStICTt = info.GetInt64("DMSTICTT");
                _dmpUNm = info.GetInt32("DMPUNM");
                _dmpMogED = info.GetInt32("DMPMOGED");
                _dmpMogTxtD = info.GetString("DMPMOGTXTD");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load DanMuStateAttrib exception:" + e);
            throw;
        }
    }
    public int _dmStId { get; set; }
    public int _dmStIndx { get; set; }
    public int _dmStITp { get; set; }
    public long _dmStISTt { get; set; }
    public long _dmStICTt { get; set; }
    public int _dmpUNm { get; set; }
    public int _dmpMogED { get; set; }
    public string _dmpMogTxtD { get; set; }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The version written here must match the highest block the constructor reads. Every key
        // that block reads must also be written, or GetInt32 throws on load. Key strings are the
        // stored names, so renaming one breaks existing saves.
        info.AddValue("version", 1);
        info.AddValue("DMSTID", _dmStId);
        info.AddValue("DMSTINDX", _dmStIndx);
        info.AddValue("DMSTITP", _dmStITp);
        info.AddValue("DMSTISTT", _dmStISTt);
        info.AddValue("DMSTICTT", _dmStICTt);
        info.AddValue("DMPUNM", _dmpUNm);
        info.AddValue("DMPMOGED", _dmpMogED);
        info.AddValue("DMPMOGTXTD", _dmpMogTxtD);
    }
}

/// <summary>
/// 弹幕属性
/// </summary>
[System.Serializable]
public class DanMuAttrib : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _dmLevel = 0;
    public List<DanMuStateAttrib> _dmStAtL = new List<DanMuStateAttrib>();
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _dmMoEgctd;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _dmSetInBl;
    public DateTime _dmLsDt = DateTime.Now;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _cwAsEd;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _darknessLevel = 324;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _firstShowMsgLine = 0;
    public bool _isFirstDanMuDanMu = true;
    public DanMuAttrib()
    {

    }
    protected DanMuAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            // Version 1 saves hold only the list. Saves older than 3 keep _dmLsDt at DateTime.Now,
            // the load time, and saves older than 5 keep _isFirstDanMuDanMu true.
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                _dmStAtL = (List<DanMuStateAttrib>)info.GetValue("DAMSIL", _dmStAtL.GetType());
            }
            if (version >= 2)
            {
                // ObscuredInt fields are read as plain int and converted on assignment;
                // GetObjectData casts them back to int. Both sides must use int for a key, or the
                // stored type stops matching.
                _dmMoEgctd = info.GetInt32("DMMRGO");
            }
            if (version >= 3)
            {
                _dmSetInBl = info.GetInt32("DMSETI");
                _dmLsDt = (DateTime)info.GetValue("DMLSDA", _dmLsDt.GetType());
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
    /// <summary>
    /// Only the fields written here are stored. Any other field keeps its initializer value after
    /// every load.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Raising this number means adding a matching "version >= 6" block in the constructor.
        // Older blocks stay unchanged, because old saves still carry those keys.
        info.AddValue("version", 5);
        info.AddValue("DAMSIL", _dmStAtL);
        info.AddValue("DMMRGO", (int)_dmMoEgctd);
        info.AddValue("DMSETI", (int)_dmSetInBl);
        info.AddValue("DMLSDA", _dmLsDt);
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
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _winAmt;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _winName;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _winDetail;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _winImgFile;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _specmAmt = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _specmName = 534;

    public HaiDaoChuanAchieveGet()
    {

    }
    /// <summary>
    /// Version 1 stores only the four _win fields. The _specm fields keep their initializer values
    /// after every load.
    /// </summary>
    protected HaiDaoChuanAchieveGet(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");
            if (version >= 1)
            {
                _winAmt = info.GetInt32("HDCGGGD");
                _winName = info.GetInt32("HDCGGDND");
                _winDetail = info.GetInt32("HDCGGWOD");
                _winImgFile = info.GetInt32("HDCGGFE");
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
        info.AddValue("version", 1);
        info.AddValue("HDCGGGD", (int)_winAmt);
        info.AddValue("HDCGGDND", (int)_winName);
        info.AddValue("HDCGGWOD", (int)_winDetail);
        info.AddValue("HDCGGFE", (int)_winImgFile);
    }
}

/// <summary>
/// 航道传探险体系数据
/// </summary>
[System.Serializable]
public class HaiDaoChuanExploreData : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _usTime;
    public HaiDaoChuanState _state;
    public List<HaiDaoChuanAchieveGet> _winAchiveL = new List<HaiDaoChuanAchieveGet>();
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
                _usTime = info.GetInt32("HDCEDTM");
                // The enum is stored as the enum value. It is read back with its own type and cast
                // through int, so the underlying type must stay int for old saves to load.
                _state = (HaiDaoChuanState)(int)info.GetValue("HDCEDST", _state.GetType());
                _winAchiveL = (List<HaiDaoChuanAchieveGet>)info.GetValue("HDCEDASL", _winAchiveL.GetType());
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
        info.AddValue("HDCEDTM", (int)_usTime);
        info.AddValue("HDCEDST", _state);
        info.AddValue("HDCEDASL", _winAchiveL);
    }
}

/// <summary>
/// 航道传属性
/// </summary>
[System.Serializable]
public class HaiDaoChuanAttrib : ISerializable
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hdLevel;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hdwOd;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hdfE;

    /// <summary>
    /// Both explore-data objects are created up front, so GetType in the constructor has a value to
    /// use and they are never null on a new record.
    /// </summary>
    public HaiDaoChuanExploreData _hdExData = new HaiDaoChuanExploreData();
    public HaiDaoChuanExploreData _hdTlEnData = new HaiDaoChuanExploreData();
    /// <summary>
    /// A save older than version 2 leaves this at DateTime.MinValue, which any "same day as last
    /// use" check sees as a past day.
    /// </summary>
    public DateTime _hdLstUseTm = new DateTime();
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _hdUsTmDy;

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
                _hdLevel = info.GetInt32("HDCLVL");
                _hdwOd = info.GetInt32("HDCWOD");
                _hdfE = info.GetInt32("HDCFE");
                _hdExData = (HaiDaoChuanExploreData)info.GetValue("HDCEODT", _hdExData.GetType());
                _hdTlEnData = (HaiDaoChuanExploreData)info.GetValue("HDCEOTDD", _hdTlEnData.GetType());
            }
            if (version >= 2)
            {
                // Version 2 added the last-use time together with the daily use count. The two are
                // read as a pair, and both are written on every save.
                _hdLstUseTm = (DateTime)info.GetDateTime("HDLUDTTM");
                _hdUsTmDy = info.GetInt32("HDUSTMODY");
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
        info.AddValue("version", 2);
        info.AddValue("HDCLVL", (int)_hdLevel);
        info.AddValue("HDCWOD", (int)_hdwOd);
        info.AddValue("HDCFE", (int)_hdfE);
        info.AddValue("HDCEODT", _hdExData);
        info.AddValue("HDCEOTDD", _hdTlEnData);
        info.AddValue("HDLUDTTM", _hdLstUseTm);
        info.AddValue("HDUSTMODY", (int)_hdUsTmDy);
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
                // GetRatioType is read the same way as HaiDaoChuanState: as its enum type, then
                // cast through int.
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
