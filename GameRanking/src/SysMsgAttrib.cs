/*
 * Keeps system message progress: two last-seen ids, a list of strings to show and a current id. It
 * saves them under version 1 and reads them back only when the saved version is at least 1.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[Serializable]
public class SysMsgAttrib : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext varData)
    {
        info.AddValue("version", 1);

        info.AddValue("LASYMDI", lastSysMsgDataId);
        info.AddValue("LSSYMI", lastSysMsgId);
        info.AddValue("SYMSLI", sysMsgShowList);
        info.AddValue("CUSSMI", cusSysMsgShowId);
    }

    public SysMsgAttrib()
    {
    }

    protected SysMsgAttrib(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            int val = info.GetInt32("version");
            if (val >= 1)
            {
                lastSysMsgDataId = (ObscuredInt)info.GetInt32("LASYMDI");
                lastSysMsgId = (ObscuredInt)info.GetInt32("LSSYMI");
                // The list's type comes from the field initializer, which has run before this
                // body; the deserialized list then replaces the empty one.
                sysMsgShowList = (List<string>)info.GetValue("SYMSLI", sysMsgShowList.GetType());
                cusSysMsgShowId = (ObscuredInt)info.GetInt32("CUSSMI");
            }
        }
        catch(Exception e)
        {
            // Logged and rethrown, so a damaged record stops the whole load.
            Debug.LogError("Load SysMsgAttrib exception:" + e);
            throw;
        }
    }

    public ObscuredInt lastSysMsgDataId;

    public ObscuredInt lastSysMsgId;

    public List<string> sysMsgShowList = new List<string>();

    public ObscuredInt cusSysMsgShowId;
}
