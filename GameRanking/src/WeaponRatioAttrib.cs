/*
 * Saves and loads a turret's current and maximum ratio through ISerializable, under the keys
 * "CMARTI" and "UMARAT", at version 1.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class WeaponRatioAttrib : ISerializable
{
    /// <summary>
    /// 普通模式下，炮台不能升级属性(path)
    /// </summary>
    public ObscuredInt currentRatio;
    /// <summary>
    /// 上次升级开始时间(日期加入到次数里)
    /// </summary>
    public ObscuredInt maxRatio;

    public WeaponRatioAttrib()
    {
    }

    /// <summary>
    /// 反序列化构造函数
    /// </summary>
    /// <param name="info">序列化信息</param>
    /// <param name="context">内容结构</param>
    protected WeaponRatioAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");

            // A version 1 save is the only format so far. A new field needs its own version 2
            // block here.
            if (version >= 1)
            {
                currentRatio = (ObscuredInt)info.GetInt32("CMARTI");
                maxRatio = (ObscuredInt)info.GetInt32("UMARAT");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load WeaponRatioAttrib exception:" + e);
            throw;
        }
    }
    /// <summary>
    /// 这是成功保存的关键
    /// </summary>
    /// <param name="info">序列化信息</param>
    /// <param name="context">内容结构</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Raise this number together with any new key and its matching constructor block, or new
        // saves will not load the added value.
        info.AddValue("version", 1);
        info.AddValue("CMARTI", currentRatio);
        info.AddValue("UMARAT", maxRatio);
    }
}
