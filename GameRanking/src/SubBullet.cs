/*
 * Drives one submarine bullet through its life. Init copies the submarine's stats and sets the
 * running state, and SetDir gives the heading and the shot cost. While the bullet runs, Update
 * moves it each frame and FixedUpdate sweeps for fish. A hit on a fish, once the bullet is far
 * enough from the submarine, goes through OnFishHited, which rolls crit, catch and diamond chances
 * and reports to MainLogic. Leaving the screen or the attack range refunds the shot cost instead.
 * Both paths switch to BS_Fishnet, where BulletOut retires the bullet after one second, and Reset
 * restores the particle and the timer for reuse.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SubBullet : MonoBehaviour
{
    /// <summary>
    /// Lifecycle states read by Update and FixedUpdate. Only BS_Runing moves and hit-tests the
    /// bullet, BS_Fishnet counts down to BS_Dead, and the other states do nothing per frame.
    /// </summary>
    public enum SubBulletState
    {
        BS_None,
        BS_Runing,
        BS_Fishnet,
        BS_Dead,
        Bs_OutScreen,
    }

    public float attackPower;
    public float bulletAttackRadius = 0.5f;
    public float bulletMoveSpeed = 20f;
    public int bulletMax = 5;
    public int bulletPower = 1;
    public Vector3 loseUITargeterOffset;
    public SoundEffect Sound_Hit;
    public SoundEffect Sound_Hit_Crit;
    protected SoundEffect Sound_Hit_Curr;
    public ParticleSystem Particle;
    public ParticleSystem ParticleHit;
    public SubBulletState curBulletState;
    public Transform thisTransform;
    private int LayerFish;
    private int LayerScene;
    /// <summary>
    /// Seconds spent in BS_Fishnet. BulletOut parks the particle past 0.01 and retires the bullet
    /// past 1, and Reset sets this back to zero.
    /// </summary>
    private float bulletBoomTime;
    public Vector3 bulletMoveDir;
    /// <summary>
    /// Shot cost set by SetDir. It is refunded to the player's gold on a miss and is the base of
    /// the experience award on a hit.
    /// </summary>
    public int getMoneyByProb;
    public Transform shipPos;
    public int OwnerPlayerID;
    /// <summary>
    /// Crit chance from 0 to 1, compared with a roll in steps of 0.01, so 0.3 crits on 30 of the
    /// 100 possible rolls.
    /// </summary>
    private float curCriticalProbability;
    /// <summary>
    /// Crit multiplier, applied to the catch chance for some ratio types and turned into the
    /// extra-money bonus.
    /// </summary>
    private float criticalMultiple;
    /// <summary>
    /// Upper bound of the crit damage rate. Above 10 it makes the crit bonus random instead of
    /// fixed.
    /// </summary>
    private float trebleMultiple;
    protected RaycastHit raycastHit = default(RaycastHit);
    protected PropertyAffectsData propertyAffects = new PropertyAffectsData();
    protected List<FishAttrib> fishForall = new List<FishAttrib>();
    public Dictionary<uint, FishAttrib> dicFish = new Dictionary<uint, FishAttrib>();
    /// <summary>
    /// Scratch set used only inside SelectFish to drop duplicate hits on one fish. It is emptied at
    /// the end of each call.
    /// </summary>
    private Dictionary<uint, FishAttrib> dicSelectFish = new Dictionary<uint, FishAttrib>();

    public void Awake()
    {
        this.thisTransform = base.transform;
    }

    public void Start()
    {
        // Layer indices, turned into bit masks in BulletHitTest: "Fish" for targets and "Scene"
        // for blockers.
        this.LayerFish = LayerMask.NameToLayer("Fish");
        this.LayerScene = LayerMask.NameToLayer("Scene");
        // Cached so that Update can measure the bullet's distance from the submarine every frame.
        this.shipPos = SubmarineManager.Instance.m_Sub.transform;
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        switch (curBulletState)
        {
            case SubBulletState.BS_Runing:
                {
                    // Speed is in world units per second along bulletMoveDir, so the length of the
                    // vector given to SetDir also scales the speed.
                    thisTransform.position += (bulletMoveDir * bulletMoveSpeed * deltaTime);
                    // Distance in the XY plane only, since both positions are converted to
                    // Vector2.
                    float num2 = Vector2.Distance(thisTransform.position, shipPos.position);
                    // Leaving the screen area or going past the submarine's attack range ends the
                    // shot as a miss.
                    if (!Global.Instance.PointInScreen(thisTransform.position, 1f, 1f) || (num2 > SubmarineManager.Instance.m_Sub.attackRange.Value))
                    {
                        this.BulletOutScreen();
                    }
                    break;
                }
            case SubBulletState.BS_Fishnet:
                // BulletOut runs every frame in this state until it sets BS_Dead.
                this.BulletOut();
                break;
        }
    }

    private void FixedUpdate()
    {
        // Hit tests run on the physics step and stop as soon as the state leaves BS_Runing.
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
        // The refund is paid only from BS_Runing, so a bullet that already hit or missed cannot
        // refund twice. The state moves to BS_Fishnet either way.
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
        // The sweep goes along +Z, into the scene from the bullet's XY position.
        Vector3 direction = Vector3.forward;
        //限定只撞鱼
        int fishLayer = (1 << LayerFish);
        int sceneLayer = (1 << LayerScene);
        float distance = 500f;

        // A scene collider ahead shortens the sweep to its hit distance, so fish behind it are not
        // reached. With no blocker the sweep covers 500 units.
        if (Physics.Raycast(this.thisTransform.position, direction, out this.raycastHit, distance, sceneLayer))
        {
            distance = this.raycastHit.distance;
        }

        //以自身中心，半径0.5，向Z发射射线，射程Distance，打到的都遍历
        RaycastHit[] _rayTemp = Physics.SphereCastAll((Vector2)thisTransform.position, bulletAttackRadius, direction, distance, fishLayer);
        // The sweep starts at z 0 because the position is cast to Vector2. Its hits are filtered
        // by SelectFish into fishForall.
        if (_rayTemp.Length > 0)
        {
            SelectFish(_rayTemp);
            int num;
            // num is 0 or 1, so at most the first selected fish is handled per step, even when
            // several were swept.
            if (this.fishForall.Count < 1)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            for (int i = 0; i < num; i++)
            {
                // Hits are ignored while the bullet is still within BulletBoomRange of the
                // submarine, so it keeps running and can hit later. Beyond that range, a hit ends
                // the bullet.
                if (Vector2.Distance(this.thisTransform.position, SubmarineManager.Instance.m_Sub.transform.position) > SubmarineManager.Instance.m_Sub.BulletBoomRange)
                {
                    this.OnFishHited(this.fishForall[i]);
                    this.curBulletState = SubBulletState.BS_Fishnet;
                    this.ShowFishNet();
                }
            }
            // Emptied so that the next FixedUpdate starts from an empty selection.
            this.fishForall.Clear();
        }
    }

    /// <summary>
    /// Keeps hits whose contact point projects strictly inside the screen rectangle and that belong
    /// to live fish, once per InstanceID, appending them to fishForall in hit order. A swept
    /// collider without FishAttrib throws.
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
    /// Stores the heading and cost and turns the particle to match. The angle is atan(y/x) in
    /// degrees: direction (1,1) gives 45, set as X -45 with Y 90. A negative x mirrors this to Y
    /// -90, because atan alone cannot tell the two halves apart.
    /// </summary>
    public void SetDir(Vector3 setDir, int money)
    {
        this.bulletMoveDir = setDir;
        float f = (Mathf.Atan(setDir.y / setDir.x) * 360f) / 6.2831855f;
        if (setDir.x > 0f)
        {
            Particle.transform.rotation = Quaternion.Euler(-f, 90f, 0f);
        }
        else
        {
            Particle.transform.rotation = Quaternion.Euler(f, -90f, 0f);
        }
        this.getMoneyByProb = money;
    }

    private float SaveState(string saveStr, int saveStrChange)
    {
        float critI;
        SubmarineBaseData curSubmarineData = SubmarineManager.Instance.GetCurSubmarineData();
        SubmarineAttrib curSubmarineAttrib = SubmarineManager.Instance.GetCurSubmarineAttrib();
        int num7 = curSubmarineAttrib.GetCurLevel(saveStr) + saveStrChange;
        if (num7 > curSubmarineData.GetSubmarineProperty(saveStr).property.Count)
        {
            num7 = curSubmarineData.GetSubmarineProperty(saveStr).property.Count;
        }
        else if (num7 < 0)
        {
            num7 = 0;
        }
        critI = curSubmarineData.GetSubmarineProperty("CritMultiple").property[num7].Value;
        return critI;
    }

    /// <summary>
    /// minBulletPowerMul scales attackPower, which multiplies every catch chance. Setting BS_Runing
    /// here is what lets Update and FixedUpdate act on the bullet.
    /// </summary>
    public void Init(Submarine sub, float minBulletPowerMul)
    {
        this.bulletMax = (int)sub.attackTimes.Value;
        this.attackPower = sub.attackRemnants.Value * minBulletPowerMul;
        this.curCriticalProbability = sub.critRate.Value;
        this.criticalMultiple = sub.critDamageRate.Value;
        this.trebleMultiple = sub.critDamageRate.numMax;
        bulletMoveSpeed = SubmarineManager.Instance.GetCurSubmarineData().runSpeed;
        this.curBulletState = SubBulletState.BS_Runing;
        Particle.Play();
    }

    /// <summary>
    /// Clears the shared hit log in UIManager and returns the particle to the bullet, undoing
    /// BulletOut's move to x -100.
    /// </summary>
    public virtual void Reset()
    {
        UIManager.instance._subLogRatio.Clear();
        this.Particle.transform.parent.localPosition = Vector3.zero;
        this.bulletBoomTime = 0f;
    }

    /// <summary>
    /// Plays Sound_Hit_Curr, which OnFishHited chose as either the normal or the crit sound, so
    /// this runs after that call in BulletHitTest.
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
        // Parks the trail particle at x -100 almost at once. The object itself stays active until
        // a full second has passed.
        if (this.bulletBoomTime > 0.01f)
        {
            this.Particle.transform.parent.position = new Vector3(-100f, 0f, 0f);
        }
        if (this.bulletBoomTime > 1f)
        {
            base.gameObject.SetActive(false);
            base.gameObject.transform.position = new Vector3(-100f, 0f, 0f);
            this.curBulletState = SubBulletState.BS_Dead;
        }
    }

    /// <summary>
    /// Decides whether one hit catches the fish. The chance is a fish rate times attackPower,
    /// zeroed off-screen and multiplied on crit. It is then logged, zeroed for bosses or fish with
    /// a catch-net check, and compared with a dice roll. Missing fish data throws.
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

            // Each hit picks the send-phase or the eat-phase catch ratio with equal chance.
            int ratioIndex = UnityEngine.Random.Range(0, 2);
            if (ratioIndex == 0)
            {
                baseRatio = fishPropData.getRatioC;
            }
            else
            {
                baseRatio = fishPropData.getRatioB;
            }
            // Example: a rate of 0.02 with attackPower 1.5 gives 0.03, a 3% catch chance before
            // any crit.
            baseRatio = baseRatio * attackPower;
            testData.fishProb = baseRatio;
            testData.weaponProb = attackPower;
            bool catched = false;

            //如果不在屏幕内，不处理击中
            if (!Global.Instance.PointInScreen(thisTransform.position, 0.3f, 0.4f))
            {
                // The chance is zeroed, but the hit is still logged, reported and awarded
                // experience.
                baseRatio = 0f;
            }
            Sound_Hit_Curr = Sound_Hit;
            float num2 = UnityEngine.Random.Range(0, 100) / 100f;
            bool crit = false;
            testData.fCriticalNumber = 1;
            if (num2 < curCriticalProbability)
            {
                //生成暴击特效
                ParticleForUI.instance.UIPLayEffectDouble(UIEffectType.UI_Baoji, MainLogic.instance.PointWorldToUI(thisTransform.position), 1f);

                Sound_Hit_Curr = Sound_Hit_Crit;
                float critRatioM = 1f;
                // Only NENER and SEND multiply by criticalMultiple. Any other type keeps 1, so a
                // crit then changes the sound, effect and bonus but not the chance.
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
                crit = true;
            }
            // Dice from 0 to 0.9999 in steps of 0.0001. The fish is caught when the dice is below
            // the chance.
            int tmp_RandomInt = UnityEngine.Random.Range(0, 10000);
            float tmp_RandomRatio = (float)tmp_RandomInt / 10000f;
            testData.currentProb = baseRatio;
            testData.diceValue = tmp_RandomRatio;
            // Logged before the boss and catch-net zeroing below, so the log shows the chance as
            // if those fish could be caught.
            UIManager.instance._subLogRatio.Add(testData);
            // Boss-group fish and fish with a catch-net check are never caught by this bullet;
            // they only take the plain hit below.
            if (target.bossGroup != 0 || fishPropData.catchNetCheckType != CatchNetCheckType.None)
            {
                baseRatio = 0f;
            }
            // Chances above 0.999999 catch without depending on the dice.
            if (baseRatio > 0.999999f || (tmp_RandomRatio < baseRatio))
            {
                catched = true;
                // A diamond drop needs remaining diamond times and a second roll, in steps of
                // 0.01, below the fish's ratioWithDiamond. Each drop uses up one time.
                if (Global.Instance.newPlayer.ratioAttrib.leftDiamondTimes > 0)
                {
                    float tmp_RandomDiamond = (float)UnityEngine.Random.Range(0, 100) / 100f;
                    if (tmp_RandomDiamond < fishPropData.ratioWithDiamond)
                    {
                        Global.Instance.newPlayer.ratioAttrib.leftDiamondTimes--;

                        //生成钻石物品
                        Vector3 tmp_TargetScreenPos = MainLogic.instance.PointWorldToUI(target.m_transform.position);
                        GoldManager.Instance.ShowDimaond(tmp_TargetScreenPos, 1, 1, new GoldOnTargetReachedDelegate(MainLogic.instance.OnDiamondTargetReachedDelegate), 1);
                    }
                }
                int extraMoney = 0;
                float add = 0f;
                if (crit)
                {
                    // Crit bonus example: criticalMultiple 2 gives 2.05 × 10000 = 20500, then
                    // 20500 / 500 × 5 = 205 in integer steps of 5, so add is 2.05. With
                    // trebleMultiple above 10, the value is first drawn from 10000 up to, but not
                    // including, 20500.
                    extraMoney = ((int)((this.criticalMultiple + 0.05f) * 10000f));
                    if (this.trebleMultiple > 10f)
                    {
                        extraMoney = UnityEngine.Random.Range(10000, extraMoney);
                    }
                    //规定一下触发的倍数限制
                    extraMoney = extraMoney / 500 * 5;
                    add = extraMoney * 0.01f;
                }
                MainLogic.instance.Logic_OnFishDead(target, bulletPower, false, crit, add, propertyAffects);
            }
            // A failed roll still reports the hit with attackPower.
            if (!catched)
            {
                MainLogic.instance.Logic_OnFishHited(target, attackPower, 1, false, propertyAffects);
            }

            // Experience is awarded whether or not the fish was caught.
            int moneyForAchieve = getMoneyByProb;
            // Experience grows as the fifth root of the shot cost, for example cost 32 gives 2
            // times subExpScale.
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
