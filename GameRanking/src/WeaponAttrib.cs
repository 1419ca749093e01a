/*
 * Holds one weapon's level-exceed values, saved as version 2. Version 1 saves stored only
 * levelExceed, so loading one of them leaves the channel id and the three further levels at their
 * initial 0.
 */
using UnityEngine;

using System;
using System.Runtime.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class WeaponAttrib : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
		// All five values are written under the current version, while the constructor reads them
		// in two version blocks.
		info.AddValue("version", 2);
        info.AddValue("LEE", levelExceed);
        info.AddValue("LECI", levelExceedChannalId);
        info.AddValue("LEE2", level2Exceed);
        info.AddValue("LEE3", level3Exceed);
        info.AddValue("LEE4", level4Exceed);
    }

    public WeaponAttrib()
    {
    }

    protected WeaponAttrib(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");

            if (val >= 1)
            {
                levelExceed = (ObscuredInt)info.GetInt32("LEE");
            }

            if (val >= 2)
            {
                levelExceedChannalId = (ObscuredInt)info.GetInt32("LECI");
                level2Exceed = (ObscuredInt)info.GetInt32("LEE2");
                level3Exceed = (ObscuredInt)info.GetInt32("LEE3");
                level4Exceed = (ObscuredInt)info.GetInt32("LEE4");
            }
        }
        catch(Exception e)
        {
            Debug.LogError("Load WeaponAttrib exception:" + e);
            // Logged and rethrown, so the caller sees the failure instead of a partly loaded
            // object.
            throw;
        }
    }

    public ObscuredInt levelExceed = 0;

    public ObscuredInt levelExceedChannalId = 0;
    public ObscuredInt level2Exceed = 0;
    public ObscuredInt level3Exceed = 0;
    public ObscuredInt level4Exceed = 0;
}
