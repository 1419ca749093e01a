// The game scene ("test_wh1", named by the Loading screen): the fish, the cannons and every window.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void Game()
    {
        Cam("Camera");
        Cam("Main Camera", tag: "MainCamera");
        Obj("FishSceneRoot");
        var sceneRoot = Obj("Scenes");
        var ui = UIRoot();
        Add<UI_Input_TV>(ui.transform.Find("Camera").gameObject);

        var managers = Obj("Managers");
        Add<SplineManager>(managers);
        Add<FishClusterManager>(managers);
        Add<FishControlManager>(managers);
        if (UnityEngine.Object.FindObjectOfType<FishSceneManager>() == null) Add<FishSceneManager>(Obj("FishSceneManager"));
        FishClusters("Cluster1");
        FishGroups();
        Add<SceneManager>(managers, s =>
        {
            foreach (var name in new[] { "scene1", "scene2" })
                s.sceneList.Add(new SceneData { sceneName = name, sceneGameObject = Obj(name, sceneRoot), musicType = BGMusicType.Scene1 });
        });
        var danMu = Obj("DanMuManager");
        Add<DanMuManager>(danMu, d =>
        {
            d.SplineNames = new[] { "path01", "path02", "path03", "path04", "path01", "path02" };
            d.DanMuDataNormal = d.DanMuDataStyled = DanMuChain(danMu);
        });
        Add<HaiDaoChuanManager>(managers);
        var bottles = Blank("PiaoLiupingManager");
        Add<PiaoLiupingManager>(bottles, p =>
        {
            p._Splines = new[] { "path02", "path03", "path04" };
            p._PiaoLiuping = Obj("PiaoLiuping", bottles);
            p._PiaoLiuping.SetActive(false);
            Fish("piaoliuping", p._PiaoLiuping, Vector3.zero);
            Add<PiaoLiupingControl>(p._PiaoLiuping, c =>
            {
                c.healthBar = Add<UISlider>(Blank("healthBar", p._PiaoLiuping));     // its label shows the health left
                EventDelegate.Add(c.healthBar.onChange, c.ShowPiaoLiupingHP);
            });
        });
        Add<SubmarineManager>(Blank("SubmarineManager"));
        Add<SubmarineControl>(Blank("SubmarineControl"), s => s.mSplineNames.Add("path03"));
        Add<SubLieShaHao>(Blank("SubLieShaHao"));
        Weapons(ui);
        Add<GoldManager>(Blank("GoldManager"), g =>
        {
            g.bangZanCoolData = new BangZanCoolData { _KeyArr = new[] { new FontData() } };   // the praise: one level (Fish.xml rewardgold="1")
            // Each kind of score bubble copies a template (kept inactive) that grows, fades and hides itself.
            GoldScoreData Bubble(string name)
            {
                var bubble = Blank(name, g.gameObject);
                bubble.SetActive(false);
                Add<SFXGoldScore>(bubble);
                return new GoldScoreData { Prefab_score = bubble };
            }
            g.goldScoreData = Bubble("goldScore"); g.criScoreObj = Bubble("criScore"); g.criScoreObj02 = Bubble("criScore02");
            g.extraScoreObj = Bubble("extraScore"); g.diamondScoreObj = Bubble("diamondScore"); g.diamondAddScoreObj = Bubble("diamondAddScore");
        });
        Add<PropManager>(Blank("PropManager"));
        Add<TestRoot>(managers);
        Add<TestEnterKeyCode>(managers);                  // the key overlay: the last key pressed and the FPS
        var worldFx = Obj("ParticleForWorld");
        Add<ParticleForWorld>(worldFx, p =>
        {
            foreach (WorldEffectType t in Enum.GetValues(typeof(WorldEffectType)))
                p.datas.Add(new WorldSpecialEffectData { type = t, effectObj = Effect(worldFx, t.ToString(), typeof(WorldFollowed)) });
        });
        Add<SpecialEffectManager>(Blank("SpecialEffectManager"));
        Add<Mod_CameraSpecialEffect>(Blank("Mod_CameraSpecialEffect"));

        var main = Blank("UI_Main", ui);
        var task = Add<TaskManager>(Blank("TaskManager", main));
        var skill = Blank("skillChongFeng", main);
        Add<Skill_ChongFengEx>(skill, k => k.m_Weapon = Cannon(Obj("SkillCannon", ui), "SkillCannon", WeaponType.SE01_BLAST_CANNON, BulletType.BU30_Skill_ChongFengEx));
        Add<UI_Main>(main, m =>
        {
            m.taskManager = task; m.skillChongFeng = skill.GetComponent<Skill_ChongFengEx>();
            m.lockSprite = Blank("LockSprite", main);    // each cannon's lock is found by its copy's name, "LockSprite(Clone)"
            m.lockSprite.SetActive(false);               // a template: the copies on cannons not owned are shown
            m.goldStackManager = Add<GoldStackManager>(Blank("goldStackManager", main), g =>
            {
                g.goldStackPrefab = Blank("goldStackPrefab", g.gameObject);
                g.goldStackPrefab.SetActive(false);      // a template: each stack shows once it holds gold
            });
        });
        Add<GoldMainUITarget>(Blank("GoldMainUITarget", ui));
        Add<UIManager>(Blank("UIManager", ui));
        var uiFx = Obj("ParticleForUI", ui);
        Add<ParticleForUI>(uiFx, p =>
        {
            foreach (UIEffectType t in Enum.GetValues(typeof(UIEffectType)))
                p.datas.Add(new UISpecialEffectData { type = t, effectObj = Effect(uiFx, t.ToString()), parent = uiFx.transform });
        });
        Add<UIFontEffect>(Blank("UIFontEffect", ui));
        var inform = Add<UIInformEffect>(Blank("UIInformEffect", ui));
        // The level-up, shark and big-catch notices show only while one plays.
        foreach (var notice in new Component[] { inform.levelup, inform.sharkDead, inform.faCaila }) notice.gameObject.SetActive(false);
        Add<UIInformEffectTargetTran>(Blank("UIInformEffectTargetTran", ui));
        Add<TV_MouseManager>(Blank("TV_MouseManager", ui));
        var editor = Blank("UI_ActivityEditor", ui);
        Add<UI_ActivityEditor>(editor, a =>
        {
            a.ActiveTitle = Label(editor, "ActiveTitle", "**");
            a.RewardList = Add<UITextList>(Blank("RewardList", editor), l => l.textLabel = Label(l.gameObject, "textLabel", "***"));
            a.GiftType = Add<UIPopupList>(Blank("GiftType", editor), g => g.items.AddRange(new[] { "0", "1" }));
            // The operator's panels are closed until F9 opens the editor.
            GameObject Closed(string name) { var go = Blank(name, editor); go.SetActive(false); return go; }
            a.EditorRoot = Closed("EditorRoot"); a.SysMsgEditor = Closed("SysMsgEditor");
            a.RewardUserList = Closed("RewardUserList"); a.RedPacketEditor = Closed("RedPacketEditor");
        });
        var news = Blank("UI_News", ui);
        Add<UI_News>(news, n =>
        {
            // Each notice shows for three seconds; they are hidden until one comes.
            n.ShowTime = 3f;
            GameObject Hidden(string name) { var go = Blank(name, news); go.SetActive(false); return go; }
            n.FishBookInform = Hidden("FishBookInform"); n.PiecesInform = Hidden("PiecesInform"); n.MagicCardInform = Hidden("MagicCardInform");
            n.EScrollArrow = Hidden("EScrollArrow"); n.VipLevelInform = Hidden("VipLevelInform");
        });
        Add<UI_PublicActive>(Blank("UI_PublicActive", ui));
        Add<UI_Rules>(Blank("UI_Rules", ui));
        Add<UI_FeedBack>(Blank("UI_FeedBack", ui), w => w.type = UIViewType.UI_FEEDBACK);
        var mall = Blank("UI_Mall", ui);
        Add<UI_Mall>(mall, m =>
        {
            m.type = UIViewType.UI_MALL;
            // A tab per kind of goods, in the order the code counts them (0 cannons, 3 gift packs): its button,
            // its page (hidden until its tab is picked), and the page's grid of goods in a scroll view. The
            // cannon page has the rent (green) and buy (yellow) buttons.
            var panel = Blank("Panel", mall);
            foreach (var kind in new[] { MallType.WEAPON, MallType.GOLD, MallType.JEWEL, MallType.GiftBag })
            {
                var page = Blank(kind.ToString(), panel);
                page.SetActive(false);
                if (kind == MallType.WEAPON) { Blank("ButtonGreen", page); Blank("ButtonYellow", page); }
                var view = Add<UIScrollView>(Blank("scrollView", page));
                m.mallDatas.Add(new MallData
                {
                    mallType = kind, tabButton = Blank("tabButton", page), content = page,
                    itemRoot = Add<UIGrid>(Blank("itemRoot", view.gameObject)).transform, scrollBar = Add<UIScrollBar>(Blank("scrollBar", page)),
                });
            }
            m.cannonPanel = m.mallDatas[0].itemRoot.gameObject;
        });
        var rankWindow = Blank("UI_RankList", ui);
        var ranks = Add<UI_RankList>(rankWindow, r =>
        {
            r.type = UIViewType.UI_RANKLIST;
            // One tab per list; only the chosen tab shows its tips and reward button.
            for (int i = 0; i < r.rankGrids.Length; i++)
            {
                var tab = Blank("Tab" + (i + 1), rankWindow);
                r.rankGrids[i] = new RankListGridData { Type = (RankListType)(i + 1), Tips = Blank("Tips", tab), ButtonOfReward = Blank("ButtonOfReward", tab) };
                r.rankGrids[i].Tips.SetActive(false);
                r.rankGrids[i].ButtonOfReward.SetActive(false);
            }
        });
        // The rows scroll with the window's scroll bar; the arrows beside them scroll a page, and at the end turn it.
        ranks.scrollView.verticalScrollBar = ranks.scrollBar;
        ranks.scrollBar.numberOfSteps = 1;
        foreach (var side in new[] { ScrollViewPlug.DirectType.Left, ScrollViewPlug.DirectType.Rigth })
        {
            var arrow = Blank(side == ScrollViewPlug.DirectType.Left ? "LeftArrow" : "RightArrow", rankWindow);
            Add<ScrollViewPlug>(arrow, a => { a.SetDirectType = side; a.TargetScrollView = ranks.scrollView; a.BrithAnimationButton = Add<UIButton>(arrow); a.boatsInformationType = 1; });
        }
        var setting = Blank("UI_Setting", ui);
        var settingPanel = Obj("Panel", setting);
        Add<UI_Setting>(setting, w =>
        {
            // Shown while the window is open: the two volume sliders, and under them the button back to the title.
            w.type = UIViewType.UI_SETTING;
            w.showtween = Add<UIPlayTween>(settingPanel, t => t.mTweener = settingPanel);
            w.BackGroundSound = Control<UISlider>(settingPanel, "BackGroundSound", new Vector3(0f, 2f, 0f), new Vector2(6f, 0.5f));
            w.SoundEffect = Control<UISlider>(settingPanel, "SoundEffect", new Vector3(0f, 0.5f, 0f), new Vector2(6f, 0.5f));
            w.btn_ExitGame = Control<UIBtnExt>(settingPanel, "btn_ExitGame", new Vector3(-1.5f, -1.5f, 0f), new Vector2(3.2f, 1f));
            EventDelegate.Add(w.btn_ExitGame.onClick, w.ReturnMainMenu);
            EventDelegate.Add(w.BackGroundSound.onChange, w.BackGroundMusicChange);
            EventDelegate.Add(w.SoundEffect.onChange, w.SoundEffectChange);
        });
        settingPanel.SetActive(false);
        Add<UI_ScreenshotShare>(Blank("UI_ScreenshotShare", ui), w => w.type = UIViewType.UI_SCREENSHOTSHARE);
        Add<UI_FishList>(Blank("UI_FishList", ui), w => w.type = UIViewType.UI_FISHLIST);
        Add<UI_Boat>(Blank("UI_Boat", ui), b => b.type = UIViewType.UI_BOAT);
        var reward = Blank("UI_Reward", ui);
        Add<UI_Reward>(reward, r =>
        {
            r.type = UIViewType.UI_REWARD;
            r.mLabel_active = Label(reward, "mLabel_active", "***"); r.mLabel_progress2 = Label(reward, "mLabel_progress2", "**");
            // The prize claim form (the phone number typed twice) is hidden until the player applies.
            r.mInputWindow = Blank("mInputWindow", reward);
            r.mInputWindow.SetActive(false);
            r.mInputPhoneNum = Add<UIInput>(Blank("mInputPhoneNum", r.mInputWindow));
            r.mInputPhoneNumAgain = Add<UIInput>(Blank("mInputPhoneNumAgain", r.mInputWindow));
        });
        Add<UI_SelectCannon>(Blank("UI_SelectCanon", ui), w => w.type = UIViewType.UI_SELSCTCANNON);   // the name UI_Main.OpenWindow knows
        var share = Blank("UI_PicShareReward", ui);
        Add<UI_PicShareReward>(share, w => { w.type = UIViewType.UI_PICSHAREREWARD; w.item = Blank("item", share); w.item.SetActive(false); });
        var barrage = Blank("UI_Barrage", ui);
        Add<UI_Barrage>(barrage, w =>
        {
            w.type = UIViewType.UI_BARRAGE;
            w.barrageContent = Add<UIInput>(Blank("barrageContent", barrage));   // the price follows the text
            EventDelegate.Add(w.barrageContent.onChange, w.BarragePriceChange);
        });
        var login = Blank("UI_ContinuousLogin", ui);
        Add<UI_ContinuousLogin>(login, l =>
        {
            l.type = UIViewType.UI_CONTINUOSLOGIN;
            l.tfParentLoginReward = Blank("days", login).transform;
            for (int day = 1; day <= 7; day++) Blank(day.ToString(), l.tfParentLoginReward.gameObject);
        });
        var treasure = Blank("UI_HaiDaoChuan", ui);
        Add<UI_HaiDaoChuan>(treasure, h =>
        {
            h.type = UIViewType.UI_Treasure;
            var views = Blank("Views", treasure);                      // child 0: the main view, then the reward view
            var slots = Blank("Main", views);
            Blank("Result", views);
            h.LevelOnePanel = Blank("LevelOnePanel", slots).transform;  // each slot's button first, by the name GetAchieve forwards
            Blank("Once", h.LevelOnePanel.gameObject);
            h.LevelTwoPanel = Blank("LevelTwoPanel", slots).transform;
            Blank("Ten", h.LevelTwoPanel.gameObject);
        });
        var vip = Blank("UI_VIP", ui);
        Add<UI_VIP>(vip, v => { v.type = UIViewType.UI_VIP; v.labelTip = Label(vip, "labelTip", "再充值*元即可成为VIP"); });
        Add<UI_Ratio>(Blank("UI_Ratio", ui), w => w.type = UIViewType.UI_Ratio);
        Add<UI_Discount>(Blank("UI_Discount", ui));
        var skills = Blank("UI_Skill", ui);
        Add<UI_Skill>(skills, s =>
        {
            s.ArraySpear = Blank("ArraySpear", skills).transform;   // the two offers, by the button names BuyCounts reads
            Blank("BtnOnce", s.ArraySpear.gameObject);
            Blank("BtnMany", s.ArraySpear.gameObject);
        });
        Add<UI_RedPacket>(Blank("UI_RedPacket", ui), w => w.type = UIViewType.UI_RedPacket);
        Add<UI_2DCode>(Blank("UI_2DCode", ui), w => w.type = UIViewType.UI_2DCode);
        var draw = Blank("UI_DrawKaPai", ui);
        Add<UI_DrawKaPai>(draw, d =>
        {
            var cost = Add<UISprite>(Blank("bg", Add<UIPanel>(Blank("ShuffleCost", draw)).gameObject));   // the label hides its panel
            d.shuffleCostLabel = Label(cost.gameObject, "shuffleCostLabel", "");
        });
        Add<UI_DataWinow>(Blank("UI_DataWinow", ui));
        var exp = Blank("UI_Exp", ui);
        Add<UI_Exp>(exp);
        Add<ShowExpHover>(exp, h => h.mLabel = Label(exp, "mLabel", ""));   // experience over what the level needs, while hovered
        var marquee = Blank("UI_SystemMessage", ui);
        Add<UI_SystemMessage>(marquee, m => { m.panSystemMsg = Blank("panSystemMsg", marquee); m.panSystemMsg.SetActive(false); m.labelMsg = Blank("labelMsg", m.panSystemMsg); });
        var info = Blank("UI_PlayerInfo", ui);
        Add<UI_PlayerInfo>(info, p =>
        {
            p.provinceBtn = Blank("ProvinceBtn", info); p.cityBtn = Blank("CityBtn", info);   // OnExpandBtnDown tells them by name
            // The name, OK and save sit on the panel the window's tween shows, and hides after the window closes.
            var panel = Blank("Panel", info);
            panel.SetActive(false);
            p.mTween = Tween(panel);
            p.mTween.disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse;
            p.nickName = Add<UIInput>(Blank("nickName", panel), i => i.characterLimit = 12);   // 12 letters or 6 Chinese characters
            EventDelegate.Add(p.nickName.onChange, p.OnInputValueChange);
            p.okBtn = Blank("okBtn", panel); p.saveChanges = Blank("saveChanges", panel);
            EventDelegate.Add(Add<UIButton>(p.okBtn).onClick, p.OnOk);
            EventDelegate.Add(Add<UIButton>(p.saveChanges).onClick, p.OnSaveChangeBtnDown);
        });
        var board = Blank("UI_MessageBoard", ui);
        Add<UI_MessageBoard>(board, b =>
        {
            // The toast (a text, or a text with an icon and a number, on a background) fades out over its show time;
            // the end of the fade takes it down and shows the next one.
            b.MsgBoard = Blank("MsgBoard", board);
            b.MsgBoard.SetActive(false);
            b.WordMessage = Blank("WordMessage", b.MsgBoard); b.ImageMessage = Blank("ImageMessage", b.MsgBoard); b.BackGround = Blank("BackGround", b.MsgBoard);
            b.MsgTween = Tween(b.MsgBoard);
            b.MsgTween.resetOnPlay = true;
            EventDelegate.Add(b.MsgTween.onFinished, b.HideMessageBoard);
        });
        Add<UI_Waiting>(Blank("UI_Waiting", ui));
        MessageBox(ui);
        Add<Mask>(Blank("Mask", ui));

        Add<MainLogic>(managers, m =>
        {
            m.gameTimeScale = 1f;
            m.UIRootCamera = ui.transform.Find("Camera").GetComponent<Camera>();
            m.curGAA = Affects();
            m.experiencePropertyAffectsData = Affects();
            m.experiencePropertyAffectsData.isExperience = true;
            m.experiencePropertyAffectsData.isNeedReward = false;
        });
        Add<Main>(managers);                              // the game's state machine: the player starts once Init is over
    }

    // The cannons and their bullets: one bullet prefab per bullet type the cannons fire, one cannon per weapon
    // type, on a mount (the transform the input turns) at the bottom of the screen; the charge skill has its own.
    // Every cannon Weapon.xml holds but the barrage cannon, each firing the bullet of its number (every bullet
    // BulletAttrib.xml holds has its prefab).
    static readonly WeaponType[] cannons =
    {
        WeaponType.SE01_BLAST_CANNON, WeaponType.SE02_TWO_CANNON, WeaponType.SE03_THREE_CANNON, WeaponType.SE04_POUND_CANNON,
        WeaponType.SE06_SUBMACHINE_CANNON, WeaponType.SE09_LIGHTNING_CANNON, WeaponType.SE20_DoubleCannon,
    };

    static readonly Dictionary<BulletType, Bullet> bulletPrefabs = new Dictionary<BulletType, Bullet>();

    static void Weapons(GameObject ui)
    {
        var bullets = Blank("BulletManager");
        Add<BulletManager>(bullets, b =>
        {
            b.BulletObject = Obj("Bullets").transform;
            b.m_FishNetParent = Obj("FishNets").transform;
            foreach (BulletType type in Enum.GetValues(typeof(BulletType)))
            {
                if (type == BulletType.None) continue;
                var prefab = Obj(type.ToString(), bullets);
                prefab.SetActive(false);
                Obj("body", prefab);
                // The lightning bullet chains its bolt on from fish to fish; the others are plain shots.
                Bullet x = type == BulletType.BU09_LIGHTNING_CANNON ? prefab.AddComponent<Bullet_Lightning>() : (Bullet)prefab.AddComponent<Bullet_Blast>();
                x.Type = type;
                x.effectSystem = Add<ParticleSystem>(Obj("effectSystem", Obj("effect", prefab)));
                x.fishNet = Add<ParticleSystem>(Obj("fishNet", prefab));
                x.PropAffectData = Affects();
                if (x is Bullet_Lightning lightning)
                {
                    lightning.boltPrefab = Obj("bolt", bullets);
                    lightning.boltPrefab.SetActive(false);
                    Add<MeshFilter>(lightning.boltPrefab);
                    var bolt = lightning.boltPrefab.AddComponent<LightningCreate>();   // (its start is set each time it is drawn)
                    bolt.width = 0.1f;
                    bolt.lightningrate = 0.5f;
                }
                Engine.Fill(x);
                bulletPrefabs[type] = x;
                if (type == BulletType.BU14_DanMuPao) Add<BulletExtDanMu>(prefab, d => d.danMuLabel = Add<UILabel>(Obj("danMuLabel", prefab)));   // the barrage text it carries
                prefab.AddComponent<F4BulletSizeTest>();      // the F4 view of the bullet's radii (its lines on body and effect)
                b._bulletList.Add(new BulletData { _type = type, _bulletObj = prefab });
            }
        });

        var mount = Obj("Cannon", ui);
        mount.transform.localPosition = new Vector3(0f, -5f, 0f);
        var list = new List<CannonData>();
        foreach (var weapon in cannons)
            list.Add(new CannonData { weaponType = weapon, gameObject = Cannon(mount, weapon.ToString(), weapon, (BulletType)(int)weapon).gameObject, iconname = "cannon" + (int)weapon });
        // The energy task's barrage cannon stands on the mount too, but is no cannon the player picks.
        var barrage = WeaponType.SE14_DANMUPAO_CANNON;
        list.Add(new CannonData { weaponType = barrage, gameObject = Cannon(mount, barrage.ToString(), barrage, BulletType.BU14_DanMuPao).gameObject, iconname = "cannon14" });
        // The double cannon's two score counters, one per barrel, shown while it is the cannon.
        var comb = Blank("Comb", ui);
        comb.SetActive(false);
        Add<CannonManager>(Blank("CannonManager", ui), c =>
        {
            c.WeaponLists = list; c.CombList = mount.transform; c.Comb = comb;
            c.gunMul = Add<GlobalNumCount>(Blank("gunMul", comb)); c.tempP = Add<GlobalNumCount>(Blank("tempP", comb));
        });
        Add<WeaponManager>(Blank("WeaponManager"), w => { w.weaponTypes.AddRange(cannons); });
        Add<InputManager>(Blank("InputManager"), i => i.cannonTransform = mount.transform);
    }

    // An inactive cannon of its weapon's class: its muzzle (gun head with cost digits, fire points, light and effect)
    // fires one bullet type. The three-barrel cannon fires from three points; the double cannon has two barrels
    // side by side, each turning on its own with its own muzzle.
    static Weapon Cannon(GameObject parent, string name, WeaponType weapon, BulletType bullet)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = Vector3.zero;   // on its mount (a new child keeps its world place)
        go.SetActive(false);
        Weapon w = weapon == WeaponType.SE03_THREE_CANNON ? go.AddComponent<Weapon_Three>()
            : weapon == WeaponType.SE20_DoubleCannon ? (Weapon)go.AddComponent<Weapon_TwoControlOne>() : go.AddComponent<Weapon_Blast>();
        w.propertyAffects = Affects();
        int barrels = weapon == WeaponType.SE20_DoubleCannon ? 2 : 1, points = weapon == WeaponType.SE03_THREE_CANNON ? 3 : 1;
        for (int b = 0; b < barrels; b++)
        {
            var barrel = go;
            if (barrels > 1)
            {
                barrel = Obj("barrel" + b, go);
                barrel.transform.localPosition = new Vector3(b * 2f - 1f, 0f, 0f);
            }
            var head = Blank("GunHead", barrel);
            Add<UIGrid>(head);
            for (int i = 0; i < 3; i++) Add<UISprite>(Blank("digit" + i, head));
            var light = Obj("light", barrel);
            var ache = new BulletAche
            {
                weaponType = weapon, bulletType = bullet, m_GunHead = head.transform,
                cannonLight = Add<ParticleSystem>(Obj("muzzle", light)), particleSystemObject = Add<ParticleSystem>(Obj("fireEffect", light)),
                cannonAnimator = Add<Animator>(barrel), prefabBullet = bulletPrefabs[bullet],
            };
            for (int i = 0; i < points; i++)
            {
                var fire = Obj("FirePoint", barrel);
                fire.transform.localPosition = new Vector3((i - (points - 1) / 2f) * 0.4f, 1f, 0f);
                ache.m_FirePoints.Add(fire.transform);
            }
            ache.bwt = ache.m_FirePoints[0];
            w.bulletAches.Add(ache);
        }
        Engine.Fill(w);
        return w;
    }

    // What a shot of a plain cannon does: it costs gold, pays for the fish it catches and counts them.
    static PropertyAffectsData Affects() => new PropertyAffectsData
    {
        isNeedReward = true, isNeedAddFishScore = true, isNeedAddKilledFish = true, isNeedPlayHittedAni = true, m_AddExp = true,
    };

    // A barrage chain (templates kept inactive): the head fish (child 0), then the holder of the characters; and a
    // character fish. The first child of each fish (its FishAttrib's headObj) shows the sender's name or the letter.
    static DanMuData DanMuChain(GameObject parent)
    {
        var templates = Obj("DanMuTemplates", parent);
        templates.SetActive(false);
        var chain = Obj("DanMu", templates);
        Fish("danmuhead", chain, Vector3.zero);
        Obj("chars", chain);
        Add<DanMuControl>(chain);
        Fish("danmufish", templates, Vector3.zero);
        return new DanMuData { DanMuPrefab = chain, FishPrefab = templates.transform.GetChild(1).gameObject };
    }

    // An effect prefab (kept inactive): a particle system, and what else the code expects on it.
    static GameObject Effect(GameObject parent, string name, params Type[] more)
    {
        var go = Obj(name, parent);
        go.SetActive(false);
        Add<ParticleSystem>(go);
        foreach (var t in more) Engine.Fill(go.AddComponent(t));
        return go;
    }

    // A label whose scene text the code reads back: the windows keep their message templates, pieces split at
    // '*', in their labels (only the pieces' count matters here).
    static UILabel Label(GameObject parent, string name, string text) => Add<UILabel>(Blank(name, parent), l => l.text = text);
}
