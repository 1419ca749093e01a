using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class BulletAche
{
    public WeaponType bwp;
    public BulletType bwq;
    public UnityEngine.ParticleSystem bws;
    public SoundEffect m_FireSound = SoundEffect.Fire_OneBulletFire;//子弹音效
    private Weapon weapon;//武器
    public UnityEngine.ParticleSystem particleSystemObject;
    public UnityEngine.Transform bwt;
    private UnityEngine.Transform bulletRoot;
    [System.NonSerialized]
    public UnityEngine.GameObject ࡢ;
    public Bullet ࢇ;
    public WeaponProp ࡥ;
    public WeaponProp ࣄ;
    public float m_FireInterval;
    public UnityEngine.Transform m_GunHead;
    [System.NonSerialized]
    public float m_LastFireTime;
    public UnityEngine.Animator bww; //炮台的动画状态机

    public int ࠆ;///< 统计一个武器射出的子弹，击中鱼后，获得的积分
    public List<UnityEngine.Transform> m_FirePoints = new List<UnityEngine.Transform>();
    [NonSerialized]
    public  List<Bullet> ࢅ = new List<Bullet>();///< 子弹缓存池

    /// <summary>
    /// Looks up this cannon's weapon data and picks the bullet prefab whose type matches. Call it
    /// before Creat, because Creat reads the weapon data and the owning weapon.
    /// </summary>
    public void Init()
    {
        ࡥ = DataManager.Instance.GetWeaponProp(bwp);
        // A missing prop is only logged, and the next line then throws on the null.
        if (ࡥ == null)
        {
            UnityEngine.Debug.LogError(bwp);
        }

        m_FireInterval = ࡥ.shootInterval;
        CannonManager.Instance.InitExpose(m_GunHead, ࡥ);
        ࡢ = ReturnPrefab(BulletManager.Instance._bulletList);
        ࢇ = ࡢ.GetComponent<Bullet>();

        weapon = WeaponManager.Instance.curWeapon;
        bulletRoot = BulletManager.Instance.BulletObject;
    }

    /// <summary>
    /// 播放炮的发射动画
    /// </summary>
    public void DoFireAni()
    {
        bww.SetTrigger("fire");
    }

    /// <summary>
    /// Returns the first entry whose bullet type matches, or null if none does. When types repeat,
    /// the earliest entry in the list wins.
    /// </summary>
    GameObject ReturnPrefab(List<BulletData> bxd)
    {

        for (int i = 0; i < bxd.Count; i++)
        {
            if (bwq == bxd[i]._type)
            {
                var go = bxd[i]._bulletObj;
                return go;
            }
        }

        return null;
    }




    public void PlayFireSpecialEffect()
    {
        //开火特效
        if (particleSystemObject != null)
        {
            particleSystemObject.Play();
        }
    }



    /// <summary>
    /// Takes a bullet from this cannon's pool and sets it up. The order matters: attributes and
    /// target go first, then Init, then Reset, and only after that direction and position. Doing
    /// Reset later would overwrite the placed state.
    /// </summary>
    public void Creat(UnityEngine.Vector3 direction, UnityEngine.Vector3 localPos, int ownerId, int resetValue, UnityEngine.Vector3 screenPoint, PropertyAffectsData attrib)
    {
        // The prefab may not have been resolved at Init time, so the lookup is tried again here.
        if (ࡢ == null)
        {
            ࡢ = ReturnPrefab(BulletManager.Instance._bulletList);
        }
        Bullet b = Return(ࡢ);
        b.SetAttrib(attrib);
        b.MoveVelocity = MainLogic.instance.PointScreenToWorld(screenPoint);
        b.Init(ࡥ, WeaponManager.Instance.curWeaponType, ownerId);
        b.Reset(resetValue);
        b.MoveDir = direction;
        // Turns the first child so its local up points along the flight direction. A zero
        // direction leaves the rotation undefined.
        b.cachedTransform.GetChild(0).rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, direction);
        b.cachedTransform.localPosition = localPos;
        // Only a weapon with exactly two cannons routes hit scores back here, so each side can
        // show its own running total.
        if (weapon.bulletAches.Count == 2)
        {
            //如果双枪 
            b.getScoreFuc = BulletGetScore;
        }
    }

    /// <summary>
    /// Overload without a screen point. The target becomes the world point for screen position
    /// zero.
    /// </summary>
    public void Creat(UnityEngine.Vector3 direction, UnityEngine.Vector3 localPos, int ownerId, int resetValue, PropertyAffectsData attrib)
    {
        Creat(direction, localPos, ownerId, resetValue, UnityEngine.Vector3.zero, attrib);
    }

    // addedScore is the added score
    
    public void BulletGetScore(int addedScore)
    {
        ࠆ += addedScore;

        if (weapon.bulletAches[0] == this)
        {
            CannonManager.Instance.gunMul.ShowNumber(ࠆ);
        }
        if (weapon.bulletAches[1] == this)
        {
            CannonManager.Instance.tempP.ShowNumber(ࠆ);
        }
    }

    /// <summary>
    /// Clears the score total and drops the whole bullet pool.
    /// </summary>
    public void Reset()
    {
        ࠆ = 0;
        //清空缓存池里的子弹


        ClearBulletCache();
    }

    /// <summary>
    /// 清空缓存，10s后销毁
    /// </summary>
    void ClearBulletCache()
    {
        for (int i = (0); i < (ࢅ.Count); i++)
        {
            UnityEngine.Object.Destroy(ࢅ[i].gameObject, (10));
        }
        ࢅ.Clear();
    }

    /// <summary>
    /// Reuses the first inactive pooled bullet. If none is free, it creates one under the bullet
    /// root and adds it to the pool, so the pool only grows until Reset.
    /// </summary>
    Bullet Return(UnityEngine.GameObject prefab)
    {
        Bullet re = null;
        for (int i = (0); i < (ࢅ.Count); i++)
        {
            if (!ࢅ[i].gameObject.activeSelf)
            {
                re = ࢅ[i].GetComponent<Bullet>();
                ࢅ[i].gameObject.SetActive(true);
                break;
            }
        }

        if (re == null)
        {
            UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
            go.transform.parent = bulletRoot;
            go.SetActive(true);
            re = go.GetComponent<Bullet>();
            ࢅ.Add(re);
        }

        return re;
    }
}

public class BulletExtDanMu : MonoBehaviour
{
    public UILabel danMuLabel;

    private void ApplyDanMuValue()
    {
        var danMuValue = DataManager.Instance.GetDanMuValue();
        danMuLabel.text = danMuValue;
    }

    void OnEnable()
    {
        ApplyDanMuValue();
    }
}
