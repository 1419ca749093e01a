/*
 * Base behaviour for a cannon. A shot passes a cooldown check and an ownership check, then reaches
 * DoFire. DoFire converts UI positions to world space, charges gold and has the first BulletAche
 * create the bullets. Subclasses override the two Fire overloads to choose fire points or add a
 * rotation lock, but they reuse DoFire, the light flash and the purchase prompts. Only
 * bulletAches[0] drives timing, cost and effects; the other entries are only initialised, reset,
 * or read by ShowTwoCountScore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 武器基类
/// </summary>
public class Weapon : MonoBehaviour
{
    public WeaponType weaponType;//武器类型

    /// <summary>
    /// Set while the light-hiding coroutine runs, so a second shot within the 1 s window does not
    /// start another one.
    /// </summary>
    private bool isLightHidden = false;

    public List<BulletAche> bulletAches = new List<BulletAche>();//子弹炮口缓存

    public PropertyAffectsData propertyAffects = new PropertyAffectsData();//属性影响

    /// <summary>
    /// 初始化武器
    /// </summary>
    public virtual void Init()
    {
        // Copied from WeaponManager when Init runs, so the manager's curWeaponType must already
        // hold this cannon's type. The ownership checks in Fire use this value.
        weaponType = WeaponManager.Instance.curWeaponType;
        for (int i = 0; i < bulletAches.Count; i++)
        {
            bulletAches[i].Init();
        }
    }


    //执行射击提示
    public void ShowTwoCountScore()
    {
        // Only a weapon with exactly two BulletAches fills both displays; any other count shows
        // nothing.
        if (bulletAches.Count == 2)
        {
            CannonManager.Instance.gunMul.ShowNumber(bulletAches[0].hitScore);
            CannonManager.Instance.tempP.ShowNumber(bulletAches[1].hitScore);
        }
    }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="direction">方向</param>
    public virtual void Fire(Vector3 direction, Vector3 screenPosition)
    {       

        // The wait is the interval divided by the speed ratio: an interval of 0.5 at ratio 2
        // allows a shot every 0.25 s. The time is stamped even when the weapon is not owned, so
        // the purchase prompt is throttled the same way.
        if (bulletAches.Count != 0 && Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[0].position,screenPosition);
            }
                       

            bulletAches[0].m_LastFireTime = Time.time;
        }


      
    }
    public virtual void Fire()
    {
        if (Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                Vector3 angles = transform.parent.rotation.eulerAngles;
                Debug.Log("角度:"+angles);

                // Adds 90 degrees and converts to radians, so an unrotated cannon points up: z = 0
                // gives (0, 1) and z = 90 gives (-1, 0).
                Vector3 direction = new Vector3(Mathf.Cos((90 + angles.z) * 2 * Mathf.PI / 360), Mathf.Sin((90 + angles.z) * 2 * Mathf.PI / 360));
                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[0].position,Vector3.zero);
            }


            bulletAches[0].m_LastFireTime = Time.time;
        }      
    }
    
    //开火
    public virtual void DoFire(Vector3 direction , Vector3 muzzlePosition , Vector3 firePosition , Vector3 screenPosition )
    {

        // Muzzle and fire point arrive in UI space and the target in screen space; all three are
        // brought into world space before they are compared or used.
        firePosition = MainLogic.instance.PointUIToWorld(firePosition);

        Vector3 muzzleWorldPosition = MainLogic.instance.PointUIToWorld(muzzlePosition);

        Vector3 targetWorldPosition = MainLogic.instance.PointScreenToWorld(screenPosition);

        // Casting to Vector2 drops depth, so only on-screen distance counts. A tap within 0.3
        // units of the muzzle ends the shot with no charge and no effects.
        float distance = Vector3.Distance((Vector2)muzzleWorldPosition, (Vector2)targetWorldPosition);

        if (distance < 0.3f)//距离炮口点击 小于某值 不能发射子弹
        {
            return;
        }

        Player player = Global.Instance.newPlayer;

        // Multiplies before dividing and truncates to int: a cost of 10 at ratio 5 with
        // LuanWangCount 2 gives 50 / 2 = 25.
        int cost = bulletAches[0].weaponProp.cost * (int)player.weaponRatioAttrib.currentRatio/bulletAches[0].prefabBullet.LuanWangCount;

        // When isNeedReward is false the shot is free and the gold check is skipped.
        if (player.gold >= cost || !propertyAffects.isNeedReward)
        {         

            bulletAches[0].DoFireAni();

            IsFireToShowLight(bulletAches[0]);

            bulletAches[0].PlayFireSpecialEffect();

            //创造一组子弹
            bulletAches[0].Creat(direction , firePosition, (int)player.weaponRatioAttrib.currentRatio, cost, screenPosition, propertyAffects);


            // Gold is taken only after bullets are created, and from both the player total and
            // ratioAttrib.leftScore so the two stay in step.
            if (propertyAffects.isNeedReward)
            {
                player.gold -= cost;
                Global.Instance.newPlayer.ratioAttrib.leftScore -= cost;
            }
            SoundManager.inst.PlaySound(bulletAches[0].m_FireSound);
            UI_Main.Instance.RefreshGoldCount();



        }
        else
        {
            // A paid shot without enough gold only shows the message box, and the cooldown stamp
            // in Fire still applies.
            GoldHavenot();
        }

    }

    //重置
    public virtual void Reset()
    {
        // With identity rotation, the parameterless Fire aims straight up until the cannon is
        // turned again.
        transform.parent.rotation = Quaternion.identity;
    }
    

    //清理缓存
    public void ClearCache()
    {
        for (int i = 0; i < bulletAches.Count; i++)
        {
            bulletAches[i].Reset();
        }        
    }

    //开启CD
    protected void FireCD(float duration)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so an inactive weapon skips
        // the lock.
        if (gameObject.activeSelf)
        {
            StartCoroutine(IEFireCD(duration));
        }             
    }

    IEnumerator IEFireCD(float duration)
    {
        // Rotation is blocked for the duration; afterwards the state becomes Click, not whatever
        // it was before.
        InputManager.Instance.cannonState = CannonState.CANNOTROTATE;
        yield return new WaitForSeconds(duration);
        InputManager.Instance.cannonState = CannonState.Click;
    }

    public void IsFireToShowLight(BulletAche bulletAche)
    {
        if (gameObject.activeSelf && !isLightHidden)
        {
            StartCoroutine(IEIsFireToShowLight(bulletAche));
        }
    }

    IEnumerator IEIsFireToShowLight(BulletAche bulletAche)
    {
        isLightHidden = true;
        // The muzzle light stays off for 1 s after a shot and is then switched back on.
        bulletAche.cannonLight.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        bulletAche.cannonLight.gameObject.SetActive(true);
        isLightHidden = false;
    }

    protected void IsHaveThisWeapon()
    {
        string weaponName = DataManager.Instance.GetWeaponName(weaponType);
        string price = DataManager.Instance.GetWeaponPrice(weaponName);

        // int.Parse throws if the price text is not an integer. Too few diamonds opens the
        // diamond-buy prompt; otherwise the weapon-buy box receives the weapon's sale id.
        if (Global.Instance.newPlayer.diamondNum < int.Parse(price))
        {
           
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, price + ":钻石不足，请购买:ChangeWeapon");
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.Mb_BuyWeaponBox, DataManager.Instance.GetWeaponAllAttribute(weaponName).id.ToString());
        }


    }

    /// <summary>
    /// Spends the price in diamonds and adds the weapon to the mall, with its rent length starting
    /// now and a count of 1. It does nothing when diamonds are short.
    /// </summary>
    void BuyOneWeapon()
    {
        string message = "购买成功";
        string weaponName = DataManager.Instance.GetWeaponName(weaponType);
        string price = DataManager.Instance.GetWeaponPrice(weaponName);

        if (Global.Instance.newPlayer.diamondNum >= int.Parse(price))
        {
            Global.Instance.newPlayer.diamondNum -= int.Parse(price);
            SalesData salesData = DataManager.Instance.GetWeaponAllAttribute(weaponName);
            UI_Mall.Instance.MallAddWeapon(salesData.rentLength, System.DateTime.Now, weaponType, 1, message);

            UI_Mall.Instance.HaveWeapon(UI_Mall.Instance.cannonPanel.transform.FindChild(salesData.id.ToString()).gameObject, 1);
        }
    }

    //金币不足
    protected void GoldHavenot()
    {
        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyGoldBox, ":金币不足，请购买!:WeaponFire");
    }

}
