/*
 * Laser cannon that fires like the base weapon from the first fire point. After every DoFire call
 * it locks cannon rotation for one firing interval through FireCD. Unowned weapons show a purchase
 * prompt and get no lock. It initialises itself on Start.
 */
using UnityEngine;

public class Weapon_Laser : Weapon
{

    private static Weapon_Laser instance;

    public static Weapon_Laser Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Weapon_Laser>();
            }
            return instance;
        }
    }

    void Start() 
    {
        Init();
    }


    public override void Fire(Vector3 direction, Vector3 screenPosition)
    {
        if (bulletAches.Count != 0 && Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio) {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[0].position, screenPosition);


                // The lock lasts exactly the firing interval: 1 s at speed ratio 2 blocks rotation
                // for 0.5 s. It is applied even when DoFire returned early for a close tap or low
                // gold.
                FireCD(bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio);
            }

            bulletAches[0].m_LastFireTime = Time.time;
        }
    }

    public override void Fire() 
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

                // A parent rotation of z = 90 gives direction (-1, 0).
                Vector3 direction = new Vector3(Mathf.Cos((90 + angles.z) * 2 * Mathf.PI / 360), Mathf.Sin((90 + angles.z) * 2 * Mathf.PI / 360));

                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[0].position, Vector3.zero);


                FireCD(bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio);
            }

            bulletAches[0].m_LastFireTime = Time.time;
        }     
    }
}
