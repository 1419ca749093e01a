using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DordeTro.AlbeNo;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;

/// <summary>
/// Signature for a callback that receives a newly created fish. SetExtScoreFish matches it and is
/// stored in FishControl.s_onFishCreate to arm the next extra-score fish.
/// </summary>
public delegate void OnFishCreateDelegate(FishAttrib fish);

/// <summary>
/// Records why the ratio cycle entered its current phase. In SEND, IESetGetRatio picks the next eat
/// target from this value, and WhenGotoSend starts a new phase only while it is None.
/// </summary>
public enum ChangeRatioType
{
    None = 0,
    FirstRatio,
    UnLockRatio,
    UnLockWeapon,
    PayForMall,
    SendYourGold,
    BackGetGold,
}

/// <summary>
/// A skill that has been announced but not started yet. ExperienceNewWeapon sets TSP_BaoZouTiYan,
/// and ReSetCurSkllTypeNormal returns it to TSP_Normal.
/// </summary>
public enum TypeSkillPrepare
{
    TSP_Normal = 0,
    TSP_ChaoJiPao,
    TSP_BaoZouTiYan,
    TSP_BaoZouDanMu,
}

/// <summary>
/// The skill that is running now. IEDoExperienceWeapon sets TS_BaoZouTiYan, and
/// IEExperienceWeaponAniWait polls until it is back to TS_Normal before showing the trial weapon.
/// </summary>
public enum TypeSkill
{
    TS_Normal = 0,//普通
    TS_ChaoJiPao = 1,//超级炮
    TS_BaoZouTiYan = 2,//爆炸体验
    TS_BaoZouDanMu = 3,//爆炸弹幕
}

