using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Laser : Bullet
{
    public UnityEngine.Transform endPoint;

    void Awake()
    {
        FunAwake();
    }

    // Use this for initialization
    void Start()
    {
        FunStart();
    }
	
    // Update is called once per frame
    void Update()
    {
        switch (bulletHitState)
        {
            case BulletState.BS_Fishnet:
                BulletDead();
                break;
        }
    }

    void FixedUpdate()
    {
        FunFixedUpdate();
    }

    /// <summary>
    /// Casts a 500-unit capsule along +Z between the bullet origin and the end point. Each fish is
    /// hit at most once per shot, keyed by its id in bulletLocks, and the bullet then goes to the fishnet
    /// state.
    /// </summary>
    public override void BulletHitTest()
    {
        Vector3 dir = Vector3.forward;
        int layerMask = 1 << Map_Fish_Layer_Index;
        int msk = 1 << Map_Fish_Layer_Index_2;
        float dis = 500;

        RaycastHit[] hits = Physics.CapsuleCastAll(cachedTransform.position, endPoint.position, Speed2, dir, dis, layerMask);

        if (hits.Length > 0)
        {
            this.SelectFish(hits);

            selectedCount = fishTmp.Count;
            for (int i = 0; i < selectedCount; i++)
            {
                // Once the hit count reaches the cap, both counters are set to zero. That makes
                // CountExpRatio return 0 from then on.
                if (bulletLocks.Count >= MaxBlinflood)
                {
                    CurrSkillRat = 0;
                    currExpCount = 0;
                }
				
                if (!bulletLocks.ContainsKey(fishTmp[i].InstanceID))
                {
                    bulletLocks.Add(fishTmp[i].InstanceID, fishTmp[i]);

                    OnFishHited(fishTmp[i]);

                    var go = BulletManager.Instance.ReturnParticle(fishNet);
                    // Drops the fish's Z and places the effect at Z = 1, so it draws at a fixed
                    // depth.
                    go.transform.position =
                        (Vector3) (Vector2) fishTmp[i].transform.position + Vector3.forward;
                    go.gameObject.SetActive(true);
                    go.Play();
                    BulletManager.Instance.SetFalseInTimeForMoonToothEffect(go);

                    SoundManager.inst.PlaySound(SoundEffect.SE_FishHited);
                }
            }
			
            fishTmp.Clear();
            selectedFishs.Clear();
			
            bulletHitState = Bullet.BulletState.BS_Fishnet;
        }
    }

    /// <summary>
    /// The laser stays visible for 1 second before it is pooled again, and Update calls this every
    /// frame while the bullet is in the fishnet state.
    /// </summary>
    public override void BulletDead()
    {
        StartCoroutine(SetFalseInTime());
    }

    IEnumerator<WaitForSeconds> SetFalseInTime()
    {
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }

    public override float CountExpRatio()
    {
        return currExpCount / MaxBlinflood;
    }
}
