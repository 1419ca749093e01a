/*
 * Cannon that fires a single shot per trigger from a randomly chosen fire point of its first
 * BulletAche. It keeps the base cooldown, ownership check and cost, and initialises itself on
 * Start.
 */
using UnityEngine;

public class Weapon_EXThree : Weapon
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
        if (bulletAches.Count != 0 && Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {

                // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
                // Count - 1; with three points, each is picked about one time in three.
                int index = Random.Range(0, bulletAches[0].m_FirePoints.Count);

                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[index].position, screenPosition);
            }

            bulletAches[0].m_LastFireTime = Time.time;
        }
    }
    public override void Fire()
    {
        if (bulletAches.Count != 0 && Time.time - bulletAches[0].m_LastFireTime >= bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio)
        {
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
            {
                IsHaveThisWeapon();
            }
            else
            {
                int index  = Random.Range(0, bulletAches[0].m_FirePoints.Count);

                Vector3 angles = transform.parent.rotation.eulerAngles;

                // Uses the same degree-to-direction conversion as the base class, so z = 0 aims
                // straight up.
                Vector3 direction = new Vector3(Mathf.Cos((90 + angles.z) * 2 * Mathf.PI / 360), Mathf.Sin((90 + angles.z) * 2 * Mathf.PI / 360));

                DoFire(direction, bulletAches[0].m_GunHead.position, bulletAches[0].m_FirePoints[index].position, Vector3.zero);
            }


            bulletAches[0].m_LastFireTime = Time.time;
        }
    }
}
