/*
 * Holds the shared behaviour of a player submarine: stats loaded from data tables, a timed cycle
 * of normal fire then energy gun, gold-paid shots from a reusable bullet pool, and a daily usage
 * limit counted each second. Init caches the transform, player and layers and marks the object
 * ready. Reset and Refresh pull the stat values at their current levels and read the in-use flag.
 * Subclasses run SubFire each frame and supply _Fire, which ends in DoFire. SubmarineManager sets
 * StateMultiple through AddState, and DoFire passes it to each bullet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Submarine : MonoBehaviour
{
    /// <summary>
    /// These stats are null until Refresh runs; firing is reached only once IsUsing is true, and
    /// Refresh sets IsUsing together with them.
    /// </summary>
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackFire;
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackTimes;
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackRemnants;   // 穿透
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackRange;  //范围

    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackCd;    
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue attackAngle;  // 多线射击
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue critRate;
    [System.NonSerialized]
    public SubmarineProperty.PropertyValue critDamageRate;  //暴击伤害倍数

    public UISlider SkillBar;                   //技能条
    /// <summary>
    /// Refreshed each frame by ParseSub; while false, SubFire does nothing and the manager's gold
    /// coroutine skips its update.
    /// </summary>
    [System.NonSerialized]
    public bool InSub = true;
    /// <summary>
    /// Copied in Refresh from the player's saved flag for SubKind; it gates movement, firing, the
    /// daily usage count and the bonus update.
    /// </summary>
    [System.NonSerialized]
    public bool IsUsing;
    [System.NonSerialized]
    public List<FishAttrib> Cacthfishs = new List<FishAttrib>();
    /// <summary>
    /// Time into the cycle of normal fire followed by energy gun; set back to 0 when the gun phase
    /// ends.
    /// </summary>
    protected float m_fTime = 0.0f;

    protected int m_iLayerFish = 0;
    protected int m_iLayerScene = 0;
    protected int m_iFishMask = 0;
    /// <summary>
    /// Time since the last normal shot, compared with attackFire.Value.
    /// </summary>
    protected float m_fRecvTime = 0.0f;
    protected Transform m_trans;            //潜艇状态
    public string SubKind;                  //潜艇类型                 
    public float SkillCdTime = 60f;         // 大招时间
    public float SkillCd = 1f;     //技能的共同cd
    protected float m_fDistance = 100f;
    public SubBulletData mBulletData;  //生成对象池
    protected RaycastHit m_Hit = new RaycastHit();
    public ParticleSystem EnergyGun;
    public SoundEffect fireSound = SoundEffect.Fire_Submarine_Fire;
    protected Player Player;        //玩家实体
    /// <summary>
    /// Set only by Init; SubmarineControl.Update does nothing until it is true.
    /// </summary>
    protected bool _mRefreshAllPropertyFlags;
    protected Vector3 m_vTargetPos;


    [System.NonSerialized]
    public float StateMultiple = 1f;   //加成倍数
    // Bullets still within this distance of the submarine pass through fish (SubBullet.BulletHitTest).
    public float BulletBoomRange;
    /// <summary>
    /// Daily limit in minutes, read in Init; IETimeCount counts seconds against it times 60.
    /// </summary>
    private float m_fUseTime = 0f;

    //客户端直接调用变量，并初始化
    public virtual void Init()
    {
        m_trans = transform;
        //攻击处理对象初始化
        Player = Global.Instance.newPlayer;
        m_iLayerFish = LayerMask.NameToLayer("Fish");
        m_iLayerScene = LayerMask.NameToLayer("Scene");
        m_fUseTime = DataManager.Instance.GetGlobalVarFloat("SubOneDayUseTimeLimit");
        _mRefreshAllPropertyFlags = true;
    }

    public void ParseSub()
    {

        // True only while the main UI is showing, so another screen stops firing and freezes the
        // cycle timers.
        InSub = UIManager.instance.IsMainUI();
    }
    public void TimeCount()
    {
        StartCoroutine(IETimeCount());
    }
 
    IEnumerator IETimeCount()
    {
        while (true)
        {

            yield return new WaitForSeconds(1f);
            if (IsUsing)
            {
                // Each second of use adds 1 to useDayPassCount (seconds) and 1/60 to
                // Refresh_Use_Time (minutes); with a 30-minute limit the count stops at 1800, and
                // every later second while IsUsing shows the message and calls CloseSubmarine.
                if ((float)Global.Instance.newPlayer.submarineAttirb[SubKind].useDayPassCount < m_fUseTime*60)
                {
                    Global.Instance.newPlayer.submarineAttirb[SubKind].useDayPassCount += 1;
                    Global.Instance.newPlayer.submarineAttirb[SubKind].Refresh_Use_Time += 1 / 60.0f;
                }
                else
                {
                    UI_MessageBoard.Instance.ShowMessageBoard("今日潜艇已使用:"+m_fUseTime + "分钟,明日再战!", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Trans);
                    UI_Boat.UIInstance.CloseSubmarine();
                }
            }
        }
    }

    //超級技能
    public virtual void SuperSkillFire()
    {

    }

    //DoInit,do this can work
    //////////////////////////////////////////////
    public virtual void Reset()
    {
        Refresh();
    }

    public virtual void Refresh()
    {
        SubmarineBaseData subData = SubmarineManager.Instance.GetCurSubmarineData();
        SubmarineAttrib data = SubmarineManager.Instance.GetCurSubmarineAttrib();
        // Stats come from the manager's current submarine type rather than SubKind, and each level
        // is an index into that property's table, so a level past the table's end throws.
        attackFire = subData.GetSubmarineProperty("ShotSpeed").property[data.GetCurLevel("ShotSpeed")];   //开火间隔
        attackTimes = subData.GetSubmarineProperty("BulletCount").property[data.GetCurLevel("BulletCount")];   //子弹数量
        attackRemnants = subData.GetSubmarineProperty("FirePower").property[data.GetCurLevel("FirePower")];   //子弹伤害
        attackRange = subData.GetSubmarineProperty("ShotRange").property[data.GetCurLevel("ShotRange")];      //射击范围
        attackCd = subData.GetSubmarineProperty("FireCD").property[data.GetCurLevel("FireCD")];               //技能cd
        attackAngle = subData.GetSubmarineProperty("FireAngle").property[data.GetCurLevel("FireAngle")];    //多线子弹的夹角
        critRate = subData.GetSubmarineProperty("CritProbability").property[data.GetCurLevel("CritProbability")];              //暴击率
        critDamageRate = subData.GetSubmarineProperty("CritMultiple").property[data.GetCurLevel("CritMultiple")];             //暴伤倍数
        // IsUsing, by contrast, is read under this object's own SubKind.
        IsUsing = GetCurSubUsing;
        // A bit mask for raycasts, e.g. layer 9 gives 1 << 9 = 512.
        m_iFishMask = 1 << LayerMask.NameToLayer("Fish");
    }

    /// <summary>
    /// 是否是当前潜艇
    /// </summary>
    protected bool GetCurSubUsing
    {
        get
        {
            // The dictionary lookup throws if the player has no entry under SubKind.
            return (bool)Global.Instance.newPlayer.submarineAttirb[SubKind].upgradingSignalled;
        }
    }
    protected virtual void _Fire()
    {

    }

    //设置潜艇的使用状态
    public void SetSubUsing(bool bIsUsing)
    {
        // Writes the flag on the manager's current entry, not on SubKind, so this must be called
        // while CurSubType names this submarine; Reset then re-reads stats and IsUsing.
        SubmarineAttrib data = SubmarineManager.Instance.GetCurSubmarineAttrib();
        data.upgradingSignalled = bIsUsing;
        Reset();
    }
    //普通开火
    protected void SubFire()
    {
        float fBlinkTime = Time.deltaTime;
        if (InSub)  //上下潜艇时不开火
        {
            //开火状态
            {
                // With SkillCdTime 60 and attackCd 10: seconds 0–60 fire every attackFire.Value
                // seconds; seconds 60–70 play the energy gun while the bar goes 0 to 1 as (m_fTime
                // − 60) / 10; at 70 the bar hides, the gun stops and the cycle restarts.
                m_fTime += fBlinkTime;
                if (m_fTime < SkillCdTime)
                {
                    m_fRecvTime += fBlinkTime;
                    if (m_fRecvTime > attackFire.Value)
                    {
                        // The interval restarts even when the submarine is off screen, so a
                        // skipped shot is not made up later.
                        m_fRecvTime = 0f;
                        if (Global.Instance.PointInScreen(m_trans.position))
                        {
                            _Fire();
                        }
                    }
                }
                else
                {
                    if (m_fTime < SkillCdTime + attackCd.Value)
                    {
                        // The isPlaying check shows the bar and starts the gun only on the first
                        // frame of the phase.
                        if (!EnergyGun.isPlaying)
                        {
                            EnergyGun.Play();
                            SkillBar.gameObject.SetActive(true);
                            SkillBar.value = 1f;
                        }
                        SkillBar.value = (m_fTime - 60f) / attackCd.Value;
                    }
                    else
                    {
                        SkillBar.gameObject.SetActive(false);
                        m_fTime = 0.0f;
                        EnergyGun.Stop();
                    }

                }
            }
        }
    }

    //发射子弹
    public SubBullet returnBullet(SubBulletData bullet)
    {
        SubBullet newBullet = null;

        // Reuses the first inactive bullet; only when all are active does it instantiate the
        // prefab, parent it under BulletManager.BulletObject and add it, so the list grows to peak
        // demand and is not shrunk here.
        for (int i = 0; i < bullet.mBulletList.Count; ++i)
        {
            if (!bullet.mBulletList[i].gameObject.activeSelf)
            {
                newBullet = bullet.mBulletList[i];
                break;
            }
        }
        if (newBullet == null)
        {
            GameObject objBullet = Instantiate(bullet.mBulletObj) as GameObject;
            objBullet.SetActive(true);
            newBullet = objBullet.GetComponent<SubBullet>();
            newBullet.thisTransform.parent = BulletManager.Instance.BulletObject;
            bullet.mBulletList.Add(newBullet);
        }


        return newBullet;
    }

    protected virtual void DoFire(Transform trans,Vector3 shootVec)
    {
        // FirePower is both the gold cost of a shot and the value passed to SetDir; with gold
        // below it the call does nothing.
        int costGolds = (int)attackRemnants.Value;

        if ((int)Player.gold >= costGolds)
        {
            // The same negative amount also goes into the day's Last_Count and
            // sbAutoGetTotalGoldSec through SubmarineOneDayGoldsGet.
            SubmarineManager.Instance.mCurSubCount -= costGolds;    //减去炮弹消耗
            SubmarineManager.Instance.SubmarineOneDayGoldsGet(-costGolds);
            //发射声音
            SoundManager.inst.PlaySound(this.fireSound);

            Player.gold = (int)Player.gold - costGolds;

            // The pooled bullet is placed at the muzzle, tagged with the account id, activated,
            // then given the manager's current submarine and StateMultiple before Reset and SetDir
            // start it.
            SubBullet newBullet = returnBullet(mBulletData);
            newBullet.thisTransform.position = trans.position;
            newBullet.OwnerPlayerID = (int)Player.accountId;
            newBullet.gameObject.SetActive(true);
            newBullet.Init(SubmarineManager.Instance.m_Sub,StateMultiple);
            newBullet.Reset();
            //设置移动路线
            newBullet.SetDir(shootVec, costGolds);
            // The muzzle's first child must carry the ParticleSystem played as the muzzle flash.
            trans.GetChild(0).GetComponent<ParticleSystem>().Play();
            UI_Main.Instance.RefreshGoldCount();
        }
    }


    public virtual void AddState(float WaveValue)
    {
        // Called by SubmarineManager.IESubGetGold every waitTime seconds; only bullets fired
        // afterwards get the new value.
        StateMultiple = WaveValue;
    }
}
