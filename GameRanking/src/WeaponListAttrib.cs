/*
 * Saves and loads one turret entry: its type, unlock mode, unlock time, countdown hours and last
 * purchase stamp. This is done through ISerializable with a version number, now 2. Version 1 saves
 * fill everything except UsedTime, which version 2 adds under its own key.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 炮台存储类
/// </summary>
[Serializable]
public class WeaponListAttrib : ISerializable
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public WeaponType weaponType;
    /// <summary>
    /// 解除锁定的方式，默认Nona，不锁定
    /// </summary>
    public ObscuredInt UnlockMode = (ObscuredInt)0;
    /// <summary>
    /// 解除道具的时间
    /// </summary>
    public System.DateTime UnlockTime;
    /// <summary>
    /// 倒计时小时数
    /// </summary>
    public ObscuredFloat UnlockHours;

    //上次购买的时间戳
    public ObscuredFloat UsedTime;

    public WeaponListAttrib()
    {
    }

    /// <summary>
    /// 对道具进行
    /// </summary>
    /// <param name="info">序列化信息</param>
    /// <param name="context">内容结构</param>
    protected WeaponListAttrib(SerializationInfo info, StreamingContext context)
    {
        try
        {
            int version = info.GetInt32("version");

            if (version >= 1)
            {
                // GetType is called on the unassigned field to get the target type. This works
                // only while weaponType cannot be null, as with a value type.
                weaponType = (WeaponType)info.GetValue("WETP", weaponType.GetType());
                UnlockMode = (ObscuredInt)info.GetInt32("UNMDE");
                // Saves written under "UNTIMM" come back as a DateTime. A missing key throws, and
                // the catch below logs the exception and rethrows it.
                UnlockTime = (System.DateTime)info.GetValue("UNTIMM", UnlockTime.GetType());
                UnlockHours = (ObscuredFloat)info.GetSingle("ULTIHOU");
            }
            if (version >= 2)
            {
                // Saves written as version 1 leave UsedTime at 0.
                UsedTime = (ObscuredFloat)info.GetSingle("WLAUEDTME");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load WeaponListAttrib exception:" + e);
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
        // The version written here must match the highest block the constructor reads. All five
        // keys are written on each call.
        info.AddValue("version", 2);
        info.AddValue("WETP", this.weaponType);
        info.AddValue("UNMDE", this.UnlockMode);
        info.AddValue("UNTIMM", this.UnlockTime);
        info.AddValue("ULTIHOU", this.UnlockHours);
        info.AddValue("WLAUEDTME", this.UsedTime);
    }
}
