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
        Add<DanMuManager>(managers, d => d.SplineNames = new[] { "path01", "path02", "path03", "path04", "path01", "path02" });
        Add<HaiDaoChuanManager>(managers);
        var bottles = Blank("PiaoLiupingManager");
        Add<PiaoLiupingManager>(bottles, p =>
        {
            p._Splines = new[] { "path02", "path03", "path04" };
            p._PiaoLiuping = Obj("PiaoLiuping", bottles);
            p._PiaoLiuping.SetActive(false);
            Fish("piaoliuping", p._PiaoLiuping, Vector3.zero);
            Add<PiaoLiupingControl>(p._PiaoLiuping);
        });
        Add<SubmarineManager>(Blank("SubmarineManager"));
        Add<SubmarineControl>(Blank("SubmarineControl"), s => s.mSplineNames.Add("path03"));
        Add<SubLieShaHao>(Blank("SubLieShaHao"));
        Weapons(ui);
        Add<GoldManager>(Blank("GoldManager"));
        Add<PropManager>(Blank("PropManager"));
        Add<TestRoot>(managers);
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
        Add<UI_Main>(main, m => { m.taskManager = task; m.skillChongFeng = skill.GetComponent<Skill_ChongFengEx>(); });
        Add<GoldMainUITarget>(Blank("GoldMainUITarget", ui));
        Add<UIManager>(Blank("UIManager", ui));
        var uiFx = Obj("ParticleForUI", ui);
        Add<ParticleForUI>(uiFx, p =>
        {
            foreach (UIEffectType t in Enum.GetValues(typeof(UIEffectType)))
                p.datas.Add(new UISpecialEffectData { type = t, effectObj = Effect(uiFx, t.ToString()), parent = uiFx.transform });
        });
        Add<UIFontEffect>(Blank("UIFontEffect", ui));
        Add<UIInformEffect>(Blank("UIInformEffect", ui));
        Add<UIInformEffectTargetTran>(Blank("UIInformEffectTargetTran", ui));
        Add<TV_MouseManager>(Blank("TV_MouseManager", ui));
        var editor = Blank("UI_ActivityEditor", ui);
        Add<UI_ActivityEditor>(editor, a =>
        {
            a.ActiveTitle = Label(editor, "ActiveTitle", "**");
            a.RewardList = Add<UITextList>(Blank("RewardList", editor), l => l.textLabel = Label(l.gameObject, "textLabel", "***"));
        });
        Add<UI_News>(Blank("UI_News", ui));
        Add<UI_PublicActive>(Blank("UI_PublicActive", ui));
        Add<UI_Rules>(Blank("UI_Rules", ui));
        Add<UI_FeedBack>(Blank("UI_FeedBack", ui), w => w.type = UIViewType.UI_FEEDBACK);
        Add<UI_Mall>(Blank("UI_Mall", ui), w => w.type = UIViewType.UI_MALL);
        Add<UI_RankList>(Blank("UI_RankList", ui), r =>
        {
            for (int i = 0; i < r.rankGrids.Length; i++) r.rankGrids[i] = new RankListGridData { Type = (RankListType)(i + 1) };
        });
        Add<UI_Setting>(Blank("UI_Setting", ui));
        Add<UI_ScreenshotShare>(Blank("UI_ScreenshotShare", ui));
        Add<UI_FishList>(Blank("UI_FishList", ui));
        Add<UI_Boat>(Blank("UI_Boat", ui));
        var reward = Blank("UI_Reward", ui);
        Add<UI_Reward>(reward, r => { r.mLabel_active = Label(reward, "mLabel_active", "***"); r.mLabel_progress2 = Label(reward, "mLabel_progress2", "**"); });
        Add<UI_SelectCannon>(Blank("UI_SelectCannon", ui));
        Add<UI_PicShareReward>(Blank("UI_PicShareReward", ui));
        Add<UI_Barrage>(Blank("UI_Barrage", ui));
        var login = Blank("UI_ContinuousLogin", ui);
        Add<UI_ContinuousLogin>(login, l =>
        {
            l.tfParentLoginReward = Blank("days", login).transform;
            for (int day = 1; day <= 7; day++) Blank(day.ToString(), l.tfParentLoginReward.gameObject);
        });
        Add<UI_HaiDaoChuan>(Blank("UI_HaiDaoChuan", ui));
        var vip = Blank("UI_VIP", ui);
        Add<UI_VIP>(vip, v => { v.type = UIViewType.UI_VIP; v.labelTip = Label(vip, "labelTip", "*"); });
        Add<UI_Ratio>(Blank("UI_Ratio", ui));
        Add<UI_Discount>(Blank("UI_Discount", ui));
        var skills = Blank("UI_Skill", ui);
        Add<UI_Skill>(skills, s =>
        {
            s.ArraySpear = Blank("ArraySpear", skills).transform;   // the two offers, by the button names BuyCounts reads
            Blank("BtnOnce", s.ArraySpear.gameObject);
            Blank("BtnMany", s.ArraySpear.gameObject);
        });
        Add<UI_RedPacket>(Blank("UI_RedPacket", ui), w => w.type = UIViewType.UI_RedPacket);
        Add<UI_2DCode>(Blank("UI_2DCode", ui));
        var draw = Blank("UI_DrawKaPai", ui);
        Add<UI_DrawKaPai>(draw, d =>
        {
            var cost = Add<UISprite>(Blank("bg", Add<UIPanel>(Blank("ShuffleCost", draw)).gameObject));   // the label hides its panel
            d.shuffleCostLabel = Label(cost.gameObject, "shuffleCostLabel", "");
        });
        Add<UI_DataWinow>(Blank("UI_DataWinow", ui));
        Add<UI_Exp>(Blank("UI_Exp", ui));
        Add<UI_SystemMessage>(Blank("UI_SystemMessage", ui));
        Add<UI_PlayerInfo>(Blank("UI_PlayerInfo", ui));
        Add<UI_MessageBoard>(Blank("UI_MessageBoard", ui));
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
    }

    // The cannons and their bullets: one bullet prefab per bullet type the cannons fire, one cannon per weapon
    // type, on a mount (the transform the input turns) at the bottom of the screen; the charge skill has its own.
    static readonly (WeaponType weapon, BulletType bullet)[] cannons =
        { (WeaponType.SE01_BLAST_CANNON, BulletType.BU01_BLAST_CANNON), (WeaponType.SE02_TWO_CANNON, BulletType.BU02_TWO_CANNON) };

    static readonly Dictionary<BulletType, Bullet> bulletPrefabs = new Dictionary<BulletType, Bullet>();

    static void Weapons(GameObject ui)
    {
        var bullets = Blank("BulletManager");
        Add<BulletManager>(bullets, b =>
        {
            b.BulletObject = Obj("Bullets").transform;
            b.m_FishNetParent = Obj("FishNets").transform;
            foreach (var type in new[] { BulletType.BU01_BLAST_CANNON, BulletType.BU02_TWO_CANNON, BulletType.BU30_Skill_ChongFengEx })
            {
                var prefab = Obj(type.ToString(), bullets);
                prefab.SetActive(false);
                Obj("body", prefab);
                bulletPrefabs[type] = Add<Bullet_Blast>(prefab, x =>
                {
                    x.Type = type;
                    x.effectSystem = Add<ParticleSystem>(Obj("effectSystem", Obj("effect", prefab)));
                    x.fishNet = Add<ParticleSystem>(Obj("fishNet", prefab));
                    x.PropAffectData = Affects();
                });
                b._bulletList.Add(new BulletData { _type = type, _bulletObj = prefab });
            }
        });

        var mount = Obj("Cannon", ui);
        mount.transform.localPosition = new Vector3(0f, -5f, 0f);
        var list = new List<CannonData>();
        foreach (var (weapon, bullet) in cannons)
            list.Add(new CannonData { weaponType = weapon, gameObject = Cannon(mount, weapon.ToString(), weapon, bullet).gameObject, iconname = "cannon" + (int)weapon });
        Add<CannonManager>(Blank("CannonManager", ui), c => { c.WeaponLists = list; c.CombList = mount.transform; });
        Add<WeaponManager>(Blank("WeaponManager"), w => { foreach (var (weapon, _) in cannons) w.weaponTypes.Add(weapon); });
        Add<InputManager>(Blank("InputManager"), i => i.cannonTransform = mount.transform);
    }

    // An inactive cannon: its muzzle (gun head with cost digits, fire point, light and effect) fires one bullet type.
    static Weapon Cannon(GameObject parent, string name, WeaponType weapon, BulletType bullet)
    {
        var go = Obj(name, parent);
        go.SetActive(false);
        return Add<Weapon_Blast>(go, w =>
        {
            w.propertyAffects = Affects();
            var head = Blank("GunHead", go);
            Add<UIGrid>(head);
            for (int i = 0; i < 3; i++) Add<UISprite>(Blank("digit" + i, head));
            var fire = Obj("FirePoint", go);
            fire.transform.localPosition = new Vector3(0f, 1f, 0f);
            var light = Obj("light", go);
            w.bulletAches.Add(new BulletAche
            {
                bwp = weapon, bwq = bullet, m_GunHead = head.transform, m_FirePoints = { fire.transform }, bwt = fire.transform,
                bws = Add<ParticleSystem>(Obj("muzzle", light)), particleSystemObject = Add<ParticleSystem>(Obj("fireEffect", light)),
                bww = Add<Animator>(go), ࢇ = bulletPrefabs[bullet],
            });
        });
    }

    // What a shot of a plain cannon does: it costs gold, pays for the fish it catches and counts them.
    static PropertyAffectsData Affects() => new PropertyAffectsData
    {
        isNeedReward = true, isNeedAddFishScore = true, isNeedAddKilledFish = true, isNeedPlayHittedAni = true, addGold = true, m_AddExp = true,
    };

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
