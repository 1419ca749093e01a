/*
 * Bullet whose hit sphere grows while it flies. Each hit test widens the radius and hits every new
 * fish it touches, once per fish, until bulletLocks holds MaxBlinflood fish. Each new hit gets a
 * pooled net effect and a sound. Reset restarts the radius at Speed, and a miss moves the bullet
 * to the fishnet state.
 */
using System.Linq;
using UnityEngine;

public class Bullet_ReallyAir : Bullet
{
    public float growSpeed = 1f;
    /// <summary>
    /// Current cast radius. Reset sets it to Speed, and BulletHitTest grows it.
    /// </summary>
    private float radius;
    private F4BulletSizeTest sizeTest;

    void Awake()
    {
        FunAwake();
    }

    // Use this for initialization
    void Start()
    {
        FunStart();
        
        sizeTest = GetComponent<F4BulletSizeTest>();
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
        // Once MaxBlinflood fish are locked, no more casts run and the radius stops growing. For
        // example, with a cap of 5, the sixth and later fish are never tested.
        if (bulletLocks.Count < MaxBlinflood)
        {
            Vector3 dir = Vector3.forward;
            int layerMask = 1 << Map_Fish_Layer_Index;
            int msk = 1 << Map_Fish_Layer_Index_2;
            float dis = 500;

            if (Physics.Raycast(cachedTransform.position, dir, out raycastInfo, dis, msk))
            {
                dis = raycastInfo.distance;
            }

            // The radius grows by growSpeed per second from the starting radius set in Reset. For example,
            // 0.5 + 1.5 s × 1 gives 2.
            radius += UnityEngine.Time.deltaTime * growSpeed;
            RaycastHit[] hits = Physics.SphereCastAll(cachedTransform.position, radius, dir, dis, layerMask);
            // The size display is optional. When present, its width follows the radius.
            if (sizeTest != null)
            {
                sizeTest.m_Width = radius;
            }

            if (hits.Length > 0)
            {
                this.SelectFish(hits);
                selectedCount = fishTmp.Count;
                for (int i = 0; i < selectedCount; i++)
                {
                    // Once bulletLocks reaches MaxBlinflood, CurrSkillRat and currExpCount are
                    // zeroed before each remaining candidate in this pass.
                    if (bulletLocks.Count >= MaxBlinflood)
                    {
                        CurrSkillRat = 0;
                        currExpCount = 0;
                    }
					
                    // Keying by InstanceID stops the growing sphere from hitting the same fish
                    // again on later frames.
                    if (!bulletLocks.ContainsKey(fishTmp[i].InstanceID))
                    {
                        OnFishHited(fishTmp[i]);
						
                        bulletLocks.Add(fishTmp[i].InstanceID, fishTmp[i]);

                        var go = BulletManager.Instance.ReturnParticle(fishNet);
                        // The net sits at the fish's x,y with z set to 1.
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
            }
        }
    }

    public override void HitMissed()
    {
        // A miss does not deactivate the bullet here. It only moves it to the fishnet state.
        bulletHitState = Bullet.BulletState.BS_Fishnet;
    }

    public override void Reset(int value)
    {
        base.Reset(value);
		
        // Speed is used as the starting radius of the growing sphere.
        radius = Speed;
    }

    public override float CountExpRatio()
    {
        return currExpCount / MaxBlinflood;
    }
}
