/*
 * Moves one projectile in a fish-shooting game, finds the fish it touches and rolls whether each
 * one dies, using a small state machine held in bulletHitState. The caller runs FunAwake to cache
 * the transform, FunStart to size the effects and compute the screen bounds, Init to load weapon
 * odds and enter BS_Runing, and Reset before reuse; FunUpdate and FunFixedUpdate then drive it.
 * While running it moves along MoveDir, reflects off the screen edges up to MaxBounceCount times,
 * and on each fixed step sphere-casts into the Fish layer, passing each new fish to OnFishHited.
 * bulletLocks keeps fish already rolled for this bullet across steps, while fishTmp, selectedFishs
 * and hitPointPosList are scratch data for one hit test. A hit moves the state to BS_Fishnet and a
 * miss to Bs_OutScreen, and a CurrTime timer then deactivates the GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public BulletType Type;
    public int LuanWangCount = 1;
    /// <summary>
    /// Speed is also the radius of the narrow sphere cast in BulletHitTest, and Speed2 below both
    /// scales fishNet and is the wider radius used to gather the fish.
    /// </summary>
    public float Speed = 0.06f; // 作用在ParticleSystem effectSystem 上
    public float Speed2 = 0.5f;
    public float VelocityScale = 2.0f;
    /// <summary>
    /// Zero makes the bullet stop on its first hit test that finds fish; a positive value lets it
    /// pass through, spawning a net at each fish, until bulletLocks holds this many fish.
    /// </summary>
    public int MaxPenetrations;
    /// <summary>
    /// Number of IsBulletOutScreen calls that reflect the bullet before the next call reports a
    /// miss.
    /// </summary>
    public int MaxBounceCount = 3;
    /// <summary>
    /// When bulletLocks reaches this count, CurrSkillRat and currExpCount are zeroed, so later fish
    /// roll with zero chance and give no exp; it is also a divisor in CountExpRatio.
    /// </summary>
    public int MaxBlinflood = 5;
    public ParticleSystem effectSystem;
    public ParticleSystem fishNet;
    public float HitFishScale;
    public float FishNetScale;
    [NonSerialized] public Transform cachedTransform;
    [System.NonSerialized]
    public Vector3 MoveDir;
    [NonSerialized] public Vector3 MoveVelocity;
    [System.NonSerialized]
    public WeaponType weaponTypeBullet;
    protected float currExpCount;
    /// <summary>
    /// Kill-chance multiplier, set in Init from the weapon ratio plus experienceDamage; OnFishHited
    /// may set it to zero for the rest of the bullet.
    /// </summary>
    public float CurrSkillRat;
    /// <summary>
    /// Critical chance, compared with a roll in [0, 0.9999]; ChaoJiSkillRat_Real below is the
    /// multiplier applied to the kill chance on a critical.
    /// </summary>
    public float ChaoJiSkillRat;
    public float ChaoJiSkillRat_Real;
    [NonSerialized] public int Map_Fish_Layer_Index;
    [NonSerialized] public int Map_Fish_Layer_Index_2;
    [NonSerialized] private int mBulletLevel = 1;
    /// <summary>
    /// Half the visible world width and height plus a margin, set in FunStart and used as the
    /// bounce limits.
    /// </summary>
    protected float MapWideWith;
    protected float MapWideHeigh;
    public float CurrTime=0;
    protected WeaponProp mWeaponProp;
    protected Camera _Camera;
    public int getScore;
    public int CurrMultipleSkin;
    public onBulletGetScore getScoreFuc;
    public int GainGold;
    public SoundEffect CoChaBulletHit;
    /// <summary>
    /// Chosen in OnFishHited for each fish (the critical sound on a critical) and played by
    /// ShowFishNet.
    /// </summary>
    private SoundEffect tempHitSoundEff;
    public SoundEffect fishHitSoundEff = SoundEffect.SE_FishHited;
    public SoundEffect hitSoundEff = SoundEffect.SE_FishHited;
    

    protected Dictionary<uint, FishAttrib> selectedFishs = new Dictionary<uint, FishAttrib>();
    protected RaycastHit raycastInfo = new RaycastHit();
    protected List<FishAttrib> fishTmp = new List<FishAttrib>();
    /// <summary>
    /// Unlike the scratch lists, this lasts across fixed steps until Reset, so each fish is rolled
    /// at most once per bullet.
    /// </summary>
    public Dictionary<uint, FishAttrib> bulletLocks = new Dictionary<uint, FishAttrib>();
    /// <summary>
    /// Kept parallel to fishTmp: index i holds the bullet position recorded when fishTmp[i] was
    /// selected.
    /// </summary>
    protected List<Vector3> hitPointPosList = new List<Vector3>();
    public PropertyAffectsData PropAffectData = new PropertyAffectsData();

    public BulletState bulletHitState;
    protected int selectedCount;
    /// <summary>
    /// Counts IsBulletOutScreen calls; Reset sets it back to zero.
    /// </summary>
    [NonSerialized] public int InScreenCount;

    public Dictionary<GetRatioType, float> GetRatioDictionary =new Dictionary<GetRatioType,float> ();

    public enum BulletState
    {
        BS_None = 0,
        BS_Runing, // 正常运动，可能触碰吃鱼
        BS_Fishnet, // 渔网状态
        BS_Dead,
        Bs_OutScreen,  //出界
    }

    public void FunAwake()
    {
        cachedTransform = transform;
    }

    public void FunStart()
    {
        SetEffectsize(effectSystem, FishNetScale, Speed); // 子弹
        SetEffectsize(fishNet, HitFishScale, Speed2); // 捕捞区域
        _Camera = GameObject.Find("Camera").GetComponent<Camera>();
        Map_Fish_Layer_Index = LayerMask.NameToLayer("Fish");
        Map_Fish_Layer_Index_2 = LayerMask.NameToLayer("Scene");
        Vector3[] CurrScreen = new Vector3[2];
        // The bottom-right and top-left screen corners are converted to world space; if they are
        // 10 units apart in x and 6 in y, MapWideWith is 10/2 + 0.5 = 5.5 and MapWideHeigh is 6/2
        // + 0.3 = 3.3.
        CurrScreen[0] = _Camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)) ;
        CurrScreen[1] = _Camera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        MapWideWith = Mathf.Abs(CurrScreen[1].x - CurrScreen[0].x) / 2f + 0.5f;
        MapWideHeigh = Mathf.Abs(CurrScreen[1].y - CurrScreen[0].y) / 2f + 0.3f;
    }

    /// <summary>
    ///  统计
    /// </summary>
    public void CountGetGold(FishAttrib fishAttrf)
	{
        string fishName = fishAttrf.FishNodeName;
        FishProp prop = DataManager.Instance.GetFishPropData(fishName);
        // The fish's base score is scaled by the ratio for this bullet's level, and the result
        // goes to getScoreFuc; OnFishHited calls this only when getScoreFuc is set.
        int GainGold = (int)(prop.score * DataManager.Instance.GetRatioScoreScale(mBulletLevel));
        getScoreFuc(GainGold);

	}

    public void FunUpdate()
    {
        switch (bulletHitState)
        {
            case BulletState.BS_Runing:
                float deltaTime = Time.deltaTime;
                // Position advances by MoveDir times VelocityScale units per second, so speed does
                // not depend on frame rate.
                cachedTransform.position += MoveDir * VelocityScale * deltaTime;
                if (!Global.Instance.PointInScreen(cachedTransform.position, 0.7f, 0.7f))
				{
					IsBulletOutScreen(); // 碰撞检测是否出界
				}
                break;
            case BulletState.Bs_OutScreen:
                BulletOut();
                break;
            // BulletDead runs every frame in this state, so its timer advances until the object is
            // deactivated.
            case BulletState.BS_Fishnet:
                BulletDead();
                break;
            default:
                break;
        }
    }
    // 碰撞检测固定帧
    public void FunFixedUpdate()
    {
        if (bulletHitState == BulletState.BS_Runing)
        {
            // Hit tests run on the physics step, so a fast frame rate does not add extra kill
            // rolls.
            BulletHitTest();
        }
    }

    public virtual void IsBulletOutScreen()
    {
        if (InScreenCount < MaxBounceCount)
        {
            Vector3 cyclePos = cachedTransform.position;
            // The axis that left the bounds is clamped back inside and its direction is negated;
            // for example, with MapWideWith 5.5 and x at 5.8, x becomes 5.5 and MoveDir.x flips
            // sign.
            if (cyclePos.x > MapWideWith || cyclePos.x < -1.0f * MapWideWith)
            {
                cachedTransform.position = new Vector3(Mathf.Clamp(cyclePos.x, -1.0f * MapWideWith, MapWideWith), cyclePos.y, cyclePos.z);
                MoveDir = new Vector3(-MoveDir.x, MoveDir.y, MoveDir.z);
            }
            if (cyclePos.y > MapWideHeigh || cyclePos.y < -1.0f * MapWideHeigh)
            {
                cachedTransform.position = new Vector3(cyclePos.x, Mathf.Clamp(cyclePos.y, -1.0f * MapWideHeigh, MapWideHeigh), cyclePos.z);
                MoveDir = new Vector3(MoveDir.x, -MoveDir.y, MoveDir.z);
            }
            // The count rises on every call, whether or not an axis was reflected.
            InScreenCount = InScreenCount + 1;
        }
        else
        {
            HitMissed();
        }
    }

    public virtual void HitMissed()
    {
        // A gold refund of CurrMultipleSkin is possible only for a single-hit bullet that is still
        // running when it misses, and only when PropAffectData.addGold is set.
        if (bulletHitState == BulletState.BS_Runing && MaxPenetrations == 0)
        {
			if (PropAffectData.addGold)
            {
                Player player = Global.Instance.newPlayer;
                player.gold = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)((int)player.gold + CurrMultipleSkin);
                Global.Instance.newPlayer.ratioAttrib.leftScore += CurrMultipleSkin;
            }
            UI_Main.Instance.RefreshGoldCount();
        }
        // Setting Bs_OutScreen hands the bullet to BulletOut, which deactivates it after 0.1
        // seconds.
        bulletHitState = BulletState.Bs_OutScreen;
    }

    public virtual void BulletDead()
    {
        float deltaTime = Time.deltaTime;
        CurrTime += deltaTime;
        // After 0.01 seconds the effect's parent is moved to z = -100; the object itself is
        // deactivated only after 2 seconds. Reset moves the parent back to the local origin and
        // zeroes CurrTime.
        if (CurrTime > 0.01f)
        {
            effectSystem.transform.parent.position =new Vector3 (0, 0, -100);
        }
        if (CurrTime > 2)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void BulletOut()
    {
        float deltaTime = Time.deltaTime;
        CurrTime +=deltaTime;
        if (CurrTime > 0.1f)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void BulletHitTest()
    {
        // Casts run along +z, into the scene from the bullet's position.
        Vector3 direction = Vector3.forward;
        int mask1 = 1 << Map_Fish_Layer_Index;
        int mask2 = 1 << Map_Fish_Layer_Index_2;
        float MaxDistance1 = 500;
        // A hit on the Scene layer cuts the fish cast short at that distance, so fish lying behind
        // scene geometry are not found.
        if (Physics.Raycast(cachedTransform.position, direction, out raycastInfo, MaxDistance1, mask2))
        {
            MaxDistance1 = raycastInfo.distance;
        }

        // The narrow cast with radius Speed only decides whether anything was touched; the wider
        // cast with radius Speed2 then collects the fish that are rolled.
        RaycastHit[] hits =
            Physics.SphereCastAll(cachedTransform.position, Speed, direction, MaxDistance1, mask1);
        if (hits.Length > 0)
        {
            hits = Physics.SphereCastAll(cachedTransform.position, Speed2, direction, MaxDistance1, mask1);
            SelectFish(hits);

			selectedCount = fishTmp.Count;
            for (int i = 0; i < selectedCount; i++)
            {
                // Fish already in bulletLocks were rolled by an earlier step of this bullet and
                // are skipped.
                if (bulletLocks.ContainsKey(fishTmp[i].InstanceID)==false)
                {
                    OnFishHited(fishTmp[i]);

					bulletLocks.Add(fishTmp[i].InstanceID, fishTmp[i]);
                    
					if (MaxPenetrations > 0)
                    {
                        ParticleSystem effe = BulletManager.Instance.ReturnParticle(fishNet);
                        // The Vector2 cast drops the fish's z, so the net is placed at the fish's
                        // x and y with z = 1.
                        effe.transform.position = (Vector3)(Vector2)fishTmp[i].transform.position + Vector3.forward;
                        effe.gameObject.transform.parent = BulletManager.Instance.m_FishNetParent;
                        effe.gameObject.SetActive(true);
                        effe.Play();
                        BulletManager.Instance.SetFalseInTimeForMoonToothEffect(effe);
                        SoundManager.inst.PlaySound(SoundEffect.Hit_MoontoothBulletHit);
                        // Once the penetration limit is reached, the loop stops and any remaining
                        // candidates from this cast are not rolled.
                        if (bulletLocks.Count >= MaxPenetrations)
                        {
                            ShowFishNet();// 产生一个表现子弹消失的粒子特效系统
                            bulletHitState = BulletState.BS_Fishnet; // 转换到鱼消失
                            break;
                        }
                    }

					if (bulletLocks.Count >= MaxBlinflood) // 鱼丛的数量
                    {
                        CurrSkillRat = 0;
                        currExpCount = 0; // 鱼丛只捕获一条鱼的数量
                    }
                }
            }
			// A single-hit bullet ends on any test where the narrow cast found something, even if
			// SelectFish or bulletLocks filtered out every candidate.
			if (MaxPenetrations == 0)
			{
				ShowFishNet();
				bulletHitState = BulletState.BS_Fishnet; // 转换到鱼消失
			}
		//清理
			fishTmp.Clear();
            selectedFishs.Clear();
            hitPointPosList.Clear();
        }
    }

    /// <summary>
    /// 重新定义选到的鱼链表的顺序，防止高暴击鱼替换子弹发出点.
    /// </summary>
    public void ReModifyList()
    {
        // Index 0 is never moved. Each later fish with a nonzero FishDistance is swapped with the
        // first fish from index 1 whose distance is zero, and hitPointPosList is swapped in step
        // so both lists stay aligned.
        if (fishTmp.Count > 1)
        {
            for (int i = 1; i < fishTmp.Count; i++)
            {
                if (fishTmp[i].FishDistance != 0)
                {
                    FishAttrib ReModifyFish = fishTmp[i];
                    Vector3 ReModifyPoint = hitPointPosList[i];
                    for (int j = 1; j < fishTmp.Count; j++)
                    {
                        if (fishTmp[j].FishDistance == 0)
                        {
                            fishTmp[i] = fishTmp[j];
                            hitPointPosList[i] = hitPointPosList[j];
                            fishTmp[j] = ReModifyFish;
                            hitPointPosList[j] = ReModifyPoint;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 选出子弹碰到的鱼.
    /// </summary>
    /// <param name="fishRayHits"></param>
    public virtual void SelectFish(RaycastHit[] fishRayHits)
    {

        for (int i = 0; i < fishRayHits.Length; i++)
        {
            FishAttrib fishAttrib = fishRayHits[i].collider.gameObject.GetComponent<FishAttrib>();
            // Only contacts whose point is on screen are considered, so fish hit off screen are
            // ignored.
            if (Global.Instance.PointInScreen(fishRayHits[i].point))
            {
                if (fishAttrib != null)
                {
                    // Dead fish and fish already selected in this cast are skipped; selectedFishs
                    // is what catches a fish returned twice.
                    if (fishAttrib.isDead == false && !selectedFishs.ContainsKey(fishAttrib.InstanceID))
                    {
                        // The bullet's own position is recorded, not the contact point.
                        hitPointPosList.Add(cachedTransform.position);
                        selectedFishs.Add(fishAttrib.InstanceID, fishAttrib);
                        fishTmp.Add(fishAttrib);
                    }
                   
                }
                else
                {
                    // Any on-screen Fish-layer collider without FishAttrib throws, which aborts
                    // the whole hit test.
                    throw new Exception("Could't find the FishAttrib component. obj:" + fishRayHits[i].collider.gameObject.name);
                }
            }
        }
    }

	/// <summary>
	/// 获得
	/// </summary>
	/// <param name="copyAttrSource">属性数据的来源.</param>
	public void SetAttrib(PropertyAffectsData copyAttrSource)
    {
        // The whole PropAffectData object is replaced with what CopyCGAA returns.
        PropAffectData = MainLogic.instance.CopyCGAA(copyAttrSource);
    }
    
    /// <summary>
    /// 初始化一个子弹发生器
    /// </summary>
    /// <param name="wp">武器子弹.</param>
    /// <param name="wType">武器的型号.</param>
    public void Init(WeaponProp wp, WeaponType wType, int _mLevel)
    {
        weaponTypeBullet = wType;
        bulletHitState = BulletState.BS_Runing;
        mWeaponProp = wp;
        CurrSkillRat = mWeaponProp._ratio + MainLogic.instance.experienceDamage;
        currExpCount = mWeaponProp._exp;
        effectSystem.Play();
		mBulletLevel = _mLevel;

        WeaponAttrib wAttrib = Global.Instance.newPlayer.weaponAttribs[weaponTypeBullet];

        // When the flag is set, the highest level key in each table is used; the loop keeps the
        // larger of the running maximum and each key, starting from 0. For example, keys {1, 3, 2}
        // give 3.
        if (MainLogic.instance.isAddExperienceDamage)
        {
            int RealRateLevel = 0;
            foreach (int key in DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIR").Propertys.Keys)
            {
                int lat;
                if (RealRateLevel < key)
				{
                    lat = key;
				}
                else
				{
					lat = RealRateLevel;
				}
                
                RealRateLevel = lat;
            }
            ChaoJiSkillRat = DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIR").Propertys[RealRateLevel].Value;
            int MaxRateLevel = 0;
            foreach (int key in DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIRRatio").Propertys.Keys)
            {
                int lat;
                if (MaxRateLevel < key)
				{
                    lat = key;
				}
                else
				{
					lat = MaxRateLevel;
				}
                
                MaxRateLevel = lat;
            }
            ChaoJiSkillRat_Real = DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIRRatio").Propertys[MaxRateLevel].Value;
        }
        else
        {
            // Otherwise the player's own levelExceed and levelExceedChannalId for this weapon
            // select the entries.
            ChaoJiSkillRat = DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIR").Propertys[(int)wAttrib.levelExceed].Value;
            ChaoJiSkillRat_Real = DataManager.Instance.GetWeaponExt02Prop(weaponTypeBullet, "CIRRatio").Propertys[(int)wAttrib.levelExceedChannalId].Value;
        }
    }

    private void SetEffectsize(ParticleSystem system, float scale, float scale_N)
    {
        int childSystemCount = system.transform.childCount;
        // Scaling multiplies the current values, so each call compounds on the last; for example,
        // scale 2 and scale_N 0.5 leave sizes unchanged.
        system.transform.localScale = system.transform.localScale * scale_N * scale;
        ParticleSystem[] Np = system.GetComponentsInChildren<ParticleSystem>();
        system.startSize = scale * system.startSize * scale_N;
        for (int i = 0; i < Np.Length; i++)
        {
            float CurrScale = Np[i].startSize;
            Np[i].startSize = scale * CurrScale * scale_N;
        }
    }


    public virtual void Reset(int _CurrMultipleSkin)
    {
        CurrMultipleSkin = _CurrMultipleSkin;
        effectSystem.transform.parent.localPosition = Vector3.zero;
        InScreenCount = 0;
        getScore = 0;
        // Reset does not change bulletHitState; Init sets it back to BS_Runing.
        getScoreFuc = null;
		CurrTime = 0;
        
        // Clears the shared UIManager ratio log, not only this bullet's entries.
        UIManager.instance._logRatio.Clear();
        // Clearing bulletLocks lets a reused bullet roll fish that it hit in its previous flight.
        bulletLocks.Clear();
        hitPointPosList.Clear();

	}

    /// <summary>
    /// 显示网的动画片.
    /// </summary>
    public virtual void ShowFishNet()
    {
        fishNet.Play();
        // Plays the sound chosen by the most recent OnFishHited call.
        SoundManager.inst.PlaySound(tempHitSoundEff);
    }

    /// <summary>
    /// 鱼死亡.
    /// </summary>
    /// <param name="fa">鱼的属性脚本.</param>
    public void OnFishHited(FishAttrib fa)
    {
        OnFishHited(fa, fa.transform.position);
    }

    /// <summary>
    /// 鱼死亡.
    /// </summary>
    /// <param name="fa">鱼的属性脚本.</param>
    /// <param name="transfoim">位置 </param>
    public void OnFishHited(FishAttrib fa, Vector3 transfoim)
    {
        // m_HitCount counts every fish this bullet rolls while the ChongFeng skill runs.
        if (UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx())
            MainLogic.instance.m_HitCount++;
        string fname = fa.FishNodeName;
        FishProp fishProb = DataManager.Instance.GetFishPropData(fname);
        // CurrSkillRat is a field, so zeroing it here also gives a zero kill chance to every later
        // fish this bullet rolls.
        if (!PropAffectData.m_ReferenceFishIntegral && fishProb.FishLevel != 0)//珍珠 
        {
            CurrSkillRat = 0;
        }

        TestRatioData testRatioData = new TestRatioData();
        testRatioData.weaponProb = CurrSkillRat;
        if (CurrSkillRat == 0)
        {
            testRatioData.fishName = "无效鱼：------------------------------" + fname;
        }
        else
        {
            testRatioData.fishName = fname;
        }
        
        if (fishProb != null)
        {
            {
                float ratio = 0;
                ratio = MainLogic.instance.GetNowFishRatio(fishProb);
                testRatioData.fishProb = ratio;
                ratio *= CurrSkillRat;

                // Random.Range with integers excludes the maximum, so the roll is one of 0.0000 to
                // 0.9999 in steps of 0.0001.
                int rd = UnityEngine.Random.Range(0, 10000);
                float frd = (float)rd / 10000f;

                tempHitSoundEff = hitSoundEff;
                if (frd < ChaoJiSkillRat)
                {
                    tempHitSoundEff = CoChaBulletHit;
                    ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_Baoji,
                        MainLogic.instance.PointWorldToUI(transfoim));
                    if (Global.Instance.newPlayer.ratioAttrib.curRatioType == GetRatioType.EAT)
                    {
                        // In EAT mode the critical multiplier is forced to 1 and stays 1 for this
                        // bullet until Init runs again.
                        ChaoJiSkillRat_Real = 1;
                    }
                    //// 这是两倍率
                    ratio *= ChaoJiSkillRat_Real;
                }
                testRatioData.wScore = frd;
                testRatioData.nCritical = ChaoJiSkillRat;
                testRatioData.wCriticalNumber = ChaoJiSkillRat_Real;
                bool killed = false;
                int rd2 = UnityEngine.Random.Range(0, 10000);
                float fKillrd = (float)rd2 / 10000f;
                testRatioData.diceValue = fKillrd;
                testRatioData.currentProb = ratio;
                // Values above 0.999999 always kill. For example, a base ratio of 0.02 with
                // CurrSkillRat 1.5 gives 0.03, and a critical with multiplier 2 gives 0.06, so the
                // fish dies when rd2 is below 600.
                if (ratio > 0.999999f || fKillrd < ratio)
                {
                    killed = true;
                    // The integer roll gives 0.00 to 0.99, so the ZanBang effect shows when the
                    // roll is at or below ZanBangPercent, and always when the percent is 1 or
                    // more.
                    float zanBangP = UnityEngine.Random.Range(0, 100) / 100f;
                    if (fishProb.ZanBangPercent >= 1f || zanBangP <= fishProb.ZanBangPercent)
                    {
                        GoldManager.Instance.ShowZanBangCool(fa.m_transform.position, fishProb.rewardGold);
                    }
                    // Fish with _size 3 or more also count as sharks.
                    if (fishProb._size >= 3)
                    {
                        MainLogic.instance.AddSharkKilledNum(mBulletLevel);
                    }
                    if (getScoreFuc != null)
                    {
                        CountGetGold(fa);
                    }
                    MainLogic.instance.Logic_OnFishDead(fa, mBulletLevel, PropAffectData);

                    if (MainLogic.instance.IsCurSkillCurSkllTypeNormal())
                    {
                        ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_DanMu,
                            MainLogic.instance.PointWorldToUI(transform.position));
                    }

                    
                }
                // A surviving fish goes to Logic_OnFishHited instead of Logic_OnFishDead.
                if (!killed)
                {
                    MainLogic.instance.Logic_OnFishHited(fa, CurrSkillRat, mBulletLevel, !killed, PropAffectData);
                }
            }
            // 设置经验
            if (PropAffectData.m_AddExp)
            {
                float propExp = CountExpRatio() * DataManager.Instance.GetRatioExp(mBulletLevel);
                MainLogic.instance.AchieveExp(propExp, 0);
                testRatioData.exp = propExp;
            }
            UIManager.instance._logRatio.Add(testRatioData);

        }
        else
        {
            throw new Exception("Could't find the FishHitProbability, fishTypeName:" + fname);
        }
    }

    /// <summary>
    /// 计算当前枪的经验比率.
    /// </summary>
    /// <returns>比率.</returns>
    public virtual float CountExpRatio()
    {
        // For example, currExpCount 10 with MaxBlinflood 5 and LuanWangCount 1 gives 2; it becomes
        // 0 once currExpCount has been zeroed.
        return currExpCount / (MaxBlinflood * LuanWangCount);
    }
}
