using UnityEngine;

public class Bullet_Rocket : Bullet
{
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
        FunUpdate();
    }

    /// <summary>
    /// Unlike the other bullets, this hit test also moves the rocket, so it runs only while the
    /// rocket is flying.
    /// </summary>
    void FixedUpdate()
    {
        if (bvt == Bullet.BulletState.BS_Runing)
        {
            BulletHitTest();
        }
    }

    public override void BulletHitTest()
    {
        Vector3 dir = Vector3.forward;
        int layerMask = 1 << bwb;
        int msk = 1 << ࢦ;
        float dis = 500;

        if (Physics.Raycast(bvv.position, dir, out bwi, dis, msk))
        {
            dis = bwi.distance;
        }
		
        // The target takes the rocket's own Z, so the distance check depends only on X and Y.
        bvy.z = transform.position.z;
        bvv.position = Vector3.MoveTowards(bvv.position, bvy, bvo * UnityEngine.Time.deltaTime);
        // Explodes within 0.1 units of the target. The move speed is bvo units per second.
        if (Vector3.Distance(bvv.position, bvy) < 0.1f)
        {
            ShowFishNet();

            RaycastHit[] hits = Physics.SphereCastAll(bvv.position, ࢥ, dir, dis, layerMask);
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
                }
            }
			
            bwj.Clear();
            bwf.Clear();
			
            bvt = Bullet.BulletState.BS_Fishnet;
        }
    }

    public override void SelectFish(RaycastHit[] hits)
    {
        base.SelectFish(hits);
		
        ReModifyList();
    }

    public override void Reset(int value)
    {
        base.Reset(value);
    }

    public override float CountExpRatio()
    {
        return bvz / ࡆ;
    }
}
