/*
 * Wraps one obscured integer in a reference type with its own versioned save format. As a result,
 * callers holding it in a dictionary can change SEVal in place.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class SeInt : ISerializable
{
    /// <summary>
    /// There is no parameterless constructor; instances come from this constructor or from
    /// deserialization.
    /// </summary>
    public SeInt(int val)
    {
        SEVal = val;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
        info.AddValue("version", 1);
        info.AddValue("SEVal", SEVal);
    }

    protected SeInt(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");
            if (val >= 1)
            {
                SEVal = (ObscuredInt)info.GetInt32("SEVal");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load SeInt exception:" + e);
            throw;
        }
    }

    public ObscuredInt SEVal;
}
