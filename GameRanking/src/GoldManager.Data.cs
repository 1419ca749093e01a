using UnityEngine;
using System.Collections.Generic;
using CyberCloud.ApplicationEntry;
using System;
using com.ralvimex.proxy;


[Serializable]
public class PropFlyData
{
    public GameObject m_Prop;
    public Transform m_Target;
    public Transform m_Tr_Point;
    public string _key;
    public float m_Interval;
    public float m_Time;
    public string[] m_PicNameList;
    public float m_UpHight;
    public List<GameObject> m_Props = new List<GameObject>();
    public float PropScale = 1f;   // scale of each flying prop
    public float offset;           // random spread of the spawn point on x and y
    public string namePrefix;      // handed to the prop's sprite animation
}

[Serializable]
public class FontData
{
    public string _key;
    public SoundEffect _sound_id = SoundEffect.SE_Sound_Cool;
}

[Serializable]
public class GoldScoreData
{
    public GameObject Prefab_score;
    public Transform Trans_Parent;
    public float _time;
    public Vector2 _flyOffset;
    public Vector2 _offset;
    public float Interval;
    public string _key;
    public List<GameObject> mList_Score = new List<GameObject>();
    public float ScoreScale = 1f;  // scale of the score bubble
    public Vector2 spriteSize;     // pixel size of each digit sprite
}

[Serializable]
public class FlyData
{
    /// <summary>
    /// Slows the horizontal speed, always against the direction of travel.
    /// </summary>
    public float accelerate_x = 0;
    /// <summary>
    /// Pulls downward; a larger value gives a higher launch and a steeper arc.
    /// </summary>
    public float accelerate_y = 0;
    /// <summary>
    /// Flight length in seconds; Gold divides by it, so it must not be zero.
    /// </summary>
    public float time = 1f;       //运动时间
    public float scaleMutiple;
    /// <summary>
    /// Must stay strictly between 0 and 1, or the coin scale calculation divides by zero.
    /// </summary>
    public float midPointProp;//大小最大值出现的运动比例 0-1
}

[Serializable]
public class BangZanCoolData
{
    public GameObject m_Prefab;
    public Transform Trans_Parent;
    public float m_Time;

    public FontData[] _KeyArr;
    public Vector2 Interval;

    public List<GameObject> mList_Fonts = new List<GameObject>();
    public float EffectScale = 1f; // scale of the praise effect

}
