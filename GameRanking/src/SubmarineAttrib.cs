/*
 * Holds one submarine's saved state: lock and upgrade flags, per-attribute levels in
 * attributeList, and usage and auto-gold counters, plus unsaved run-time fields. Saving writes
 * version 8 with every saved field. Loading reads fields in version blocks 1 to 8, so a save from
 * an earlier version leaves the newer fields at their defaults. GetCurLevel and AttribLevelUp read
 * and raise levels in attributeList by key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class SubmarineAttrib : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
        // When a saved field is added, raise this number and add a matching block in the
        // constructor, so older saves skip the new key.
        info.AddValue("version", 8);
        info.AddValue("ACTID", activeId);
        info.AddValue("ULKD", upgradingLocked);
        info.AddValue("ULTI", upgradeLockedTime);
        info.AddValue("ULHR", upgradingLockedHour);
        info.AddValue("USGN", upgradingSignalled);
        info.AddValue("ATTBLI", attributeList);
        info.AddValue("NAEME", name);
        info.AddValue("UNFOREVE", unlockedForever);
        info.AddValue("DICOED", discountType);
        info.AddValue("USDTE", useDaysLocked);
        info.AddValue("LUDTTME", lastUpdateTime);
        info.AddValue("USTIODY", useDayPassCount);
        info.AddValue("SBAFIDSCES", sbAddition);
        info.AddValue("SBAUDPT", sbAuto);
        info.AddValue("SBAUEDTTAY", sbAutoEffectDays);
        info.AddValue("SBAGGLDTDY", sbAutoGetGoldDays);
        info.AddValue("SBAGGTOTLS", sbAutoGetTotalGoldSec);
    }

    public SubmarineAttrib()
    {
    }

    protected SubmarineAttrib(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");
            if (val >= 1)
            {
                activeId = (ObscuredBool)info.GetBoolean("ACTID");
                upgradingLocked = (ObscuredBool)info.GetBoolean("ULKD");
                upgradeLockedTime = info.GetDateTime("ULTI");
                upgradingLockedHour = (ObscuredFloat)info.GetSingle("ULHR");
                upgradingSignalled = (ObscuredBool)info.GetBoolean("USGN");
                // attributeList.GetType() works here because field initializers run before this
                // constructor body, so the field already holds an empty Dictionary; the loaded
                // dictionary then replaces it.
                attributeList = (Dictionary<string, SeInt>)info.GetValue("ATTBLI", attributeList.GetType());
            }
            if (val >= 2)
            {
                name = info.GetString("NAEME");
            }
            if (val >= 3)
            {
                unlockedForever = (ObscuredBool)info.GetBoolean("UNFOREVE");
            }
            if (val >= 4)
            {
                discountType = (ObscuredInt)info.GetInt32("DICOED");
                useDaysLocked = (ObscuredFloat)info.GetSingle("USDTE");
            }

            if (val >= 5)
            {
                lastUpdateTime = info.GetDateTime("LUDTTME");
                useDayPassCount = (ObscuredFloat)info.GetSingle("USTIODY");
            }

            if (val >= 6)
            {
                sbAddition = (ObscuredFloat)((info.GetSingle("SBAFIDSCES")));
            }

            if (val >= 7)
            {
                sbAuto = (ObscuredInt)info.GetInt32("SBAUDPT");
            }

            if (val >= 8)
            {
                // Version 8 added these three auto-gold fields together, so a version 7 save
                // leaves all three at 0.
                sbAutoEffectDays = (ObscuredFloat)((info.GetSingle("SBAUEDTTAY")));
                sbAutoGetGoldDays = (ObscuredInt)info.GetInt32("SBAGGLDTDY");
                sbAutoGetTotalGoldSec = (ObscuredInt)info.GetInt32("SBAGGTOTLS");
            }
        }
        catch (Exception e)
        {
            // Logged and rethrown, so a damaged record stops the whole load.
            Debug.LogError("Load SubmarineAttrib exception:" + e);
            throw;
        }
    }

    /// <summary>
    /// Returns the stored level for id. When the key is missing, it logs an error and returns 0, so
    /// a missing attribute looks the same as level 0 to the caller.
    /// </summary>
    public int GetCurLevel(string id)
    {
        if (attributeList.ContainsKey(id))
        {
            return attributeList[id].SEVal;
        }
        else
        {
            Debug.LogError("Can not find the attribute of" + id);
        }

        return 0;
    }

    /// <summary>
    /// Increments the SeInt held in the dictionary directly, since entries are references. An
    /// unknown id is only logged and no entry is added, so a level can be raised only if its key
    /// already exists.
    /// </summary>
    public void AttribLevelUp(string id)
    {
        if (attributeList.ContainsKey(id))
        {
            attributeList[id].SEVal++;
        }
        else
        {
            Debug.LogError("Can not find the attribute of" + id);
        }
    }

    public ObscuredBool activeId;

    public ObscuredBool upgradingLocked;
    public DateTime upgradeLockedTime;
    public ObscuredFloat upgradingLockedHour;
    public ObscuredBool upgradingSignalled;

    public Dictionary<string, SeInt> attributeList = new Dictionary<string, SeInt>();

    public string name;

    public ObscuredBool unlockedForever;

    public ObscuredInt discountType;
    public ObscuredFloat useDaysLocked;

    /// <summary>
    /// This field is not saved, so it is 0 after every load; sampleValue likewise keeps its
    /// initializer.
    /// </summary>
    public ObscuredInt foreverVIPReward = 0;

    public ObscuredFloat useDayPassCount;
    /// <summary>
    /// Starts as default(DateTime), and a save from before version 5 keeps that value on load.
    /// </summary>
    public DateTime lastUpdateTime = new DateTime();

    public ObscuredShort sampleValue = 2443;

    public ObscuredFloat sbAddition;

    public ObscuredInt sbAuto;
    public ObscuredFloat sbAutoEffectDays;
    public ObscuredInt sbAutoGetGoldDays;
    public ObscuredInt sbAutoGetTotalGoldSec;

    // Use, upgrade and report state of the current run; not saved.
    public ObscuredBool Open;
    public ObscuredBool Unlock;
    public bool isSelected;
    public bool m_ShopUnlock;
    public ObscuredFloat Refresh_Use_Time;
    public ObscuredFloat SubmarineValue;
    public ObscuredInt Last_Count;
    public ObscuredInt CurSubmarineUpLevel;
    public ObscuredInt UpLevel;
    public ObscuredInt OnlineSeconds;
    public ObscuredInt SpRateBonusLevel;
    public ObscuredInt SubRateBonusLevel;
    public ObscuredInt mUpgradeTimes;
    public ObscuredInt _boatLevel;
}
