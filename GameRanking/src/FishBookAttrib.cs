/*
 * Holds four anti-cheat obscured values and saves them through ISerializable under short keys with
 * a version number. The serialization constructor reads them back only when the saved version is
 * at least 1.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class FishBookAttrib : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
        info.AddValue("version", 1);
        info.AddValue("CUST", rewardStep);
        info.AddValue("RED", ifNew);
        info.AddValue("CKNU", checkNum);
        info.AddValue("DNE", done);
    }

    public FishBookAttrib()
    {
    }

    /// <summary>
    /// A missing key or a type mismatch is logged and rethrown, so one damaged record fails the
    /// whole load instead of leaving the fields partly filled.
    /// </summary>
    protected FishBookAttrib(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");
            if (val >= 1)
            {
                rewardStep = (ObscuredInt)info.GetInt32("CUST");
                ifNew = (ObscuredBool)info.GetBoolean("RED");
                checkNum = (ObscuredInt)info.GetInt32("CKNU");
                done = (ObscuredBool)info.GetBoolean("DNE");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load FishBookAttrib exception:" + e);
            throw;
        }
    }

    public ObscuredInt rewardStep;

    public ObscuredBool ifNew;

    public ObscuredInt checkNum;

    public ObscuredBool done;
}
