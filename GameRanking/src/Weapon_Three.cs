/*
 * Cannon that fires from every fire point of its first BulletAche on one trigger, calling DoFire
 * once per point. The cooldown is checked and stamped once per trigger, but each DoFire call
 * checks and charges gold on its own.
 */
using UnityEngine;


public class Weapon_Three : Weapon
{
    private static Weapon_Three instance;

    public static Weapon_Three Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Weapon_Three>();
            }
            return instance;
        }
    }

    void Start() {
        Init();
    }

    public override void Fire(Vector3 direction, Vector3 screenPosition)
    {
        if(bulletAches.Count != 0 && Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio) {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                // With three points, a cost of 25 and 60 gold, two shots are paid (60 → 35 → 10)
                // and the third shows the low-gold message.
                for (int i = 0; i < bulletAches[0].m_FirePoints.Count; i++)
                {
                    DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[i].position, screenPosition);
                }
            }
            bulletAches[0].m_LastFireTime = Time.time;
        }        
    }
    public override void Fire() {


        if (Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                for (int i = 0; i < bulletAches[0].m_FirePoints.Count; i++)
                {
                    Vector3 angles = transform.parent.rotation.eulerAngles;

                    // Every point gets the same direction from the parent's rotation; only the
                    // start position differs.
                    Vector3 direction = new Vector3(Mathf.Cos((90 + angles.z) * 2 * Mathf.PI / 360), Mathf.Sin((90 + angles.z) * 2 * Mathf.PI / 360));

                    DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[i].position, Vector3.zero);
                }
            }
                       
            bulletAches[0].m_LastFireTime = Time.time;
        }
    }
}
