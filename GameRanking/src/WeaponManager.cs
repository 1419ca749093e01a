/*
 * Scene singleton that holds the active cannon and switches between cannons. ChangerCurWeapon
 * refuses to switch outside the normal skill state. Otherwise it clears the old weapon's caches,
 * sets double-cannon or normal input, then calls DefaultWeaponType. DefaultWeaponType records the
 * previous type, clamps the fire ratio and fetches the new Weapon from CannonManager. curWeapon
 * must be set, as Init does, before any switch, because ChangerCurWeapon calls ClearCache on it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武器管理
/// </summary>
public class WeaponManager : MonoBehaviour
{
    static WeaponManager instance;

    public static WeaponManager Instance
    {
        get
        {
            // Found once with FindObjectOfType and cached; it stays null while no WeaponManager
            // exists in the scene.
            if (instance == null)
            {
                instance =  FindObjectOfType<WeaponManager>();
            }
            return instance;
        }
    }

    public Weapon curWeapon;
    public WeaponType curWeaponType;//当前武器类型

    public BulletType curBulletType;//当前子弹类型

    public SoundEffect changeWeaponSound = SoundEffect.SE_ChangeWeapon;//切换武器音效

    private WeaponType lastWeaponType ;//当前武器类型的 上次武器类型   按返回键会用到此属性
    public UIEffectType changeWeaponEffect = UIEffectType.UI_ChangeWeapon;   //切换武器的特效

    public List<WeaponType> weaponTypes = new List<WeaponType>();

    //初始化
    public void Init()
    {
        curWeaponType = WeaponType.SE01_BLAST_CANNON;//默认初始武器
        // DefaultWeaponType copies curWeaponType into lastWeaponType first, so after Init both
        // hold the blast cannon.
        DefaultWeaponType(curWeaponType);
    }

    //再次切换会上次激活的武器
    public void GoToLastWeaponType()
    {        
        // DefaultWeaponType overwrites lastWeaponType on every switch, so calling this repeatedly
        // toggles between the last two types.
        ChangerCurWeapon(lastWeaponType);
    }

    //切换武器
    public void ChangerCurWeapon(WeaponType weaponType)
    {

        if (!MainLogic.instance.IsCurSkillCurSkllTypeNormal())
        {
            return;
        }

        //切换武器时，清理掉上一把武器的发射子弹的缓存
        curWeapon.ClearCache();

        //特殊武器的动画
        UI_SelectCannon.Instance.Changethisweapontype(weaponType);

        BulletManager.Instance.ClearEffectCache();
        BulletManager.Instance.MoomToothParticleCacheClear();

        //双管炮触控
        if (weaponType >= WeaponType.SE20_DoubleCannon)
        {
            // Relies on enum order: every type from SE20_DoubleCannon upward gets double-cannon
            // input and zeroed score displays, and the fish score moves from y 310 to 220.
            InputManager.Instance.cannonState = CannonState.DoubleCannon;
            CannonManager.Instance.Comb.SetActive(true);
            CannonManager.Instance.gunMul.ShowNumber(0);
            CannonManager.Instance.tempP.ShowNumber(0);
            UI_Main.Instance.fishScoreCount.transform.localPosition = new Vector3(0, 220, 0);

        }
        else
        {
            InputManager.Instance.cannonState = CannonState.NORMAL;
            CannonManager.Instance.Comb.SetActive(false);
            UI_Main.Instance.fishScoreCount.transform.localPosition = new Vector3(0, 310, 0);
        }


        DefaultWeaponType(weaponType);     

        ParticleForUI.instance.UIPlayEffectOnce(changeWeaponEffect, CannonManager.Instance.Now_Comb.transform.position, 1);

        //公用一个音效
        SoundManager.inst.PlaySound(changeWeaponSound);
        MainLogic.instance.ResetInputDNF();

    }
    //以默认武器类型为当前武器 仅修改UI显示
    public void DefaultWeaponType(WeaponType weaponType)
    {
        lastWeaponType = curWeaponType;
        curWeaponType = weaponType;

        //当前武器类型换了 倍数类型也要改 同样控制倍数上限



        WeaponProp weaponProp = DataManager.Instance.GetWeaponProp(curWeaponType);

        // The ratio falls back to the new weapon's minRatio when it is outside the weapon's range
        // or unlocks above the player's level. For example, a ratio of 200 on a weapon with range
        // 1–100 becomes 1.
        if (weaponProp.minRatio > Global.Instance.newPlayer.weaponRatioAttrib.currentRatio || weaponProp.maxRatio < Global.Instance.newPlayer.weaponRatioAttrib.currentRatio || DataManager.Instance.GetRatioUnlockLevel((int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio) > Global.Instance.newPlayer.level)
        {
            Global.Instance.newPlayer.weaponRatioAttrib.currentRatio = DataManager.Instance.GetWeaponProp(curWeaponType).minRatio;
            UI_Main.Instance.RefreshCurRatio();
        }

        //创建炮台
        curWeapon = CannonManager.Instance.UpdateUIForWeapon(weaponType);
        // Returns the new cannon's parent rotation to identity.
        curWeapon.Reset();

        //重置点击属性
        InputManager.Instance.Reset();

    }
}
