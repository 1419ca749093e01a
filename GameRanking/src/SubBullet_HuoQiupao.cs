/*
 * Runs the same bullet lifecycle as SubBullet. Init arms it from the submarine's stats, and Update
 * moves it and refunds the shot when it leaves the screen or range. FixedUpdate sweeps for fish,
 * and BulletOut retires the bullet a second after a hit or miss. The hit path differs: the catch
 * rate follows the player's current ratio type, and the minimum distance is measured from the
 * fish. Crits add no bonus money, and bosses are not excluded from capture.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SubBullet_HuoQiupao : SubBullet
{
    public float attackPower;
    public float bulletAttackRadius = .5f;
    public float bulletMoveSpeed = 20f;
    public int bulletMax = 5;
    public int bulletPower = 1;
    public Vector3 loseUITargeterOffset;
    public SoundEffect Sound_Hit;
    public SoundEffect Sound_Hit_Crit;
    private SoundEffect Sound_Hit_Curr;
    public ParticleSystem Particle;
    public ParticleSystem ParticleHit;
    /// <summary>
    /// Read by Update and FixedUpdate. BS_Runing moves and hit-tests the bullet, and BS_Fishnet
    /// counts down to BS_Dead.
    /// </summary>
    public SubBulletState curBulletState;
    public Transform thisTransform;
    private int LayerFish;
    private int LayerScene;
    private float bulletBoomTime;
    public Vector3 bulletMoveDir;
    /// <summary>
    /// Shot cost from SetDir. It is refunded on a miss and is the base of the experience award on a
    /// hit.
    /// </summary>
    public int getMoneyByProb;
    public Transform shipPos;
    /// <summary>
    /// Crit chance from 0 to 1, compared with a roll in steps of 0.01.
    /// </summary>
    private float curCriticalProbability;
    private float criticalMultiple;
    protected RaycastHit raycastHit = default(RaycastHit);
    protected List<FishAttrib> fishForall = new List<FishAttrib>();
    public Dictionary<uint, FishAttrib> dicFish = new Dictionary<uint, FishAttrib>();
    /// <summary>
    /// Scratch set for SelectFish's de-duplication by InstanceID, emptied at the end of each call.
    /// </summary>
    private Dictionary<uint, FishAttrib> dicSelectFish = new Dictionary<uint, FishAttrib>();

    public void Awake()
    {
        this.thisTransform = base.transform;
    }

    public void Start()
    {
        this.LayerFish = LayerMask.NameToLayer("Fish");
        this.LayerScene = LayerMask.NameToLayer("Scene");
        // Cached submarine transform for the range check in Update.
        this.shipPos = SubmarineManager.Instance.m_Sub.transform;
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        switch (curBulletState)
        {
            case SubBulletState.BS_Runing:
                {
                    thisTransform.position += (this.bulletMoveDir * bulletMoveSpeed * deltaTime);
                    // Distance in the XY plane from the submarine, compared with
                    // attackRange.Value.
                    float num2 = Vector2.Distance(this.thisTransform.position, this.shipPos.position);
                    if (!Global.Instance.PointInScreen(thisTransform.position, 1f, 1f) || num2 > SubmarineManager.Instance.m_Sub.attackRange.Value)
                    {
                        this.BulletOutScreen();
                    }
                    break;
                }
            case SubBulletState.BS_Fishnet:
                this.BulletOut();
                break;
            default:
                break;
        }
    }

    private void FixedUpdate()
    {
        if (this.curBulletState == SubBulletState.BS_Runing)
        {
            this.BulletHitTest();
        }
    }

    public virtual void BulletOutScreen()
    {
        HitMissed();
    }

    private void HitMissed()
    {
        // The refund is paid only from BS_Runing, so at most once. The state becomes BS_Fishnet in
        // any case.
        if (this.curBulletState == SubBulletState.BS_Runing)
        {
            Player player = Global.Instance.newPlayer;
            player.gold = (ObscuredInt)((int)player.gold + this.getMoneyByProb);
            SubmarineManager.Instance.mCurSubCount += this.getMoneyByProb;
            SubmarineManager.Instance.SubmarineOneDayGoldsGet(this.getMoneyByProb);
            UI_Main.Instance.RefreshGoldCount();
        }
        this.curBulletState = SubBulletState.BS_Fishnet;
    }

    public virtual void BulletHitTest()
    {
        Vector3 direction = Vector3.forward;
        //限定只撞鱼
        int fishLayer = (1 << LayerFish);
        int sceneLayer = (1 << LayerScene);
        float distance = 500f;

        // A scene collider ahead cuts the 500-unit sweep short at its hit distance.
        if (Physics.Raycast(this.thisTransform.position, direction, out raycastHit, distance,sceneLayer))
        {
            distance = raycastHit.distance;
        }

        //以自身中心，半径0.5，向Z发射射线，射程Distance，打到的都遍历
        RaycastHit[] _rayTemp = Physics.SphereCastAll((Vector2)thisTransform.position, bulletAttackRadius, direction, distance, fishLayer);
        // The sweep begins at z 0, because the position is cast to Vector2, and uses the radius
        // bulletAttackRadius.
        if (_rayTemp.Length > 0)
        {
            SelectFish(_rayTemp);
            int num;
            if (this.fishForall.Count < 1)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            // num is at most 1, so only the first selected fish is handled per step.
            for (int i = 0; i < num; i++)
            {
                // Fish lying within BulletBoomRange of the submarine are skipped and the bullet
                // keeps running. With range 2, for example, a fish 1.5 away is passed through.
                if (Vector2.Distance(this.fishForall[i].transform.position, SubmarineManager.Instance.m_Sub.transform.position) > SubmarineManager.Instance.m_Sub.BulletBoomRange)
                {
                    this.OnFishHited(this.fishForall[i]);
                    this.curBulletState = SubBulletState.BS_Fishnet;
                    this.ShowFishNet();
                }
            }
            this.fishForall.Clear();
        }
    }

    /// <summary>
    /// Filters hits into fishForall: live fish whose contact point is strictly inside the screen,
    /// each InstanceID only once. A collider with no FishAttrib throws.
    /// </summary>
    public void SelectFish(RaycastHit[] r)
    {
        for (int i = 0; i < r.Length; i++)
        {
            RaycastHit item = r[i];
            FishAttrib component = item.collider.gameObject.GetComponent<FishAttrib>();
            Vector3 vector = Camera.main.WorldToScreenPoint(item.point);
            if (((vector.x > 0f) && (vector.x < Screen.width)) && ((vector.y > 0f) && (vector.y < Screen.height)))
            {
                if (component != null)
                {
                    if (!component.isDead && !this.dicSelectFish.ContainsKey(component.InstanceID))
                    {
                        this.dicSelectFish.Add(component.InstanceID, component);
                        this.fishForall.Add(component);
                    }
                }
                else
                {
                    throw new Exception("Could't find the FishAttrib component. obj:" + item.collider.gameObject.name);
                }
            }
        }
        this.dicSelectFish.Clear();
    }

    /// <summary>
    /// The angle is atan(y/x) in degrees, and the sign of x picks a Y rotation of 90 or -90, since
    /// atan only returns -90 to 90. For example, (-1,1) gives -45 and is set as X -45 with Y -90.
    /// </summary>
    public void SetDir(Vector3 setDir, int money)
    {
        this.bulletMoveDir = setDir;
        float f = (Mathf.Atan(setDir.y / setDir.x) * 360f) / 6.2831855f;
        if (setDir.x > 0f)
        {
            this.Particle.transform.rotation = Quaternion.Euler(-f, 90f, 0f);
        }
        else
        {
            this.Particle.transform.rotation = Quaternion.Euler(f, -90f, 0f);
        }
        this.getMoneyByProb = money;
    }

    /// <summary>
    /// attackPower comes straight from attackRemnants with no multiplier. No upper crit rate is
    /// read, because crits add no money bonus here.
    /// </summary>
    public void Init(Submarine sub)
    {
        this.bulletMax = (int)sub.attackTimes.Value;
        this.attackPower = sub.attackRemnants.Value;
        this.curCriticalProbability = sub.critRate.Value;
        this.criticalMultiple = sub.critDamageRate.Value;
        bulletMoveSpeed = SubmarineManager.Instance.GetCurSubmarineData().runSpeed;
        this.curBulletState = SubBulletState.BS_Runing;
        this.Particle.Play();
    }

    /// <summary>
    /// Clears the shared hit log and returns the particle to the bullet after BulletOut parked it
    /// at x -100.
    /// </summary>
    public virtual void Reset()
    {
        UIManager.instance._subLogRatio.Clear();
        this.Particle.transform.parent.localPosition = Vector3.zero;
        this.bulletBoomTime = 0f;
    }

    /// <summary>
    /// Sound_Hit_Curr is set in OnFishHited, which BulletHitTest calls just before this.
    /// </summary>
    public virtual void ShowFishNet()
    {
        //一次性播放全部粒子
        this.ParticleHit.Play();
        //播放击中鱼时的音效
        SoundManager.inst.PlaySound(Sound_Hit_Curr);
    }

    public virtual void BulletOut()
    {
        float deltaTime = Time.deltaTime;
        this.bulletBoomTime += deltaTime;
        // The trail particle is parked off screen after 0.01 s. The object is disabled and marked
        // BS_Dead after 1 s.
        if (this.bulletBoomTime > 0.01f)
        {
            this.Particle.transform.parent.position = new Vector3(-100f, 0f, 0f);
        }
        if (this.bulletBoomTime > 1f)
        {
            base.gameObject.SetActive(false);
            this.gameObject.transform.position = new Vector3(-100f, 0f, 0f);
            this.curBulletState = SubBulletState.BS_Dead;
        }
    }

    /// <summary>
    /// Decides between a catch and a plain hit for one fish, and awards experience either way.
    /// Throws when the fish has no prop data.
    /// </summary>
    public void OnFishHited(FishAttrib target)
    {
        if (target == null)
        {
            return;
        }
        string fishTypeName = target.FishNodeName;
        FishProp fishPropData = DataManager.Instance.GetFishPropData(fishTypeName);

        TestRatioData testData = new TestRatioData();
        testData.fishName = fishTypeName;

        if (fishPropData != null)
        {
            float baseRatio = 0f;
            GetRatioType ratioType = Global.Instance.newPlayer.ratioAttrib.curRatioType;
            // NENER uses getRatioA, EAT uses getRatioB and SEND uses getRatioC. Any other type
            // leaves the chance at 0, so the fish cannot be caught.
            switch (ratioType)
            {
                case GetRatioType.NENER:
                    baseRatio = fishPropData.getRatioA;
                    break;
                case GetRatioType.EAT:
                    baseRatio = fishPropData.getRatioB;
                    break;
                case GetRatioType.SEND:
                    baseRatio = fishPropData.getRatioC;
                    break;
                default:
                    break;
            }
            // For example, a rate of 0.05 with attackPower 2 gives 0.1.
            baseRatio = baseRatio * attackPower;
            testData.fishProb = baseRatio;
            testData.weaponProb = attackPower;
            bool catched = false;
            //如果不在屏幕内，不处理击中
            if (!Global.Instance.PointInScreen(thisTransform.position, 0.3f, .4f))
            {
                // Zeroed when the bullet is outside this screen area, yet the hit is still logged
                // and reported.
                baseRatio = 0f;
            }
            Sound_Hit_Curr = Sound_Hit;
            float num2 = UnityEngine.Random.Range(0, 100) / 100f;
            // A crit plays the effect scaled by the fish's _effectRatio and switches to the crit
            // sound. Only NENER and SEND multiply the chance by criticalMultiple.
            if (num2 < curCriticalProbability)
            {
                //生成暴击特效
                ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_Baoji, MainLogic.instance.PointWorldToUI(thisTransform.position), fishPropData._effectRatio);
                Sound_Hit_Curr = Sound_Hit_Crit;
                float critRatioM = 1f;
                switch (ratioType)
                {
                    case GetRatioType.NENER:
                        critRatioM = this.criticalMultiple;
                        break;
                    case GetRatioType.SEND:
                        critRatioM = this.criticalMultiple;
                        break;
                    default:
                        break;
                }
                baseRatio = baseRatio * critRatioM;
                testData.fCriticalNumber = critRatioM;
            }
            else
            {
                testData.fCriticalNumber = 1f;
            }
            // Dice from 0 to 0.9999 in steps of 0.0001.
            int tmp_RandomInt = UnityEngine.Random.Range(0, 10000);
            float tmp_RandomRatio = (float)tmp_RandomInt / (float)10000;
            testData.currentProb = baseRatio;
            testData.diceValue = tmp_RandomRatio;
            UIManager.instance._subLogRatio.Add(testData);
            // Chances above 0.999999 always catch. Otherwise a chance of 0.1 catches on dice 0 to
            // 0.0999, which is 1000 of the 10000 values.
            if (baseRatio > 0.999999f || (tmp_RandomRatio < baseRatio))
            {
                catched = true;
                // A diamond drop needs remaining diamond times and a roll below ratioWithDiamond,
                // and it uses up one time.
                if (Global.Instance.newPlayer.ratioAttrib.leftDiamondTimes > 0)
                {
                    float tmp_RandomDiamond = UnityEngine.Random.Range(0, 100) / 100f;
                    if (tmp_RandomDiamond < fishPropData.ratioWithDiamond)
                    {
                        Global.Instance.newPlayer.ratioAttrib.leftDiamondTimes--;
                        //生成钻石物品
                        Vector3 tmp_TargetScreenPos = MainLogic.instance.PointWorldToUI(target.m_transform.position);
                        GoldManager.Instance.ShowDimaond(tmp_TargetScreenPos, 1, 1, new GoldOnTargetReachedDelegate(MainLogic.instance.OnDiamondTargetReachedDelegate), 1);
                    }
                }
                // Reported with crit false and a bonus of 0, so crits here change only the chance,
                // sound and effect.
                MainLogic.instance.Logic_OnFishDead(target, bulletPower, false, false, 0f, propertyAffects);
            }

            // A failed roll reports a plain hit with attackPower.
            if (!catched)
            {
                MainLogic.instance.Logic_OnFishHited(target, attackPower, 1, false, propertyAffects);
            }

            // Experience follows every hit, caught or not.
            int moneyForAchieve = getMoneyByProb;
            // Experience is the fifth root of the shot cost, for example 32 gives 2 times
            // subExpScale.
            float base1 = Mathf.Pow(moneyForAchieve, 0.2f) * MainLogic.instance.subExpScale;
            float achieveValue = base1;

            MainLogic.instance.AchieveExp(achieveValue, 1);

        }
        else
        {
            throw new Exception("Could't find the FishHitProbability, fishTypeName:" + fishTypeName);
        }
    }
}
