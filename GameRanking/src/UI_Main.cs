/// <summary>
/// The main in-game HUD window. It shows the gold, diamond and fish-score counters, the player
/// level, the weapon-ratio digits, red-point and arrow hints on its buttons, fish-book and gift
/// reward pop-ups, and the cannon offered on level-up. Init fills the counters, builds lock
/// overlays and reward digit slots, and records icon home positions for HiddenIcon, so it must run
/// before those features are used. Most values come from Global.Instance.newPlayer and DataManager
/// config. The class writes back gold, goldScore and currentRatio, and it prunes the sale list in
/// DataManager. Other screens reach it through the lazily found static Instance, and
/// ParticleSpecialEffectPlay moves its particle effects between layers when another window covers
/// it.
/// </summary>
public class UI_Main : UIWindow
{
    public GlobalNumCount diamondCount;
    public GlobalNumCount goldCount;
    public UnityEngine.Transform lefticon;
    public UnityEngine.Transform rightIcon;
    public UnityEngine.GameObject effectObj1;
    public UnityEngine.GameObject reservedObj;
    public UIBtnExt btnExt;
    public UnityEngine.GameObject fishBookRewardBtn;
    /// <summary>
    /// Prop spawned through PropManager each time the fish-book reward is collected.
    /// </summary>
    public PropData rewardPropData;
    public System.Collections.Generic.List<UISprite> iconSprites = new System.Collections.Generic.List<UISprite>();
    public GoldStackManager goldStackManager;
    public TaskManager taskManager;
    private int reservedValue;
    public System.Collections.Generic.List<UnityEngine.GameObject> iconObjs = new System.Collections.Generic.List<UnityEngine.GameObject>();
    public UnityEngine.GameObject hideIconBtn;
    public Skill_AddSpeed skillAddSpeed;
    public Skill_ChongFengEx skillChongFeng;
    public UnityEngine.GameObject lockSprite;
    public UnityEngine.GameObject upLevelGetCannon;
    public UnityEngine.GameObject upLevelSmallWeaponLevel;
    public UnityEngine.GameObject upLevelSmallWeapon;
    public UnityEngine.GameObject effectObj4;
    public GlobalNumCount fishScoreCount;
    public UnityEngine.GameObject shopBtn;
    public UnityEngine.GameObject signBtn;
    public UnityEngine.GameObject giftBtn;
    public UnityEngine.GameObject effectObj2;
    public UnityEngine.GameObject effectObj3;
    public UnityEngine.GameObject settingArrowObj;
    public UnityEngine.GameObject giftRewardObj;
    public UnityEngine.GameObject subMarineBtn;
    public UnityEngine.GameObject zoomRatioBtn;
    public UnityEngine.GameObject cannonSkillBtn;
    public UnityEngine.GameObject speedSkillBtn;
    public UnityEngine.GameObject levelObj;
    public UnityEngine.GameObject settingBtn;
    public UnityEngine.GameObject MallWindowButton;
    public UnityEngine.Transform raiseGoldTimer;
    // fly targets and effects other screens use: bottle (Fly), barrage like/comment (GoldMainUITarget), stars (GoldManager), discount card drop (MainLogic)
    public UnityEngine.Transform Down_Bag;
    public UnityEngine.Transform m_TransInputZan;
    public UnityEngine.Transform m_TransCommentZan;
    public UnityEngine.GameObject starEffect;
    public UnityEngine.Transform starTarget;
    public UnityEngine.GameObject ShowDiscountCardEffect;
    public UnityEngine.Transform BottomFixedPosition;
    // diamond counter background: Fly's landing point and arrival effect
    public DiamondBg diamondBg;
    private static UI_Main instance;
    /// <summary>
    /// Weapon chosen by the last ShowUpLevelGetCanon call. ChangeUpLevelGetCannonButton switches to
    /// it.
    /// </summary>
    public WeaponType upLevelWeaponType;
    public UnityEngine.GameObject fishRewardNumPrefab;
    public UIGrid fishRewardGrid;
    public UIPlayTween fishRewardTween;
    /// <summary>
    /// Running diamond total for the fish-book button. ShowFishBookRewardBtn adds to it, and
    /// FishBookReceiveReward displays it and then resets it to 0.
    /// </summary>
    private int fishBookRewardNum;
    /// <summary>
    /// Weapon type to cannon object, rebuilt by CannonGameObjectInit. IsShowCannonLockSprite
    /// indexes it directly, so a type missing here throws KeyNotFoundException.
    /// </summary>
    public System.Collections.Generic.Dictionary<WeaponType,  UnityEngine.GameObject> cannonObjs = new System.Collections.Generic.Dictionary<WeaponType, UnityEngine.GameObject>();
    /// <summary>
    /// Home local positions of the lefticon children, in child order, captured once by
    /// HiddenIconInit. HiddenIcon indexes this list by child index, so the child count must not
    /// grow after capture.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Vector3> leftPos = new System.Collections.Generic.List<UnityEngine.Vector3>();
    private System.Collections.Generic.List<UnityEngine.Vector3> rightPos = new System.Collections.Generic.List<UnityEngine.Vector3>();
    /// <summary>
    /// Latch so the home positions are recorded only once, even if Init runs again.
    /// </summary>
    private bool hadInitHiddebIcon;
    /// <summary>
    /// One-shot latch per ShowArrowTip index. A slot becomes true when that tip is hidden, and
    /// later calls for that index are then ignored. Only indices up to 11 are used.
    /// </summary>
    private bool[] hadArrowTips = new bool[20];
    public UnityEngine.GameObject screenshotMark;
    /// <summary>
    /// Cleared after the first shown mark, so the label text is built only once.
    /// </summary>
    private bool canChangeScreenshotMarkStr = true;
    public CurRatioShow cusRatioShowCls = new CurRatioShow();
    /// <summary>
    /// Id of the sale entry picked by IsShowGiftReword. OpenBuyGiftMessageBox passes it on as a
    /// string.
    /// </summary>
    private int temGiftMagzineId;
    public SoundEffect sfx_ChangeZoomRatioSFX;
    public UnityEngine.GameObject obj_FishScores;
    /// <summary>
    /// Floating score labels reused by ReturnScoreObj. Its size is capped by displayFishScoreCount.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> scorePool = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// Pool cap read from the DisplayFishScoreCount config in Init. Before Init it is 0, so no
    /// labels can be created.
    /// </summary>
    private int displayFishScoreCount;
    public GlobalNumCount tempGolds;
    public WeaponTween weaponExperience;
    /// <summary>
    /// Countdown label under upLevelGetCannon, looked up on the first ExperienceCountTime call and
    /// then cached.
    /// </summary>
    private UILabel expTimeTextCount;
    /// <summary>
    /// True while the side icons sit at their home positions, so the next HiddenIcon call slides
    /// them out. HiddenIcon flips it after each toggle. Being static, it is shared by every UI_Main
    /// and keeps its value across instances.
    /// </summary>
    private static bool isHidden = true;
    /// <summary>
    /// Lazily located singleton. It is null if no UI_Main exists in the loaded scene.
    /// </summary>
    public static UI_Main Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed object as null, so after the cached window
            // is destroyed the scene is searched again.
            if (instance == null)
            {
                instance = UnityEngine.Object.FindObjectOfType<UI_Main>();
            }
            return instance;
        }
        
    }
    
    /// <summary>
    /// Shows or hides the two right-side icons from flags held by NetLogic. Init calls this one
    /// frame late through DelayRefreshMainUIIcon. The named children must exist, or FindChild
    /// returns null and the SetActive call throws.
    /// </summary>
    public void RefreshMainUIIcon()
    {
        this.rightIcon.FindChild("2DCode").gameObject.SetActive(NetLogic.Instance.showQRCodeIcon);
        this.rightIcon.FindChild("RedPacket").gameObject.SetActive(NetLogic.Instance.showRedPacketIcon);
    }
    
    /// <summary>
    /// Runs the Skill component on the clicked button, then clears the matching hints. The cannon
    /// skill clears red point 5 and arrow tip 4, and the speed skill clears red point 4 and arrow
    /// tip 10. Matching is by GameObject name, so another object with the same name would clear the
    /// same hints.
    /// </summary>
    public void DoSkill(UnityEngine.GameObject skillObj)
    {
        Skill temSkill = skillObj.GetComponent<Skill>();
        temSkill.OnDoSkill();
        temSkill.Refresh();
        if (skillObj.name == (this.cannonSkillBtn.name))
        {
            this.ShowRedPoint(5, false);
            this.ShowArrowTip(4, false);
        }
        
        if (skillObj.name == (this.speedSkillBtn.name))
        {
            this.ShowRedPoint(4, false);
            this.ShowArrowTip(10, false);
        }
        
    }
    
    public void PlayStarEffect(UnityEngine.Transform iconImgs)
    {
        iconImgs.gameObject.SetActive(true);
    }
    
    public void StopStarEffect(UnityEngine.Transform iconImgs)
    {
        iconImgs.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Moves a fixed set of HUD effects to the "NGUI" layer when isOpenWindow is true, and
    /// otherwise to "None". The same is done for the ParticleForUI effects, the speed skill
    /// particles and every bullet effect of the current weapon. The GetChild indices are tied to
    /// the prefab hierarchy, so reordering children there retargets these calls.
    /// </summary>
    public void ParticleSpecialEffectPlay(bool isOpenWindow)
    {
        string ParticleSystemLayer;
        if (isOpenWindow)
        {
            ParticleSystemLayer = "NGUI";
        }
        else
        {
            ParticleSystemLayer = "None";
        }
        
        this.ParticleSystemChangeLayer(this.rightIcon.GetChild(0).FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.rightIcon.transform.GetChild(3).FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.rightIcon.transform.GetChild(4).FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.shopBtn.transform.FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.signBtn.transform.FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.giftBtn.transform.FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.hideIconBtn.transform.FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.upLevelGetCannon.transform.FindChild("fish_UI_xinxitishi"), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.effectObj1.transform.GetChild(1), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.effectObj1.transform.GetChild(0), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.diamondCount.transform.GetChild(0).GetChild(0), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.goldCount.transform.GetChild(0).GetChild(0), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.effectObj2.transform.GetChild(1), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.effectObj3.transform.GetChild(1), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.giftRewardObj.transform.GetChild(1), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.skillChongFeng.transform.GetChild(5), ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.skillChongFeng.transform.GetChild(4), ParticleSystemLayer);
        // Only the first bullet effect of the charge skill's weapon is moved here, while the loop
        // below covers every bullet effect of the current weapon.
        this.ParticleSystemChangeLayer(this.skillChongFeng.m_Weapon.bulletAches[0].particleSystemObject.transform, ParticleSystemLayer);
        this.ParticleSystemChangeLayer(this.effectObj4.transform.GetChild(1), ParticleSystemLayer);
        ParticleForUI.instance.ChangeLayer(isOpenWindow);
        this.skillAddSpeed.NoSerializeParticle(isOpenWindow);
        // For the current weapon, the parent of each particle object is relayered.
        // ParticleSystemChangeLayer then walks that parent's active descendants, so sibling
        // effects under it move too.
        for (int i = 0; i < WeaponManager.Instance.curWeapon.bulletAches.Count; i++)
        {
            this.ParticleSystemChangeLayer(WeaponManager.Instance.curWeapon.bulletAches[i].particleSystemObject.transform.parent, ParticleSystemLayer);
        }
    }
    
    /// <summary>
    /// Sets the layer on the given transform and on every transform from GetComponentsInChildren.
    /// That call skips inactive children by default, so an inactive child keeps its old layer until
    /// this runs again while it is active. SetLayer below does reach inactive children. The layer
    /// name must exist in the project settings for NameToLayer to resolve it.
    /// </summary>
    public void ParticleSystemChangeLayer(UnityEngine.Transform paticle, string layerStr)
    {
        UnityEngine.Transform[] particleTem = paticle.GetComponentsInChildren<UnityEngine.Transform>();
        paticle.gameObject.layer = UnityEngine.LayerMask.NameToLayer(layerStr);
        for (int i = 0; i < particleTem.Length; i++)
        {
            particleTem[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer(layerStr);
        }
    }
    
    /// <summary>
    /// Recursive depth-first relayering by childCount and GetChild. Unlike
    /// ParticleSystemChangeLayer, it also reaches inactive children.
    /// </summary>
    public void SetLayer(UnityEngine.Transform transObj, string layerString)
    {
        transObj.gameObject.layer = UnityEngine.LayerMask.NameToLayer(layerString);
        for (int i = 0; i < transObj.childCount; i++)
        {
            this.SetLayer(transObj.GetChild(i), layerString);
        }
        
    }
    
    /// <summary>
    /// Builds the HUD state in order. ChangeRatio clamps the ratio before drawing it, and the
    /// cannon overlays, fish-book grid and icon positions are created here. Each further call adds
    /// another lock overlay per cannon and three more grid children, because neither step checks
    /// for earlier ones.
    /// </summary>
    public void Init()
    {
        UnityEngine.Debug.Log("当前等级:" + Global.Instance.newPlayer.level.ToString());
        this.ShowLevel(Global.Instance.newPlayer.level);
        this.RefreshGoldCount();
        this.RefreshDiamondCount();
        this.ChangeRatio();
        this.CannonGameObjectInit();
        this.goldStackManager.Init();
        this.taskManager.Init();
        this.skillAddSpeed.Init();
        this.skillChongFeng.Init();
        UI_Exp.Instance.Init();
        this.InitFishBookReward();
        // The submarine button follows the unlock flag of the currently selected submarine.
        this.UnlockSubMAttrib(SubmarineManager.Instance.GetCurSubmarineAttrib().Unlock);
        this.UnlockSpeedUpButton(Global.Instance.newPlayer.level);
        // Must be set before ShowGetFishScore is used, because ReturnScoreObj creates no labels
        // while the cap is 0.
        this.displayFishScoreCount = DataManager.Instance.GetGlobalVarInt("DisplayFishScoreCount");
        this.HiddenIconInit();
        this.StartCoroutine(this.DelayRefreshMainUIIcon());
    }
    
    /// <summary>
    /// Waits until the end of the current frame before reading the NetLogic icon flags.
    /// </summary>
    private System.Collections.IEnumerator DelayRefreshMainUIIcon()
    {
        yield return new UnityEngine.WaitForEndOfFrame();
        this.RefreshMainUIIcon();
        yield break;
    }
    
    /// <summary>
    /// Raises the current ratio to the StartUsedRatio floor and then redraws it. For example, with
    /// a floor of 10, a ratio of 5 becomes 10 and a ratio of 50 stays unchanged.
    /// </summary>
    private void ChangeRatio()
    {
        int RedHeatOpen = DataManager.Instance.GetGlobalVarInt("StartUsedRatio");
        if (Global.Instance.newPlayer.weaponRatioAttrib.currentRatio < RedHeatOpen)
        {
            Global.Instance.newPlayer.weaponRatioAttrib.currentRatio = RedHeatOpen;
        }
        
        UI_Main.Instance.RefreshCurRatio();
    }
    
    /// <summary>
    /// Draws the gold counter. goldScore keeps the highest gold seen at refresh time: gold 1200
    /// with goldScore 1000 raises goldScore to 1200, while gold 800 leaves it alone.
    /// </summary>
    public void RefreshGoldCount()
    {
        this.goldCount.ShowNumber(Global.Instance.newPlayer.gold);
        if (Global.Instance.newPlayer.gold > Global.Instance.newPlayer.goldScore)
        {
            Global.Instance.newPlayer.goldScore = Global.Instance.newPlayer.gold;
        }
        
    }
    
    public void RefreshDiamondCount()
    {
        this.diamondCount.ShowNumber(Global.Instance.newPlayer.diamondNum);
    }
    
    /// <summary>
    /// Draws the refill countdown as a radial fill of backStageTime / RaiseGoldTimeScale. For
    /// example, 30 of 60 gives a fill of 0.5 and the label "30". When gold has reached
    /// RaiseGoldMax, the timer is hidden and neither fill nor label is touched.
    /// </summary>
    public void RefreshBackCountTime(int backStageTime)
    {
        int startVoluationTime = DataManager.Instance.GetGlobalVarInt("RaiseGoldTimeScale");
        if (Global.Instance.newPlayer.gold < DataManager.Instance.GetGlobalVarInt("RaiseGoldMax"))
        {
            this.raiseGoldTimer.gameObject.SetActive(true);
        }
        else
        {
            this.raiseGoldTimer.gameObject.SetActive(false);
            return;
        }
        
        this.raiseGoldTimer.GetComponent<UISprite>().fillAmount = ((float)backStageTime) / ((float)startVoluationTime);
        this.raiseGoldTimer.GetChild(1).GetComponent<UILabel>().text = backStageTime.ToString();
    }
    
    /// <summary>
    /// Adds one RaiseGold amount while gold is below RaiseGoldMax. The check happens before the
    /// addition, so gold can pass the cap. For example, gold 90, max 100 and amount 20 give 110,
    /// and the next call adds nothing.
    /// </summary>
    public void RaiseGold()
    {
        int coinNum = DataManager.Instance.GetGlobalVarInt("RaiseGold");
        int coinMax = DataManager.Instance.GetGlobalVarInt("RaiseGoldMax");
        if (Global.Instance.newPlayer.gold < coinMax)
        {
            Global.Instance.newPlayer.gold += coinNum;
            // The gold popup appears at the timer's first child.
            GoldManager.Instance.ShowGoldScore(this.raiseGoldTimer.GetChild(0).position, coinNum, 0);
            this.RefreshGoldCount();
        }
        
    }
    
    /// <summary>
    /// Creates the digit slots first, then shows the reward button for each fish-book entry that
    /// has a nonzero diamond reward. Each such entry adds its reward to fishBookRewardNum through
    /// ShowFishBookRewardBtn, so the button ends up holding the sum.
    /// </summary>
    private void InitFishBookReward()
    {
        this.InitFishBookRewardGrid();
        foreach (System.Collections.Generic.KeyValuePair<string,  FishBookAttrib> kvp in Global.Instance.newPlayer.fishbookAttirb)
        {
            if (MainLogic.instance.GetFishBookRewardDiamond(kvp.Key) != 0)
            {
                this.ShowFishBookRewardBtn(DataManager.Instance.GetFishPicByType(kvp.Key), MainLogic.instance.GetFishBookRewardDiamond(kvp.Key));
            }
            
        }
    }
    
    /// <summary>
    /// The button is disabled first, so it cannot be clicked again during the animation. The total
    /// is shown before being reset to 0, because ShowFishBookRewardNum reads the value passed in.
    /// The button is enabled and hidden again either in delayPlay or in the early-exit path of
    /// ShowFishBookRewardNum.
    /// </summary>
    public void FishBookReceiveReward()
    {
        this.fishBookRewardBtn.GetComponent<UIButton>().isEnabled = false;
        UI_FishList.Instance.OneKeyReceive();
        this.ShowFishBookRewardNum(this.fishBookRewardNum);
        this.fishBookRewardNum = 0;
        PropManager.Instance.CreatProp(this.rewardPropData);
        MainLogic.instance.TVMouseClose();
    }
    
    /// <summary>
    /// Shows the button with the given fish sprite and adds num to the pending total. The icon is
    /// set pixel-perfect and then resized to two thirds of the button with integer division. For
    /// example, a 100x80 button gives a 66x53 icon.
    /// </summary>
    public void ShowFishBookRewardBtn(string path, int num)
    {
        this.fishBookRewardBtn.SetActive(true);
        this.fishBookRewardBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = path;
        this.fishBookRewardBtn.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
        this.fishBookRewardBtn.transform.GetChild(0).GetComponent<UIWidget>().width = (this.fishBookRewardBtn.GetComponent<UIWidget>().width * 2) / 3;
        this.fishBookRewardBtn.transform.GetChild(0).GetComponent<UIWidget>().height = (this.fishBookRewardBtn.GetComponent<UIWidget>().height * 2) / 3;
        this.fishBookRewardNum += num;
    }
    
    /// <summary>
    /// Fills the level-up cannon panel. A bulletNum of 1 shows child 3, a bulletNum of 0 hides it,
    /// and any other value leaves it unchanged. The caliber is split on '-'. One part fills child 0
    /// with a single weapon, and two parts fill both halves of child 2. With three or more parts
    /// the panel is still activated, but its contents and upLevelWeaponType are left as they were.
    /// </summary>
    public void ShowUpLevelGetCanon(string caliber, int bulletNum = 0)
    {
        if (bulletNum == 1)
        {
            this.upLevelGetCannon.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (bulletNum == 0)
        {
            this.upLevelGetCannon.transform.GetChild(3).gameObject.SetActive(false);
        }
        
        this.upLevelGetCannon.SetActive(true);
        // Matches the effect's layer to whether the main UI is currently showing, using the same
        // "NGUI"/"None" convention as ParticleSpecialEffectPlay.
        if (UIManager.instance.IsMainUI())
        {
            this.ParticleSystemChangeLayer(this.upLevelGetCannon.transform.FindChild("fish_UI_xinxitishi"), "NGUI");
        }
        else
        {
            this.ParticleSystemChangeLayer(this.upLevelGetCannon.transform.FindChild("fish_UI_xinxitishi"), "None");
        }
        
        string[] caliberArray = caliber.Split(new char[]{'-'});
        switch (caliberArray.Length)
        {
            case 1:
                this.upLevelGetCannon.transform.GetChild(0).gameObject.SetActive(true);
                this.upLevelGetCannon.transform.GetChild(2).gameObject.SetActive(false);
                string bigPicName = DataManager.Instance.GetWeaponPicture(caliberArray[0]);
                int bulletNumTem = DataManager.Instance.GetWeaponProp(caliberArray[0]).cost;
                // The weapon type is looked up with the whole caliber string, while the picture
                // and cost use the split part.
                WeaponType bigWeaponType = DataManager.Instance.GetWeaponType(caliber);
                this.ShowUpLevelGetCanonInit(this.upLevelGetCannon.transform.GetChild(0).gameObject, bigPicName, bulletNumTem, this.upLevelSmallWeapon, this.upLevelSmallWeaponLevel);
                this.upLevelWeaponType = bigWeaponType;
                break;
            case 2:
                this.upLevelGetCannon.transform.GetChild(0).gameObject.SetActive(false);
                this.upLevelGetCannon.transform.GetChild(2).gameObject.SetActive(true);
                // For a two-part caliber such as "X-Y", the stored type again comes from the whole
                // "X-Y" string. The two halves are drawn from "X" and "Y" separately.
                WeaponType bigWeaponTypeTem = DataManager.Instance.GetWeaponType(caliber);
                string adroitGilBigPicName = DataManager.Instance.GetWeaponPicture(caliberArray[0]);
                int adroitGilBulletNum = DataManager.Instance.GetWeaponProp(caliberArray[0]).cost;
                this.ShowUpLevelGetCanonInit(this.upLevelGetCannon.transform.GetChild(2).GetChild(0).gameObject, adroitGilBigPicName, adroitGilBulletNum, this.upLevelGetCannon.transform.GetChild(2).GetChild(0).GetChild(0).gameObject, this.upLevelGetCannon.transform.GetChild(2).GetChild(0).GetChild(1).gameObject);
                string goldenGilBigPicName = DataManager.Instance.GetWeaponPicture(caliberArray[1]);
                int goldenGilBulletNum = DataManager.Instance.GetWeaponProp(caliberArray[1]).cost;
                this.ShowUpLevelGetCanonInit(this.upLevelGetCannon.transform.GetChild(2).GetChild(1).gameObject, goldenGilBigPicName, goldenGilBulletNum, this.upLevelGetCannon.transform.GetChild(2).GetChild(1).GetChild(0).gameObject, this.upLevelGetCannon.transform.GetChild(2).GetChild(1).GetChild(1).gameObject);
                this.upLevelWeaponType = bigWeaponTypeTem;
                break;
        }
    }
    
    /// <summary>
    /// Sets the weapon sprite and sizes its widget to the sprite's native atlas size. The
    /// bullet-number display is then delegated to UI_Mall.ShowWeaponNumber with the given small
    /// objects.
    /// </summary>
    private void ShowUpLevelGetCanonInit(UnityEngine.GameObject bigWeapon, string bigPicName, int bulletNum, UnityEngine.GameObject smallWeapon, UnityEngine.GameObject smallWeaponUILevel)
    {
        bigWeapon.transform.GetComponent<UISprite>().spriteName = bigPicName;
        bigWeapon.transform.GetComponent<UIWidget>().width = bigWeapon.transform.GetComponent<UISprite>().GetAtlasSprite().width;
        bigWeapon.transform.GetComponent<UIWidget>().height = bigWeapon.transform.GetComponent<UISprite>().GetAtlasSprite().height;
        UI_Mall.Instance.ShowWeaponNumber(smallWeapon, bulletNum, smallWeaponUILevel);
    }
    
    /// <summary>
    /// In auto-gun mode, this only sets CurSenseIndex to -1 and leaves the panel open. Otherwise it
    /// returns early, without closing the TV mouse, when the skill preparation type is not normal.
    /// If the type is normal, it switches to the offered weapon, hides the panel and notifies
    /// MainLogic.
    /// </summary>
    public void ChangeUpLevelGetCannonButton()
    {
        if (MainLogic.instance.IsInAutoGun)
        {
            MainLogic.instance.CurSenseIndex = -1;
        }
        else
        {
            if (!MainLogic.instance.GetIsCurSkillParepareTypeNormal())
            {
                return;
            }
            
            WeaponManager.Instance.ChangerCurWeapon(this.upLevelWeaponType);
            this.upLevelGetCannon.SetActive(false);
            MainLogic.instance.WhenUnLockWeapon();
        }
        
        MainLogic.instance.TVMouseClose();
    }
    
    /// <summary>
    /// Writes the same text to two labels, child 4 of levelObj and that label's first child. For
    /// example, level 7 gives "LV 7" on both.
    /// </summary>
    public void ShowLevel(int level)
    {
        this.levelObj.transform.GetChild(4).GetComponent<UILabel>().text = "LV " + level;
        this.levelObj.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = "LV " + level;
    }
    
    /// <summary>
    /// Adds three digit slots built from fishRewardNumPrefab, each appended at zero position and
    /// unit scale. ShowFishBookRewardNum reads the slots at indices 1 to 3, so the grid needs
    /// exactly one child ahead of these three. The grid is hidden again once the slots are built.
    /// </summary>
    public void InitFishBookRewardGrid()
    {
        int createGridObjNum = 3;
        this.fishRewardGrid.gameObject.SetActive(true);
        for (int i = 0; i < createGridObjNum; i++)
        {
            UnityEngine.GameObject fishRewardChildrenObj = UnityEngine.Object.Instantiate(this.fishRewardNumPrefab) as UnityEngine.GameObject;
            fishRewardChildrenObj.transform.parent = this.fishRewardGrid.transform;
            fishRewardChildrenObj.transform.localPosition = UnityEngine.Vector3.zero;
            fishRewardChildrenObj.transform.localScale = UnityEngine.Vector3.one;
        }
        
        this.fishRewardGrid.gameObject.SetActive(false);
    }
    
    private void ShowFishBookRewardNum(int rewardNum)
    {
        this.fishRewardGrid.gameObject.SetActive(true);
        // Only 1 to 999 is drawn, because the grid has three digit slots. Zero, negative or
        // four-digit totals return early, hiding the grid again and re-enabling and hiding the
        // button. For example, 125 becomes the sprites "diamond_1", "diamond_2" and "diamond_5".
        if (rewardNum <= 0 || rewardNum >= 1000)
        {
            this.fishRewardGrid.gameObject.SetActive(false);
            this.fishBookRewardBtn.GetComponent<UIButton>().isEnabled = true;
            this.fishBookRewardBtn.SetActive(false);
            return;
        }
        
        int gridChildNum = 3;
        // All three slots are hidden first, so a shorter number does not keep digits from an
        // earlier, longer one.
        for (int i = 1; i <= gridChildNum; i++)
        {
            this.fishRewardGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        
        // Each character of the decimal string lights the slot at its position plus one, from left
        // to right.
        string rewardNumTem = rewardNum.ToString();
        for (int i = 0; i < rewardNumTem.Length; i++)
        {
            this.fishRewardGrid.transform.GetChild(i + 1).GetComponent<UISprite>().spriteName = "diamond_" + rewardNumTem [i];
            this.fishRewardGrid.transform.GetChild(i + 1).gameObject.SetActive(true);
        }
        
        // Reposition lays out only the slots lit for this number before the tween plays forward.
        this.fishRewardGrid.Reposition();
        this.fishRewardTween.Play(true);
    }
    
    /// <summary>
    /// Waits one second through delayPlay, then plays the reward tween in reverse and returns the
    /// button to its enabled, hidden state.
    /// </summary>
    public void OnFishBookRewardOver()
    {
        this.StartCoroutine(this.delayPlay());
    }
    
    private System.Collections.IEnumerator delayPlay()
    {
        yield return new UnityEngine.WaitForSeconds(1f);
        this.fishRewardTween.Play(false);
        this.fishBookRewardBtn.GetComponent<UIButton>().isEnabled = true;
        this.fishBookRewardBtn.SetActive(false);
        yield break;
    }
    
    /// <summary>
    /// Rebuilds cannonObjs from CannonManager.WeaponLists. Dictionary.Add throws if two entries
    /// share a weapon type. A copy of lockSprite is parented under every cannon, but it is
    /// activated only for weapons the player lacks. The other copies keep the active state of the
    /// lockSprite object.
    /// </summary>
    public void CannonGameObjectInit()
    {
        this.cannonObjs.Clear();
        System.Collections.Generic.List<CannonData> CannonDatas = CannonManager.Instance.WeaponLists;
        for (int i = 0; i < CannonDatas.Count; i++)
        {
            this.cannonObjs.Add(CannonDatas[i].weaponType, CannonDatas[i].gameObject);
            UnityEngine.GameObject cannonTem = UnityEngine.Object.Instantiate(this.lockSprite) as UnityEngine.GameObject;
            UnityEngine.GameObject cannonParent = CannonDatas[i].gameObject;
            cannonTem.transform.parent = cannonParent.transform;
            cannonTem.transform.localPosition = UnityEngine.Vector3.zero;
            cannonTem.transform.localScale = UnityEngine.Vector3.one;
            if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(CannonManager.Instance.WeaponLists[i].weaponType))
            {
                cannonTem.transform.gameObject.SetActive(true);
            }
            
        }
    }
    
    /// <summary>
    /// Looks up the overlay by its instantiated name "LockSprite(Clone)", so the lockSprite object
    /// must be named LockSprite for FindChild to find it.
    /// </summary>
    public void IsShowCannonLockSprite(WeaponType type, bool isShowCannonLockSprite)
    {
        UnityEngine.GameObject cannonObjTem = this.cannonObjs[type];
        if (isShowCannonLockSprite)
        {
            cannonObjTem.transform.FindChild("LockSprite(Clone)").gameObject.SetActive(true);
        }
        else
        {
            cannonObjTem.transform.FindChild("LockSprite(Clone)").gameObject.SetActive(false);
        }
        
    }
    
    /// <summary>
    /// Enables or disables the button's UIButton component. Child 0 is shown while the submarine is
    /// not open, and child 1 while it is open.
    /// </summary>
    public void UnlockSubMAttrib(bool isOpen)
    {
        this.subMarineBtn.transform.GetComponent<UIButton>().enabled = isOpen;
        this.subMarineBtn.transform.GetChild(0).gameObject.SetActive(!isOpen);
        this.subMarineBtn.transform.GetChild(1).gameObject.SetActive(isOpen);
    }
    
    public void SelectGiftBag()
    {
        UI_Mall.Instance.SelectGiftBag();
    }
    
    /// <summary>
    /// Records the local position of every child of lefticon and rightIcon in child order. The
    /// guard keeps later calls from appending duplicates, which would shift nothing but would leave
    /// the lists longer than the child counts.
    /// </summary>
    public void HiddenIconInit()
    {
        if (this.hadInitHiddebIcon)
        {
            return;
        }
        
        int childCnt = this.lefticon.childCount;
        UnityEngine.Transform lefticonTem;
        UnityEngine.Vector3 LeftPosTem;
        for (int i = 0; i < childCnt; i++)
        {
            lefticonTem = this.lefticon.GetChild(i);
            LeftPosTem = lefticonTem.localPosition;
            this.leftPos.Add(LeftPosTem);
        }
        
        childCnt = this.rightIcon.childCount;
        UnityEngine.Transform rightIconTem;
        UnityEngine.Vector3 rightIconPos;
        for (int i = 0; i < childCnt; i++)
        {
            rightIconTem = this.rightIcon.GetChild(i);
            rightIconPos = rightIconTem.localPosition;
            this.rightPos.Add(rightIconPos);
        }
        
        this.hadInitHiddebIcon = true;
    }
    
    /// <summary>
    /// Toggles the side icons with 0.5 s tweens. When isHidden is true, every left child except the
    /// last slides 120 units left, and right children 0 and 1 slide 120 units right. Otherwise they
    /// tween back to the recorded home positions. HiddenIconInit must have run first, or leftPos
    /// and rightPos are empty and indexing them throws.
    /// </summary>
    public void HiddenIcon()
    {
        if (UI_Main.isHidden)
        {
            int childCnt = this.lefticon.childCount;
            for (int i = 0; i < childCnt; i++)
            {
                // The last left child is skipped in both directions, so it never moves.
                if (i == (this.lefticon.childCount - 1))
                {
                    continue;
                }
                
                TweenPosition.Begin(this.lefticon.GetChild(i).gameObject, 0.5f, this.leftPos[i] + UnityEngine.Vector3.left * 120);
            }
            
            childCnt = this.rightIcon.childCount;
            for (int i = 0; i < childCnt; i++)
            {
                if (i == 0 || i == 1)
                {
                    TweenPosition.Begin(this.rightIcon.GetChild(i).gameObject, 0.5f, this.rightPos[i] + UnityEngine.Vector3.right * 120);
                }
                
            }
            
            this.hideIconBtn.transform.FindChild("Icon_fang").gameObject.SetActive(false);
            this.hideIconBtn.transform.FindChild("Icon_suo").gameObject.SetActive(true);
            // && binds tighter than ||, so the first icon counts only when both its hint and the
            // icon itself are active. Any one of the shop, sign or gift hints is enough on its
            // own. This lets the collapse button show that a hidden icon still has a notice.
            if (this.shopBtn.transform.GetChild(2).gameObject.activeSelf || (this.iconObjs [0].transform.FindChild("fish_UI_xinxitishi").gameObject.activeSelf && this.iconObjs [0].gameObject.activeSelf || (this.signBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.activeSelf || this.giftBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.activeSelf)))
            {
                this.hideIconBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(true);
            }
            
        }
        else
        {
            int childCnt = this.lefticon.childCount;
            for (int i = 0; i < childCnt; i++)
            {
                if (i == (this.lefticon.childCount - 1))
                {
                    continue;
                }
                
                TweenPosition.Begin(this.lefticon.GetChild(i).gameObject, 0.5f, this.leftPos[i]);
            }
            
            childCnt = this.rightIcon.childCount;
            for (int i = 0; i < childCnt; i++)
            {
                if (i == 0 || i == 1)
                {
                    TweenPosition.Begin(this.rightIcon.GetChild(i).gameObject, 0.5f, this.rightPos[i]);
                }
                
            }
            
            this.hideIconBtn.transform.FindChild("Icon_fang").gameObject.SetActive(true);
            this.hideIconBtn.transform.FindChild("Icon_suo").gameObject.SetActive(false);
            // On restore, the collapse button's hint is always cleared, because the icons' own
            // hints are visible again.
            this.hideIconBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(false);
        }
        
        // GoldManager is told the state before the flip, and only then is the flag inverted for
        // the next call.
        GoldManager.Instance.StarChangeTarget(UI_Main.isHidden);
        UI_Main.isHidden = !UI_Main.isHidden;
    }
    
    public void UnlockSpeedUpButton(int lv)
    {
        this.skillAddSpeed.UnLock(lv);
    }
    
    /// <summary>
    /// Shows or hides the given hint and always moves it to the "NGUI" layer. While the icons are
    /// tucked away (isHidden false), the same state is mirrored onto child 2 of the collapse
    /// button.
    /// </summary>
    public void SHowRedPoint(UnityEngine.Transform obj, bool isShow)
    {
        obj.gameObject.SetActive(isShow);
        this.ParticleSystemChangeLayer(obj, "NGUI");
        if (!UI_Main.isHidden)
        {
            this.hideIconBtn.transform.GetChild(2).gameObject.SetActive(isShow);
        }
        
    }
    
    /// <summary>
    /// Sets the hint for index 1 (shop), 2 (sign), 3 (gift), 4 (speed skill), 5 (cannon skill) or 6
    /// (settings). Any other index changes only the mirror on the collapse button. The mirror takes
    /// the value passed in, so clearing one hint while the icons are tucked away also clears the
    /// mirror, even if other hints are still lit.
    /// </summary>
    public void ShowRedPoint(int index, bool visibel = true)
    {
        string showLayer = string.Empty;
        if (UIManager.instance.IsMainUI())
        {
            showLayer = "NGUI";
        }
        else
        {
            showLayer = "None";
        }
        
        switch (index)
        {
            case 1:
                this.shopBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                this.ParticleSystemChangeLayer(this.shopBtn.transform.FindChild("fish_UI_xinxitishi").transform, showLayer);
                break;
            case 2:
                // When the player's ACMSGNED flag is set, the sign hint is forced on whatever
                // visibel says.
                if (Global.Instance.newPlayer.activityAttribute.ACMSGNED)
                {
                    this.signBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(true);
                    this.ParticleSystemChangeLayer(this.signBtn.transform.FindChild("fish_UI_xinxitishi").transform, showLayer);
                }
                else
                {
                    this.signBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                    // In this branch the layer is refreshed only when the hint is shown, so a
                    // hidden hint keeps its previous layer.
                    if (visibel)
                    {
                        this.ParticleSystemChangeLayer(this.signBtn.transform.FindChild("fish_UI_xinxitishi").transform, showLayer);
                    }
                    
                }
                
                break;
            case 3:
                this.giftBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                this.ParticleSystemChangeLayer(this.giftBtn.transform.FindChild("fish_UI_xinxitishi").transform, showLayer);
                break;
            case 4:
                this.speedSkillBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                this.ParticleSystemChangeLayer(this.speedSkillBtn.transform.FindChild("fish_UI_xinxitishi"), showLayer);
                break;
            case 5:
                this.cannonSkillBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                this.ParticleSystemChangeLayer(this.cannonSkillBtn.transform.FindChild("fish_UI_xinxitishi"), showLayer);
                break;
            case 6:
                this.settingBtn.transform.FindChild("fish_UI_xinxitishi").gameObject.SetActive(visibel);
                this.ParticleSystemChangeLayer(this.settingBtn.transform.FindChild("fish_UI_xinxitishi").transform, showLayer);
                break;
            default:
                break;
        }
        if (!UI_Main.isHidden)
        {
            this.hideIconBtn.transform.GetChild(2).gameObject.SetActive(visibel);
        }
        
    }
    
    public void SHowArrowTip(UnityEngine.Transform obj, bool isshow)
    {
    }
    
    /// <summary>
    /// Shows or hides the arrow for a given index. Indices 1, 3, 4, 6, 9, 10 and 11 are one-shot:
    /// once hidden, their latch in hadArrowTips is set, and every later call for them is ignored,
    /// even a request to show. Index 5 is not latched. Indices 2, 7 and 8 do nothing, and so does
    /// any unlisted index.
    /// </summary>
    public void ShowArrowTip(int index, bool isShow = true)
    {
        switch (index)
        {
            case 1:
                if (this.hadArrowTips[1])
                {
                }
                else
                {
                    this.shopBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    // Tips 1 and 3 also drive red points 1 and 3 with the same flag, so hiding the
                    // arrow clears that red point as well.
                    this.ShowRedPoint(1, isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[1] = true;
                    }
                    
                }
                
                break;
            case 2:
                break;
            case 3:
                if (this.hadArrowTips[3])
                {
                }
                else
                {
                    this.giftBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    this.ShowRedPoint(3, isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[3] = true;
                    }
                    
                }
                
                break;
            case 4:
                if (this.hadArrowTips[4])
                {
                }
                else
                {
                    this.cannonSkillBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[4] = true;
                    }
                    
                }
                
                break;
            case 5:
                this.subMarineBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                break;
            case 6:
                if (this.hadArrowTips[6])
                {
                }
                else
                {
                    this.settingArrowObj.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[6] = true;
                    }
                    
                }
                
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                if (this.hadArrowTips[9])
                {
                }
                else
                {
                    this.zoomRatioBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[9] = true;
                    }
                    
                }
                
                break;
            case 10:
                if (this.hadArrowTips[10])
                {
                }
                else
                {
                    this.speedSkillBtn.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[10] = true;
                    }
                    
                }
                
                break;
            case 11:
                if (this.hadArrowTips[11])
                {
                }
                else
                {
                    this.levelObj.transform.FindChild("Arrow").gameObject.SetActive(isShow);
                    if (!isShow)
                    {
                        this.hadArrowTips[11] = true;
                    }
                    
                }
                
                break;
        }
    }
    
    /// <summary>
    /// Shows or hides the screenshot mark. The label text is built only the first time the mark is
    /// shown. Two platform types get a fixed prefix before the ScreenshotMark config string, and
    /// all others use the config string alone. Later shows reuse that first text.
    /// </summary>
    public void ShowScreenshotMark(bool isShow)
    {
        this.screenshotMark.SetActive(isShow);
        if ((this.canChangeScreenshotMarkStr) && isShow)
        {
            switch (Global.Instance.mPlatformType)
            {
                case ThirdPlatformType.Platform_HuaWei:
                    this.screenshotMark.transform.GetChild(1).GetComponent<UILabel>().text = "华为手机" + DataManager.Instance.GetGlobalVarString("ScreenshotMark");
                    break;
                case ThirdPlatformType.Platform_OPPO:
                    this.screenshotMark.transform.GetChild(1).GetComponent<UILabel>().text = "OPPO手机" + DataManager.Instance.GetGlobalVarString("ScreenshotMark");
                    break;
                default:
                    this.screenshotMark.transform.GetChild(1).GetComponent<UILabel>().text = DataManager.Instance.GetGlobalVarString("ScreenshotMark");
                    break;
            }
            this.canChangeScreenshotMarkStr = false;
        }
        
    }
    
    /// <summary>
    /// Latches arrow tip 11 off, then starts the share coroutine. OpenScreenshotWnd opens the share
    /// window three end-of-frame waits later.
    /// </summary>
    public void ShowScreenshotUI()
    {
        this.ShowArrowTip(11, false);
        this.StartCoroutine(UI_ScreenshotShare.Instance.ScreenshotShare());
        this.StartCoroutine(this.OpenScreenshotWnd());
    }
    
    /// <summary>
    /// While the current skill type is not normal, the windows named UI_SelectCanon and UI_Ratio
    /// are refused with a top message board. All other windows, and all windows when the skill type
    /// is normal, go to the base UIWindow.OpenWindow.
    /// </summary>
    public override void OpenWindow(UnityEngine.GameObject window)
    {
        if (!MainLogic.instance.IsCurSkillCurSkllTypeNormal())
        {
            if (window.name == "UI_SelectCanon" || window.name == "UI_Ratio")
            {
                UI_MessageBoard.Instance.ShowMessageBoard("无消耗武器不能切换武器和倍率", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Trans, 1, 0, true);
                return;
            }
            
        }
        
        base.OpenWindow(window);
    }
    
    /// <summary>
    /// Waits three end-of-frame points, then opens the share window through the OpenWindow override
    /// above, so its skill check applies here too.
    /// </summary>
    private System.Collections.IEnumerator OpenScreenshotWnd()
    {
        yield return new UnityEngine.WaitForEndOfFrame();
        yield return new UnityEngine.WaitForEndOfFrame();
        yield return new UnityEngine.WaitForEndOfFrame();
        this.OpenWindow(UI_ScreenshotShare.Instance.gameObject);
        yield break;
    }
    
    /// <summary>
    /// Draws the current ratio with pooled digit sprites. The pool of maxCount sprites is created
    /// hidden under the grid on the first call and reused afterwards. Each call lights the leading
    /// sprites, hides the rest, rescales the grid, repositions it and refreshes the charge skill.
    /// </summary>
    public void RefreshCurRatio()
    {
        System.Int32 curRatio = Global.Instance.newPlayer.weaponRatioAttrib.currentRatio;
        System.Char[] curRatioArray = curRatio.ToString().ToCharArray();
        if (this.cusRatioShowCls.temSprite.Count == 0)
        {
            for (int i = 0; i < this.cusRatioShowCls.maxCount; i++)
            {
                UnityEngine.GameObject tem = UnityEngine.Object.Instantiate(this.cusRatioShowCls.itemTemplate) as UnityEngine.GameObject;
                tem.transform.parent = this.cusRatioShowCls.grid.transform;
                tem.transform.localScale = UnityEngine.Vector3.one;
                tem.transform.localPosition = UnityEngine.Vector3.zero;
                tem.SetActive(false);
                this.cusRatioShowCls.temSprite.Add(tem.GetComponent<UISprite>());
            }
            
        }
        
        // The number of digits in the ratio must not exceed maxCount, the number of pooled sprites.
        // For example, a ratio of 250 lights three sprites: "white_2", "white_5" and "white_0".
        for (int i = 0; i < curRatioArray.Length; i++)
        {
            this.cusRatioShowCls.temSprite[i].spriteName = "white_" + curRatioArray [i];
            this.cusRatioShowCls.temSprite[i].gameObject.SetActive(true);
        }
        
        // Sprites beyond the current digit count are hidden, so a drop from 100 to 50 turns off
        // the third sprite.
        for (int i = curRatioArray.Length; i < this.cusRatioShowCls.temSprite.Count; i++)
        {
            this.cusRatioShowCls.temSprite[i].gameObject.SetActive(false);
        }
        
        // The grid scale depends on the digit count. A one-digit ratio uses largeScale and a
        // three-digit ratio uses smallScale. Lengths above 3 keep the previous scale.
        switch (curRatioArray.Length)
        {
            case 1:
                this.cusRatioShowCls.grid.transform.localScale = new UnityEngine.Vector3(this.cusRatioShowCls.largeScale, this.cusRatioShowCls.largeScale, 1);
                break;
            case 2:
                this.cusRatioShowCls.grid.transform.localScale = new UnityEngine.Vector3(this.cusRatioShowCls.mediumScale, this.cusRatioShowCls.mediumScale, 1);
                break;
            case 3:
                this.cusRatioShowCls.grid.transform.localScale = new UnityEngine.Vector3(this.cusRatioShowCls.smallScale, this.cusRatioShowCls.smallScale, 1);
                break;
        }
        this.cusRatioShowCls.grid.Reposition();
        this.cusRatioShowCls.container.SetActive(true);
        this.skillChongFeng.Refresh();
    }
    
    /// <summary>
    /// First removes from DataManager's _saleDiamondDataList every entry whose first sub item names
    /// a weapon the player owns with UnlockMode 0. The removal changes the shared list for later
    /// callers. If the entry with id dayTem was among those removed, a random remaining entry is
    /// shown instead. Otherwise the entry comes from _saleDataDict[dayTem], which throws if that
    /// key is missing. When no entries remain, nothing is shown.
    /// </summary>
    public void IsShowGiftReword(int dayTem)
    {
        // "nohave" and "ishave" act as a two-state flag for whether the dayTem entry was removed.
        System.String needAdd = "nohave";
        int i;
        for (i = 0; i < DataManager.Instance._saleDiamondDataList.Count; i++)
        {
            SalesData tem = DataManager.Instance._saleDiamondDataList[i];
            WeaponType weaponTypeTem = DataManager.Instance.GetWeaponType(tem.subItems[0]._typeName);
            if (Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponTypeTem) && Global.Instance.newPlayer.weaponListAttirb[weaponTypeTem].UnlockMode == 0)
            {
                DataManager.Instance._saleDiamondDataList.Remove(tem);
                // Stepping i back keeps the loop on the element that shifted into the removed
                // slot. For example, removing B from [A, B, C] at i = 1 sets i to 0, and the
                // increment then visits C at index 1.
                i--;
                if (tem.id == dayTem)
                {
                    needAdd = "ishave";
                }
                
            }
            
        }
        
        int cnt = DataManager.Instance._saleDiamondDataList.Count;
        if (cnt != 0)
        {
            SalesData needAddSalesDataTem = new SalesData();
            if (needAdd == "ishave")
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to cnt - 1.
                needAddSalesDataTem = DataManager.Instance._saleDiamondDataList[UnityEngine.Random.Range(0, cnt)];
            }
            else
            {
                // Here _saleDataDict is indexed directly by dayTem, not by position in the filtered
                // list.
                needAddSalesDataTem = DataManager.Instance._saleDataDict[dayTem];
            }
            
            WeaponType needAddSalesDataTemWeaType = DataManager.Instance.GetWeaponType(needAddSalesDataTem.subItems[0]._typeName);
            this.temGiftMagzineId = needAddSalesDataTem.id;
            this.giftRewardObj.transform.GetChild(0).GetComponent<UISprite>().spriteName = needAddSalesDataTem.subItems[0]._textureName;
            int bulletNumTem = DataManager.Instance.GetWeaponProp(needAddSalesDataTem.subItems[0]._typeName).cost;
            UI_Mall.Instance.ShowWeaponNumber(this.giftRewardObj.transform.GetChild(0).GetChild(0).gameObject, bulletNumTem, this.giftRewardObj.transform.GetChild(0).GetChild(1).gameObject);
            this.giftRewardObj.gameObject.SetActive(true);
        }
        
    }
    
    /// <summary>
    /// Refused with the same message board while MainLogic is in double-missile mode. Otherwise the
    /// gift pop-up is hidden and the buy-gift box opens with the stored sale id as a string.
    /// </summary>
    public void OpenBuyGiftMessageBox()
    {
        if (MainLogic.instance.IsInDoubleMissle)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("无消耗武器不能切换武器和倍率", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Trans, 1, 0, true);
            return;
        }
        
        this.giftRewardObj.gameObject.SetActive(false);
        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_BuyGift, this.temGiftMagzineId.ToString());
    }
    
    /// <summary>
    /// Ignored unless the current skill type is normal. Otherwise it latches arrow tip 9 off, lets
    /// MainLogic check the zoom ratio and plays the change sound.
    /// </summary>
    public void OnChangeZoomRatio()
    {
        if (!MainLogic.instance.IsCurSkillCurSkllTypeNormal())
        {
            return;
        }
        
        this.ShowArrowTip(9, false);
        MainLogic.instance.CheckCurZoomRatio();
        SoundManager.inst.PlaySound(this.sfx_ChangeZoomRatioSFX);
    }
    
    public void ShowFishScores()
    {
        // The rank score is cast to int for the counter.
        this.fishScoreCount.ShowNumber((int)Global.Instance.newPlayer.rankAttirb.FishScore);
    }
    
    /// <summary>
    /// Returns an inactive pooled label after resetting its alpha to 1 and activating it. If none
    /// is free and the pool is below displayFishScoreCount, a new label is created under the score
    /// counter. Otherwise it returns null. For example, with a cap of 5 and all five labels still
    /// visible, a sixth score is dropped.
    /// </summary>
    private UnityEngine.GameObject ReturnScoreObj()
    {
        UnityEngine.GameObject returnObj = null;
        for (int i = 0; i < this.scorePool.Count; i++)
        {
            if (!this.scorePool [i].activeSelf)
            {
                returnObj = this.scorePool [i];
                returnObj.GetComponent<UILabel>().alpha = 1;
                returnObj.SetActive(true);
                return returnObj;
            }
            
        }
        
        if (returnObj == null)
        {
            if (this.scorePool.Count < this.displayFishScoreCount)
            {
                returnObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.obj_FishScores);
                returnObj.transform.parent = this.fishScoreCount.transform;
                returnObj.transform.localScale = UnityEngine.Vector3.one;
                returnObj.transform.localPosition = UnityEngine.Vector3.zero;
                this.scorePool.Add(returnObj);
            }
            else
            {
                return null;
            }
            
        }
        
        return returnObj;
    }
    
    /// <summary>
    /// Shows the score on a pooled label at a random offset from the counter, x in -100..100 and y
    /// in -100..-60. After 2 s the label is deactivated, which returns it to the pool. When the
    /// pool is full and busy, nothing is shown.
    /// </summary>
    public void ShowGetFishScore(int score)
    {
        UnityEngine.GameObject scoreObj = this.ReturnScoreObj();
        if (scoreObj != null)
        {
            scoreObj.GetComponent<GlobalNumCount>().ShowNumber(score);
            scoreObj.transform.localPosition = new UnityEngine.Vector3(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(-60f, -100f), 0);
            this.StartCoroutine(this.HiddeFishScore(scoreObj));
        }
        
    }
    
    private System.Collections.IEnumerator HiddeFishScore(UnityEngine.GameObject scoreObj)
    {
        yield return new UnityEngine.WaitForSeconds(2);
        scoreObj.SetActive(false);
        yield break;
    }
    
    public void RefreshTempGolds()
    {
        this.tempGolds.ShowNumber(MainLogic.instance.tempGolds);
    }
    
    /// <summary>
    /// Hands the weapon type to WeaponTween with the level-up panel and the cannon's fire position.
    /// The lambda captures the type, so the callback WeaponTween receives starts that weapon's
    /// trial through GoExperienceWeapon.
    /// </summary>
    public void ShowExperienceSprite(WeaponType type)
    {
        WeaponType ExperienceType = type;
        this.weaponExperience.ShowExperienceSprite(ExperienceType, this.upLevelGetCannon.transform, CannonManager.Instance.cannonFirePos, () => 
        {
            this.GoExperienceWeapon(ExperienceType);
        });
    }
    
    public void ShowExperienceSpriteEnd()
    {
        // MainLogic.OpenExperienceWindow is passed as the callback for WeaponTween's end
        // animation.
        this.weaponExperience.ShowExperienceSpriteEnd(MainLogic.instance.OpenExperienceWindow);
    }
    
    /// <summary>
    /// Shows the temporary gold counter and draws the current tempGolds. Kind 0 plays the BaoZouSK
    /// effect and hides the Tip child. Any other kind plays the BaoZouDM effect and shows Tip.
    /// </summary>
    public void OpenTempGolds(int temGoldsKind)
    {
        this.tempGolds.gameObject.SetActive(true);
        this.RefreshTempGolds();
        if (temGoldsKind == 0)
        {
            this.tempGolds.transform.FindChild("uieffect_BaoZouSK").gameObject.SetActive(true);
            this.tempGolds.transform.FindChild("uieffect_BaoZouDM").gameObject.SetActive(false);
            this.tempGolds.transform.FindChild("uieffect_BaoZouSK").GetComponent<UnityEngine.ParticleSystem>().Play();
            this.tempGolds.transform.FindChild("Tip").gameObject.SetActive(false);
        }
        else
        {
            this.tempGolds.transform.FindChild("uieffect_BaoZouDM").gameObject.SetActive(true);
            this.tempGolds.transform.FindChild("uieffect_BaoZouSK").gameObject.SetActive(false);
            this.tempGolds.transform.FindChild("uieffect_BaoZouDM").GetComponent<UnityEngine.ParticleSystem>().Play();
            this.tempGolds.transform.FindChild("Tip").gameObject.SetActive(true);
        }
        
    }
    
    /// <summary>
    /// The temporary gold counter is opened in kind 0 before MainLogic starts the trial weapon.
    /// </summary>
    public void GoExperienceWeapon(WeaponType type)
    {
        this.OpenTempGolds(0);
        MainLogic.instance.DoExperienceWeapon(type);
    }
    
    /// <summary>
    /// Draws the trial countdown on the label under child 3 of upLevelGetCannon, the same child
    /// ShowUpLevelGetCanon toggles with bulletNum. Negative times are clamped, so -3 shows "0".
    /// </summary>
    public void ExperienceCountTime(int timeCount)
    {
        if (this.expTimeTextCount == null)
        {
            this.expTimeTextCount = UI_Main.Instance.upLevelGetCannon.transform.GetChild(3).GetChild(0).GetComponent<UILabel>();
        }
        
        if (timeCount < 0)
        {
            timeCount = 0;
        }
        
        this.expTimeTextCount.text = timeCount.ToString();
    }
}