public class MainLogic : MonoBehaviour
{
    #region 单例
    private static MainLogic s_instance;
    /// <summary>
    /// Lazily looks up the scene's MainLogic with FindObjectOfType and caches it. If none exists it
    /// returns null, and the lookup repeats on the next access.
    /// </summary>
    public static MainLogic instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<MainLogic>();
            }

            return s_instance;
        }
    }
    #endregion

    #region inspector 字段
    /// <summary>
    /// Applied to Application.targetFrameRate in Awake, before Start runs LogicInit.
    /// </summary>
    public int targetFrameRate = 100;
    public Camera UIRootCamera;
    [System.NonSerialized] public Camera mainCamera;
    public GameObject soundManagerPrefab;
    public GameObject FishSceneRoot;
    public GameObject GlobalObj;
    /// <summary>
    /// Copied into Time.timeScale on every Update by LogicUpdate, so any other code that changes
    /// Time.timeScale is overwritten on the next frame.
    /// </summary>
    public float gameTimeScale;
    public float sceneLayerZ;
    #endregion

    #region public
    private Player player;
    //最小， 最大 间隔
    public float minSwitchSceneInterval = 5f;
    /// <summary>
    /// UpdateFishTrend waits a random float number of seconds between these two bounds, both ends
    /// inclusive, before each fish-scene switch.
    /// </summary>
    public float maxSwitchSceneInterval = 10f;

    //PlayerResolution 4:3 960*720
    public float CameraWidth = 150f;

    /// <summary>
    /// Scene names that UpdateFishTrend picks from at random. While the list is empty, no switch
    /// happens and the coroutine only keeps waiting.
    /// </summary>
    public List<string> passbySenen = new List<string>();

    //收集到的金币
    private float m_collectedGoldCount;
    //商城特价倒数
    public WeaponType discountWeaponType;
    //潜艇经验比例，潜艇得分比例
    public float subExpScale;
    /// <summary>
    /// Replaced in LogicInit by the product of the SubGetScoreRatio global and the submarine score
    /// scale. CommonFishDeath multiplies the fire score of submarine kills by it.
    /// </summary>
    public float subScoreScale = 1f;
    //首次启动是否加载场景
    public bool isFirstLauchLoadScene = true;
    //过场前需要解开的武器序列
    public List<WeaponType> weaponList = new List<WeaponType>();
    //当前GAA设置值
    public PropertyAffectsData curGAA = new PropertyAffectsData();
    //检查COUNT
    bool isFirstCheck = true;
    public Vector2 bulletScreenPos;
    /// <summary>
    /// Chance that a hit plays the fish's hit effect. It is compared as Random.Range(0, 10) &lt;
    /// value * 10, so only tenths count: 0.3 lets 0, 1 and 2 pass (30%), and 0.35 gives 3.5, which
    /// lets 0 to 3 pass (40%).
    /// </summary>
    public float ChangeFishColorPercent = 0.3f;
    /// <summary>
    /// Used by IERefershGetDiamondNum as the reset period in seconds. It comes from the
    /// SubGetDiamondTime global in LimitGetDiamondNum.
    /// </summary>
    public int diamondMaxTimes;
    /// <summary>
    /// The value written into ratioAttrib.leftDiamondTimes at each periodic reset.
    /// </summary>
    public int diamondMaxCount;
    #endregion

    #region private
    /// <summary>
    /// Why the ratio cycle entered its current phase; see ChangeRatioType. ARatioAttibReset does
    /// not clear it; each transition sets it explicitly.
    /// </summary>
    private ChangeRatioType m_changeRatioType;
    private RatioAttrib curRatioAttrib = null;
    /// <summary>
    /// Randomised once per IESetGetRatio start as a config base plus or minus its range.
    /// Random.Range with ints excludes the upper bound, so a base of 1000 with range 100 gives 900
    /// to 1099.
    /// </summary>
    private int firstSendScoreRef = 0;
    /// <summary>
    /// Eat target handed to Newer while the player is in the NENER phase.
    /// </summary>
    private int firstEatScoreRef = 0;
    /// <summary>
    /// Eat target used when a FirstRatio SEND phase ends.
    /// </summary>
    private int defEatScoreRef = 0;
    /// <summary>
    /// While true, the SEND phase stops counting seconds into ratioAttrib.leftTimes, so skill use
    /// does not shorten the send window.
    /// </summary>
    public bool isSkillState = false;
    /// <summary>
    /// Counts Eat transitions. At player level 50 and above, only every second Eat arms an
    /// extra-score fish.
    /// </summary>
    private int eatMaxTimes = 0;
    /// <summary>
    /// Backing store of the tempGolds property. It is an ObscuredInt from the anti-cheat library,
    /// so the value is not kept as a plain int in memory.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt cachedTempGolds;
    /// <summary>
    /// Ratio-balance credit collected during experience play. Payouts go here instead of into
    /// ratioAttrib.leftScore, and it is zeroed when a trial starts and when it ends.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tempSubmarineGold;
    //开发者选择的
    public WeaponType vipWeaponType;
    //体验
    public PropertyAffectsData experiencePropertyAffectsData = new PropertyAffectsData();
    //是不在体验ING
    public bool isInExperience = false;
    //是否在让玩家看特价武器
    public bool isShowPreferential = true;
    //体验获得的金币
    public int rewardGold;
    //体验武器的攻击强度
    public float experienceDamage = 0;
    //体验武器是否增加攻击强度
    public bool isAddExperienceDamage = false;
    //体验Count;
    public int experienceCount;
    // ChongFengEx gold, listed by UIManager's debug window
    public int _iSpecialGold;
    //上弹药之前的比例
    private int lastRatioForSkillSaveRatio;
    //进入技能的状态
    public TypeSkill curSkillState = TypeSkill.TS_Normal;
    //进入技能准备的状态
    public TypeSkillPrepare curSkillPrepare = TypeSkillPrepare.TSP_Normal;
    /// <summary>
    /// The ratio that was current before the last SetCurRatio call; GotoLastRatio restores it. It
    /// holds only one step, so each SetCurRatio overwrites it.
    /// </summary>
    private int recomIndex = 0;

    /// <summary>
    /// Save-throttling flags, cleared in OnEnable. RepeatGameSavePerMin sets saveRepeat and skips
    /// saving while it is set, and needWait marks that a save was skipped so RetryRepeatSave can
    /// re-allow one.
    /// </summary>
    private bool saveRepeat = false;
    private bool needWait = false;
    public bool showCursor = false;
    public bool isDNFMode = false;
    // UI gates read by UI_Main (gift box, level-up cannon) and UI_Ratio.
    public bool IsInDoubleMissle;
    public bool IsInAutoGun;
    public int CurSenseIndex;
    public bool IsChangeRatioLocked;
    // Aiming and firing are allowed; TaskManager clears it while a task plays.
    public bool NormalRunning = true;
    // Fire-speed skill factor: weapon cooldowns are divided by it (Skill_AddSpeed sets it, 1 = normal).
    public float m_FireSpeedRatio = 1f;
    // Super-cannon (Skill_ChongFengEx) run: its hit count and its flag.
    public int m_HitCount;
    public bool m_IsChongFengEx;
    [System.NonSerialized] public float modeWaitTime = 1f;
    public LevelUpData levelPropData;
    /// <summary>
    /// Fire score gathered in the current window. IERefreshFireScore offers it to the rank record
    /// and zeroes it every fireScoreTime seconds.
    /// </summary>
    private float curScore;
    private int fishScoreLevel;
    /// <summary>
    /// Multiplier applied to fire and catch score while the player is below fishScoreLevel.
    /// </summary>
    private float fishScoreRatio;
    /// <summary>
    /// VIP-table factors read by UpdateVipValue. Fire score, catch score and the shark kill count
    /// are multiplied by these; all default to 1 until loaded.
    /// </summary>
    private float fireFishNeedScore = 1f;
    private float catchBigScoreAdd = 1f;
    private float fireFishAddExp = 1f;
    /// <summary>
    /// Length in seconds of one fire-score window, read in RankInit.
    /// </summary>
    private float fireScoreTime;
    /// <summary>
    /// Minutes ahead of a red-packet deadline at which CheckRedPacketActivity shows its tips. It is
    /// replaced from config in StartCheckRedPacketActivity.
    /// </summary>
    private int _checkRedActivityTipBeforeMinutes = 10;
    /// <summary>
    /// Reassigned from Camera.main at the start of each coordinate conversion, so it follows
    /// whichever camera is tagged main at call time.
    /// </summary>
    private Camera mainCameraCache;
    #endregion

    #region Logic UnityEngine

    void Awake()
    {
        SetApplicationTargetFrameRate();
    }

    void Start()
    {
        LogicInit();
    }

    void OnDestroy()
    {
        EndLogic();
    }

    void Update()
    {
        LogicUpdate();
    }

    void OnEnable()
    {
        SaveGameWhenCheckWindowMax();
    }

    void OnApplicationPause()
    {
        RepeatGameSavePerMin();
    }

    void OnApplicationFocus()
    {
        RetryRepeatSave();
    }

    void OnApplicationQuit()
    {
        SaveWhenGameQuit();
    }

    #endregion

    #region Logic

    private void SetApplicationTargetFrameRate()
    {
        Application.targetFrameRate = targetFrameRate;
        // Keeps the screen from dimming for as long as the app runs.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// The order matters. Global.Instance.Init must come before player is cached. The fish-scene
    /// root must be set before StartFishScene. UI and manager Init calls come before coroutines and
    /// methods that reference their instances. Each GameObject.Find reuses a root that already
    /// exists, so re-entering the scene does not duplicate these objects.
    /// </summary>
    private void LogicInit()
    {
        #region 场景初始化

        //初始化GlobalObj
        GameObject globalObj = GameObject.Find("GlobalObj");
        if (globalObj == null)
        {
            globalObj = (GameObject)Instantiate(GlobalObj);
            globalObj.name = "GlobalObj";
        }
        //初始化sound manager
        GameObject soundMngObj = GameObject.Find("SoundManager");
        if (soundMngObj == null)
        {
            soundMngObj = (GameObject)Instantiate(soundManagerPrefab);
            soundMngObj.name = "SoundManager";
        }

        //FishSceneRoot
        GameObject fishSceneRoot = GameObject.Find("FishSceneRoot");
        if (fishSceneRoot == null)
        {
            fishSceneRoot = (GameObject)Instantiate(FishSceneRoot);
            fishSceneRoot.name = "FishSceneRoot";
        }

        //ui root camera
        if (UIRootCamera == null)
        {
            // Looked up by hierarchy path only when none was assigned in the inspector. If the
            // object is missing, reading .camera on null throws.
            UIRootCamera = GameObject.Find("UI Root/Camera").camera;
        }

        //main camera
        if (mainCamera == null)
        {
            mainCamera = GameObject.Find("Main Camera").camera;
        }
        #endregion

        Global.Instance.Init();
        //数据初始化
        player = Global.Instance.newPlayer;
        BulletManager.Instance.RefreshBulletPropData();
        SplineManager.Instance.LoadSplines();
        FishClusterManager.Instance.LoadFishClusters();

        FishSceneManager.Instance.Reset();
        FishSceneManager.Instance.LoadFishGroupSet();

        // 初始化场景根节点
        FishSceneManager.Instance.SetFishSceneRoot(fishSceneRoot.transform);
        //加载场景
        if (isFirstLauchLoadScene)
        {
            // When first-launch loading is off, no scene is started here, and the 15 updates below
            // run on whatever the manager already holds.
            FishSceneManager.Instance.StartFishScene(null);
        }

        //先开新场景， 不然没感觉切换过景
        float deltaTime = 0.05f;
        // Pre-simulates 15 steps of 0.05 s, 0.75 s in total, so fish are already on screen when
        // the first frame draws.
        for (int i = 0; i < 15; i++)
        {
            FishSceneManager.Instance.UpdateFishScene(deltaTime);
        }

        // Each icon is shown when its global config integer is non-zero.
        NetLogic.Instance.showHaiDaoChuanIcon = DataManager.Instance.GetGlobalVarInt("ShowHaiDaoChuanIcon") != 0;
        NetLogic.Instance.showRedPacketIcon = DataManager.Instance.GetGlobalVarInt("ShowRedPacketIcon") != 0;
		NetLogic.Instance.showQRCodeIcon = DataManager.Instance.GetGlobalVarInt("ShowQRCodeIcon") != 0;
        // QH360无红包
        if(Global.Instance.mPlatformType == ThirdPlatformType.Platform_QH360)
        {
            // Applied after the config read, so this platform type never shows the red-packet icon
            // whatever the config says.
            NetLogic.Instance.showRedPacketIcon = false;
        }

        //操作初始化
        OperateManager.Instance.Init();

        //界面初始化
        UIManager.instance.Init();
        SubmarineManager.Instance.Init();
        DanMuManager.Instance.Init();
        HaiDaoChuanManager.Manager.Init();
        PiaoLiupingManager.Instance.Init();
        UI_RankList.Instance.Init();
        UI_FishList.Instance.Init();
        UI_Barrage.Instance.Init();
        UI_DataWinow.ins.Init();
        UI_Boat.UIInstance.Init();
        Platform.Instance.Init();
        UI_Mall.Instance.Init();
        UI_ScreenshotShare.Instance.Init();
        UI_Reward.Instance.Init();
        UI_PicShareReward.Instance.Init();
        UI_PublicActive.Instance.Init();
        UI_SystemMessage.Instance.Init();
        UI_VIP.Instance.Init();
        UI_Ratio.Instance.Init();
        UI_Discount.ins.Init();
        UI_RedPacket.Instance.Init();
        // 捕获数据初始化
        StartCoroutine(UpdateFishTrend());
        StartCoroutine(WeaponUnlockCheck());
        WeaponManager.Instance.Init();
        UI_Main.Instance.Init();
        UI_SelectCannon.Instance.Init();
        NetLogic.Instance.Init();
        UI_ContinuousLogin.ins.Init();
        UI_Main.Instance.ShowFishScores();
        PayManager.Instance.Init();
        UI_PlayerInfo.Get.InitSelectArea();
        // 加载场景
        SceneManager.Instance.ShowScene(Global.Instance.initScene);
        //启动自动保存
        StartCoroutine(IESave());
        //潜艇对时
        SubMarineChronography();

        //开始刷新比例锁判断
        StartCheckRedPacketActivity();

        //抽水比例相关初始化
        SetGetRatio();
        //抽水相关
        LimitGetDiamondNum();

        //开启火力值统计刷新
        StartRefreshFireScore();
        //潜艇参数读取
        subExpScale = DataManager.Instance.GetGlobalVarFloat("SubExpScale");
        // Two config factors multiplied together: with SubGetScoreRatio 0.5 and a submarine scale
        // of 2, submarine kills earn fire score at 1 times the fish score before the offline
        // scale.
        subScoreScale = DataManager.Instance.GetGlobalVarFloat("SubGetScoreRatio") * DataManager.Instance.GetSubmarineScoreScale();

        //最强王者VIP赢
        RankInit();

        //获取登陆和在线奖励
        StartCoroutine(DelayGetLoginAndOnlineReward());
        //掉折扣卡CD刷新
        StartCoroutine(DropDiscountCardCD());
        //处理连续登陆下线
        StartCoroutine(OnlineRewardCheck());
        //倍率转盘累计用次数初始化
        InitExperCGAA();
        //重置次数
        ResetCount();
        //数据检查逻辑
        CheckData();

        UI_MessageBoard.Instance.ShowMessageBoard("菜单键或1键呼出手指！", IconType.IT_None, 10f, 0, true);

        // Repeats the hint every 30 s while the player is at level 10 or below. The loop ends at
        // the first check after the level passes 10.
        ShowHowToGoMenu();
    }

    private void ShowHowToGoMenu()
    {
        StartCoroutine(IEShowHowToGoMenu());
    }

    IEnumerator IEShowHowToGoMenu()
    {
        // Checked again only after each 30-second wait, so a level-up stops the repeats within at
        // most 30 s. The first message appears at once, because StartCoroutine runs the body up to
        // its first yield.
        while ((int)player.level <= 10)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("菜单键或1键呼出手指！", IconType.IT_None, 3f, 0, true);
            yield return new WaitForSeconds(30f);
        }
    }

    private void CheckData()
    {
    }

    void EndLogic()
    {
        if (NetLogic.Instance)
        {
            NetLogic.Instance.StopUpdate();
        }
    }

    void LogicUpdate()
    {
        // On the first Update only, every UI window is hidden, after all Start methods have run.
        // This gives LogicInit's UI setup a clean starting state.
        if (isFirstCheck)
        {
            UIManager.instance.HideAll();
            isFirstCheck = false;
        }
        Time.timeScale = gameTimeScale;
    }

    public void UpdateVip()
    {
        // Re-applies VIP weapon unlocks for the current VIP level, then refreshes the ChongFeng
        // skill button.
        VipUnLock();
        UI_Main.Instance.skillChongFeng.Refresh();
    }

    /// <summary>
    /// Every 20 s, expires timed weapons and adds 20/60 to the current weapon's UsedTime, so
    /// UsedTime is counted in minutes: one hour of use adds 60.
    /// </summary>
    IEnumerator WeaponUnlockCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(20.0f);
            CheckWeaponIsUnlock();

            if (player.weaponListAttirb.ContainsKey(WeaponManager.Instance.curWeaponType))
            {
                WeaponListAttrib _tem = player.weaponListAttirb[WeaponManager.Instance.curWeaponType];
                _tem.UsedTime = _tem.UsedTime + (20.0f / 60.0f);
            }
        }
    }

    private bool _hasCheck = false;
    /// <summary>
    /// Collects expired weapons first and removes them after the foreach, because removing entries
    /// from the dictionary while enumerating it would throw. A weapon expires when UnlockMode is
    /// non-zero and at least UnlockHours * 3600 seconds have passed since UnlockTime; UnlockHours 2
    /// gives 7200 s. The absolute value makes a clock set backwards count as elapsed time too.
    /// </summary>
    public void CheckWeaponIsUnlock()
    {
        DateTime _curTime = DateTime.Now;
        foreach (KeyValuePair<WeaponType, WeaponListAttrib> attr in player.weaponListAttirb)
        {
            TimeSpan ts = _curTime - attr.Value.UnlockTime;
            double _secondTime = ts.TotalSeconds;
            if (_secondTime < 0)
            {
                _secondTime *= (-1);
            }

            if (attr.Value.UnlockMode != 0 && _secondTime >= (float)attr.Value.UnlockHours * 3600)
            {
                // Ends up holding the last expired weapon found in this pass.
                discountWeaponType = attr.Key;
                weaponList.Add(discountWeaponType);
            }
        }

        for (int i = 0; i < weaponList.Count; i++)
        {
            // Expired weapons show the lock sprite again and leave the owned list. The mall is
            // refreshed once, only if anything expired, and the scratch list is cleared for the
            // next check.
            UI_Main.Instance.IsShowCannonLockSprite(weaponList[i], true);
            player.weaponListAttirb.Remove(weaponList[i]);
        }

        if (weaponList.Count > 0)
        {
            UI_Mall.Instance.RefreshTheMall();
        }

        weaponList.Clear();
    }

    IEnumerator UpdateFishTrend()
    {
        while (true)
        {
            float _tempValue = UnityEngine.Random.Range(minSwitchSceneInterval, maxSwitchSceneInterval);
            yield return new WaitForSeconds(_tempValue);
            // With an empty list, the loop waits one extra frame and then draws a new random
            // interval, so no switch is attempted.
            if (passbySenen.Count > 0)
            {
                int _index = UnityEngine.Random.Range(0, passbySenen.Count);
                FishSceneManager.Instance.SwitchFishScene(passbySenen[_index]);
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }

    }

    IEnumerator DelayGetLoginAndOnlineReward()
    {
        // After one second, reports uninitialised version fields in a message box. After another
        // second, opens the continuous-login window if it is allowed and the streak day count is
        // non-zero.
        yield return new WaitForSeconds(1f);
        if (Platform.apkVersion == null)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "ApkVersion没有初始化！");
        }
        else if (Platform.UpdateVersionNum == 0)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "UpdateVersionNum没有初始化！");
        }
        yield return new WaitForSeconds(1f);
        if (UI_ContinuousLogin.ins.CanOpenLoginRewardWin() && (int)Global.Instance.newPlayer.activityAttribute.ContinueDay != 0)
        {
            UIManager.instance.OpenWindow(UIViewType.UI_CONTINUOSLOGIN);
        }
    }

    //根据鱼的分值计算掉落金币的个数
    public int ReturnGoldCount(int fishSocre)
    {
        // Coin sprites to fly for a fish's base score. Below 15 gives 1, 15 to 39 gives 2, 40 to
        // 200 gives 3, and above 200 gives 5, so 200 gives 3 and 201 gives 5. Callers pass the
        // unmultiplied score, so the shot ratio never changes the coin count.
        int _goldCount = 0;
        if (fishSocre < 15)
            _goldCount = 1;
        else if (fishSocre >= 15 && fishSocre < 40)
            _goldCount = 2;
        else if (fishSocre >= 40 && fishSocre <= 200)
            _goldCount = 3;
        else
            _goldCount = 5;

        return _goldCount;
    }

    public void Logic_OnFishDead(FishAttrib fish, int shootRatio, bool isShowGold, bool _isMobilePartical, float _cri1Score, PropertyAffectsData ants)
    {
        // Marks the fish dead and disables every collider before any payout, so later bullets and
        // the Dianman sphere cast cannot hit it again. HeTun and JianCiyu fish get only this step
        // here: no payout, and fish.OnFishDead is not called.
        fish.isDead = true;
        var _collidersEnabled = fish.gameObject.GetComponents<Collider>();
        for (int i = 0; i < _collidersEnabled.Length; i++)
        {
            _collidersEnabled[i].enabled = false;
        }
        string _fishType = fish.FishNodeName;
        FishProp _fishProp = DataManager.Instance.GetFishPropData(_fishType);

        // Dispatches on the fish's special type from its data row. Normal fish pay through
        // CommonFishDeath, Dianman fish trigger an area blast, and PiaoLiuping fish pay with
        // diamond and star drops.
        switch (_fishProp.specialType)
        {
            case SpecialFishType.EFT_None:
                {
                    CommonFishDeath(fish, _fishProp, shootRatio, isShowGold, _isMobilePartical, _cri1Score, ants);
                    break;
                }
            case SpecialFishType.EFT_DianMan:
                {
                    BombDianman(fish, _fishProp, shootRatio, ants);
                    break;
                }
            case SpecialFishType.EFT_HeTun:
                {
                    break;
                }
            case SpecialFishType.EFT_JianCiyu:
                {
                    break;
                }
            case SpecialFishType.EFT_PiaoLiuping:
                {
                    PiaoLiupingDead(fish, _fishProp, shootRatio, ants);
                    break;
                }
        }

    }

    /// <summary>
    /// Default death: gold is shown, no critical multiplier, and the multiplier argument is 0
    /// because it is read only on the critical path.
    /// </summary>
    public void Logic_OnFishDead(FishAttrib fish, int shootRatio, PropertyAffectsData ants)
    {
        // default imp
        Logic_OnFishDead(fish, shootRatio, true, false, 0, ants);
    }

    //公共的鱼死亡处理，给钱
    public void CommonFishDeath(FishAttrib fish, FishProp _fishProp, int shootRatio, bool isShowFishGold, bool _isMobilePartical, float _cri1Score, PropertyAffectsData ants)
    {
        if (ants.isNeedAddKilledFish)
        {
            AddKilledFish(fish.FishNodeName);
        }
        int _gold = _fishProp.score;
        float _fireScore = 0f;
        int randomScore = 0;
        //暴击鱼
        if (_isMobilePartical)
        {
            // Truncated toward zero: score 15 with multiplier 1.5 gives 22.
            _gold = (int)(_gold * _cri1Score);
        }

        // fish.goldCount 下级鱼赠送的固定分值
        // randomScore 专场刷出 会有随机分值
        //isShowFishGold 下级鱼生成彩金鱼 但会有分数 但是彩金算在boss上
        if (isShowFishGold)
        {
            _gold = _gold * shootRatio;
            randomScore = fish.goldCount * shootRatio;
            // Real play moves the ratio balance that IESetGetRatio watches. Experience play
            // credits tempSubmarineGold instead, so trial kills do not shift the EAT/SEND cycle.
            if (!ants.isExperience)
            {
                player.ratioAttrib.leftScore += _gold;
                player.ratioAttrib.leftScore += randomScore;
            }
            else
            {
                tempSubmarineGold += _gold;
                tempSubmarineGold += randomScore;
            }
            // Fire score uses the base fish score scaled per ratio through DataManager, not the
            // multiplied gold.
            _fireScore = _fishProp.score * DataManager.Instance.GetRatioScoreScale(shootRatio);
        }
        else
        {
            // Submarine kills: gold is not multiplied by shootRatio, randomScore stays 0, and the
            // ratio balance is not touched.
            SubmarineManager.Instance.mCurSubCount += _gold;
            //潜艇抓住的金币统计
            SubmarineManager.Instance.SubmarineOneDayGoldsGet(_gold);
            _fireScore = _fishProp.score * subScoreScale * NetLogic.Instance.m_fSubOfflineScoreScale;
        }

        //是否需要奖励
        if (ants.isNeedReward)
        {
            player.gold += _gold;
            player.gold += randomScore;
        }
        else
        {
            tempGolds += _gold;
            tempGolds += randomScore;
            UI_Main.Instance.RefreshTempGolds();
        }

        // Fire score and catch score rise together. AddFishScore also gets isShowFishGold, so it
        // can credit the current submarine for submarine kills.
        if (ants.isNeedAddFishScore)
        {
            AddFireSore(_fireScore);
            AddFishScore(_fireScore, isShowFishGold);
        }

        Vector3 _fishScreenPos = PointWorldToUI(fish.m_transform.position);
        // The coin count comes from the base score, so a ratio-100 shot at a 20-point fish still
        // flies 2 coins.
        int _goldCount = ReturnGoldCount(_fishProp.score);
        //特殊鱼的金币结算
        if (_isMobilePartical)
        {
            // Critical kills on the normal path show the plain gold popup. Submarine criticals
            // show a percentage popup at the submarine, e.g. _cri1Score 1.5 shows 150.
            if (isShowFishGold)
            {
                GoldManager.Instance.ShowGoldScore(_fishScreenPos, _gold, randomScore);
            }
            else
            {
                Vector3 _submarineDestinationWordPosition = instance.PointWorldToUI(SubmarineManager.Instance.m_Sub.transform.position);
                GoldManager.Instance.ShowCriScore(_submarineDestinationWordPosition, (int)(_cri1Score * 100), _gold);
            }
        }
        else
        {
            GoldManager.Instance.ShowGoldScore(_fishScreenPos, _gold, randomScore);//显示金币数量
        }
        // OnGoldTargetReachedDelegate runs when the flying coins arrive and feeds the gold stack
        // display.
        GoldManager.Instance.ShowGetGolds(_fishScreenPos, _goldCount, _gold, OnGoldTargetReachedDelegate, shootRatio);
        fish.OnFishDead();
        UI_Main.Instance.RefreshGoldCount();
        //掉卡
        FishDeadGetDiscountCard();
        UI_Main.Instance.ShowFishScores();
    }

    /// <summary>
    /// Runs only after DropDiscountCardCD has set _hasCheck, and clears it once a card is shown, so
    /// at most one card drops per cooldown period. ran is one of 0, 0.1, ..., 0.9 compared with
    /// &lt;=, so a chance of 0 still passes on ran 0 (one in ten). The player must also have at
    /// most the gold cap, at least the level, and at most 10 recharged diamonds.
    /// </summary>
    public void FishDeadGetDiscountCard()
    {
        if (_hasCheck)
        {
            float _gold = DataManager.Instance._giftDiscountDict["gold"];
            float _level = DataManager.Instance._giftDiscountDict["level"];
            float _chance = DataManager.Instance._giftDiscountDict["chance"];
            float ran = UnityEngine.Random.Range(0, 10) * 0.1f;
            if (ran <= _chance && (int)Global.Instance.newPlayer.gold <= (int)_gold && (int)Global.Instance.newPlayer.level >= (int)_level && (int)Global.Instance.newPlayer.rechargeDiamond <= 10)
            {
                UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayGetDiscountCard, string.Empty);

                UI_Main.Instance.ShowDiscountCardEffect.gameObject.SetActive(true);
                _hasCheck = false;
            }
        }
    }

    //开启调掉折扣卡的CD时间
    IEnumerator DropDiscountCardCD()
    {
        // The CD config is in minutes, cast to int before multiplying by 60, so 1.5 becomes 60
        // seconds. The flag is set again at every period, whether or not a card dropped.
        int _lostNetworkTime = (int)DataManager.Instance._giftDiscountDict["CD"] * 60;
        while (true)
        {
            yield return new WaitForSeconds(_lostNetworkTime);
            _hasCheck = true;
        }
    }

    /// <summary>
    /// Running total of all coin gold that has arrived. The stack size comes from that total
    /// divided by the shot ratio, so with 600 collected at ratio 10 the stack is looked up for 60.
    /// </summary>
    private void OnGoldTargetReachedDelegate(float goldCount, int ratio)
    {
        m_collectedGoldCount += goldCount;
        UI_Main.Instance.goldStackManager.FlashGoldStack(DataManager.Instance.GetGoldNumByRange(m_collectedGoldCount / ratio), (int)m_collectedGoldCount);
    }

    //当武器比例大于当前比例， 比例跳到最近的可以用的比例
    public void CheckCurZoomRatio()
    {
        WeaponProp _prop = DataManager.Instance.GetWeaponProp(WeaponManager.Instance.curWeaponType);
        //直接写死， 以后要改的话可以从weaponprop表取出来修改
        if (_prop.minRatio <= (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio && _prop.maxRatio >= (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio
            && (DataManager.Instance.GetRatioUnlockLevel((int)player.weaponRatioAttrib.currentRatio) <= (int)player.level))
        {
            //比例在武器的范围内， 并且当前比例已经解锁的， 直接过了
            return;
        }
        List<int> _totalRatioIndex = new List<int>();
        foreach (int index in DataManager.Instance.ratioDictExp.Keys)
        {
            _totalRatioIndex.Add(index);
        }

        // If the current ratio is not a key at all, nothing changes, but the UI is still refreshed
        // below.
        for (int i = 0; i < _totalRatioIndex.Count; i++)
        {
            if ((int)player.weaponRatioAttrib.currentRatio == _totalRatioIndex[i])
            {
                int _tempIndex = i;
                while (true)
                {
                    if (_tempIndex == _totalRatioIndex.Count - 1)
                    {
                        _tempIndex = 0;
                    }
                    else
                    {
                        _tempIndex++;
                    }
                    // minRatio is accepted without the unlock-level check, so the weapon's minimum
                    // ratio is always a valid landing point.
                    if (_prop.minRatio == _totalRatioIndex[_tempIndex] ||
                        (_prop.minRatio < _totalRatioIndex[_tempIndex] && _prop.maxRatio >= _totalRatioIndex[_tempIndex] &&
                        (DataManager.Instance.GetRatioUnlockLevel(_totalRatioIndex[_tempIndex]) <= (int)player.level)))
                    {
                        player.weaponRatioAttrib.currentRatio = _totalRatioIndex[_tempIndex];
                        break;
                    }
                }

                break;
            }
        }
        UI_Main.Instance.RefreshCurRatio();
    }

    public void Logic_OnFishHited(FishAttrib fish, float damagePercent, int _weaponAttack, bool _isNeedReward, PropertyAffectsData ants)
    {
        FishProp _fishProp = DataManager.Instance.GetFishPropData(fish.FishNodeName);
        switch (_fishProp.specialType)
        {
            case SpecialFishType.EFT_None:
                {
                    // Normal fish flash with the ChangeFishColorPercent chance. The other special
                    // types play nothing here.
                    int _tempRad = UnityEngine.Random.Range(0, 10);
                    if (_tempRad < ChangeFishColorPercent * 10)
                    {
                        fish.OnFishHited();
                    }
                    break;
                }
            case SpecialFishType.EFT_DianMan:
                {
                    break;
                }
            case SpecialFishType.EFT_HeTun:
                {
                    break;
                }
            case SpecialFishType.EFT_JianCiyu:
                {
                    break;
                }
            case SpecialFishType.EFT_PiaoLiuping:
                {
                    // A bottle reacts to the hit only for rewarded shots whose PropertyAffectsData
                    // asks for the hit animation. Dianman blast hits pass _isNeedReward false, so
                    // they only get the colour chance.
                    if (ants.isNeedPlayHittedAni && _isNeedReward)
                    {
                        // PiaoLiupingControl lives on the fish's parent, so the fish must be
                        // parented under its bottle object.
                        PiaoLiupingControl _control = fish.transform.parent.GetComponent<PiaoLiupingControl>();
                        _control.PiaoLiupingBeAttacked(damagePercent, _weaponAttack, ants);
                    }
                    int _tempRad = UnityEngine.Random.Range(0, 10);
                    if (_tempRad < ChangeFishColorPercent * 10)
                    {
                        fish.OnFishHited();
                    }
                    break;
                }
        }
    }

    public void ReturnStartupScenes()
    {
        // Resets the fish scene before loading the Startup scene, so no fish state carries across.
        FishSceneManager.Instance.Reset();
        Application.LoadLevel("Startup");
    }

    /// <summary>
    /// Chooses the fish's catch probability column by the current ratio phase: getRatioA for NENER,
    /// getRatioB for EAT, getRatioC for SEND. Any other phase gives 0.
    /// </summary>
    public float GetNowFishRatio(FishProp _fishProp)
    {
        float _nowRatio = 0f;
        switch (Global.Instance.newPlayer.ratioAttrib.curRatioType)
        {
            case GetRatioType.NENER:
                _nowRatio = _fishProp.getRatioA;
                break;
            case GetRatioType.EAT:
                _nowRatio = _fishProp.getRatioB;
                break;
            case GetRatioType.SEND:
                _nowRatio = _fishProp.getRatioC;
                break;
        }
        return _nowRatio;
    }

    public void Net_OnFishDead(uint fishGuid)
    {

    }

    /// <summary>
    /// Truncates the float running total on read; writes replace it, for example to restart the
    /// stack count.
    /// </summary>
    public int collectedGoldCount
    {
        get
        {
            return (int)m_collectedGoldCount;
        }
        set
        {
            m_collectedGoldCount = value;
        }
    }
    #endregion
    #region 看线上视频后总结出来的代码安排

    /// <summary>
    /// Every 120 s, measures the absolute hours since the recorded disconnect time. It asks the
    /// server for the online reward only while the network is reachable.
    /// </summary>
    IEnumerator OnlineRewardCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(120f);
            DateTime dtNow = DateTime.Now;
            DateTime dt1 = Global.Instance.newPlayer.activityAttribute.netDisconnectTime;
            TimeSpan ts = DateTime.Now - dt1;
            double _offNetTime = ts.TotalHours;
            if (_offNetTime < 0)
            {
                _offNetTime *= (-1);
            }
            double _lostNetworkTime = NetLogic.Instance.m_fOnlineRewardTime;

            // Asks for the online reward only when the network is up and the player has been
            // offline longer than m_fOnlineRewardTime hours.
            if (Global.Instance.IsNetworkReachability() && (_offNetTime > _lostNetworkTime))
            {
                NetLogic.Instance.SendGetOnlineRewardDataRequest(OnlineRewardCalllBack);
            }
        }
    }
    /// <summary>
    /// The extra "don'tsendnet" argument is passed when the window opens from this callback, after
    /// the reward request has already been answered.
    /// </summary>
    void OnlineRewardCalllBack(bool _canShowWindow)
    {
        if (_canShowWindow)
        {
            UIManager.instance.OpenWindow(UIViewType.UI_CONTINUOSLOGIN, "don'tsendnet");
        }
    }
    #endregion

    #region 游戏抽水设计

    /// <summary>
    /// Loads the diamond-grant limit and period, then starts the coroutine that refills
    /// ratioAttrib.leftDiamondTimes.
    /// </summary>
    public void LimitGetDiamondNum()
    {
        diamondMaxCount = DataManager.Instance.GetGlobalVarInt("SubGetDiamondCount");
        diamondMaxTimes = DataManager.Instance.GetGlobalVarInt("SubGetDiamondTime");
        StartCoroutine(IERefershGetDiamondNum());
    }

    /// <summary>
    /// Compares the saved refill time with now at hour resolution. If the last refill was in the
    /// current hour, the first refill waits diamondMaxTimes / 60 minus the current minute, in
    /// minutes. With 3600 s and minute 25 that is 35 minutes, so refills line up with the top of
    /// the hour. After that, it refills and stamps the time every diamondMaxTimes seconds.
    /// </summary>
    IEnumerator IERefershGetDiamondNum()
    {
        string _nowDateTimeString = DateTime.Now.ToString("yyyyMMddHH");
        string _beforeDateTimeString = player.ratioAttrib.cachedTime.ToString("yyyyMMddHH");

        if (_nowDateTimeString == _beforeDateTimeString)
        {
            int _subSeconds = diamondMaxTimes / 60 - DateTime.Now.Minute;
            yield return new WaitForSeconds(_subSeconds * 60);
        }
        while (true)
        {
            player.ratioAttrib.leftDiamondTimes = diamondMaxCount;
            player.ratioAttrib.cachedTime = DateTime.Now;
            yield return new WaitForSeconds(diamondMaxTimes);
        }
    }

    //生成额外彩金鱼
    public void SetExtScoreFish(FishAttrib fish)
    {
        if (FishControl.s_onFishCreate != null)
        {
            FishProp _fishProp = DataManager.Instance.GetFishPropData(fish.FishNodeName);
            if (_fishProp.score >= DataManager.Instance.GetGlobalVarInt("ExtFishDownScore"))
            {
                fish.goldCount = (int)(_fishProp.score * DataManager.Instance.GetVipLevelDictFloat("FishExtGoldAdd"));
                fish.extScoreEffect = ParticleForWorld.instance.AddAEffect(WorldEffectType.ExtScoreFish, fish.m_transform, _fishProp._effectRatio);
                FishControl.s_onFishCreate = null;
            }
        }
    }

    public void SetGetRatio()
    {
        StartCoroutine(IESetGetRatio());
    }

    /// <summary>
    /// The ratio state machine, ticking once per second. NENER waits for Newer to switch to EAT.
    /// EAT switches to SEND once leftScore falls below minus muslastGoldChance. SEND counts seconds
    /// in leftTimes and switches back to EAT through Send once it reaches maxTimes or leftScore
    /// passes maxScore, with an eat target picked by m_changeRatioType. Any other phase is set to
    /// NENER or SEND by player level. Each tick also drives the RaiseGold countdown and the
    /// extra-fish hook.
    /// </summary>
    public IEnumerator IESetGetRatio()
    {
        // Newer, Eat, Send, WhenGotoSend and ChangeRatioReduceSendTime all use curRatioAttrib.
        // This assignment happens before the first yield, so it is already set when SetGetRatio
        // returns inside LogicInit.
        curRatioAttrib = player.ratioAttrib;
        RatioAttrib _ratioAttribs = curRatioAttrib;

        //商城赠送逻辑
        if (OperateManager.Instance.isInTheGuide && IsBeforeToday(player.ggDt) && player.gold < DataManager.Instance.GetSubmarine_EvritraExtInt("GoldCompensation"))
        {
            WhenSendYourGold();
            player.ggDt = DateTime.Now;
        }
        // default value 
        firstSendScoreRef = DataManager.Instance.GetRatioInt("FirstSendScore") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("FirstSendScoreRandRange"), DataManager.Instance.GetRatioInt("FirstSendScoreRandRange"));
        //新手一次抽水
        firstEatScoreRef = DataManager.Instance.GetRatioInt("FirstEatScore") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("FirstEatScoreRandRange"), DataManager.Instance.GetRatioInt("FirstEatScoreRandRange"));
        //定义一次抽水
        defEatScoreRef = DataManager.Instance.GetRatioInt("SecondEatScore") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("SecondEatScoreRandRange"), DataManager.Instance.GetRatioInt("SecondEatScoreRandRange"));
        //头饰时间调用
        int _extGoldFishShowTimeScale = DataManager.Instance.GetGlobalVarInt("ExtGoldFishShowTimeScale");
        //刷新分SHOWUI
        UIManager.instance.ShowSongfenChifeng();

        int _firstSetTime = 0; int _giveTimes = 0;
        int _backSendCD = 0;
        // Only guide play uses the back-send cooldown. Otherwise it stays 0, and the EAT branch
        // does not check it.
        if (OperateManager.Instance.isInTheGuide)
        {
            _backSendCD = DataManager.Instance.GetRatioInt("CustomEditionEvritra_BackSendGoldCdTime");
        }
        int _eatOutGold = 0;
        int _nowDayEatGold = 0;
        int _backTime = 0;

        int _increaseGoldTimeScale = DataManager.Instance.GetGlobalVarInt("RaiseGoldTimeScale");
        int _tempMustSendGold = 0;

        // Each pass handles one phase and then waits a second, so every counter here is measured
        // in seconds.
        while (true)
        {
            //看是否退出
            switch (_ratioAttribs.curRatioType)
            {
                //新手检查抽水的检查
                case GetRatioType.NENER:
                    Newer(ChangeRatioType.FirstRatio, firstEatScoreRef);
                    break;
                //吃分状态的检查
                case GetRatioType.EAT:
                    {
                        if (OperateManager.Instance.isInTheGuide)
                        {
                            // Counts seconds spent in EAT. Once the count passes _backSendCD, it
                            // snapshots leftScore, restarts the count, and forces a BackGetGold
                            // send phase; that phase later restores the snapshot.
                            _nowDayEatGold += 1;
                            if (_nowDayEatGold > _backSendCD)
                            {
                                _eatOutGold = _ratioAttribs.leftScore;
                                _nowDayEatGold = 0;
                                WhenBackGetGold();
                            }
                        }

                        switch (m_changeRatioType)
                        {
                            case ChangeRatioType.None:
                                // With muslastGoldChance 5000, the switch happens once leftScore
                                // drops below -5000 since the last reset. Eat then opens a SEND
                                // phase with randomised length and score cap.
                                if (_ratioAttribs.leftScore < -_ratioAttribs.muslastGoldChance)
                                {
                                    _firstSetTime = DataManager.Instance.GetRatioInt("SendScore") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("SendScoreRandRange"), DataManager.Instance.GetRatioInt("SendScoreRandRange"));
                                    _giveTimes = DataManager.Instance.GetRatioInt("SendTimes") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("SendTimeRandRange"), DataManager.Instance.GetRatioInt("SendTimeRandRange"));
                                    Eat(ChangeRatioType.None, _giveTimes, _firstSetTime);
                                }
                                break;
                            case ChangeRatioType.FirstRatio:
                                if (_ratioAttribs.leftScore < -_ratioAttribs.muslastGoldChance)
                                {
                                    _firstSetTime = DataManager.Instance.GetRatioInt("FirstSendScore") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("FirstSendScoreRandRange"), DataManager.Instance.GetRatioInt("FirstSendScoreRandRange"));
                                    _giveTimes = DataManager.Instance.GetRatioInt("FirstSendTimes") + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt("FirstSendTimeRandRange"), DataManager.Instance.GetRatioInt("FirstSendTimeRandRange"));
                                    Eat(ChangeRatioType.FirstRatio, _giveTimes, _firstSetTime);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                //赠送状态检查赠送够没
                case GetRatioType.SEND:
                    // leftTimes grows by one per second outside skills. Together with maxTimes it
                    // sets how long the SEND phase lasts.
                    if (!isSkillState)
                        _ratioAttribs.leftTimes += 1;
                    switch (m_changeRatioType)
                    {
                        //一般状态检查
                        case ChangeRatioType.None:
                            // Tracks the highest leftScore seen in this SEND phase. It starts at
                            // 0, so a phase spent wholly below zero leaves it at 0.
                            if (_tempMustSendGold < _ratioAttribs.leftScore)
                                _tempMustSendGold = _ratioAttribs.leftScore;
                            // The eat target for the next phase. When leftScore < 0 it is the
                            // larger of MustEatGold and peak * MustEatRatio. Otherwise it is the
                            // larger of leftScore * BackRatio and leftScore + MustEatGold.
                            // Example: leftScore 2000, MustEatGold 500, BackRatio 1.5 gives 3000
                            // against 2500, so 3000.
                            if (_ratioAttribs.leftTimes >= _ratioAttribs.maxTimes || _ratioAttribs.leftScore > _ratioAttribs.maxScore)
                            {
                                int _mustEatGold = DataManager.Instance.GetRatioInt("MustEatGold");
                                int _backRatioEatGold = (int)(_ratioAttribs.leftScore * DataManager.Instance.GetRatioFloat("BackRatio"));
                                int _priceByMax = _ratioAttribs.leftScore + _mustEatGold;

                                float _multipler = DataManager.Instance.GetRatioFloat("MustEatRatio");
                                int _multipleEatScore = 0;
                                if (_ratioAttribs.leftScore < 0)
                                {
                                    _multipleEatScore = _mustEatGold > Mathf.Abs(_tempMustSendGold) * _multipler ? _mustEatGold : (int)(Mathf.Abs(_tempMustSendGold) * _multipler);
                                }

                                else
                                {
                                    _multipleEatScore = _backRatioEatGold > _priceByMax ? _backRatioEatGold : _priceByMax;
                                }
                                _tempMustSendGold = 0;
                                // The same condition as above guards Send, so the switch to EAT
                                // happens on this tick.
                                Send(ChangeRatioType.None, _multipleEatScore);
                            }
                            break;
                        //第一次进入情况
                        case ChangeRatioType.FirstRatio:
                            // These Send calls switch only when the time or score limit is
                            // reached. Until then they run again each second with the same target.
                            Send(ChangeRatioType.None, defEatScoreRef);
                            break;
                        //解锁比例情况
                        case ChangeRatioType.UnLockRatio:
                            // The string overload reads the eat target from the ratio config row
                            // with this key.
                            Send(ChangeRatioType.None, "UnLockRatioEatGold");
                            break;
                        case ChangeRatioType.UnLockWeapon:
                            Send(ChangeRatioType.None, "UnLockWeaponEatGold");
                            break;
                        case ChangeRatioType.PayForMall:
                            Send(ChangeRatioType.None, "PaySendEatGold");
                            break;
                        case ChangeRatioType.SendYourGold:
                            Send(ChangeRatioType.None, "CustomEditionEvritra_SendYourEatGold");
                            break;
                        case ChangeRatioType.BackGetGold:
                            // Runs every second of the BackGetGold phase, so leftScore stays
                            // pinned to the EAT-time snapshot. When Send finally switches to EAT,
                            // the new phase starts from that snapshot instead of 0.
                            Send(ChangeRatioType.None, _ratioAttribs.muslastGoldChance);
                            _ratioAttribs.leftScore = _eatOutGold;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    //没发现情况
                    if ((int)player.level < DataManager.Instance.GetRatioInt("NewerLevel"))
                    {
                        _ratioAttribs.curRatioType = GetRatioType.NENER;
                    }
                    else
                    {
                        _ratioAttribs.curRatioType = GetRatioType.SEND;
                    }
                    break;
            }
            yield return new WaitForSeconds(1f);

            // _backTime counts seconds since the coroutine started. With a RaiseGold period of 60,
            // the UI shows 15 at second 45, and at second 60 the remainder is 0, so it shows 60
            // and RaiseGold fires.
            _backTime = _backTime + 1;
            int _mod = _backTime % _increaseGoldTimeScale;
            UI_Main.Instance.RefreshBackCountTime(_increaseGoldTimeScale - _mod);
            if (_mod == 0)
            {
                UI_Main.Instance.RaiseGold();
            }

            //一直秀金币觉得不OK
            if (_ratioAttribs.curRatioType == GetRatioType.EAT && _backTime % _extGoldFishShowTimeScale == 0)
            {
                FishControl.s_onFishCreate = SetExtScoreFish;
            }
        }
    }

    /// <summary>
    /// Leaves NENER when the player reaches NewerLevel or leftScore exceeds MaxNewerGold. It
    /// switches to EAT with the given target and tags the phase with changeType.
    /// </summary>
    void Newer(ChangeRatioType changeType, int eatScoreRef)
    {
        if ((int)player.level >= DataManager.Instance.GetRatioInt("NewerLevel") || curRatioAttrib.leftScore > DataManager.Instance.GetRatioInt("MaxNewerGold"))
        {
            curRatioAttrib.muslastGoldChance = eatScoreRef;
            curRatioAttrib.curRatioType = GetRatioType.EAT;
            this.m_changeRatioType = changeType;
            ARatioAttibReset();
        }
    }

    /// <summary>
    /// Opens a SEND phase with times as the seconds limit and score as the leftScore cap, then
    /// resets the counters. Below level 50 every call arms an extra-score fish; from 50 on, only
    /// even-numbered calls do.
    /// </summary>
    void Eat(ChangeRatioType changeType, int times, int score)
    {
        eatMaxTimes++;
        curRatioAttrib.maxTimes = times;
        curRatioAttrib.maxScore = score;
        curRatioAttrib.curRatioType = GetRatioType.SEND;
        this.m_changeRatioType = changeType;
        ARatioAttibReset();
        if ((int)Global.Instance.newPlayer.level >= 50)
        {
            if (eatMaxTimes % 2 == 0)
            {
                FishControl.s_onFishCreate = SetExtScoreFish;
            }
        }
        else
        {
            FishControl.s_onFishCreate = SetExtScoreFish;
        }
    }

    /// <summary>
    /// Switches to EAT with a target read from ratio config by key, but only once the current SEND
    /// phase has hit its time or score limit.
    /// </summary>
    void Send(ChangeRatioType changeType, string record)
    {
        if (curRatioAttrib.leftTimes >= curRatioAttrib.maxTimes || curRatioAttrib.leftScore > curRatioAttrib.maxScore)
        {
            int _exchangeRatio = DataManager.Instance.GetRatioInt(record);
            curRatioAttrib.muslastGoldChance = _exchangeRatio;
            curRatioAttrib.curRatioType = GetRatioType.EAT;
            this.m_changeRatioType = changeType;
            ARatioAttibReset();
        }
    }

    /// <summary>
    /// Same as the keyed overload, but with the target passed in directly.
    /// </summary>
    void Send(ChangeRatioType changeType, int setGold)
    {
        if (curRatioAttrib.leftTimes >= curRatioAttrib.maxTimes || curRatioAttrib.leftScore > curRatioAttrib.maxScore)
        {
            curRatioAttrib.muslastGoldChance = setGold;
            curRatioAttrib.curRatioType = GetRatioType.EAT;
            this.m_changeRatioType = changeType;

            ARatioAttibReset();
        }
    }

    /// <summary>
    /// Prepare for next state
    /// </summary>
    void ARatioAttibReset()
    {
        // show in UI
        UIManager.instance.ShowSongfenChifeng();
        //重新赠送吃
        curRatioAttrib.leftScore = 0;
        //重新赠送次数
        curRatioAttrib.leftTimes = 0;
    }

    //商城赠送金币
    public void WhenSendYourGold()
    {
        // Forces or extends a SEND phase tagged SendYourGold, with a randomised length from the
        // ratio config.
        WhenGotoSend(ChangeRatioType.SendYourGold, "CustomEditionEvritra_SendYourGoldTime", "CustomEditionEvritra_SendYourGoldRandRange");
    }

    /// <summary>
    /// Sets the score cap from a quadratic of the payment: with a = 1, b = 10, c = 100 and price 6
    /// it is 36 + 60 + 100 = 196, truncated to int. The cap is written even if WhenGotoSend then
    /// leaves the phase unchanged.
    /// </summary>
    public void WhenPaySendTime(float _price)
    {
        float a = DataManager.Instance.GetRatioFloat("ExpMoneyRewardGoldMathA");
        float b = DataManager.Instance.GetRatioFloat("ExpMoneyRewardGoldMathB");
        float c = DataManager.Instance.GetRatioFloat("ExpMoneyRewardGoldMathC");
        curRatioAttrib.maxScore = (int)(a * _price * _price + b * _price + c);
        WhenGotoSend(ChangeRatioType.PayForMall, "PaySendTime", "PaySendRandRange");
    }

    public void WhenUnLockRatio()
    {
        WhenGotoSend(ChangeRatioType.UnLockRatio, "UnLockRatioTime", "UnLockWeaponRandRange");
    }

    public void WhenUnLockWeapon()
    {
        WhenGotoSend(ChangeRatioType.UnLockWeapon, "UnLockWeaponTime", "UnLockWeaponRandRange");
    }

    public void WhenBackGetGold()
    {
        WhenGotoSend(ChangeRatioType.BackGetGold, "CustomEditionEvritra_BackSendGoldTime", "CustomEditionEvritra_BackSendGoldRandRange");
    }

    //重置剩余赠送的时间
    public void ChangeRatioReduceSendTime()
    {
        // leftTimes counts up toward maxTimes, so adding to it shortens what remains of a SEND
        // phase. Outside SEND nothing changes. It writes through
        // Global.Instance.newPlayer.ratioAttrib, the same object curRatioAttrib refers to.
        if (curRatioAttrib.curRatioType == GetRatioType.SEND)
        {
            int _reduceTime = DataManager.Instance.GetGlobalVarInt("ChangeRatioReduceSendTime");
            Global.Instance.newPlayer.ratioAttrib.leftTimes += _reduceTime;
        }
    }

    private void WhenGotoSend(ChangeRatioType changeType, string sendCountRecord, string sendTimeRecord)
    {
        // Phase length in seconds is the base plus or minus the range; the upper bound is
        // exclusive for ints.
        int _time = DataManager.Instance.GetRatioInt(sendCountRecord) + UnityEngine.Random.Range(-DataManager.Instance.GetRatioInt(sendTimeRecord), DataManager.Instance.GetRatioInt(sendTimeRecord));
        WhenGotoSend(changeType, _time);

    }

    /// <summary>
    /// Starts or extends a send phase only when the phase is untagged (None). In SEND it guarantees
    /// at least time seconds remain: maxTimes 60 with leftTimes 50 leaves 10, so time 30 resets to
    /// maxTimes 30, leftTimes 0. From EAT it opens a fresh SEND phase with zeroed counters. The
    /// first branch tags the phase, so the second cannot also run. The extra-score hook is armed in
    /// every case.
    /// </summary>
    private void WhenGotoSend(ChangeRatioType changeType, int time)
    {
        if (curRatioAttrib.curRatioType == GetRatioType.SEND && m_changeRatioType == ChangeRatioType.None)
        {
            int _sendTimeCut = curRatioAttrib.maxTimes - curRatioAttrib.leftTimes;

            //当赠送时间少于设定时间强制设定
            if (_sendTimeCut < time)
            {
                curRatioAttrib.maxTimes = time;
                curRatioAttrib.leftTimes = 0;

            }
            this.m_changeRatioType = changeType;

            UIManager.instance.ShowSongfenChifeng();
        }

        if (curRatioAttrib.curRatioType == GetRatioType.EAT && m_changeRatioType == ChangeRatioType.None)
        {
            curRatioAttrib.maxTimes = (int)time;
            curRatioAttrib.leftTimes = 0;
            curRatioAttrib.leftScore = 0;
            curRatioAttrib.curRatioType = GetRatioType.SEND;
            this.m_changeRatioType = changeType;

            UIManager.instance.ShowSongfenChifeng();
        }
        FishControl.s_onFishCreate = SetExtScoreFish;
    }

    #endregion

    #region 商城拉动体验 体验过后将重置GAA时使用 此GAA仅供商城玩家体验则用 完后将被系统设置为上文当前GAA重新归零属性
    //初始化倍率转盘相关的增益数据
    public void InitExperCGAA()
    {
        experiencePropertyAffectsData.hasAddFishScore = false;
        experiencePropertyAffectsData.isNeedAddFishScore = false;
        experiencePropertyAffectsData.hasKillFishJiaBei = false;
        experiencePropertyAffectsData.isNeedReward = false;
        experiencePropertyAffectsData.isExperience = true;
        experiencePropertyAffectsData.isNeedAddKilledFish = false;
        experiencePropertyAffectsData.isNeedPlayHittedAni = false;
    }

    /// <summary>
    /// Every write, including each half of a +=, pushes the new value to the UI counter.
    /// </summary>
    public int tempGolds
    {
        get
        {
            return cachedTempGolds;
        }
        set
        {
            cachedTempGolds = value;
            UI_Main.Instance.tempGolds.ShowNumber(cachedTempGolds);
        }
    }
    //复制CGAA
    public PropertyAffectsData CopyCGAA(PropertyAffectsData _toCopy)
    {
        PropertyAffectsData _copy = new PropertyAffectsData();
        _copy.hasAddFishScore = _toCopy.hasAddFishScore;
        _copy.isNeedAddFishScore = _toCopy.isNeedAddFishScore;
        _copy.hasKillFishJiaBei = _toCopy.hasKillFishJiaBei;
        _copy.isNeedReward = _toCopy.isNeedReward;
        _copy.isExperience = _toCopy.isExperience;
        _copy.isNeedAddKilledFish = _toCopy.isNeedAddKilledFish;
        _copy.isNeedPlayHittedAni = _toCopy.isNeedPlayHittedAni;
        _copy.addGold = _toCopy.addGold;
        _copy.m_AddExp = _toCopy.m_AddExp;
        _copy.m_ReferenceFishIntegral = _toCopy.m_ReferenceFishIntegral;

        return _copy;
    }

    public void GotoExperienceCGAA(PropertyAffectsData _experienceCGAA)
    {
        // Installs a copy of experiencePropertyAffectsData on whatever weapon is current, so the
        // weapon must be switched before this call.
        WeaponManager.Instance.curWeapon.propertyAffects = CopyCGAA(experiencePropertyAffectsData);
    }

    public void GotoNormalCGAA()
    {
        WeaponManager.Instance.curWeapon.propertyAffects = CopyCGAA(curGAA);
    }
    //体验新武器
    public void ExperienceNewWeapon()
    {
        if (!GetIsCurSkillParepareTypeNormal())
        {
            return;
        }
        List<WeaponType> weaponTypes = new List<WeaponType>();
        for (int i = 0; i < WeaponManager.Instance.weaponTypes.Count; i++)
        {
            WeaponType _weaponType = WeaponManager.Instance.weaponTypes[i];
            if (player.weaponListAttirb.ContainsKey(_weaponType))
            {
                //如果拥有 pass
            }
            else
            {
                //如果不拥有 add
                weaponTypes.Add(_weaponType);
            }
        }

        if (weaponTypes.Count == 0)
        {
            return;
        }

        //从当前没有的武器中随机体验一把武器
        int randIndex = UnityEngine.Random.Range(0, weaponTypes.Count);
        WeaponType _curWeaponType = weaponTypes[randIndex];
        string _weaponTypeDisPlayName = DataManager.Instance.GetWeaponName(_curWeaponType);
        UI_Main.Instance.upLevelWeaponType = _curWeaponType;
        UI_Main.Instance.ShowUpLevelGetCanon(_weaponTypeDisPlayName, 1);

        StartCoroutine(IEExperienceWeaponAniWait(_curWeaponType));

        isInExperience = true;

        //进入爆炸体验模式
        GotoSkillPrepare(TypeSkillPrepare.TSP_BaoZouTiYan);
    }

    /// <summary>
    /// Counts down from 10, showing 10 to 1 one second apart. It then polls every second until no
    /// skill is running. Finally it clears the trial gold pools and shows the trial weapon sprite.
    /// </summary>
    IEnumerator IEExperienceWeaponAniWait(WeaponType _weaponType)
    {
        //体验倒计时
        experienceCount = 10;
        while (experienceCount > 0)
        {
            UI_Main.Instance.ExperienceCountTime(experienceCount);
            experienceCount--;
            yield return new WaitForSeconds(1f);
        }
        UI_Main.Instance.skillChongFeng.selectedIndex = -1;

        //等待其他技能结束
        while (!instance.IsCurSkillCurSkllTypeNormal())
        {
            yield return new WaitForSeconds(1f);
        }

        rewardGold = 0;
        tempGolds = 0;
        tempSubmarineGold = 0;
        isShowPreferential = false;
        UI_Main.Instance.upLevelGetCannon.SetActive(false);
        UI_Main.Instance.ShowExperienceSprite(_weaponType);
    }

    public void DoExperienceWeapon(WeaponType _weaponType)
    {
        StartCoroutine(IEDoExperienceWeapon(_weaponType));
    }

    /// <summary>
    /// Runs one weapon trial. It switches weapon, then installs the experience profile, which must
    /// follow the switch because it writes to the current weapon. SetCurRatio saves the old ratio
    /// for GotoLastRatio. The trial ends when the hour-based timer runs out or tempGolds reaches
    /// the randomised cap. Its gold is then moved into leftScore through GetGoldsCache and kept in
    /// rewardGold for GetExperieceWeapon.
    /// </summary>
    public IEnumerator IEDoExperienceWeapon(WeaponType _weaponType)
    {
        //获取体验武器相关的参数值
        float _experienceTime = (float)DataManager.Instance.GetExperienceFloat("TimeLimit");
        int _maxGoldRandom = DataManager.Instance.GetExperienceInt("AchieveMaxLimitRandom");
        int _maxGold = DataManager.Instance.GetExperienceInt("AchieveMaxLimit") + UnityEngine.Random.Range(-_maxGoldRandom, _maxGoldRandom);
        int _experienceRatio = DataManager.Instance.GetExperienceInt("Ratio");

        WeaponManager.Instance.ChangerCurWeapon(_weaponType);
        //这里比例由于进入的倒数状态强制设置
        GotoExperienceCGAA(experiencePropertyAffectsData);

        SetCurRatio(_experienceRatio);

        //进入爆炸体验模式
        instance.GotoSkillState(TypeSkill.TS_BaoZouTiYan);


        yield return new WaitForEndOfFrame();

        isShowPreferential = true;

        UI_Main.Instance.goldStackManager.transform.FindChild("GoldStackGrid").gameObject.SetActive(false);//金币累加背景

        isSkillState = true;

        experienceDamage = DataManager.Instance.GetExperienceInt("AddDamage");

        isAddExperienceDamage = true;
        //攻击时间
        UI_Mall.Instance.MallAddWeapon(_experienceTime, System.DateTime.Now, _weaponType, 1,string.Empty);

        // TimeLimit is in hours: 0.5 gives 1799, and the loop below stops after about 30 minutes
        // of one-second ticks.
        int _tempExperienceTime = (int)(_experienceTime * 3600) - 1;

        while (true)
        {
            yield return new WaitForSeconds(1f);

            _tempExperienceTime = _tempExperienceTime - 1;

            if (_tempExperienceTime <= 0)
            {
                break;
            }
            else if (tempGolds >= _maxGold)
            {
                // If the gold cap is reached with 0.01 h (36 s) or less left, UnlockHours is set
                // to 0 for the trial weapon's entry.
                if (_tempExperienceTime / 3600f <= 0.01)
                {
                    Global.Instance.newPlayer.weaponListAttirb[_weaponType].UnlockHours = 0;
                }
                break;
            }
        }

        experienceDamage = 0;
        isAddExperienceDamage = false;

        UI_Main.Instance.tempGolds.gameObject.SetActive(false);

        isShowPreferential = false;

        UI_Main.Instance.goldStackManager.transform.FindChild("GoldStackGrid").gameObject.SetActive(true);//金币累加背景

        // Moves the trial's tempGolds into ratioAttrib.leftScore, zeroes the pool, and keeps the
        // amount for the player's later claim.
        rewardGold = GetGoldsCache(true);

        tempSubmarineGold = 0;
        GotoLastRatio();
        GotoNormalCGAA();
        UI_Main.Instance.ShowExperienceSpriteEnd();

        // For 20 seconds, expiry is checked every second, so the trial weapon is removed soon
        // after its mall time lapses.
        for (int i = 20; i > 0; i--)
        {
            yield return new WaitForSeconds(1f);
            CheckWeaponIsUnlock();
        }
    }

    public void GetExperieceWeapon()
    {
        // Pays the stored trial gold into player gold, then re-validates the ratio for the weapon
        // that is now current.
        Player _player = Global.Instance.newPlayer;
        //玩家获得金币
        _player.gold += rewardGold;
        //刷新金币显示
        UI_Main.Instance.RefreshGoldCount();

        CheckCurZoomRatio();
    }

    public void GiveUpExperienceNewWeapon()
    {
        // isAddExperienceDamage is true only while the trial loop runs, so the ratio is restored
        // only when giving up mid-trial; the weapon is restored in either case.
        if (isAddExperienceDamage)
        {
            instance.GotoLastRatio();
        }

        WeaponManager.Instance.GoToLastWeaponType();
    }

    public void OpenExperienceWindow()
    {
        isShowPreferential = true;
        isInExperience = false;
        ReSetCurSkllTypeNormal();

        // The box receives a colon-joined string: reward gold, weapon name, then the fixed tag.
        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_PreferentialBox, rewardGold + ":" + DataManager.Instance.GetWeaponName(WeaponManager.Instance.curWeaponType) + ":" + "ExperieceWeapon");
    }
    #endregion

    #region 游戏重置次数 用于战场重置 活动中心 任务 战役等 每日计数

    //重置计数
    public void ResetCount()
    {
        // Runs once per calendar day. It zeroes the daily activity counters and submarine use
        // counters, resets remainTimes to the rechargeDiamond value, and stamps the time.
        if (IsBeforeToday(Global.Instance.newPlayer.activityAttribute.valetTimes))
        {
            Global.Instance.newPlayer.activityAttribute.curTimes = 0;
            Global.Instance.newPlayer.activityAttribute.curObtain = 0;
            Global.Instance.newPlayer.activityAttribute.remainTimes = Global.Instance.newPlayer.rechargeDiamond;
            Global.Instance.newPlayer.activityAttribute.curHongLianTimes = 0;
            foreach (KeyValuePair<string, SubmarineAttrib> item in Global.Instance.newPlayer.submarineAttirb)
            {
                item.Value.Refresh_Use_Time = 0f;
                item.Value.sbAutoGetGoldDays = 0;
            }

            Global.Instance.newPlayer.activityAttribute.curPlacard = 0;
            Global.Instance.newPlayer.activityAttribute.valetTimes = DateTime.Now;
        }
    }
    #endregion

    #region 比例锁相关
    public void SetCurRatio(int _ratio)
    {
        // Saves the ratio being replaced in recomIndex before writing the new one, so
        // GotoLastRatio can return to it.
        recomIndex = (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio;
        Global.Instance.newPlayer.weaponRatioAttrib.currentRatio = _ratio;
        //更新比例
        UI_Main.Instance.RefreshCurRatio();
    }
    #endregion

    #region 开启比例场景方法
    public void StartSkillState()
    {

    }

    /// <summary>
    /// Clears both skill fields, then restores the previous weapon and ratio.
    /// </summary>
    public void EndSkillState()
    {
        ReSetCurSkllTypeNormal();
        WeaponManager.Instance.GoToLastWeaponType();
        GotoLastRatio();
    }

    /// <summary>
    /// SetCurRatio overwrites recomIndex with the value it replaces, so repeated calls swap between
    /// two ratios: from 50 with recomIndex 10, one call gives 10 (recomIndex 50), and the next
    /// gives 50 again. CheckCurZoomRatio then moves the result onto a ratio the current weapon
    /// accepts.
    /// </summary>
    public void GotoLastRatio()
    {
        SetCurRatio(recomIndex);
        CheckCurZoomRatio();
        UI_Main.Instance.RefreshCurRatio();
    }

    /// <summary>
    /// True only for TSP_Normal; every other value, including ones not listed, counts as busy.
    /// </summary>
    public bool GetIsCurSkillParepareTypeNormal()
    {
        switch (curSkillPrepare)
        {
            case TypeSkillPrepare.TSP_Normal:
                return true;
            case TypeSkillPrepare.TSP_ChaoJiPao:
                return false;
            case TypeSkillPrepare.TSP_BaoZouTiYan:
                return false;
            case TypeSkillPrepare.TSP_BaoZouDanMu:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for TS_Normal, with the same rule as the prepare check.
    /// </summary>
    public bool IsCurSkillCurSkllTypeNormal()
    {
        switch (curSkillState)
        {
            case TypeSkill.TS_Normal:
                return true;
            case TypeSkill.TS_ChaoJiPao:
                return false;
            case TypeSkill.TS_BaoZouTiYan:
                return false;
            case TypeSkill.TS_BaoZouDanMu:
                return false;
            default:
                return false;
        }
    }

    public void GotoSkillPrepare(TypeSkillPrepare skillPre)
    {
        curSkillPrepare = skillPre;
    }

    public void GotoSkillState(TypeSkill skillState)
    {
        curSkillState = skillState;
    }

    /// <summary>
    /// 重置当前的技能，武器，比例状态到普通开炮状态
    /// </summary>
    public void ReSetCurSkllTypeNormal()
    {
        isSkillState = false;
        curSkillState = TypeSkill.TS_Normal;
        curSkillPrepare = TypeSkillPrepare.TSP_Normal;
    }
    #endregion

    #region 离线挂机相关

    #region 离线挂机其他
    /// <summary>
    /// Takes the whole tempGolds pool and zeroes it. With add2UserAccount true, the amount goes
    /// into the ratio balance leftScore, not player gold.
    /// </summary>
    public int GetGoldsCache(bool add2UserAccount)
    {
        int _goldCache = tempGolds;
        tempGolds = 0;

        if (add2UserAccount)
        {
            Global.Instance.newPlayer.ratioAttrib.leftScore += _goldCache;
        }

        return _goldCache;
    }
    #endregion

    #endregion

    #region 潜艇对时
    public void SubMarineChronography()
    {
        StartCoroutine(SubMarineUnlockCheck());
    }

    /// <summary>
    /// Once a minute, checks whether the current submarine's upgrade lock has lasted
    /// upgradingLockedHour hours, absolute time difference. If so, it notifies the boat UI and
    /// shows arrow tip 5, repeating each minute while the lock stays set. The coroutine ends for
    /// good once the current submarine's isSelected is true.
    /// </summary>
    IEnumerator SubMarineUnlockCheck()
    {
        while (true)
        {
            //1 先检查已经购买且解锁时间超过了倒计时的也改为可领取状态
            SubmarineAttrib _nowSelectedSubmarineAttrib = SubmarineManager.Instance.GetCurSubmarineAttrib();
            if (_nowSelectedSubmarineAttrib.isSelected)
            {
                yield break;
            }

            if (_nowSelectedSubmarineAttrib.upgradingLocked)
            {
                TimeSpan ts2 = DateTime.Now - _nowSelectedSubmarineAttrib.upgradeLockedTime;
                double _now2User = ts2.TotalSeconds;
                int _overTime = (int)(_nowSelectedSubmarineAttrib.upgradingLockedHour * 60 * 60);
                if (_now2User < 0)
                {
                    _now2User *= (-1);
                }

                if (_now2User >= _overTime)
                {
                    UI_Boat.UIInstance.OnTimeOver();
                    //箭头指针 租期届满
                    UI_Main.Instance.ShowArrowTip(5, true);
                }
            }
            yield return new WaitForSeconds(60f);
        }
    }

    #endregion

    #region 游戏退出时保存
    void SaveGameWhenCheckWindowMax()
    {
        // Called from OnEnable. Clears both throttle flags, so the next pause saves.
        saveRepeat = false;
        needWait = false;
    }

    /// <summary>
    /// Saves only when no save has happened since the flags were last cleared. Otherwise it records
    /// a skipped save in needWait.
    /// </summary>
    void RepeatGameSavePerMin()
    {
        if (!saveRepeat)
        {
            Save();
        }
        else
        {
            needWait = true;
        }

        saveRepeat = true;
    }

    /// <summary>
    /// Called on focus. A pending skipped save clears both flags, and a recent save sets needWait.
    /// Traced from a clean state, pause 1 saves, focus 1 sets needWait, pause 2 skips, focus 2
    /// clears, pause 3 saves: saves happen on every other pause.
    /// </summary>
    void RetryRepeatSave()
    {
        if (needWait)
        {
            saveRepeat = false;
            needWait = false;
        }
        if (saveRepeat)
        {
            needWait = true;
        }
    }

    void SaveWhenGameQuit()
    {
        // Saves the player unconditionally on quit, without the null checks done in Save.
        Player.Save(Global.Instance.newPlayer);
    }

    public static void Save()
    {
        // Saves only when both the global instance and its player exist, so it can be called at
        // any time.
        if (Global.Instance != null && Global.Instance.newPlayer != null)
            Player.Save(Global.Instance.newPlayer);
    }

    IEnumerator IESave()
    {
        yield return new WaitForSeconds(0.1f);
    }
    #endregion

    #region TV模式鼠标设置
    public void TVMouseChange()
    {
        if (showCursor)
        {
            TVMouseClose();
        }
        else
        {
            TVMouseOpen();
        }
    }

    /// <summary>
    /// 打开TV模式鼠标
    /// </summary>
    public void TVMouseOpen()
    {
        // Turns off DNF input mode before showing the cursor, so the two are not active together.
        ResetInputDNF();
        showCursor = true;
        UIRootCamera.GetComponent<UI_Input_TV>().m_Cursor.SetActive(showCursor);
        UIRootCamera.GetComponent<UI_Input_TV>().IsCursorMoving = showCursor;
    }

    /// <summary>
    /// 关闭TV模式鼠标
    /// </summary>
    public void TVMouseClose()
    {
        StartCoroutine(IECloseMouse());
    }

    /// <summary>
    /// Waits ten frames before hiding the cursor, then hides it only if the main UI is showing and
    /// player info is not entered; otherwise the cursor stays visible.
    /// </summary>
    IEnumerator IECloseMouse()
    {
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        if (UIManager.instance.IsMainUI() && !UI_PlayerInfo.Get.bEnter)
        {
            showCursor = false;
            UIRootCamera.GetComponent<UI_Input_TV>().m_Cursor.SetActive(showCursor);
            UIRootCamera.GetComponent<UI_Input_TV>().IsCursorMoving = showCursor;
        }
    }
    #endregion

    #region DNF输入设置

    /// <summary>
    /// Returns the new mode value. WeaponType.None leaves it unchanged.
    /// </summary>
    public bool InputDNF()
    {
        // While the super cannon runs any weapon toggles the mode. Otherwise only the listed cannons
        // toggle it, and other weapons force it off.
        if (UI_Main.Instance.skillChongFeng.IsRunSkillChongFengEx())
        {
            isDNFMode = !isDNFMode;
        }
        else
        {
            switch (WeaponManager.Instance.curWeaponType)
            {
                case WeaponType.None:
                    break;
                case WeaponType.SE01_BLAST_CANNON:
                case WeaponType.SE02_TWO_CANNON:
                case WeaponType.SE03_THREE_CANNON:
                case WeaponType.SE04_POUND_CANNON:
                case WeaponType.SE06_SUBMACHINE_CANNON:
                case WeaponType.SE09_LIGHTNING_CANNON:
                    isDNFMode = !isDNFMode;
                    break;
                default:
                    isDNFMode = false;
                    break;
            }


        }
        return isDNFMode;
    }

    public bool ResetInputDNF()
    {
        isDNFMode = false;
        return isDNFMode;
    }
    #endregion

    #region VIP

    public int GetPlayerVipLevel()
    {
        // The VIP level is derived from the total recharged diamonds through the VIP table.
        return DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond);
    }

    /// <summary>
    /// Applies the weapon gifts of every VIP level from 0 up to the current one. Each level's
    /// vipGift is space-separated tokens; weapon tokens are weapon:name:hours and need all three
    /// parts. An owned weapon in UnlockMode 1 is switched to mode 0. A weapon not owned is added to
    /// the mall, permanent and unlocked when hours is 0, otherwise timed and locked.
    /// </summary>
    public void VipUnLock()
    {
        int _curHavaVipLevel = GetPlayerVipLevel();
        for (int i = 0; i <= _curHavaVipLevel; i++)
        {
            string _curVipUnLockString = DataManager.Instance.GetVipLevelData(i).vipGift;
            string[] _splitSeq = _curVipUnLockString.Split(' ');
            if (_splitSeq.Length == 0)
                continue;
            for (int j = 0; j < _splitSeq.Length; j++)
            {
                string[] _splitParam = _splitSeq[j].Split(':');
                if (_splitParam[0] == "weapon")
                {
                    WeaponType _vipWeaponType = DataManager.Instance.GetWeaponType(_splitParam[1]);
                    if (player.weaponListAttirb.ContainsKey(_vipWeaponType))
                    {
                        if (player.weaponListAttirb[_vipWeaponType].UnlockMode == 1) 
                        {
                            player.weaponListAttirb[_vipWeaponType].UnlockMode = 0;
                        }
                           
                    } 
                    else
                    {                 
                        string _weaponDisplayName = DataManager.Instance.GetWeaponDisplayName(_splitParam[1]);
                        string _lockTitle = "解锁" + _weaponDisplayName;
                        string _title = "解锁永久武器:" + _weaponDisplayName;
                        DateTime _published = DateTime.Now;
                        int _value = 0;
                        SalesData SalesData = new SalesData();
                        foreach (SalesData item in DataManager.Instance._saleDataDict.Values)
                        {
                            if (item._typeName == _splitParam[1])
                            {
                                _value = int.Parse(item.buyYellowGold);
                                SalesData = item;
                                break;
                            }
                        }
                        if (WeaponManager.Instance.weaponTypes.Contains(_vipWeaponType))
                        {
                            // Hours of 0 mean a permanent unlock: that selects the permanent title
                            // and lock flag 0.
                            string _weaponName = float.Parse(_splitParam[2]) == 0 ? _title : _lockTitle;                
                            int _isLock = float.Parse(_splitParam[2]) == 0 ? 0 : 1;
                            if (!player.weaponListAttirb.ContainsKey(_vipWeaponType))
                            {
                                //添加一把炮给mall  UI_Mall
                                UI_Mall.Instance.MallAddWeapon(float.Parse(_splitParam[2]), _published, _vipWeaponType, _isLock, _weaponName);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 图鉴系统
    /// <summary>
    /// Counts a kill for the fish book only for fish that have book data, creating the player's
    /// entry on first sight. Kills count only while no reward is pending. Each star threshold
    /// reached advances rewardStep and flags a pending reward, and one call can pass more than one
    /// threshold. Example with thresholds 10 and 50: kill 10 moves rewardStep from 0 to 1, and
    /// counting stops until the reward is accepted.
    /// </summary>
    public void AddKilledFish(string _fishName)
    {
        FishBookAttrib _oldData = null;
        if (!DataManager.Instance._fishBookDataDict.ContainsKey(_fishName))
        {
            return;
        }

        if (!player.fishbookAttirb.ContainsKey(_fishName))
        {
            player.fishbookAttirb.Add(_fishName, new FishBookAttrib());
        }

        _oldData = Global.Instance.newPlayer.fishbookAttirb[_fishName];

        if (!_oldData.ifNew)
        {
            _oldData.checkNum++;

            for (int i = _oldData.rewardStep; i < DataManager.Instance._fishBookDataDict[_fishName].stars.Count; i++)
            {
                if (_oldData.checkNum >= DataManager.Instance._fishBookDataDict[_fishName].stars[i].count)
                {
                    _oldData.rewardStep++;
                    _oldData.ifNew = true;
                    UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayFishBook, _fishName + ":" + _oldData.rewardStep);
                }
            }

            Global.Instance.newPlayer.fishbookAttirb[_fishName] = _oldData;
        }

        UpdateFishBook();
    }

    /// <summary>
    /// Returns the diamonds for the star whose number equals the pending rewardStep. Without a
    /// pending reward, or without a matching star, it returns 0.
    /// </summary>
    public int GetFishBookRewardDiamond(string _fishName)
    {
        if (!Global.Instance.newPlayer.fishbookAttirb.ContainsKey(_fishName))
        {
            return 0;
        }

        FishBookAttrib _oldData = Global.Instance.newPlayer.fishbookAttirb[_fishName];

        if (!_oldData.ifNew)
        {
            return 0;
        }


        FishBookData _fishBookData = DataManager.Instance.GetFishBookData(_fishName);

        for (int i = 0; i < _fishBookData.stars.Count; i++)
        {
            if (_fishBookData.stars[i].star == _oldData.rewardStep)
            {
                return _fishBookData.stars[i].reward;
            }
        }

        return 0;
    }

    /// <summary>
    /// Pays the pending reward, then clears the flag and resets checkNum to 0, so the next
    /// threshold is counted from zero kills.
    /// </summary>
    public void AcceptingFishbookReward(string _fishName)
    {
        if (!Global.Instance.newPlayer.fishbookAttirb.ContainsKey(_fishName))
        {
            return;
        }

        FishBookAttrib _oldData = Global.Instance.newPlayer.fishbookAttirb[_fishName];

        if (!_oldData.ifNew)
        {
            return;
        }

        Global.Instance.newPlayer.diamondNum += GetFishBookRewardDiamond(_fishName);
        UI_Main.Instance.RefreshDiamondCount();


        _oldData.checkNum = 0;
        _oldData.ifNew = false;
    }


    public void SetFishbookDone(string _fishName)
    {
        if (!Global.Instance.newPlayer.fishbookAttirb.ContainsKey(_fishName))
        {
            return;
        }

        FishBookAttrib _oldData = Global.Instance.newPlayer.fishbookAttirb[_fishName];
        // Sets the fish's done flag; fish without an entry are ignored.
        _oldData.done = true;
    }

    public bool IsFishbookDone(string fishName)
    {
        if (!Global.Instance.newPlayer.fishbookAttirb.ContainsKey(fishName))
        {
            return false;
        }

        FishBookAttrib _oldData = Global.Instance.newPlayer.fishbookAttirb[fishName];


        return _oldData.done;
    }

    void UpdateFishBook()
    {

    }
    #endregion

    #region 成就积分统计
    int curPlayerVipLevel = -1;

    /// <summary>
    /// 成就统计
    /// </summary>
    /// <param name="_exp">经验值</param>
    /// <param name="_vipValue">vip增加值</param>
    public void AchieveExp(float _exp, int _vipValue)
    {
        player.exp += _exp * DataManager.Instance.GetVipLevelDictFloat("FishExpAdd");
        UpdateUIExp();
        if (_vipValue == 0)
        {
            UpdataEnergyProcess(_exp);
        }
    }

    /// <summary>
    /// Levels up at most once per call. With upgradeExp 100 and exp 250, one level-up leaves 150,
    /// and the next level is checked on the next call.
    /// </summary>
    public void UpdateUIExp()
    {
        levelPropData = DataManager.Instance.GetLevelUp((int)player.level);
        if (player.exp >= levelPropData.upgradeExp)
        {
            LevelUP();
        }
        UI_Exp.Instance.Init(player.exp, levelPropData.upgradeExp, (int)player.level);
    }

    /// <summary>
    /// Level is raised and the old threshold subtracted, truncated to int, before the new level's
    /// data is loaded. The new level's unlock string and reward messages therefore come from the
    /// level just reached.
    /// </summary>
    private void LevelUP()
    {

        SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);

        //升级播放UI
        UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayLevelup, string.Empty);

        //升级动画
        ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_LevelUp, UI_Main.Instance.levelObj.transform.position, 1.0f);

        //增加玩家等级
        player.level++;

        //减去升级清空的经验
        player.exp -= (int)levelPropData.upgradeExp;

        levelPropData = DataManager.Instance.GetLevelUp((int)player.level);

        UnLock(levelPropData._unLockStr);

        StartCoroutine(IEShowLevel());

        UI_Main.Instance.RefreshGoldCount();
        UI_Main.Instance.RefreshDiamondCount();

        UnLockNewScenes();

        UI_MessageBoard.Instance.ShowMessageBoard("升级获得 ", IconType.IT_Gold, 2f, levelPropData.rewardGold, true);
        UI_MessageBoard.Instance.ShowMessageBoard("升级获得 ", IconType.IT_Diamond, 2f, levelPropData._rewardDiamond, true);
    }

    IEnumerator IEShowLevel()
    {
        yield return new WaitForSeconds(0.2f);

        UI_Main.Instance.ShowLevel((int)player.level);
    }
    //解锁
    private void UnLock(string _param)
    {
        string[] _splitSeq = _param.Split(' ');
        for (int i = 0; i < _splitSeq.Length; i++)
        {
            string[] _splitParam = _splitSeq[i].Split(':');

            if (_splitParam[0] == "submarine")
            {
                if (!SubmarineManager.Instance.GetCurSubmarineAttrib().upgradingLocked)
                {
                    SubmarineManager.Instance.UnlockAllSubmarine();
                    UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayCard, _splitParam[0] + ":ship");

                    if (_splitParam.Length > 1)
                    {
                        float _price = float.Parse(_splitParam[1]);
                        UI_Boat.UIInstance.HireSubmarine(_price);
                    }
                }
            }
            else if (_splitParam[0] == "weapon")
            {
                
                string _weaponDisplayName = DataManager.Instance.GetWeaponDisplayName(_splitParam[1]);
                string _lockTitle = "解锁" + _weaponDisplayName;
                string _title = "解锁永久武器:" + _weaponDisplayName;
                DateTime _published = DateTime.Now;
                int _value = 0;
                SalesData SalesData = new SalesData();
                foreach (SalesData item in DataManager.Instance._saleDataDict.Values)
                {
                    if (item._typeName == _splitParam[1])
                    {
                        _value = int.Parse(item.buyYellowGold);
                        SalesData = item;
                        break;
                    }
                }
                WeaponType _weaponType = DataManager.Instance.GetWeaponType(_splitParam[1]);
                if (WeaponManager.Instance.weaponTypes.Contains(_weaponType))
                {
                    string _weaponName = float.Parse(_splitParam[2]) == 0 ? _title : _lockTitle;
                    int _isLock = float.Parse(_splitParam[2]) == 0 ? 0 : 1;
                    if (!player.weaponListAttirb.ContainsKey(_weaponType))
                    {
                        //添加一把炮给mall  UI_Mall
                        UI_Mall.Instance.MallAddWeapon(float.Parse(_splitParam[2]), _published, _weaponType, _isLock, _weaponName);
                    }
                    else
                    {
                        UI_MessageBoard.Instance.ShowMessageBoard(_weaponName + "!", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 2f, 0, true);

                        WeaponListAttrib _tem = player.weaponListAttirb[_weaponType];
                        // An already owned weapon keeps its entry and gains the extra timed hours.
                        _tem.UnlockHours = _tem.UnlockHours + float.Parse(_splitParam[2]);
                    }

                    UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayWeaponCard, _splitParam[1].ToString());
                }
            }
            //升级解锁加速
            else if (_splitParam[0] == "addspeed")
            {
                UI_Main.Instance.UnlockSpeedUpButton((int)player.level);

                UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayCard, "addspeed:fish_paot_peisu1");
            }
            //箭头指针提示
            else if (_splitParam[0] == "arrowTip")
            {
                if (_splitParam.Length > 1)
                {
                    UI_Main.Instance.ShowArrowTip(int.Parse(_splitParam[1]), true);
                }
            }
            //解锁超频额外特权卡模式
            else if (_splitParam[0] == "chongfengex")
            {
                UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayCard, "chongfengex:fish_icon_chongfengex_a");
            }
            else if (_splitParam[0] == "ShowGift")
            {
                UI_Main.Instance.IsShowGiftReword(int.Parse(_splitParam[1]));
            }
            else if (_splitParam[0] == "ExperienceNewWeapon")
            {
                ExperienceNewWeapon();
            }
            else if (_splitParam[0] == "AddChongFengEx")
            {
                UI_Main.Instance.skillChongFeng.AddSkillCount(int.Parse(_splitParam[1]));
                UI_Main.Instance.ShowRedPoint(4, true);
            }
            else if (_splitParam[0] == "AddFireSpeed")
            {
                UI_Main.Instance.skillAddSpeed.AddSkillCount(int.Parse(_splitParam[1]));
                UI_Main.Instance.ShowRedPoint(5, true);
            }
        }
    }
    //解锁后跳关
    private void Loading()
    {
        string _sceneName = null;
        foreach (SelectScenseData item in DataManager.Instance._scenseDataDict.Values)
        {
            if (item.NeedPlayerLv != "unused")
            {
                if ((int)player.level == int.Parse(item.NeedPlayerLv))
                {
                    _sceneName = item.ID;
                    break;
                }
            }
        }

        if (_sceneName == null)
        {
            Debug.LogError("连续升级太快导致bug.(开发模式快捷升级出现)");
            return;
        }

        Global.Instance.initScene = _sceneName;

        FishSceneManager.Instance.Reset();

        Application.LoadLevel("Loading");
    }

    //解锁新场景
    private void UnLockNewScenes()
    {
        foreach (SelectScenseData item in DataManager.Instance._scenseDataDict.Values)
        {
            if (item.NeedPlayerLv != "unused")
            {
                if ((int)player.level == int.Parse(item.NeedPlayerLv))
                {
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "解锁新场景:" + item.Name, Loading);
                    break;
                }
            }
        }
    }
    #endregion

    #region 移动漂流瓶
    /// <summary>
    /// Bottle payout: gold is always multiplied by shootRatio, plus goldCount times shootRatio.
    /// There is no critical multiplier, fire score or fish-book count. It adds a possible diamond
    /// drop and a star-piece request.
    /// </summary>
    public void PiaoLiupingDead(FishAttrib fish, FishProp _fishProp, int shootRatio, PropertyAffectsData ants)
    {
        int _gold = _fishProp.score * shootRatio;
        int randomScore = 0;
        randomScore = fish.goldCount * shootRatio;

        if (ants.isNeedReward)
        {
            Global.Instance.newPlayer.gold += _gold;
            Global.Instance.newPlayer.gold += randomScore;
        }
        else
        {
            tempGolds += _gold;
            tempGolds += randomScore;
        }

        if (!ants.isExperience)
        {
            Global.Instance.newPlayer.ratioAttrib.leftScore += _gold;
            Global.Instance.newPlayer.ratioAttrib.leftScore += randomScore;
        }
        else
        {
            tempSubmarineGold += _gold;
            tempSubmarineGold += randomScore;
        }

        Vector3 _fishScreenPos = PointWorldToUI(fish.m_transform.position);
        int _goldCount = ReturnGoldCount(_fishProp.score);
        GoldManager.Instance.ShowGetGolds(_fishScreenPos, _goldCount, _gold, OnGoldTargetReachedDelegate, shootRatio);
        GoldManager.Instance.ShowGoldScore(_fishScreenPos, _gold, shootRatio * fish.goldCount);//显示金币数量
        LeaveDiamond(_fishScreenPos);
        LeaveStar();
        fish.OnFishDead();
        UI_Main.Instance.RefreshGoldCount();
    }


    /// <summary>
    /// Diamond drop for a bottle kill. It stops once today's dropped diamonds (curPlacard) reach
    /// the daily cap. The count is an int range with exclusive max; the chance is a float range.
    /// The chance rises for players who recharged less than the current submarine's price, and is
    /// scaled once diamonds held reach a threshold. Failures in these lookups are logged and the
    /// drop roll still runs.
    /// </summary>
    public void LeaveDiamond(Vector3 _fishScreenPos)
    {
        try
        {
            int _diamondDaliyLimit = (int)Global.Instance.newPlayer.activityAttribute.curPlacard;
            if (_diamondDaliyLimit >= DataManager.Instance.GetGlobalVarInt("PiaoLiuPingMaxDiamondsPerDay"))
            {
                return;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
        BottleControlData _bottleControlData = DataManager.Instance.bottleControl;
        int _diamondCount = UnityEngine.Random.Range(_bottleControlData._minExtDiamond, _bottleControlData._maxExtDiamond);
        float _dropProbability = UnityEngine.Random.Range(_bottleControlData._minLeaveDiamnondRatio, _bottleControlData._maxLeaveDiamonderRatio);

        try
        {
            string _nowSubmarineType = SubmarineManager.Instance.GetCurSubmarineType();
            int _rePrice = DataManager.Instance.GetSubmarineData(_nowSubmarineType).mBuyExpense;
            if ((int)Global.Instance.newPlayer.rechargeDiamond < _rePrice)
            {
                _dropProbability += DataManager.Instance.GetGlobalVarFloat("PiaoLiuPingProbForUnPayUser");
            }
            if ((int)Global.Instance.newPlayer.diamondNum >= DataManager.Instance.GetGlobalVarInt("PiaoLiuPingMaxLuckDiamonds"))
            {
                float _maxLuckScale = DataManager.Instance.GetGlobalVarFloat("PiaoLiuPingMaxLuckDiamondsScale");
                _dropProbability *= _maxLuckScale;
            }

        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
        // randValue is one of 0.00 to 0.99 in hundredths, so a probability of 0.05 passes on 0.00
        // to 0.04, which is 5%.
        float randValue = UnityEngine.Random.Range(0, 100) / 100.0f;
        if (randValue < _dropProbability)
        {
            // One diamond icon flies and carries all _diamondCount diamonds.
            GoldManager.Instance.ShowDimaond(_fishScreenPos, 1, _diamondCount, OnDiamondTargetReachedDelegate, 1);//显示钻石数量
        }
    }

    public void LeaveStar()
    {
        // Below 9 stars every bottle kill requests a piece. From 9 stars on, a request happens
        // with the chance for the player's recharge tier.
        if (Global.Instance.newPlayer.bottleAttrib.GetStarCount() < 9)
        {
            NetLogic.Instance.SendGetActivityOnePieceRequest();
        }
        else
        {
            BottleAttribData _bottleAttrib = DataManager.Instance.GetBottleAttbByRecharge((int)player.rechargeDiamond);
            float randValue = UnityEngine.Random.Range(0, 100) / 100.0f;
            if (randValue < _bottleAttrib._probability)
            {
                NetLogic.Instance.SendGetActivityOnePieceRequest();
            }
        }




    }


    public void OnDiamondTargetReachedDelegate(float diamondCount, int ratio)
    {
        // Credits the diamonds once the flying icon arrives, and counts them toward the daily cap
        // that LeaveDiamond checks.
        int _tempValue = (int)(diamondCount * ratio);
        Global.Instance.newPlayer.diamondNum += _tempValue;
        Global.Instance.newPlayer.activityAttribute.curPlacard += _tempValue;
        UI_Main.Instance.RefreshDiamondCount();
    }
    #endregion

    #region 最强王者
    private void RankInit()
    {
        // Loads the level limit, low-level multiplier and window length for the ranking scores,
        // then the VIP factors.
        fishScoreLevel = DataManager.Instance.GetGlobalVarInt("FishScoreLevelControl");
        fishScoreRatio = DataManager.Instance.GetGlobalVarFloat("FishScoreRatioControl");
        fireScoreTime = DataManager.Instance.GetGlobalVarFloat("FireScoreTimeLength");
        UpdateVipValue();
    }

    /// <summary>
    /// curPlayerVipLevel stores the rechargeDiamond value last seen, starting at -1. The VIP
    /// factors are therefore reloaded on the first call and again whenever the recharge total
    /// changes.
    /// </summary>
    void UpdateVipValue()
    {
        if (curPlayerVipLevel != (int)Global.Instance.newPlayer.rechargeDiamond)
        {
            fireFishNeedScore = DataManager.Instance.GetVipLevelDictFloat("FireFishAccumulatePoints");
            catchBigScoreAdd = DataManager.Instance.GetVipLevelDictFloat("CatchFishAccumulatePoints");
            fireFishAddExp = DataManager.Instance.GetVipLevelDictFloat("BigFishAccumulatePoints");
            curPlayerVipLevel = (int)Global.Instance.newPlayer.rechargeDiamond;
        }
    }

    /// <summary>
    /// 火力值统计
    /// </summary>
    /// <param name="_cannonScore"></param>
    public void AddFireSore(float _cannonScore)
    {
        UpdateVipValue();
        float _timeRa = 1.0f;
        if ((int)Global.Instance.newPlayer.level < fishScoreLevel)
        {
            _timeRa = fishScoreRatio;
        }

        curScore += _cannonScore * _timeRa * fireFishNeedScore;
    }

    /// <summary>
    /// 捕获统计
    /// </summary>
    /// <param name="_cannonScore"></param>
    /// <param name="_isShpwFishGold"></param>
    public void AddFishScore(float _cannonScore, bool _isShpwFishGold)
    {
        UpdateVipValue();
        float _timeRa = 1.0f;
        if ((int)Global.Instance.newPlayer.level < fishScoreLevel)
        {
            _timeRa = fishScoreRatio;
        }

        Global.Instance.newPlayer.rankAttirb.FishScore += _cannonScore * _timeRa * catchBigScoreAdd;
        UI_Main.Instance.ShowGetFishScore((int)( _cannonScore * _timeRa * catchBigScoreAdd));

        if (!_isShpwFishGold)
        {
            SubmarineAttrib subAttrib = player.submarineAttirb[SubmarineManager.Instance.CurSubType];
            subAttrib.sbAddition += _cannonScore * _timeRa * catchBigScoreAdd;
        }
    }

    //火力值刷新
    public void StartRefreshFireScore()
    {
        StartCoroutine(IERefreshFireScore());
    }

    /// <summary>
    /// The first pass runs at start with an empty window. Each later pass offers the total of the
    /// last fireScoreTime seconds and starts a new window, so FireScore holds the best single
    /// window.
    /// </summary>
    IEnumerator IERefreshFireScore()
    {
        while (true)
        {
            RefreshFireScore(curScore);
            curScore = 0;
            yield return new WaitForSeconds(fireScoreTime);
        }
    }

    public void RefreshFireScore(float _value)
    {
        // Keeps only a new best, so FireScore never decreases here.
        if (_value > (float)Global.Instance.newPlayer.rankAttirb.FireScore)
        {
            Global.Instance.newPlayer.rankAttirb.FireScore = _value;
        }

    }

    /// <summary>
    /// Maps the listed _type values 1, 2, 5, 10, 20, 50 and 100 to 1 through 7 and anything else to
    /// 8. The kill count then rises by that times the VIP factor, truncated: type 10 with factor
    /// 1.5 adds 6.
    /// </summary>
    public void AddSharkKilledNum(int _type)
    {
        UpdateVipValue();

        int _vipScare = 0;
        switch (_type)
        {
            case 1:
                _vipScare = 1;
                break;
            case 2:
                _vipScare = 2;
                break;
            case 5:
                _vipScare = 3;
                break;
            case 10:
                _vipScare = 4;
                break;
            case 20:
                _vipScare = 5;
                break;
            case 50:
                _vipScare = 6;
                break;
            case 100:
                _vipScare = 7;
                break;
            default:
                _vipScare = 8;
                break;
        }

        Global.Instance.newPlayer.rankAttirb.killSharkNum += (int)(_vipScare * fireFishAddExp);
    }
    #endregion

    #region 比例锁刷新

    /// <summary>
    /// 开启红包活动检查
    /// </summary>
    public void StartCheckRedPacketActivity()
    {
        // Reads the tip lead time in minutes from config before starting the once-a-minute check.
        _checkRedActivityTipBeforeMinutes = DataManager.Instance.GetGlobalVarInt("ShowRedPacketTipBeforeMinutes");
        StartCoroutine(CheckRedPacketActivity());
    }

    /// <summary>
    /// Each minute, while the red-packet icon is enabled and the activity state is non-zero, it
    /// checks two moments. The first is the sign-up deadline, m_iSignUpAheadMinutes before
    /// RedPacketEndTime, while iconTipHaveShow is false. The second is RedPacketEndTime itself,
    /// while it is true. A tip fires when now plus the lead time is within 30 s of the target. With
    /// lead 10 and sign-up 30, the first tip comes at the check nearest 40 minutes before the end
    /// time.
    /// </summary>
    IEnumerator CheckRedPacketActivity()
    {
        while (true)
        {
            ActivityAttrib _ar = Global.Instance.newPlayer.activityAttribute;
            TimeSpan ts;

            if (NetLogic.Instance.showRedPacketIcon && _ar.RedPacketState != 0)//状态为0不显示比例锁
            {
                //当前时间距离报名死前的时间
                ts = DateTime.Now.AddMinutes(_checkRedActivityTipBeforeMinutes) - _ar.RedPacketEndTime.AddMinutes(-1 * NetLogic.Instance.m_iSignUpAheadMinutes);
                Debug.Log("报名截止" + ts.TotalSeconds);
                if (Math.Abs((int)ts.TotalSeconds) <= 30 && !_ar.iconTipHaveShow)
                {
                    UI_MessageBoard.Instance.ShowMessageBoard(DataManager.Instance.GetStringFormat("red_timeouttip"), IconType.IT_None, 2f, 0, true);
                    UI_Main.Instance.ShowRedPoint(6, true);
                }

                //当前时间距离活动开始的时间
                ts = DateTime.Now.AddMinutes(_checkRedActivityTipBeforeMinutes) - _ar.RedPacketEndTime;
                Debug.Log("活动开始" + ts.TotalSeconds);
                if (Math.Abs((int)ts.TotalSeconds) <= 30 && _ar.iconTipHaveShow)
                {
                    UI_MessageBoard.Instance.ShowMessageBoard(DataManager.Instance.GetStringFormat("red_timebegintip"), IconType.IT_None, 2f, 0, true);
                    //红包小红点
                    UI_Main.Instance.ShowRedPoint(6, true);
                }
            }
            yield return new WaitForSeconds(60);
        }
    }

    #endregion

    #region 电曼
    public ParticleSystem particleSystemToPlay;
    /// <summary>
    /// Layer indices for fish and scene geometry, looked up again at each blast.
    /// </summary>
    private int maskFish;
    private int maskScene;
    /// <summary>
    /// Scratch collections for one blast: FishArray keeps hit order, and FishArrayList and
    /// hasHitFishList are keyed by fish InstanceID.
    /// </summary>
    protected Dictionary<uint, FishAttrib> FishArrayList = new Dictionary<uint, FishAttrib>();
    public Dictionary<uint, FishAttrib> hasHitFishList = new Dictionary<uint, FishAttrib>();
    protected List<FishAttrib> FishArray = new List<FishAttrib>();
    protected RaycastHit hit;

    //电曼效果
    public void BombDianman(FishAttrib fish, FishProp _fishProp, int shootRatio, PropertyAffectsData ants)
    {
        maskFish = LayerMask.NameToLayer("Fish");
        maskScene = LayerMask.NameToLayer("Scene");

        // Casting to Vector2 drops z, so the blast starts on the z = 0 plane whatever depth the
        // fish sits at.
        Vector3 _originPoint = (Vector2)fish.transform.position;
        Vector3 _forwardDirection = Vector3.forward;
        int _layerMask = (1 << maskFish);
        int _mask1 = (1 << maskScene);
        float _distance = 500f;
        if (Physics.Raycast(_originPoint, _forwardDirection, out hit, _distance, _mask1))
        {
            _distance = hit.distance;
        }
        particleSystemToPlay.startSize = _fishProp.effectRange;
        particleSystemToPlay.transform.position = _originPoint + Vector3.forward;
        particleSystemToPlay.Play();
        RaycastHit[] _hitArray = Physics.SphereCastAll(_originPoint, _fishProp.effectRange, _forwardDirection, _distance, _layerMask);
        // The collections are cleared only when something was hit, so a blast with no hits leaves
        // the previous blast's lists in place.
        if (_hitArray.Length > 0)
        {
            FishArray.Clear();
            FishArrayList.Clear();
            hasHitFishList.Clear();
            SelectFish(_hitArray);
            // FishArray, FishArrayList and hasHitFishList are cleared for each blast.
            // hasHitFishList keeps each guid from being hit twice within one blast.
            for (int i = 0; i < FishArray.Count; i++)
            {
                if (!hasHitFishList.ContainsKey(FishArray[i].InstanceID))
                {
                    DianmanFishHited(FishArray[i], _fishProp, shootRatio, ants);
                    hasHitFishList.Add(FishArray[i].InstanceID, FishArray[i]);

                }
            }
        }
    }


    /// <summary>
    /// 电曼效果击中的鱼
    /// </summary>
    /// <param name="fish">被击中鱼</param>
    /// <param name="_fishProp">核弹</param>
    void DianmanFishHited(FishAttrib fish, FishProp _fishProp, int _weaponAttack, PropertyAffectsData _ants)
    {
        string _fishTypeName = fish.FishNodeName;
        FishProp _fishProp1 = DataManager.Instance.GetFishPropData(_fishTypeName);
        //依据武器，核弹概率计算
        float _ratio = 0f;
        switch (Global.Instance.newPlayer.ratioAttrib.curRatioType)
        {
            case GetRatioType.NENER:
                _ratio = _fishProp1.getRatioA;
                break;
            case GetRatioType.EAT:
                _ratio = _fishProp1.getRatioB;
                break;
            case GetRatioType.SEND:
                _ratio = _fishProp1.getRatioC;
                break;
        }
        //计算电曼效果后击中几率
        _ratio *= _fishProp._isspfishratio;

        bool _hitFish = false;
        // Draws 0 to 999999 from the fish's own Random, giving a uniform value in [0, 1) in steps
        // of one millionth.
        int _probiability = fish.Rand.Next(0, 1000000);
        float _probiabilityNumber = (float)_probiability / 1000000.0f;
        if (_ratio > 0.999999f || _probiabilityNumber < _ratio)
        {
            _hitFish = true;
            fish.isDead = true;
            var _collidersEnabled = fish.gameObject.GetComponents<Collider>();
            for (int i = 0; i < _collidersEnabled.Length; i++)
            {
                _collidersEnabled[i].enabled = false;
            }
            CommonFishDeath(fish, _fishProp1, _weaponAttack, true, false, 0, _ants);
        }

        //没有死亡着这播个击中动画
        if (!_hitFish)
        {
            instance.Logic_OnFishHited(fish, 1, _weaponAttack, false, _ants);
        }
    }

    /// <summary>
    /// 电曼选择该多边形范围内的鱼
    /// </summary>
    /// <param name="_hitArray"></param>
    public void SelectFish(RaycastHit[] _hitArray)
    {
        for (int i = 0; i < _hitArray.Length; i++)
        {
            FishAttrib _fish = _hitArray[i].collider.gameObject.GetComponent<FishAttrib>();
            Vector3 _pos = UnityEngine.Camera.main.WorldToScreenPoint(_hitArray[i].point);
            if (_pos.x > 0 && _pos.x < Screen.width && _pos.y > 0 && _pos.y < Screen.height)
            {
                if (_fish != null)
                {

                    if (!_fish.isDead && !FishArrayList.ContainsKey(_fish.InstanceID))
                    {
                        FishArrayList.Add(_fish.InstanceID, _fish);
                        FishArray.Add(_fish);
                    }
                }
                else
                {
                    throw new Exception("Could't find the FishAttrib component. obj:" + _hitArray[i].collider.gameObject.name);
                }
            }

        }
    }
    #endregion

    #region UI层使用的能量条刷新
    /// <summary>
    /// 刷新指定时间的能量条数据
    /// </summary>
    /// <param name="_lastTime"></param>
    public void UpdataEnergyProcess(float _lastTime)
    {
        // Passes the time on to the task manager's energy bar only while it is not full.
        if (!UI_Main.Instance.taskManager.IsEnergyFull())
        {
            UI_Main.Instance.taskManager.UpdataEnergyProcess(_lastTime);
        }
    }
    #endregion

    #region 坐标转换
    //UI点转鱼世界点
    public Vector3 PointUIToWorld(Vector3 UIPoint)
    {
        mainCameraCache = UnityEngine.Camera.main;
        Vector3 _tem1 = UIRootCamera.WorldToScreenPoint(UIPoint);
        Vector3 _tem = mainCameraCache.ScreenToWorldPoint(_tem1);
        return _tem;
    }

    //Screen.point转UI点
    public Vector3 PointScreenToUI(Vector3 ScreenPoint)
    {
        mainCameraCache = UnityEngine.Camera.main;
        Vector3 _tem = UIRootCamera.ScreenToWorldPoint(ScreenPoint);
        return _tem;
    }

    //鱼世界转UI
    public Vector3 PointWorldToUI(Vector3 _fishPoint)
    {
        mainCameraCache = UnityEngine.Camera.main;
        Vector3 _tem = mainCameraCache.WorldToScreenPoint(_fishPoint);
        Vector3 _tem1 = UIRootCamera.ScreenToWorldPoint(_tem);
        return _tem1;

    }

    //UI点转鱼世界屏幕点
    public Vector3 PointUIToScreen(Vector3 UIPoint)
    {
        mainCameraCache = UnityEngine.Camera.main;
        Vector3 _tem1 = UIRootCamera.WorldToScreenPoint(UIPoint);
        return _tem1;
    }

    //鱼世界屏幕点转鱼世界
    public Vector3 PointScreenToWorld(Vector3 metDirectionPoint)
    {
        mainCameraCache = UnityEngine.Camera.main;
        Vector3 _tem1 = mainCameraCache.ScreenToWorldPoint(metDirectionPoint);
        return _tem1;
    }
    #endregion

    #region IE设置OBJ的时间y

    /// <summary>
    /// IE设置OBJ对后设置为FALSE
    /// </summary>
    /// <param name="obj">OBJ</param>
    /// <param name="interval">时间</param>
    /// <returns></returns>
    public IEnumerator IESetFalseInTime(GameObject obj, float interval)
    {
        yield return new WaitForSeconds(interval);
        obj.SetActive(false);
    }

    #endregion

    #region 时间比较帮助方法
    /// <summary>
    /// True only when the date lies on an earlier calendar day than today, comparing year, then
    /// month, then day; time of day is ignored, and future dates give false. A date on December 31
    /// is before any January 1 of the next year through the year test.
    /// </summary>
    public bool IsBeforeToday(DateTime _lastTimeSaveResetInfo)
    {
        DateTime now = System.DateTime.Now;
        if (_lastTimeSaveResetInfo.Year < now.Year)
        {
            return true;
        }
        else if (_lastTimeSaveResetInfo.Year > now.Year)
        {
            return false;
        }
        else if (_lastTimeSaveResetInfo.Month < now.Month)
        {
            return true;
        }
        else if (_lastTimeSaveResetInfo.Month > now.Month)
        {
            return false;
        }
        else if (_lastTimeSaveResetInfo.Day < now.Day)
        {
            return true;
        }
        return false;
    }
    #endregion
}
