/*
 * Holds plain data classes that carry game configuration rows, plus two Unity components. The data
 * classes are almost all bare fields; SubmarineBaseData adds a lookup that falls back to an empty
 * object when an id is missing. GameObjectCache pools GameObjects, reusing inactive ones and
 * instantiating from a prefab otherwise. LightningCreate draws a jagged, textured strip mesh from
 * a start point to a target fish. It rebuilds the mesh in a coroutine on a timer until either end
 * is gone, and learns that a fish is gone through that fish's destroy callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
//登录签到
public class LoginRewardData
{
    public string key;
    public string type;
    public string DayFlag;
    public string nextDayFlag;
    public string _value;
    public string _picture;
    public string _rewardStr;
}

public class EnergyTaskData
{
    public int id;
    public int type;
    public float value;
    public float awardValue;
    public int ageward;
    public int target;
    public int _limitLevel;
    public float _backEatRatio;
    public float _fireTimes;
    public int _awardLimit;
    public int _useRatio;
}

public class EnergyAwardData
{
    public TypeKaPai type;
    public float score;
    public float awardScore;
    public float _probability;
}

/// <summary>
/// Groups energy task rows, award rows and a string-to-int map; all three collections start empty,
/// never null, so they can be filled and iterated without null checks.
/// </summary>
public class EnergyData
{
    public List<EnergyTaskData> tasks = new List<EnergyTaskData>();
    public List<EnergyAwardData> awards = new List<EnergyAwardData>();

    public Dictionary<string, int> vipconfigs = new Dictionary<string, int>();
}

//==============================================
// 选择场景
//==============================================
[Serializable]
public class SelectScenseData
{
    public string ID;
    public string Name;
    public string LevelScene;
    public string MapImage;
    public bool CanPlay;
    public string NeedPlayerLv;
    public string NeedPlayerName;
    public string Desc;
    public string _spriteName;
    public string _buttonName;
    public bool _isLock;
    public string _lock_spriteName;
    public string _unlock_spriteName;
}
public class HaiDaoChuanAchieveData
{
    public int light;
    public int speedLv;
    public int score;
    public int radiusLv;
    public int traceEat;
    public int waveLv;
    public int bulletTypeLv;
    public int bombLv;
    public int _getGoldMin;
    public int _getGoldMax;
    public int _getDiamondMin;
    public int _getDiamondMax;
    public int _getWoodMin;
    public int _getWoodMax;
    public int _getFeMin;
    public int _getFeMax;
}
public class HaiDaoChuanData
{
    public int speedLevel;			//航速
    public int searchRadiusLevel;	//探测半径
    public int waveRange;	        //推送范围
    public int specialLevel;		//特殊子弹

    public bool Levelup(int a, int b)
    {
        return true;
    }
    public int ExpProNeed;
    public int GoldProNeed;
    public int _getScoreMax;
    public int Gold;
}
public class AreaData
{
    public int ID;
    public string Name;
    public string Cost;
    public string CostScore;
    public string Desc;
    public bool LockedView;

    public string _value;
    public string _textureName;
    public string _serverState;
    public bool _isOpen;
};
//射速等级
[Serializable]
public class FireSpeedData
{
    public float interval;
    public int SpeedFactor1;
    public int bombLv;
    public int trackLv;
    public int gunLv;
    public int chaosLv;
    public int plasmaLv;
    public int freezeLv;
    public float _multipleRatio;
    public int _spendOnce;
    public int _spendOnceTimes;
    public int _spendMany;
    public int _spendManyTimes;
    public int _fireAllTime;
    public int m_UnlockLevel;
    public int _initialCount;
};

//冲锋期数据
[Serializable]
public class ChongFengExData
{
    public int startAddCost;	//开始增加的费用
    public int startAddTime;	//开始增加的费用时间
    public int addCost;			//增加的费用
    public int addTime;			//增加的晶币时间
    public int attackTime;		//攻击时间
    public int restTime;		//休息时间
    public int chargeNumber;	//试用子弹数量
    public int charging;		//charging阶段余量数值
    public int addScore;		//奖励的分数
    public float extTimePer;	//推送波时间的概率
    public int addExTime;		//推送波秒数
    public int minAutoShootCount;//最少约弹个数
    public int _spendOnce;
    public int _spendOnceTimes;
    public int _spendMany;
    public int _spendManyTimes;
    public int _getGoldMax;
    public int _getGoldMaxRange;
    public int _fistUseRatio;
    public int _normalUseRatio;
    public int m_UnlockLevel;
    public float _backEatRatio;
    public int _initialCount;
    public int _runAllTime;
}
// VIP
public class VipLevelData
{
    public int rechargeNumber;
    public int robotNumber;
    public int fishSpaceRate;
    public string nextLevelCost;
    public int presentGolds;
    public int presentDiamond;
    public string vipGift;
};
//漂流瓶参数
public class BottleAttribData
{
    public int bscoreLow;
    public int bscoreHigh;
    public float rateLeft;
    public int bNumLow;
    public int bNumHigh;

    public int _number;
    public int _recharge;
    public float _probability;
    public int _cd;
    public int sendDropLuckyValue;
    public int mContinuousDays;
};
public class BottleControlData
{
    public int waitShowLow;
    public int waitShowHigh;
    public int standLow;
    public int standHigh;
    public int deleryShowLow;
    public int deleryShowHigh;
    public float windRunMinLow;
    public float windRunMinHigh;
    public int newWaveLow;
    public float newWaveTimeLow;
    public float newWaveTimeHigh;
    public int newWaveProbLow;
    public int _minExtGold;
    public int _maxExtGold;
    public int _minExtDiamond;
    public int _maxExtDiamond;
    public float _minLeaveDiamnondRatio;
    public float _maxLeaveDiamonderRatio;
    public int _healthValue;
    public float _eatHurtPoint;
    public float _sendHurtPoint;
    public int _moneyToGold;
    public float mRewardRatio;
};

//武器相关
// 子弹属性
[Serializable]
public class BulletAttrib
{
    public BulletType type;
    public float damage;
    public float speed;
    public int life;
    public float impulse;
    public int maxLockNum;
    public int costEnergy;
    public float _bulletRadius;
    public float _fishNetRadius;
    public int _echoCount;
    public int _hitMax;
    public int _throughCount;
};

public class FishBookStarData
{
    public int star;
    public int count;
    public int reward;
};

public class FishBookData
{
    public string ID;
    public string Name;
    public string Icon;
    public string Desc;
    /// <summary>
    /// Starts empty, so a fish with no star rows yields an empty list rather than null.
    /// </summary>
    public List<FishBookStarData> stars = new List<FishBookStarData>();
};
//==================================================
// GoldStack
//==================================================
[Serializable]
public class GoldStackData
{
    public float multiBound;					//底注倍数边界
    /// <summary>
    /// Unity's serializer does not store Dictionary fields, so despite [Serializable] this map and
    /// _goldStackNumDict are not kept by Unity serialization.
    /// </summary>
    public Dictionary<int, int> gunLvIdx = new Dictionary<int, int>();//gun对应的底注idx
    public float _time;
    public Dictionary<int, int> _goldStackNumDict = new Dictionary<int, int>();
};

//分享有礼数据
public class ShareRewardData
{
    public int addScore;
    public int energyTaskScore;
    public int addItem;
    public int energyTaskIndex;
    public int _goldNum;
    public int _diamondNum;
    public int _needGoodFriend;
    public int _needNormalFriend;
    public int type;
    public int condtype;
};
//=====================================================
//潜艇属性定义
//=====================================================

  [System.Serializable]
    public class SubmarineProperty
    {
        [Serializable]
        public class PropertyValue
        {
            public int Flag;
            public string TypeValue;
            public float Value;
            public int ChargeType;
            public int Cost;
            public float Time;
            public int _level;
            public string mUpgradeSucceedTip;
            public int mUnlockLevel;
            public float mProbability;
            public float numMax;   // top crit multiple (SubBullet); no config sets it
        }

        public string ID;
        public string SubMarineID;
        public string SubMarineLv;
        /// <summary>
        /// Keyed by int and created empty; like every Dictionary here, Unity serialization does not
        /// store it even though the class is [Serializable].
        /// </summary>
        public Dictionary<int, PropertyValue> property = new Dictionary<int, PropertyValue>();
        public string _propertyshowName;
        public string _tip;
    };

    //==============================================
    // 潜艇 基础数据
    //==============================================
    public class SubmarineBaseData
    {
        public string ID;
        public string Name;
        public string NetName;
        public int FirePoint;
        public int KapaiIndex; // 对应卡牌的位置
        public float Scale;
        public float OpenCost;
        public List<string> PartFile = new List<string>();
        /// <summary>
        /// Keyed by property id and read through GetSubmarineProperty.
        /// </summary>
        public Dictionary<string, SubmarineProperty> propertys = new Dictionary<string, SubmarineProperty>();


        /// <summary>
        /// On a missing id this logs an error and returns a new empty SubmarineProperty that is not
        /// stored. Callers therefore always get a non-null object with an empty property map, and
        /// any change they make to it is lost.
        /// </summary>
        public SubmarineProperty GetSubmarineProperty(string id)
        {
            if (propertys.ContainsKey(id))
            {
                return propertys[id];
            }
            Debug.LogError("SubmarineBaseData: Can not find the property of " + id);
            return new SubmarineProperty();
        }
        public string _submarinepicName;
        public int mHireExpense;
        public int mBuyExpense;
        public float mRentTime;
        public float runSpeed;
        public List<string> _propertyNameList = new List<string>();
        public string m_SubmarineTip;
    };

    [System.Serializable]
    public class SubmarineExtData
    {
        public int resetTime;
        public int chargeCount;
        public int rechargeTime;
        public int Spention_Start_Count;
        public int _idgold_mustsend;
        public int _idexchangeratio;
    };

//武器相关

    public class WeaponProp
    {
        public float shootInterval;
        public int type;
        public int lockingFishCount;
        public float score;
        public float trackingMult;
        public int bulletType;      //子弹类型  0为激光 ，1为鱼雷
        public int energyCost;
        /// <summary>
        /// Maps string ids to per-level rows; starts empty.
        /// </summary>
        public Dictionary<string, WeaponPropExt02> propID = new Dictionary<string, WeaponPropExt02>();
        public float _exp;
        public int cost;
        public int _maxHit;
        public float _ratio;
        public int minRatio;
        public int maxRatio;
    };

    public class WeaponPropExt
    {
        public WeaponType type;
        public string lvPropString;
    };

    /// <summary>
    /// Per-level weapon property row; WeaponProp.propID maps string keys to these.
    /// </summary>
    public class WeaponPropExt02
    {
        [Serializable]
        public class PropertyValue
        {
            public int Flag;
            public string TypeValue;
            public float Value;
            public int ChargeType;
            public int Cost;
            public float Time;
            public int _level;
            public string propertyBrief;
            public int level;
            public float probSuccess;
        }

        public string ID;
        public string WeaponID;
        public string WeaponLv;
        public string LvPropString;
        public Dictionary<int, PropertyValue> Propertys = new Dictionary<int, PropertyValue>();
        public string _propShowName;
        public string buyYellowGold;
    }
//==================================================
// 特效Cache
//==================================================
public class GameObjectCache : MonoBehaviour
{
    /// <summary>
    /// Every object the cache has created; an object counts as free while it is inactive, so
    /// callers release one by deactivating it.
    /// </summary>
    public List<GameObject> bullets = new List<GameObject>();

    /// <summary>
    /// Returns the first inactive pooled object, otherwise a fresh copy of prefab that is added to
    /// the pool. The prefab is not compared on reuse, so one cache should hold one kind of object.
    /// The object is returned as found, not activated; a caller that leaves it inactive gets the
    /// same object on the next call.
    /// </summary>
    public GameObject returnBullet(GameObject prefab)
    {
        GameObject ret = null;

        for (int i = 0; i < bullets.Count; i++)
        {
            if (!bullets[i].gameObject.activeSelf)
            {
                ret = bullets[i];
                break;
            }
        }

        if (ret == null)
        {
            ret = GameObject.Instantiate(prefab) as GameObject;
            bullets.Add(ret);
        }

        return ret;
    }

    //===================================================
    public void ClearCache()
    {
        // Destroys every pooled object, including active ones still in use, and then empties the
        // list so later calls instantiate again.
        for (int i = 0; i < bullets.Count; i++)
        {
            GameObject.Destroy(bullets[i]);
        }

        bullets.Clear();
    }
}

//===================================================================
//===================================================================
public class LightningCreate : MonoBehaviour
{
    //===================================================================
    //===================================================================


    //可动态更改参数
    public float width;
    /// <summary>
    /// When set, the strip starts here instead of at m_FishAttrib1; each Init overload sets exactly
    /// one of the two.
    /// </summary>
    public Transform startTransform;
    /// <summary>
    /// Upper bound of the random jitter before it is divided by 10: the default 20 shifts each
    /// point by 0 to 2 units on x and on y.
    /// </summary>
    public float zigzagness = 20f;
    /// <summary>
    /// Length of one step; the distance between the ends divided by this gives the step count, so
    /// it must be positive.
    /// </summary>
    public float lightningrate;
    /// <summary>
    /// Seconds between mesh rebuilds; each rebuild draws new jitter, which makes the bolt flicker.
    /// </summary>
    public float lightningSpeed = 0.1f;

    FishAttrib m_FishAttrib1;
    FishAttrib m_FishAttrib2;
    /// <summary>
    /// Holds the x length of half a step along the line, recomputed on each rebuild; initSpeed
    /// holds the matching y length.
    /// </summary>
    float gravityAcceleration;
    float initSpeed;
    MeshFilter meshFilter;
    Mesh mesh;
    Vector3[] verticles;
    Vector3[] segments;
    int segmentNum;
    /// <summary>
    /// Vertex count; 6 is used only by AllocData, and DrawLightning then resets it to twice the
    /// step count plus 2.
    /// </summary>
    public int segmentCount = 6;
    /// <summary>
    /// Lets AllocData run only once, whichever of Start or Init reaches it first.
    /// </summary>
    bool isInited;
    bool isDrawing;
    void AllocMem()
    {
        AllocData();
    }
    //===================================================================
    //鱼打鱼，FromFish1->TargetFish2 (FromFish1死亡，会从FromFish2事件列表中移除本闪电）
    public void Init(Transform FromFish1, FishAttrib TargetFish2)
    {
        startTransform = FromFish1;
        m_FishAttrib2 = TargetFish2;
        m_FishAttrib1 = null;
        m_FishAttrib2.AddFishDestroyCallback(OnFishDestroy);
        _Init();
    }

    /// <summary>
    /// Fish-to-fish form; when both arguments are the same fish, the callback is added only once,
    /// so one destruction does not fire it twice.
    /// </summary>
    public void Init(FishAttrib FromFish1, FishAttrib TargetFish2)
    {
        m_FishAttrib1 = FromFish1;
        m_FishAttrib2 = TargetFish2;
        startTransform = null;
        FromFish1.AddFishDestroyCallback(OnFishDestroy);
        if (FromFish1 != TargetFish2)
        {
            m_FishAttrib2.AddFishDestroyCallback(OnFishDestroy);
        }
        _Init();
    }

    /// <summary>
    /// AllocData must run before the coroutine starts, because DrawLightning writes into the mesh
    /// that AllocData fetches.
    /// </summary>
    void _Init()
    {
        AllocData();
        isDrawing = true;
        // 这里开始执行闪电的流程
        StartCoroutine(DrawLightning());
    }

    /// <summary>
    /// Clears whichever end matches; DrawLightning sees the null on its next pass and stops,
    /// leaving the last drawn mesh in place.
    /// </summary>
    void OnFishDestroy(FishAttrib attrib)
    {
        if (m_FishAttrib1 == attrib)
        {
            m_FishAttrib1 = null;
        }
        if (m_FishAttrib2 == attrib)
        {
            m_FishAttrib2 = null;
        }
    }
    //===================================================================
    void DisableProcess()
    {
        RemoveFishDestroyCallback();
        //一点要停止协同，怕错误遗留
        isDrawing = false;
        m_FishAttrib1 = null;
        m_FishAttrib2 = null;
        startTransform = null;
    }

    /// <summary>
    /// When an enabled component is destroyed, Unity runs OnDisable first, which has already
    /// cleared the references, so this then finds nothing to remove.
    /// </summary>
    void DestroyProcess()
    {
        RemoveFishDestroyCallback();
    }

    /// <summary>
    /// Skips ends that OnFishDestroy already nulled; that fish is being destroyed anyway.
    /// </summary>
    void RemoveFishDestroyCallback()
    {
        if (m_FishAttrib1 != null)
        {
            m_FishAttrib1.RemoveFishDestroyCallback(OnFishDestroy);
        }
        if (m_FishAttrib2 != null)
        {
            m_FishAttrib2.RemoveFishDestroyCallback(OnFishDestroy);
        }
    }

    /// <summary>
    /// Needs a MeshFilter on the same GameObject. Reading meshFilter.mesh gives this component its
    /// own mesh instance, and MarkDynamic hints that it will be rewritten often. The arrays sized
    /// here are replaced on each DrawLightning pass.
    /// </summary>
    void AllocData()
    {
        if (isInited) return;

        meshFilter = this.GetComponent<MeshFilter>();
        mesh = meshFilter.mesh;
        mesh.MarkDynamic();
        verticles = new Vector3[segmentCount];
        segmentNum = segmentCount - 2;
        segments = new Vector3[segmentNum];

        isInited = true;
    }
    //===================================================================

    void OnEnable()
    {
    }
    /// <summary>
    /// Each pass checks both ends, rebuilds vertices, triangles and UVs for the current positions,
    /// then waits lightningSpeed seconds; it exits as soon as an end is missing or isDrawing is
    /// false.
    /// </summary>
    IEnumerator DrawLightning()
    {
        // Largest step count so far; the count can grow but never shrinks, so ends that move
        // closer keep the finer subdivision.
        int segment0segmentNum = 0;
        while (isDrawing)
        {
            if (m_FishAttrib1 == null && startTransform == null) break;
            if (m_FishAttrib2 == null) break;

            Transform from;
            if (startTransform == null)
            {
                from = m_FishAttrib1.m_transform;
            }
            else
            {
                from = startTransform;
            }
            Transform to = m_FishAttrib2.m_transform;


            Vector3 fromPos = from.position;
            // Both ends are put at the same z, so the distance and angle are measured in the x-y
            // plane only.
            fromPos.z = 20;
            Vector3 toPos = to.position;
            toPos.z = 20;

            // For ends 50 apart and lightningrate 10 this gives 5 steps; any result under 2 is
            // raised to 2.
            int newSegmentNum = (int)(Vector3.Distance(fromPos, toPos) / lightningrate);

            if (newSegmentNum < 2)
            {
                newSegmentNum = 2;
            }

            if (segment0segmentNum > newSegmentNum)
            {
                newSegmentNum = segment0segmentNum;
            }

            segment0segmentNum = newSegmentNum;
            // 5 steps give 12 vertices, an edge pair for each of 6 points along the line, and
            // segmentNum 10, which is also the triangle count.
            segmentCount = newSegmentNum * 2 + 2;
            verticles = new Vector3[segmentCount];
            segmentNum = segmentCount - 2;
            segments = new Vector3[segmentNum];

            // Vector3.Angle returns 0 to 180 degrees; flipping the sign when the target is lower
            // gives a signed direction, for example -90 for straight down.
            float angle = Vector3.Angle(new Vector3(1, 0, 0), toPos - fromPos);
            if (toPos.y < fromPos.y)
            {
                angle = -angle;
            }
            // m and n are the sine and cosine of that direction, so (m, -n) is a unit vector
            // perpendicular to the line; the two edges are offset by width along it.
            float m = Mathf.Sin(angle / 360 * 2 * Mathf.PI);
            float n = Mathf.Cos(angle / 360 * 2 * Mathf.PI);
            Vector3 lineVector = toPos - fromPos;

            // Points are placed at 2*i of these half steps, so with segmentNum 10, point 5 lands
            // at 10/10 of the line, on the target.
            gravityAcceleration = lineVector.x / segmentNum;
            initSpeed = lineVector.y / segmentNum;
            for (int i = 0; i < segments.Length; i++)
            {
                // Every point gets jitter, the first and last included, so the bolt's ends can sit
                // up to zigzagness/10 off the exact positions.
                float add = UnityEngine.Random.Range(0f, zigzagness) / 10;
                float add2 = UnityEngine.Random.Range(0f, zigzagness) / 10;
                segments[i] = new Vector3(2 * i * gravityAcceleration + add, 2 * i * initSpeed + add2, 20);
            }

            int[] tri = new int[segmentNum * 3];
            //先把坐标连起来
            for (int i = 0; i < verticles.Length; i++)
            {
                // Even vertices lie on one edge and odd vertices on the other edge of the same
                // point, all at z 0, so vertex pair k belongs to point k.
                if (i % 2 == 0)
                {
                    verticles[i] = new Vector3(fromPos.x + segments[i / 2].x + width * m, fromPos.y + segments[i / 2].y - width * n, 0);
                }
                else
                {
                    verticles[i] = new Vector3(fromPos.x + segments[(i - 1) / 2].x - width * m, fromPos.y + segments[(i - 1) / 2].y + width * n, 0);
                }
            }
            mesh.vertices = verticles;

            for (int i = 0, count = segmentNum; i < count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Even triangles use (i, i+1, i+2) and odd ones (i+2, i+1, i); reversing every
                    // other triangle keeps one winding along the strip. The largest index,
                    // segmentNum+1, is the last vertex.
                    if (i % 2 == 0)
                    {
                        tri[3 * i + j] = i + j;
                    }
                    else
                    {
                        tri[3 * i + j] = i + 2 - j;
                    }
                }
            }

            Vector2[] textureUVs = new Vector2[verticles.Length];
            for (int i = 0; i < textureUVs.Length; i++)
            {
                // UVs cycle every 4 vertices: v runs across the width, and u alternates 0 and 1
                // between consecutive points, so the texture stretches over one step and is
                // mirrored over the next.
                int index = i % 4;
                switch (index)
                {
                    case 0:
                        textureUVs[i] = new Vector2(0, 0);
                        break;
                    case 1:
                        textureUVs[i] = new Vector2(0, 1);
                        break;
                    case 2:
                        textureUVs[i] = new Vector2(1, 0);
                        break;
                    case 3:
                        textureUVs[i] = new Vector2(1, 1);
                        break;
                }
            }

            // Vertices are set before triangles. Because the vertex count only grows, the old
            // triangles stay in range of the new vertices, and the new triangles find their
            // vertices already present.
            mesh.uv = textureUVs;
            mesh.triangles = tri;

            yield return new WaitForSeconds(lightningSpeed);
        }
    }

    //===================================================================
    //===================================================================
    void Start()
    {
        // Also makes sure the mesh is set up when Init is never called; the isInited guard makes a
        // second call harmless.
        AllocMem();
    }

    void OnDisable()
    {
        // Unhooks the fish callbacks and ends the drawing loop whenever the component or its
        // GameObject is disabled.
        DisableProcess();
    }

    void OnDestroy()
    {
        DestroyProcess();
    }
}
