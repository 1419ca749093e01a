/*
 * Holds the scene-wide bullet prefab table and pools of particle effects keyed by prefab name.
 * Instance finds the component on first use and caches it. ReturnParticle hands out an inactive
 * effect or creates one under m_FishNetParent. Callers then activate and play it and pass it to
 * SetFalseInTimeForMoonToothEffect, which deactivates it after 0.5 s and so returns it to the
 * pool. ClearEffectCache and MoomToothParticleCacheClear destroy effects after a delay and empty
 * the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BulletData
{
    public BulletType _type;
    public UnityEngine.GameObject _bulletObj;
}

public class BulletManager : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject bwx;//子弹效果包
    public List<Bullet> bwz = new List<Bullet>();
    public Weapon bwy;
    public UnityEngine.Vector3 ࠊ = new UnityEngine.Vector3();
    public float ࢍ;
    public UnityEngine.Transform BulletObject;//子弹
    public UnityEngine.Vector3 bxb = new UnityEngine.Vector3();
    private float elapsed;

    public GameObjectCache boltCache;

    public GameObjectCache bxf;
    
    /// <summary>
    /// Keyed by prefab.name, so two prefabs with the same name share one list.
    /// </summary>
    public Dictionary<string, List<UnityEngine.ParticleSystem>> effectPool = new Dictionary<string, List<UnityEngine.ParticleSystem>>();

    private static BulletManager instance;
    /// <summary>
    /// If no BulletManager is found, the getter returns null and searches again on the next access.
    /// </summary>
    public static BulletManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BulletManager>();
            }

            return instance;
        }
    }
    /// <summary>
    /// BulletAche.ReturnPrefab scans this list for the first entry matching its bullet type.
    /// </summary>
    public List<BulletData> _bulletList = new List<BulletData>();
    public UnityEngine.Transform m_FishNetParent;


    public void RefreshBulletPropData()
    {

        DataManager.Instance.RefreshBulletProp();
    }



    /// <summary>
    /// An effect counts as free only while its GameObject is inactive. This method does not
    /// activate what it returns, so the caller must activate it and later deactivate it to release
    /// it.
    /// </summary>
    public UnityEngine.ParticleSystem ReturnParticle(UnityEngine.ParticleSystem prefab)
    {
        UnityEngine.ParticleSystem re = null;
        if (!effectPool.ContainsKey(prefab.name))
        {
            List<UnityEngine.ParticleSystem> go = new List<UnityEngine.ParticleSystem>();
            effectPool.Add(prefab.name, go);
        }

        for (int i = 0; i < effectPool[prefab.name].Count; i++)
        {
            if (!effectPool[prefab.name][i].gameObject.activeSelf)
            {
                re = effectPool[prefab.name][i];
                return re;
            }
        }

        if (re == null)
        {
            UnityEngine.ParticleSystem particleSystem = (UnityEngine.ParticleSystem)UnityEngine.Object.Instantiate(prefab);
            particleSystem.transform.parent = m_FishNetParent;
            effectPool[prefab.name].Add(particleSystem);
            re = particleSystem;
            return re;
        }

        return re;
    }

    public void ClearEffectCache()
    {
        foreach (List<UnityEngine.ParticleSystem> list in effectPool.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Effects are destroyed 5 s later. Because the dictionary is cleared at once, they
                // are never handed out again.
                UnityEngine.Object.Destroy(list[i].gameObject, 5);
            }
        }

        effectPool.Clear();
    }

    public void SetFalseInTimeForMoonToothEffect(UnityEngine.ParticleSystem effect)
    {
        StartCoroutine(SetFalseInTime(effect));
    }

    /// <summary>
    /// Deactivation after 0.5 s is what makes the effect free again for ReturnParticle.
    /// </summary>
    IEnumerator<UnityEngine.WaitForSeconds> SetFalseInTime(UnityEngine.ParticleSystem effect)
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        effect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys every child of m_FishNetParent after 1 s, including objects not in effectPool, then
    /// drops all pool lists.
    /// </summary>
    public void MoomToothParticleCacheClear()
    {
        for (int i = 0; i < m_FishNetParent.childCount; i++)
        {
            UnityEngine.Object.Destroy(m_FishNetParent.GetChild(i).gameObject, 1);
        }
        effectPool.Clear();
    }

}
