/*
 * Manages one barrel of a weapon and the bullets it fires. Init looks up the weapon's props by
 * weaponType, picks the bullet prefab matching bulletType from BulletManager, and caches the
 * current weapon and bullet root, so it must run before Creat. Creat takes a bullet from this
 * barrel's own pool and configures it. When the weapon has two barrels, each bullet reports its
 * score back through BulletGetScore, which shows a running total per barrel. Reset zeroes that
 * total and drops the pool. BulletExtDanMu sets a label from DataManager each time it is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class BulletAche
{
    public WeaponType weaponType;
    public BulletType bulletType;
    public UnityEngine.ParticleSystem cannonLight;
    public SoundEffect m_FireSound = SoundEffect.Fire_OneBulletFire;//子弹音效
    /// <summary>
    /// Set from WeaponManager.curWeapon in Init. Creat and BulletGetScore read its bulletAches list
    /// to tell whether the weapon is double-barrelled and which barrel this is.
    /// </summary>
    private Weapon weapon;//武器
    public UnityEngine.ParticleSystem particleSystemObject;
    public UnityEngine.Transform bwt;
    private UnityEngine.Transform bulletRoot;
    [System.NonSerialized]
    public UnityEngine.GameObject bulletPrefab;
    public Bullet prefabBullet;
    public WeaponProp weaponProp;
    public WeaponProp ࣄ;
    public float m_FireInterval;
    public UnityEngine.Transform m_GunHead;
    [System.NonSerialized]
    public float m_LastFireTime;
    public UnityEngine.Animator cannonAnimator; //炮台的动画状态机

    public int hitScore;///< 统计一个武器射出的子弹，击中鱼后，获得的积分
    public List<UnityEngine.Transform> m_FirePoints = new List<UnityEngine.Transform>();
    [NonSerialized]
    public  List<Bullet> bulletPool = new List<Bullet>();///< 子弹缓存池

    public void Init()
    {
        // weaponProp must be set first, because m_FireInterval and InitExpose both read it.
        weaponProp = DataManager.Instance.GetWeaponProp(weaponType);
        if (weaponProp == null)
        {
            UnityEngine.Debug.LogError(weaponType);
        }

        m_FireInterval = weaponProp.shootInterval;
        CannonManager.Instance.InitExpose(m_GunHead, weaponProp);
        bulletPrefab = ReturnPrefab(BulletManager.Instance._bulletList);
        prefabBullet = bulletPrefab.GetComponent<Bullet>();

        weapon = WeaponManager.Instance.curWeapon;
        bulletRoot = BulletManager.Instance.BulletObject;
    }

    /// <summary>
    /// 播放炮的发射动画
    /// </summary>
    public void DoFireAni()
    {
        cannonAnimator.SetTrigger("fire");
    }

    /// <summary>
    /// Scans linearly and returns the first entry whose type equals bulletType, or null when no
    /// entry matches.
    /// </summary>
    GameObject ReturnPrefab(List<BulletData> bulletList)
    {

        for (int i = 0; i < bulletList.Count; i++)
        {
            if (bulletType == bulletList[i]._type)
            {
                var go = bulletList[i]._bulletObj;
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
    /// Steps run in this order: attributes, target point, Init with the props and current weapon
    /// type, Reset, then direction. The first child is turned from world up to the direction. For
    /// example, direction (1,0,0) rotates it by -90° about Z.
    /// </summary>
    public void Creat(UnityEngine.Vector3 direction, UnityEngine.Vector3 localPos, int ownerId, int resetValue, UnityEngine.Vector3 screenPoint, PropertyAffectsData attrib)
    {
        // Resolves the prefab lazily when Init has not set it.
        if (bulletPrefab == null)
        {
            bulletPrefab = ReturnPrefab(BulletManager.Instance._bulletList);
        }
        Bullet b = Return(bulletPrefab);
        b.SetAttrib(attrib);
        b.MoveVelocity = MainLogic.instance.PointScreenToWorld(screenPoint);
        b.Init(weaponProp, WeaponManager.Instance.curWeaponType, ownerId);
        b.Reset(resetValue);
        b.MoveDir = direction;
        b.cachedTransform.GetChild(0).rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, direction);
        b.cachedTransform.localPosition = localPos;
        // The score callback is wired only for exactly two barrels, so BulletGetScore can index
        // bulletAches[0] and [1].
        if (weapon.bulletAches.Count == 2)
        {
            //如果双枪 
            b.getScoreFuc = BulletGetScore;
        }
    }

    public void Creat(UnityEngine.Vector3 direction, UnityEngine.Vector3 localPos, int ownerId, int resetValue, PropertyAffectsData attrib)
    {
        // Passes Vector3.zero as the screen point, so MoveVelocity comes from PointScreenToWorld
        // of the screen origin.
        Creat(direction, localPos, ownerId, resetValue, UnityEngine.Vector3.zero, attrib);
    }

    // addedScore is the added score
    
    public void BulletGetScore(int addedScore)
    {
        hitScore += addedScore;

        if (weapon.bulletAches[0] == this)
        {
            CannonManager.Instance.gunMul.ShowNumber(hitScore);
        }
        if (weapon.bulletAches[1] == this)
        {
            CannonManager.Instance.tempP.ShowNumber(hitScore);
        }
    }

    public void Reset()
    {
        hitScore = 0;
        //清空缓存池里的子弹


        ClearBulletCache();
    }

    /// <summary>
    /// 清空缓存，10s后销毁
    /// </summary>
    void ClearBulletCache()
    {
        for (int i = 0; i < bulletPool.Count; i++)
        {
            // Each object is destroyed 10 s later. Clearing the list at once means Return never
            // hands those bullets out again.
            UnityEngine.Object.Destroy(bulletPool[i].gameObject, 10);
        }
        bulletPool.Clear();
    }

    /// <summary>
    /// Reactivates the first inactive pooled bullet. Otherwise it instantiates the prefab under
    /// bulletRoot and adds it to the pool, so the pool grows to the peak number of live bullets.
    /// The prefab is used only when instantiating, because the pool is not keyed by prefab.
    /// </summary>
    Bullet Return(UnityEngine.GameObject prefab)
    {
        Bullet re = null;
        for (int i = 0; i < bulletPool.Count; i++)
        {
            if (!bulletPool[i].gameObject.activeSelf)
            {
                re = bulletPool[i].GetComponent<Bullet>();
                bulletPool[i].gameObject.SetActive(true);
                break;
            }
        }

        if (re == null)
        {
            UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
            go.transform.parent = bulletRoot;
            go.SetActive(true);
            re = go.GetComponent<Bullet>();
            bulletPool.Add(re);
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

    /// <summary>
    /// Reads the value again on every enable, so a reused object shows the current text.
    /// </summary>
    void OnEnable()
    {
        ApplyDanMuValue();
    }
}
