/*
 * Stores one ranking entry and saves it through ISerializable as version 3. The loading
 * constructor reads each block only if the saved version reached it, so older saves leave later
 * fields at their defaults. For example, a version 2 record loads with
 * rankingUseBusCloudCapPointTime set to 0.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class RankUser : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
        // When a saved field is added, raise this number and add a matching version block in the
        // constructor; otherwise older saves would be read for a key they lack.
        info.AddValue("version", 3);
        info.AddValue("ID", id);
        info.AddValue("NINM", nickName);
        info.AddValue("STNM", stationName);
        info.AddValue("CINM", channalId);
        info.AddValue("RANBER", rankNumber);
        info.AddValue("RAVAE", rankValue);
        info.AddValue("GNNB", genderNumber);
        info.AddValue("DINM", dataNumber);
        info.AddValue("RNMEA", rankName);
        info.AddValue("RCEDVEE", rankingCurValue);
        info.AddValue("RUSBCCAP", rankingUseBusCloudCapPointTime);
    }

    public RankUser()
    {
    }

    /// <summary>
    /// A missing key or a wrong type inside a read block is logged and rethrown, which fails the
    /// whole load.
    /// </summary>
    protected RankUser(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");
            if (val >= 1)
            {
                id = (ObscuredInt)info.GetInt32("ID");
                nickName = info.GetString("NINM");
                stationName = info.GetString("STNM");
                channalId = info.GetString("CINM");

                rankNumber = (ObscuredInt)info.GetInt32("RANBER");
                rankValue = (ObscuredInt)info.GetInt32("RAVAE");
                genderNumber = (ObscuredInt)info.GetInt32("GNNB");
           
                dataNumber = (ObscuredInt)info.GetInt32("DINM");

                rankName = info.GetString("RNMEA");
            }
            if (val >= 2)
            {
                // Version 1 saves skip this block, so rankingCurValue stays 0 for them.
                rankingCurValue = (ObscuredFloat)((info.GetSingle("RCEDVEE")))  ;
            }
            if (val >= 3)
            {
                rankingUseBusCloudCapPointTime = (ObscuredInt)info.GetInt32("RUSBCCAP");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load RankUser exception:" + e);
            throw;
        }
    }

    public ObscuredInt id;

    public string nickName;

    public string stationName;

    public string rankName;

    public string channalId;

    /// <summary>
    /// GetObjectData does not write this field, so a loaded object keeps its initializer value. The
    /// same holds for reservedValue, reservedShort, sampleValue2 and reservedValue2.
    /// </summary>
    public ObscuredInt sampleValue = 2932;

    public ObscuredInt rankNumber;
    public ObscuredInt rankValue;
    public ObscuredInt dataNumber;

    public ObscuredInt genderNumber;

    public ObscuredInt reservedValue = 0;

    public ObscuredShort reservedShort = 0;

    public ObscuredInt sampleValue2 = 234;

    public ObscuredFloat rankingCurValue;

    public ObscuredInt rankingUseBusCloudCapPointTime;

    public ObscuredInt reservedValue2 = 0;

    // Filled from the server rank lists by NetLogic; not saved.
    public ObscuredFloat RedValue;
    public ObscuredFloat Lottery;
    public ObscuredInt IsReward;
    public ObscuredInt FishRednum;
    public ObscuredInt FireCount;
    public ObscuredInt FishSkillCount;
    public ObscuredInt RangFire;
    public ObscuredInt FireFishCount;
}
