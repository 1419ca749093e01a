using UnityEngine;

public enum MsgBoardBg
{
    MBT_Trans = 0,
    MBT_Solid = 1,
}

public enum MsgBoardPos
{
    MBP_Top = 0,
    MBP_Middle = 1,
    MBP_Botom = 2,
}

/// <summary>
/// Members have implicit values from 0 (NONE) to 4 (GiftBag). Inserting a member renumbers every
/// later one, including values already stored as numbers.
/// </summary>
[System.Serializable]
public enum MallType
{
    /// <summary>
    /// 没有
    /// </summary>
    NONE,
    /// <summary>
    /// 炮
    /// </summary>
    WEAPON,
    /// <summary>
    /// 金币
    /// </summary>
    GOLD,
    /// <summary>
    /// 钻石
    /// </summary>
    JEWEL,

    GiftBag,
}

public enum RankListType
{
    /// <summary>
    /// 没有
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 捕鱼榜
    /// </summary>
    _BUYUBANG = 1,
    /// <summary>
    /// 获利榜
    /// </summary>
    _HUOLIBANG = 2,
    /// <summary>
    /// 猎杀榜
    /// </summary>
    _LIESHABANG = 3,
    /// <summary>
    /// 达人榜
    /// </summary>
    _DARENBANG = 4,
}
