using System.Linq;
using UnityEngine;

public class Bullet_ReallyAir : Bullet
{
    public float ࢇ = 1f;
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

    /// <summary>
    /// Keeps hitting new fish every physics step until the hit cap is reached.
    /// </summary>
    public override void BulletHitTest()
    {
        if (bwk.Count < ࡆ)
        {
            Vector3 dir = Vector3.forward;
            int layerMask = 1 << bwb;
            int msk = 1 << ࢦ;
            float dis = 500;

            if (Physics.Raycast(bvv.position, dir, out bwi, dis, msk))
            {
                dis = bwi.distance;
            }

            // The radius grows by ࢇ per second from the starting radius set in Reset. For example,
            // 0.5 + 1.5 s × 1 gives 2.
            radius += UnityEngine.Time.deltaTime * ࢇ;
            RaycastHit[] hits = Physics.SphereCastAll(bvv.position, radius, dir, dis, layerMask);
            if (sizeTest != null)
            {
                sizeTest.biw = radius;
            }

            if (hits.Length > 0)
            {
                this.SelectFish(hits);
                bvu = bwj.Count;
                for (int i = 0; i < bvu; i++)
                {
                    if (bwk.Count >= ࡆ)
                    {
                        ࢨ = 0;
                        bvz = 0;
                    }
					
                    if (!bwk.ContainsKey(bwj[i].bjc))
                    {
                        OnFishHited(bwj[i]);
						
                        bwk.Add(bwj[i].bjc, bwj[i]);

                        var go = BulletManager.Instance.ReturnParticle(bvr);
                        go.transform.position =
                            (Vector3) (Vector2) bwj[i].transform.position + Vector3.forward;
                        go.gameObject.SetActive(true);
                        go.Play();
                        BulletManager.Instance.SetFalseInTimeForMoonToothEffect(go);
                        SoundManager.inst.PlaySound(SoundEffect.SE_FishHited);

                    }
                }
                bwj.Clear();
                bwf.Clear();
            }
        }
    }

    /// <summary>
    /// A miss does not end the blast. It moves straight to the fishnet state.
    /// </summary>
    public override void HitMissed()
    {
        bvt = Bullet.BulletState.BS_Fishnet;
    }

    public override void Reset(int value)
    {
        base.Reset(value);
		
        // Base Reset runs first, then the radius goes back to its starting value.
        radius = ࢧ;
    }

    public override float CountExpRatio()
    {
        return bvz / ࡆ;
    }
}
