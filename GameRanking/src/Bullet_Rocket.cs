/*
 * Rocket bullet that flies to a target point and explodes there. While running, FixedUpdate moves
 * it toward MoveVelocity. Within 0.1 units of the target it shows its net and sphere-casts with
 * radius Speed2. After selection it applies ReModifyList, hits each fish not yet locked, and moves
 * to the fishnet state.
 */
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
    /// Movement and hit testing both happen only in the running state. Time.deltaTime inside
    /// FixedUpdate gives the fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (bulletHitState == Bullet.BulletState.BS_Runing)
        {
            BulletHitTest();
        }
    }

    public override void BulletHitTest()
    {
        Vector3 dir = Vector3.forward;
        int layerMask = 1 << Map_Fish_Layer_Index;
        int msk = 1 << Map_Fish_Layer_Index_2;
        float dis = 500;

        // Caps the explosion cast at the first object on the msk layer.
        if (Physics.Raycast(cachedTransform.position, dir, out raycastInfo, dis, msk))
        {
            dis = raycastInfo.distance;
        }
		
        // Copies the rocket's own z into the target, so it moves only in x and y. For example, a
        // rocket at z 5 aimed at (2,3,0) heads for (2,3,5).
        MoveVelocity.z = transform.position.z;
        cachedTransform.position = Vector3.MoveTowards(cachedTransform.position, MoveVelocity, VelocityScale * UnityEngine.Time.deltaTime);
        // Explodes within 0.1 units of the target. The move speed is VelocityScale units per second.
        if (Vector3.Distance(cachedTransform.position, MoveVelocity) < 0.1f)
        {
            ShowFishNet();

            // Speed2 is used as the blast radius.
            RaycastHit[] hits = Physics.SphereCastAll(cachedTransform.position, Speed2, dir, dis, layerMask);
            this.SelectFish(hits);
			
            selectedCount = fishTmp.Count;
            for (int i = 0; i < selectedCount; i++)
            {
                if (bulletLocks.Count >= MaxBlinflood)
                {
                    CurrSkillRat = 0;
                    currExpCount = 0;
                }
				
                // Keying by InstanceID stops any fish from being hit twice.
                if (!bulletLocks.ContainsKey(fishTmp[i].InstanceID))
                {
                    OnFishHited(fishTmp[i]);
					
                    bulletLocks.Add(fishTmp[i].InstanceID, fishTmp[i]);
                }
            }
			
            fishTmp.Clear();
            selectedFishs.Clear();
			
            // Leaving the running state stops FixedUpdate from moving or testing the rocket again.
            bulletHitState = Bullet.BulletState.BS_Fishnet;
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
        return currExpCount / MaxBlinflood;
    }
}
