/*
 * Aims and fires every barrel of a double cannon from one touch. FireRotate checks one fire timer
 * and turns each BulletAche's animator toward the touched point. It then hands that barrel to
 * DoFire, which prices the shot, spawns the bullet and takes the gold. The timer is read from and
 * written to the first barrel only, so the barrels share it.
 */
using UnityEngine;

/// <summary>
/// Two cannons worked by one touch (CannonState.DoubleCannon): each cannon turns toward the touched
/// point and fires from its own fire point and bullet pool, so each side keeps its own score total
/// (BulletAche.BulletGetScore). Each cannon charges its own shot.
/// </summary>
public class Weapon_TwoControlOne : Weapon
{
    void Start()
    {
        Init();
    }

    public void FireRotate(Vector3 screenPosition)
    {
        // Returns until the interval divided by the speed ratio has passed since the first
        // barrel's last shot. With interval 0.3 and ratio 1.5, volleys come at most every 0.2
        // seconds. The count check comes first, so bulletAches[0] is never read on an empty list.
        if (bulletAches.Count == 0 || Time.time - bulletAches[0].m_LastFireTime < bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            return;
        }

        // An unowned weapon type calls IsHaveThisWeapon instead of firing; the timer below is
        // still reset.
        if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
        {
            IsHaveThisWeapon();
        }
        else
        {
            Vector3 worldPosition = InputManager.Instance.uiCamera.ScreenToWorldPoint(screenPosition);
            float maxAngle = InputManager.Instance.maxAngle;
            for (int i = 0; i < bulletAches.Count; i++)
            {
                BulletAche ache = bulletAches[i];
                Vector3 direction = worldPosition - ache.m_FirePoints[0].position;
                direction.z = 0;
                // Signed angle from straight up: a direction of (-1, 1) gives 45, a positive z
                // turn. It is then clamped to plus or minus maxAngle.
                float angle = Vector3.Angle(Vector3.up, direction) * Mathf.Sign(-direction.x);
                Quaternion rotation = Quaternion.Euler(0, 0, Mathf.Clamp(angle, -maxAngle, maxAngle));
                ache.cannonAnimator.transform.rotation = rotation;
                // The bullet flies along the clamped rotation, not the raw line to the touch.
                DoFire(ache, rotation * Vector3.up, screenPosition);
            }
        }

        bulletAches[0].m_LastFireTime = Time.time;
    }

    /// <summary>
    /// Weapon.DoFire for one given cannon instead of the first.
    /// </summary>
    void DoFire(BulletAche ache, Vector3 direction, Vector3 screenPosition)
    {
        Vector3 firePosition = MainLogic.instance.PointUIToWorld(ache.m_FirePoints[0].position);
        Vector3 muzzleWorldPosition = MainLogic.instance.PointUIToWorld(ache.m_GunHead.position);
        Vector3 targetWorldPosition = MainLogic.instance.PointScreenToWorld(screenPosition);
        // A touch within 0.3 world units of this barrel's muzzle, in x and y only, fires nothing
        // from it.
        if (Vector3.Distance((Vector2)muzzleWorldPosition, (Vector2)targetWorldPosition) < 0.3f)
        {
            return;
        }

        Player player = Global.Instance.newPlayer;
        // Integer math: cost 10 at ratio 5 with a LuanWangCount of 3 gives 50 / 3 = 16.
        int cost = ache.weaponProp.cost * (int)player.weaponRatioAttrib.currentRatio / ache.prefabBullet.LuanWangCount;
        // Shots that need no reward fire even with too little gold and leave gold and leftScore
        // unchanged.
        if (player.gold >= cost || !propertyAffects.isNeedReward)
        {
            ache.DoFireAni();
            IsFireToShowLight(ache);
            ache.PlayFireSpecialEffect();
            ache.Creat(direction, firePosition, (int)player.weaponRatioAttrib.currentRatio, cost, screenPosition, propertyAffects);
            if (propertyAffects.isNeedReward)
            {
                player.gold -= cost;
                player.ratioAttrib.leftScore -= cost;
            }
            SoundManager.inst.PlaySound(ache.m_FireSound);
            UI_Main.Instance.RefreshGoldCount();
        }
        else
        {
            // Only this barrel fails; the loop in FireRotate still tries the other one.
            GoldHavenot();
        }
    }
}
