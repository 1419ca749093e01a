/*
 * Lightning bullet that chains fish. On a hit, the nearest fish becomes the head, and the wider
 * cast adds more fish up to MaxBlinflood. A coroutine then hits the fish one after another and
 * draws bolts between them. Fish destroyed while the chain runs are nulled through a destroy
 * callback, and ClearChain removes the callbacks when the bullet is disabled or destroyed.
 * BulletOut is ignored while the chain still holds fish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Lightning : Bullet
{
    public UnityEngine.GameObject boltPrefab;
    /// <summary>
    /// Delay in seconds between successive hits in the chain.
    /// </summary>
    public float hitInterval = 0.03f;
    /// <summary>
    /// Kept in hit order. An entry may become null when its fish is destroyed. The list is emptied
    /// at the end of UpdateLightning or by ClearChain.
    /// </summary>
    public List<FishAttrib> chainedFish = new List<FishAttrib>();
    private HeGizmosCircle[] gizmosCircles;
    private UnityEngine.Transform bulletRoot;

    void Awake()
    {
        FunAwake();
    }

    // Use this for initialization
    void Start()
    {
        // Spark effects and bolts are reparented under this root.
        bulletRoot = BulletManager.Instance.BulletObject;
        gizmosCircles = gameObject.GetComponents<HeGizmosCircle>();
        FunStart();
    }
	
    // Update is called once per frame
    void Update()
    {
        FunUpdate();
    }

    void FixedUpdate()
    {
        FunFixedUpdate();
    }

    public override void BulletHitTest()
    {
        Vector3 dir = Vector3.forward;
        int layerMask = 1 << Map_Fish_Layer_Index;
        int msk = 1 << Map_Fish_Layer_Index_2;
        float dis = 500;

        // Limits the cast length to the first object on the msk layer. For example, a hit at
        // distance 120 shortens the cast from 500 to 120.
        if (Physics.Raycast(cachedTransform.position, dir, out raycastInfo, dis, msk))
        {
            dis = raycastInfo.distance;
        }
		
        // Speed is used here as the radius of the narrow cast that finds the head. The wider cast
        // below uses Speed2.
        RaycastHit[] hits = Physics.SphereCastAll(cachedTransform.position, Speed, dir, dis, layerMask);

        if (hits.Length > 0)
        {
            // The first hit becomes the chain head. The wider cast then adds more fish, up to the
            // cap MaxBlinflood. For example, with MaxBlinflood = 3 and 5 candidates, the first 3 entries of fishTmp are
            // checked.
            FishAttrib tf = hits[0].collider.gameObject.GetComponent<FishAttrib>();
            // Because the head is already in chainedFish, the loop below skips it and registers no
            // destroy callback for it.
            chainedFish.Add(tf);
            // selectedFishs must not already hold this id, or Dictionary.Add throws.
            selectedFishs.Add(tf.InstanceID, tf);
            fishTmp.Add(tf);
            hits = Physics.SphereCastAll(cachedTransform.position, Speed2, dir, dis, layerMask);
            this.SelectFish(hits);
			
            selectedCount = fishTmp.Count > MaxBlinflood ? MaxBlinflood : fishTmp.Count;
            for (int i = 0; i < selectedCount; i++)
            {
                if (!chainedFish.Contains(fishTmp[i]))
                {
                    chainedFish.Add(fishTmp[i]);
                    // Lets OnFishDestroy null this entry so that UpdateLightning skips the fish.
                    fishTmp[i].AddFishDestroyCallback(OnFishDestroy);
                }
            }


            // The coroutine reads only chainedFish, so fishTmp and selectedFishs can be cleared
            // right after it starts.
            StartCoroutine(UpdateLightning());
			
            fishTmp.Clear();
            selectedFishs.Clear();
			
            // The state changes at once, while the hits themselves arrive over the following
            // frames.
            bulletHitState = Bullet.BulletState.BS_Fishnet;
        }
    }

    /// <summary>
    /// Nulls the entry instead of removing it, so indexes and Count stay stable while
    /// UpdateLightning walks the list.
    /// </summary>
    private void OnFishDestroy(FishAttrib fish)
    {
        for (int i = 0; i < chainedFish.Count; i++)
        {
            if (chainedFish[i] == fish)
            {
                chainedFish[i] = null;
                break;
            }
        }
    }

    /// <summary>
    /// Unity stops a deactivated object's coroutines. Clearing here removes the callbacks and
    /// empties the chain, so a pooled bullet starts fresh.
    /// </summary>
    void OnDisable()
    {
        ClearChain();
    }

    void OnDestroy()
    {
        ClearChain();
    }

    /// <summary>
    /// Null entries are skipped because their fish are already gone.
    /// </summary>
    void ClearChain()
    {
        for (int i = 0; i < chainedFish.Count; i++)
        {
            if (chainedFish[i] != null)
            {
                chainedFish[i].RemoveFishDestroyCallback(OnFishDestroy);
            }
        }
		
        chainedFish.Clear();
    }

    /// <summary>
    /// A single fish is hit at once and gets the normal net. Longer chains hit one fish every hitInterval
    /// seconds: a bolt goes from the bullet to the second fish, then from each fish to the next,
    /// and the last fish gets a hit effect. With the default 0.03 s and 4 fish, the chain takes
    /// about 0.12 s.
    /// </summary>
    IEnumerator UpdateLightning()
    {
        // A one-fish chain is hit at once with the bullet's own net and sound, and no bolt is
        // drawn.
        if (chainedFish.Count == 1)
        {
            OnFishHited(chainedFish[0]);
            ShowFishNet();
            bulletHitState = Bullet.BulletState.BS_Fishnet;
            chainedFish.Clear();
            yield break;
        }
        SoundManager.inst.PlaySound(SoundEffect.Hit_LightingBulletHit);
        for (int i = 0; i < chainedFish.Count; i++)
        {
            if (i == chainedFish.Count - 1)
            {
                // The last fish gets a pooled net at its x,y with z set to 1. For example, a fish
                // at (3,4,7) gets an effect at (3,4,1).
                var hit = chainedFish[i];
                if (hit != null)
                {

                    OnFishHited(hit);
                    var go = BulletManager.Instance.ReturnParticle(fishNet);
                    go.transform.position =
                        (Vector3) (Vector2) chainedFish[i].transform.position + Vector3.forward;
                    go.gameObject.transform.parent = bulletRoot;
                    go.gameObject.SetActive(true);
                    go.Play();
                    BulletManager.Instance.SetFalseInTimeForMoonToothEffect(go);

                }
            }
            else if (i == 0)
            {
                // The head is hit, and a bolt is drawn from the bullet's transform to the second
                // fish. That fish exists because the count is at least 2 here.
                var hit = chainedFish[i];
                if (hit != null)
                {

                    OnFishHited(hit);
                }

                if (chainedFish[i + 1] != null)
                    Draw(transform, null, chainedFish[i + 1], boltPrefab);
            }
            else
            {
                // A middle fish is hit and linked to the next fish. A bolt is drawn only when both
                // are still alive.
                var hit = chainedFish[i];
                if (hit != null)
                {
                    OnFishHited(hit);
                    if (chainedFish[i + 1] != null)
                        Draw(null, hit, chainedFish[i + 1], boltPrefab);
                }
            }
			
            // Runs after every fish, the last one included, before the list is cleared.
            yield return new WaitForSeconds(hitInterval);
        }
        // Emptying the chain lets BulletOut reach the base behaviour again.
        chainedFish.Clear();
    }

    public override void ShowFishNet()
    {
        fishNet.Play();
        SoundManager.inst.PlaySound(hitSoundEff);
    }

    /// <summary>
    /// Plays a pooled spark at the bolt's start, either the source transform or fish s, at z 10. It
    /// then takes a bolt from boltCache and sets it from the start to fish e.
    /// </summary>
    void Draw(Transform source, FishAttrib s, FishAttrib e, GameObject bolt)
    {
        ParticleSystem ps = BulletManager.Instance.ReturnParticle(fishNet);
        Vector3 pos;
        if (source != null)
        {
            pos = source.position;
        }
        else
        {
            pos = s.m_transform.position;
        }

        ps.transform.position = new Vector3(pos.x, pos.y, 10);
        ps.gameObject.transform.parent = bulletRoot;
        ps.gameObject.SetActive(true);
        ps.Play();

        BulletManager.Instance.SetFalseInTimeForMoonToothEffect(ps);
        GameObject go = BulletManager.Instance.boltCache.returnBullet(bolt);
        go.transform.parent = bulletRoot;
        go.transform.position = Vector3.forward;
        go.SetActive(true);
        if (s != null)
        {
            go.GetComponent<LightningCreate>().Init(s, e);
        }
        else
        {
            go.GetComponent<LightningCreate>().Init(source, e);
        }
		
    }

    /// <summary>
    /// The bullet is not released while a chain is still being hit.
    /// </summary>
    public override void BulletOut()
    {
        if (chainedFish.Count == 0)
        {
            base.BulletOut();
        }
    }

    public override float CountExpRatio()
    {
        return currExpCount / MaxBlinflood;
    }
}
