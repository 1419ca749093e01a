/*
 * Holds one player's saved state and converts it to and from bytes with the static BinaryFormatter
 * through ISerializable. Save serializes the player in memory and passes the bytes to
 * FishScriptMain.Instance.SavePlayer. Load gets bytes from FishScriptMain.Instance.LoadPlayer and
 * deserializes them through the protected constructor. It throws the result away if that
 * constructor cleared the static correctData flag. LoadData, SaveData and DeleteSavedData work on
 * one file under the persistent data path, named by GetPrefKey. GetObjectData writes version 28
 * with every key, and the constructor reads only the keys up to the stored version, so fields
 * added later keep their Init or initializer values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

//查看玩家信息的类，这个类负责玩家信息的存档和加载
[System.Serializable]
public class Player : ISerializable
{
    /// <summary>
    /// Every field from here through mailContentDict is written by GetObjectData and read back by
    /// the deserializing constructor under a fixed key; renaming a key on one side only breaks
    /// loading of existing saves.
    /// </summary>
    public string uid;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt accountId;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isInited;
    public string name;
    public string userName;
    public string guild;
    public float bgMusicSound;
    public float effectSound;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gold;
    public DateTime loadTime;
    public DateTime firstLoadTime;
    /// <summary>
    /// Like the other collections and attribute objects, this is created by Init before any read,
    /// because the constructor passes its runtime type to info.GetValue and a null field would
    /// throw there.
    /// </summary>
    public Dictionary<string, FishBookAttrib> fishbookAttirb;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt consumeLight;
    public Dictionary<string, SubmarineAttrib> submarineAttirb;
    public RankAttrib rankAttirb;
    public ActivityAttrib activityAttribute;
    public Dictionary<WeaponType, WeaponListAttrib> weaponListAttirb;
    public WeaponRatioAttrib weaponRatioAttrib;
    public RatioAttrib ratioAttrib;
    public BottleAttrib bottleAttrib;
    public DateTime recordTime;
    public DanMuAttrib danMuAttrib;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt diamondNum;
    public Dictionary<WeaponType, WeaponAttrib> weaponAttribs;
    public SysMsgAttrib sysMsgAttrib;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rechargeDiamond;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isFirstDePureChannel;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isTaiwanJinInBankOnStart;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dayFirstShootCount;
    public DateTime ggDt;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dayCanFirstShootCount;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt myCertifState;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString curMasterUID;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt nextUpgradeTaskId;
    public List<string> oldRegionNameList;
    public HaiDaoChuanAttrib haidaochuanAttrib;
    /// <summary>
    /// These three login values are overwritten by GetObjectData with the current channel, local
    /// UID and app system code on every save, and on load they are compared against the running app
    /// to decide whether the save is accepted.
    /// </summary>
    public string loginChannelName;
    public string loginMacCode;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt loginSystemCode;
    /// <summary>
    /// Refreshed from DataManager.Instance.GetVersion() each time the player is serialized, and
    /// read back only from version 28 saves.
    /// </summary>
    public int pGameLevel;
    public string loginRegionName;
    public string curRegionName;
    public string curRegionHardwareId;
    public string curSaveUDID;
    public List<string> checkedPunishList;
    public List<string> ignoreOffPunishList;
    public List<string> directOffDeviceList;
    public Dictionary<string, string> mailContentDict;

    //玩家等级和玩家经验值
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt level = 1;
    /// <summary>
    /// Stored and read as a plain float (GetSingle), then wrapped again in the obscured type.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat exp;

  

    //钻石数量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultDiamondNum = 181234;

    /// <summary>
    /// This field and the ones below through mBestFishCount, other than totalFishNum and
    /// isFirstLogin, are not written by GetObjectData, as is defaultDiamondNum above. Field
    /// initializers also run in the deserializing constructor, so every Player, new or loaded,
    /// starts again with these initial values.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt goldCoinNum = 3299814;

    //充值的钻石数量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultRechargeDiamond = 9814;

    //体力数量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt energy = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rechargeEnergy = 332;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rechargeCoin = 19814;

    //金币数量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt coinNum = 142222;

    //每日捕获的鱼当量
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt todayFishPoint = 1533;

    /// <summary>
    /// Saved as an unsigned 32-bit value since version 12; a save older than that keeps this
    /// initializer value after loading.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt totalFishNum = 2415919103;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultAccountId = 11234;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultConsumeLight = 314;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt finishedTaskPoint45314 = 45314;


    public CodeStage.AntiCheat.ObscuredTypes.ObscuredByte curCannonType = (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte)15;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt curCannonSubType = 15;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt isSpecialMode = 125;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt cannonAngle = 532;

    /// <summary>
    /// Starts true and is replaced by the stored value only when the save is version 3 or later.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isFirstLogin = true;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultMyCertifState = 16;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defaultNextUpgradeTaskId = 201;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt curInstanceMapFishPoints = 710;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredByte curInstanceMapId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte)13;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mCurInstanceMapFishPoint1 = 1210;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mMasterCaptureCompareDisplayFlagPoint = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mCurFishAddTimeMinutes = 434;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mWeaponEffect1 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mWeaponEffect2 = 1434;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mCurAddDan = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mCurFishAddDanType = 3210;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredShort mCurAddRuleType = (CodeStage.AntiCheat.ObscuredTypes.ObscuredShort)13315;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mCurTaskId = 20;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mNewIndex = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredShort mKillFishToAddGoldRule = (CodeStage.AntiCheat.ObscuredTypes.ObscuredShort)0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt mBestFishCount = 310;

    // 12.新增 个人信息数据
    public static string PersonalGUID = null;
    /// <summary>
    /// Part of every file key and compared with the saved loginChannelName on load. While it is
    /// null, string concatenation puts nothing in its place in the key.
    /// </summary>
    public static string CurrentChannelName = null;
    /// <summary>
    /// One formatter is shared by Save and Load. Its SaveBinder limits deserialization to the types
    /// a save holds, and any other type makes Deserialize throw.
    /// </summary>
    public static BinaryFormatter bf = new BinaryFormatter { Binder = new SaveBinder() };
  
    /// <summary>
    /// Defaults to one hour before the Player was constructed and is overwritten from the save from
    /// version 27 on.
    /// </summary>
    public DateTime lastSavedDailyTaskTime = DateTime.Now.AddMinutes(-60);

    // State of the current run that other classes keep on the player; not saved.
    public float goldRate;
    public float expRate;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ConsumeGolds;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt vipTakeGolds;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt vipPoint;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt superCannonType;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt sharecount;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt telephoneFare;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt goldScore;
    public List<string> OrderList = new List<string>();
    public List<string> PayRecordList = new List<string>();
    public List<string> _fileCheak = new List<string>();
    public List<string> _zeroBytes = new List<string>();
    public DateTime LastRequestRankListTime;
    public DateTime LastSendStatePackTime;
    public DateTime LastUpdateStatePackTime;
    public Dictionary<WeaponType, float> skillEndTime = new Dictionary<WeaponType, float>();
    public bool IsUpdata;
    public Dictionary<string, string> CalcSubmarineInformation = new Dictionary<string, string>();
    public static string ChannelOrder;

    /// <summary>
    /// Static, so it is shared by every deserialization, not kept per Player. The deserializing
    /// constructor sets it to false when the saved channel or system code does not match the
    /// running app, and Load checks it after Deserialize returns and sets it back to true.
    /// </summary>
    static bool correctData = true;



    public Player()
    {
        // Init gives a new player empty collections and fresh attribute objects, so GetObjectData
        // never serializes a null collection for a player created here.
        Init();
    }

   /// <summary>
   /// BinaryFormatter calls this constructor through ISerializable. Each version block adds the
   /// keys first written in that version, so a version 5 save reads blocks 1 through 5. Fields from
   /// block 6 on keep what Init set, such as an empty weaponAttribs dictionary and a new
   /// DanMuAttrib.
   /// </summary>
   protected  Player(SerializationInfo info, StreamingContext context)
    {
        // A missing key or wrong stored type makes info throw. That exception is logged and
        // rethrown, so Deserialize fails as a whole.
        try
        {
            // Must run before the reads: the GetValue calls use each field's GetType(), which
            // needs the Init objects. Fields whose version block is skipped also keep these
            // defaults.
            Init();
            // The version number is the first thing read and decides which of the blocks below
            // run; GetObjectData currently writes 28.
            int version = info.GetInt32("version");

            if (version >= 1)
            {
                uid = info.GetString("UID");
                accountId = info.GetInt32("ID");
                isInited = info.GetBoolean("Intd");
                level = info.GetInt32("CurRt");
                exp = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)info.GetSingle("EEEp");
                diamondNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("DN");
                consumeLight = info.GetInt32("Ll");
                name = info.GetString("NiN");
                gold = info.GetInt32("GN");
                userName = info.GetString("StaN");
                guild = info.GetString("CiN");

                bgMusicSound = info.GetSingle("BGSound");
                effectSound = info.GetSingle("EffectSound");

                // The deserialized object replaces the one from Init. Reads are by key name, so
                // they do not have to follow the order in which GetObjectData wrote the values.
                submarineAttirb = (Dictionary<string, SubmarineAttrib>)info.GetValue("SMABB", submarineAttirb.GetType());
                rankAttirb = (RankAttrib)info.GetValue("RATB", rankAttirb.GetType());
                activityAttribute = (ActivityAttrib)info.GetValue("AATRB", activityAttribute.GetType());
                weaponListAttirb = (Dictionary<WeaponType, WeaponListAttrib>)info.GetValue("WLATB", weaponListAttirb.GetType());
                weaponRatioAttrib = (WeaponRatioAttrib)info.GetValue("WRATIB", weaponRatioAttrib.GetType());
                ratioAttrib = (RatioAttrib)info.GetValue("ARAa", ratioAttrib.GetType());
                fishbookAttirb = (Dictionary<string, FishBookAttrib>)info.GetValue("FBART", fishbookAttirb.GetType());
            }

            if (version >= 2)
            {   
                // Both times default to twenty minutes before now from Init when the save is older
                // than version 2.
                firstLoadTime = (DateTime)info.GetValue("LGRLT", firstLoadTime.GetType());
                loadTime = (DateTime)info.GetValue("LUST", loadTime.GetType());
            }
            if (version >= 3)
            {
                isFirstLogin = info.GetBoolean("FstB");
            }
            if (version >= 4)
            {
                bottleAttrib = (BottleAttrib)info.GetValue("BATTIB", bottleAttrib.GetType());
            }
            if (version >= 5)
            {
                recordTime = (DateTime)info.GetValue("INSTM", recordTime.GetType());
            }
            if (version >= 6)
            {
                weaponAttribs =
    (Dictionary<WeaponType, WeaponAttrib>)info.GetValue("WPATTLI", weaponAttribs.GetType());
            }
            if (version >= 7)
            {
                danMuAttrib = (DanMuAttrib)info.GetValue("DAMUATRIB", danMuAttrib.GetType());
            }
            if (version >= 8)
            {
                rechargeDiamond = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("RECHVAE");
            }
            if (version >= 9)
            {
                isFirstDePureChannel = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)info.GetBoolean("FISPSKUS");
            }
            if (version >= 10)
            {
                sysMsgAttrib = (SysMsgAttrib)info.GetValue("SyMsAtB", sysMsgAttrib.GetType());
            }
            if (version >= 11)
            {
                myCertifState = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("XmVeON");
            }
            if (version >= 12)
            {
                totalFishNum = (CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt)info.GetUInt32("LOORI");
            }
            if (version >= 13)
            {
                curMasterUID = (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)info.GetString("CHIDTFY");
            }
            if (version >= 14)
            {
                oldRegionNameList = (List<string>)info.GetValue("ORLST", oldRegionNameList.GetType());
            }
            if (version >= 15)
            {
                nextUpgradeTaskId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("LOPDMO");
            }
            if (version >= 16)
            {
                ggDt = (DateTime)info.GetValue("GGDTI", ggDt.GetType());
            }
            if (version >= 17)
            {
                haidaochuanAttrib = (HaiDaoChuanAttrib)info.GetValue("HDCATB", haidaochuanAttrib.GetType());
            }
            if (version >= 18)
            {
                isTaiwanJinInBankOnStart = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)info.GetBoolean("CFEXSKUED");
            }
            if (version >= 19)
            {
                loginChannelName = info.GetString("PCHELNME");
                loginMacCode = info.GetString("PMCCDEED");
                loginSystemCode = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("PSCDDEDDED");

                // The checks run only for saves that recorded a MAC code. Saves written before
                // version 19, or with a null code, skip them.
                if (loginMacCode != null)
                {
                    // A save written under a different CurrentChannelName is marked invalid, and
                    // Load will then return null instead of this player.
                    if (loginChannelName != CurrentChannelName)
                    {
                        correctData = false;
                    }
                    // The system code check applies only when both sides are non-zero. For
                    // example, appScode 3 with a saved 5 is rejected, but a saved 0 is accepted.
                    if (Global.Instance.appScode != 0 && (int)loginSystemCode != 0 &&
                        (int)loginSystemCode != Global.Instance.appScode)
                    {
                        correctData = false;
                    }

                    Debug.Log("LoadPlayer, ChannelName:" + loginChannelName + " MacCode:" + loginMacCode + " Code:" +
                              loginSystemCode);
                }
            }
            if (version >= 20)
            {
                loginRegionName = info.GetString("PLXLDM5M");
            }
            if (version >= 21)
            {
                curRegionName = info.GetString("PLRGNSNME");
                curRegionHardwareId = info.GetString("PLRGNHDCHR");
                curSaveUDID = info.GetString("PLSVRULLD");
            }
            if (version >= 22)
            {
                directOffDeviceList = (List<string>)info.GetValue("PLDRTODLST", directOffDeviceList.GetType());
            }
            if (version >= 23)
            {
                dayFirstShootCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("PLDFSSKCNT");
                dayCanFirstShootCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)info.GetInt32("PLDCFSKCNT");
            }
            if (version >= 24)
            {
                ignoreOffPunishList = (List<string>)info.GetValue("PLIGNPGLST", ignoreOffPunishList.GetType());
            }
            if (version >= 25)
            {
                checkedPunishList = (List<string>)info.GetValue("PLCHEDPGLST", checkedPunishList.GetType());
            }
            if (version >= 26)
            {
                mailContentDict = (Dictionary<string, string>)info.GetValue("PLMCDSLST", mailContentDict.GetType());
            }
            if (version >= 27)
            {
                // Read directly as a DateTime. Saves older than version 27 keep the
                // one-hour-earlier default from the field initializer.
                lastSavedDailyTaskTime = info.GetDateTime("PLLSCTDTEM");
            }

            if (version >= 28)
            {
                pGameLevel = info.GetInt32("PLLVONNMM");
            }
        }
        catch (Exception err)
        {
            Debug.LogError("Load Player exception:" + err);
            // Rethrowing leaves no half-built player behind; the failure ends in Load's catch,
            // which shows the message box and returns null.
            throw;
        }
    }

    /// <summary>
    /// Creates empty collections and new attribute objects, and sets firstLoadTime and loadTime
    /// twenty minutes before now and recordTime to now. Both constructors depend on this: the
    /// public one for a usable new player, and the deserializing one for type lookups and defaults.
    /// </summary>
    private void Init()
    {
        fishbookAttirb = new Dictionary<string, FishBookAttrib>();
        submarineAttirb = new Dictionary<string, SubmarineAttrib>();
        rankAttirb = new RankAttrib();
        activityAttribute = new ActivityAttrib();
        weaponListAttirb = new Dictionary<WeaponType, WeaponListAttrib>();
        weaponRatioAttrib = new WeaponRatioAttrib();
        ratioAttrib = new RatioAttrib();
        firstLoadTime = DateTime.Now.AddMinutes(-20);
        loadTime = DateTime.Now.AddMinutes(-20);
        bottleAttrib = new BottleAttrib();
        recordTime = DateTime.Now;
        weaponAttribs =
new Dictionary<WeaponType, WeaponAttrib>();
        danMuAttrib = new DanMuAttrib();
        sysMsgAttrib = new SysMsgAttrib();
        oldRegionNameList = new List<string>();
        haidaochuanAttrib = new HaiDaoChuanAttrib();

        ignoreOffPunishList = new List<string>();
        checkedPunishList = new List<string>();
        directOffDeviceList = new List<string>();
        mailContentDict = new Dictionary<string, string>();
    }
    /// <summary>
    /// gRegionName is part of the file key and is reset to this default by LoadRegion on every
    /// Load.
    /// </summary>
    static string sDefaultRegionName = "Default";
    public static string gRegionName = sDefaultRegionName;
    static string gPrefKeyBase = "LocalPlayer_";
    /// <summary>
    /// Read once, when the class is first initialized; every file path below is built from this
    /// directory.
    /// </summary>
    static string gPersistDir = UnityEngine.Application.persistentDataPath;

    /// <summary>
    /// Writes every saved field under the same keys the constructor reads. A new field needs three
    /// changes together: a higher version number here, a new AddValue, and a matching version block
    /// in the constructor.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
        // Must equal the highest version block handled by the constructor, or newer keys are
        // written but never read back.
        info.AddValue("version", 28);

        info.AddValue("UID", uid); // 12.新增
        info.AddValue("ID", accountId);
        info.AddValue("Intd", isInited);
        info.AddValue("CurRt", level);
        info.AddValue("EEEp", exp);
        info.AddValue("DN", diamondNum);
        info.AddValue("Ll", consumeLight);
        info.AddValue("NiN", name);
        info.AddValue("GN", gold);
        info.AddValue("StaN", userName);
        info.AddValue("CiN", guild);
   
        info.AddValue("BGSound", bgMusicSound);
        info.AddValue("EffectSound", effectSound);
        info.AddValue("FBART", fishbookAttirb);
        info.AddValue("SMABB", submarineAttirb);
        info.AddValue("RATB", rankAttirb);
        info.AddValue("AATRB", activityAttribute);
        info.AddValue("WLATB", weaponListAttirb);
        info.AddValue("WRATIB", weaponRatioAttrib);
        info.AddValue("ARAa", ratioAttrib);
        info.AddValue("LGRLT", firstLoadTime);
        info.AddValue("LUST", loadTime);
        info.AddValue("FstB", isFirstLogin);
        info.AddValue("BATTIB", bottleAttrib);
        info.AddValue("INSTM", recordTime);
        info.AddValue("WPATTLI", weaponAttribs);
        info.AddValue("DAMUATRIB", danMuAttrib);
        info.AddValue("RECHVAE", rechargeDiamond);
        info.AddValue("FISPSKUS", isFirstDePureChannel);
        info.AddValue("SyMsAtB", sysMsgAttrib);
        info.AddValue("XmVeON", myCertifState);
        info.AddValue("LOORI", totalFishNum);
         info.AddValue("CHIDTFY", curMasterUID);
         info.AddValue("ORLST", oldRegionNameList);
        info.AddValue("LOPDMO", nextUpgradeTaskId);
        info.AddValue("GGDTI", ggDt);

        info.AddValue("HDCATB", haidaochuanAttrib);

        info.AddValue("CFEXSKUED", isTaiwanJinInBankOnStart);

        // Side effect on the live object: before being written, the login fields are replaced with
        // the current channel, local UID and app system code, so every save carries the values the
        // next load will check.
        loginChannelName = CurrentChannelName;
        loginMacCode = NetLogic.GetLocalUID();
        loginSystemCode = Global.Instance.appScode;
        info.AddValue("PCHELNME", (object)loginChannelName);
        info.AddValue("PMCCDEED", (object)loginMacCode);
        // Cast to int so the value is stored as Int32, matching the GetInt32 read in the
        // constructor.
        info.AddValue("PSCDDEDDED", (int)loginSystemCode);

        info.AddValue("PLXLDM5M", loginRegionName);
        info.AddValue("PLRGNSNME", curRegionName);
        info.AddValue("PLRGNHDCHR", curRegionHardwareId);
        info.AddValue("PLSVRULLD", curSaveUDID);
        info.AddValue("PLDRTODLST", directOffDeviceList);
        info.AddValue("PLDFSSKCNT", dayFirstShootCount);
        info.AddValue("PLDCFSKCNT", dayCanFirstShootCount);
        info.AddValue("PLIGNPGLST", ignoreOffPunishList);
        info.AddValue("PLCHEDPGLST", checkedPunishList);
        info.AddValue("PLMCDSLST", mailContentDict);
        info.AddValue("PLLSCTDTEM", lastSavedDailyTaskTime);
        // pGameLevel is refreshed here on every save, so any earlier value on the object is
        // replaced.
        int iCurLevel = DataManager.Instance.GetVersion();//取游戏的等级
        pGameLevel = iCurLevel;
        info.AddValue("PLLVONNMM", pGameLevel);

        
    }

    /// <summary>
    /// Builds the storage key and file name from the region, the channel and, on mobile, the device
    /// id. With device id D, region Default and channel C, mobile gives LocalPlayer_DDefault_0_C
    /// and other platforms give FISH_LocalPlayer_Default_0_C. Changing CurrentChannelName or
    /// gRegionName points every file operation here at a different file.
    /// </summary>
    public static string GetPrefKey()
    {
        if (Platform.IsMobilePlatform)
        {
            return gPrefKeyBase + UnityEngine.SystemInfo.deviceUniqueIdentifier + gRegionName + "_0_" +
                   CurrentChannelName;
        }
        else
        {
            return "FISH_" + gPrefKeyBase + gRegionName + "_0_" + CurrentChannelName;
        }
    }

    private static string GetRegionKey()
    {
        if (Platform.IsMobilePlatform)
        {
            return "FishRegion_" + UnityEngine.SystemInfo.deviceUniqueIdentifier + "_" + CurrentChannelName;
        }
        else
        {
            return "FishRegion__" + CurrentChannelName;
        }
    }

    public static void SaveRegion()
    {
        try
        {
        }
        catch (Exception)
        {
        }
    }
    private static void LoadRegion()
    {
        // Load calls this first, so the key used when reading always carries the default region
        // name.
        gRegionName = sDefaultRegionName;
    }

    /// <summary>
    /// Serializes into memory first, so the bytes are handed on only after serialization succeeds.
    /// If FishScriptMain.Instance.isCheating is set, it deletes the saved file instead and writes
    /// nothing.
    /// </summary>
    public static void Save(Player plr)
    {
        if(FishScriptMain.Instance.isCheating)
        {
            DeleteSavedData();
            return;
        }
        byte[] data = null;
        try
        {
            MemoryStream stream = new MemoryStream();
            bf.Serialize(stream, plr);
            data = stream.ToArray();
        }
        catch (Exception err)
        {
            // data stays null after this catch, so the check below also shows its own message box,
            // and the user sees two.
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "存盘时出现错误！" + err);
            Debug.LogError("Save Player failed. " + err);
        }
        if (data == null)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "存盘时出现错误,Serialize player failed.");
            return;
        }

        try
        {
            // SaveRegion and the log run only if SavePlayer returns without throwing; a throw from
            // any of the three is reported by the catch below.
            FishScriptMain.Instance.SavePlayer(data);
            SaveRegion();
            Debug.Log("Player Saved to key:" + GetPrefKey());
        }
        catch (Exception err)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "存盘时出现错误2！" + err);
            Debug.LogError("Save Player failed. " + err);
        }
    }

    /// <summary>
    /// Deletes the file for the current key only; if the channel or region has changed since the
    /// save, the older file stays. A missing file is not an error.
    /// </summary>
    public static void DeleteSavedData()
    {
        string path = gPersistDir + "/" + GetPrefKey();
        bool isExists = File.Exists(path);
        if (isExists)
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// Returns null in three cases: no bytes were returned, the constructor flagged the data as
    /// invalid, or any step threw. Only the last case shows a message box to the user.
    /// </summary>
    public static Player Load()
    {
       
        try
        {
            LoadRegion();
            byte[] data = FishScriptMain.Instance.LoadPlayer();

            if (data == null)
            {
                Debug.Log("Load Player Failed.");
                return null;
            }

            MemoryStream stream = new MemoryStream(data);
            // The deserializing constructor runs inside this call and may clear correctData, which
            // is why the flag is checked only afterwards.
            Player resultPlayer = (Player)bf.Deserialize(stream);
            Debug.Log("Player Loaded from key:" + GetPrefKey());

            if (correctData == false)
            {
                Debug.LogError("Player Load, invalid saved data.");
                // The flag is reset before returning, so the next Load does not inherit the
                // rejection.
                correctData = true;
                return null;
            }

            return resultPlayer;

        }
        catch (Exception err)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "加载存盘数据出现错误！");
            Debug.LogError("Load Player failed. " + err);
        }
        return null;
    }

    /// <summary>
    /// Reads the whole file at the current key into one array. Returns null if the file is missing,
    /// cannot be opened, or reading throws.
    /// </summary>
    public static byte[] LoadData()
    {
        try
        {
            string path = gPersistDir + "/" + GetPrefKey();

            FileStream readFS = null;
            bool isExists = File.Exists(path);
            if (!isExists)
            {
                return null;
            }

            try
            {
                readFS = File.OpenRead(path);
            }
            catch (Exception)
            {
                Debug.LogError("Error: LoadData failed to open file: " + path);
                return null;
            }

            // The buffer is sized from the file length, and one Read call fills it from offset 0.
            byte[] data = new byte[readFS.Length];
            readFS.Read(data, 0, (int)readFS.Length);
            readFS.Close();
            readFS.Dispose();
            return data;
        }
        catch (Exception err)
        {
            Debug.LogError("LoadData:" + err);
        }

        return null;
    }

    /// <summary>
    /// Replaces the file at the current key: any existing file is deleted first, then a new one is
    /// created and the full array written. Errors are only logged, so the caller cannot tell
    /// whether the write succeeded.
    /// </summary>
    public static void SaveData(byte[] data)
    {
        try
        {
            string path = gPersistDir + "/" + GetPrefKey();
            Stream writeFS = null;
            FileInfo fileinfo = new FileInfo(path);
            if (fileinfo.Exists)
            {
                fileinfo.Delete();
            }
            fileinfo = new FileInfo(path);
            // After the delete, the file normally does not exist, so Create is the usual path;
            // OpenWrite runs only if the file is still there.
            if (!fileinfo.Exists)
            {
                writeFS = fileinfo.Create();
                if (writeFS == null)
                {
                    Debug.LogError("Error: SaveData() failed to create file: " + path);
                    return;
                }
            }
            else
                writeFS = fileinfo.OpenWrite();
            writeFS.Write(data, 0, data.Length);
            writeFS.Close();
            writeFS.Dispose();
        }
        catch (Exception err)
        {
            Debug.LogError("SaveData:" + err);
        }
    }

    public static string GetXmlDataPath()
    {
        // Same base path as the save file with _cnf appended, so it changes with the channel and
        // region just as the save file does.
        string path = gPersistDir + "/" + GetPrefKey() + "_cnf";
        return path;
    }

    /// <summary>
    /// Reads back only the types a save holds: the game's own and the anti-cheat values, and the
    /// core values and collections they keep. Any other type in the file makes the load fail.
    /// </summary>
    class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Generic type definitions that a save may contain. A serialized Dictionary also carries
        /// its equality comparer, so the comparer types are listed as well; they are looked up by
        /// name and become null entries, matching nothing, if the runtime lacks them.
        /// </summary>
        static readonly Type[] Collections =
        {
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
            typeof(List<>).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1"),
            typeof(List<>).Assembly.GetType("System.Collections.Generic.EnumEqualityComparer`1"),
        };

        /// <summary>
        /// Resolves the recorded name in the named assembly. An unknown or disallowed type throws
        /// SerializationException, which aborts Deserialize and leads Load to return null.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !InSave(type))
                throw new SerializationException("Not a type of the save: " + typeName);
            return type;
        }

        /// <summary>
        /// Checks arrays by element type and generics by definition and every type argument,
        /// recursively. Dictionary&lt;WeaponType, WeaponAttrib&gt; passes: Dictionary&lt;,&gt; is
        /// listed and both arguments come from the game assembly. int[] passes because int is
        /// primitive. List&lt;object&gt; fails because object is neither primitive, string, nor
        /// from an allowed assembly.
        /// </summary>
        static bool InSave(Type type)
        {
            if (type.IsArray)
                return InSave(type.GetElementType());
            if (type.IsGenericType)
                return Collections.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(InSave);
            return type.Assembly == typeof(Player).Assembly || type.Assembly == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt).Assembly
                || type.IsPrimitive || type == typeof(string);
        }
    }
}
