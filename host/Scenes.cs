// The scene builders: what each scene of the game holds that the code looks up by name or by
// FindObjectOfType, and the few scene values the code needs. The engine stand-in fills the rest of
// each component's scene references with blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Logo", Logo);
        Engine.RegisterScene("Startup", Startup);
        Engine.RegisterScene("Loading", LoadingScene);
        Engine.RegisterScene("test_wh1", Game);
    }

    // ---- helpers ----
    // A scene object standing for art this project lacks (missing children and components are made on demand).
    static GameObject Blank(string name, GameObject parent = null) => Engine.CreateBlank(name, parent?.transform);
    // An object the code looks up by name and walks itself: it has only what the builder gives it.
    static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }
    // Adds a component, sets the scene values the code needs, then fills the rest with placeholders.
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        Engine.Fill(c);
        return c;
    }
    // An orthographic camera at the origin that sees the configs' splines (x -10..10, y -5.6..5.6 at 1280x720).
    static Camera Cam(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = Obj(name, parent);
        go.tag = tag;
        return Add<Camera>(go, c => { c.orthographic = true; c.orthographicSize = 5.625f; });
    }
    // NGUI's root with its camera ("UI Root/Camera"), on layer NGUI.
    static GameObject UIRoot()
    {
        var root = Obj("UI Root");
        var cam = Cam("Camera", root);
        cam.gameObject.layer = root.layer = LayerMask.NameToLayer("NGUI");
        cam.cullingMask = 1 << cam.gameObject.layer;
        cam.nearClipPlane = -10f;            // NGUI's camera sees the widgets at z 0 in front of it
        cam.farClipPlane = 10f;
        Add<UICamera>(cam.gameObject);
        return root;
    }

    // A control the cursor and the UI camera's ray can land on: a collider of that size (in world units, 64 pixels
    // each) on the NGUI layer, at that place under its parent.
    static T Control<T>(GameObject parent, string name, Vector3 position, Vector2 size) where T : Component
    {
        var go = Obj(name, parent);
        go.layer = LayerMask.NameToLayer("NGUI");
        go.transform.localPosition = position;
        Add<BoxCollider>(go, b => b.size = new Vector3(size.x, size.y, 1f));
        return Add<T>(go);
    }

    // A UIPlayTween with a tween to play on its own object.
    static UIPlayTween Tween(GameObject go)
    {
        Add<TweenAlpha>(go);
        return Add<UIPlayTween>(go, t => t.mTweener = go);
    }

    // The message box keeps its eight panels (info, recommended buy, rent, online reward, pay, gift, luck, trial)
    // under its first child, shown while a box is up (the box's tween hides them after it closes); the first
    // panel has the box's text (UIString shows it) and the OK (left) and cancel (right) buttons below the middle of the screen.
    static void MessageBox(GameObject ui)
    {
        var box = Blank("UIMessageBox", ui);
        var panels = Blank("Panels", box);
        for (int i = 0; i < 8; i++) Blank(i.ToString(), panels);
        var buttons = panels.transform.GetChild(0).gameObject;
        buttons.transform.localPosition = new Vector3(0f, -3.5f, 0f);
        Add<UIMessageBox>(box, b =>
        {
            b.m_PlayTween = Add<UIPlayTween>(panels, t => { t.mTweener = panels; t.disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse; });
            b.GoldButtonLeft = Control<UIButton>(buttons, "GoldButtonLeft", new Vector3(-1.5f, 0f, 0f), new Vector2(2.8f, 1f)).gameObject;
            b.GoldButtonRight = Control<UIButton>(buttons, "GoldButtonRight", new Vector3(1.5f, 0f, 0f), new Vector2(2.8f, 1f)).gameObject;
            EventDelegate.Add(b.GoldButtonLeft.GetComponent<UIButton>().onClick, b.OnOk);
            EventDelegate.Add(b.GoldButtonRight.GetComponent<UIButton>().onClick, b.OnCancel);
            Add<UIString>(Add<UILabel>(Blank("text", panels.transform.GetChild(0).gameObject)).gameObject);
        });
        panels.SetActive(false);
    }

    // ---- first scene: the splash and the objects that live for the whole run ----
    static void Logo()
    {
        Cam("Camera", tag: "MainCamera");
        var global = Obj("GlobalObj");
        Add<FishScriptMain>(global);
        Add<Platform>(global);
        Add<DataManager>(global);
        Add<PayManager>(global);
        Add<NetLogic>(global);
        Add<Global>(global);
        Sound();
        Add<GameAwake>(Blank("GameAwake"));
        MessageBox(UIRoot());
    }

    // SoundManager keeps one entry per effect and per music type (it looks them up by type).
    static void Sound()
    {
        Add<SoundManager>(Obj("SoundManager"), s =>
        {
            foreach (SoundEffect e in Enum.GetValues(typeof(SoundEffect)))
                s.audioDatas.Add(new AudioData { effectType = e, clip = new AudioClip { name = e.ToString() }, audioVolume = 1f });
            foreach (BGMusicType m in Enum.GetValues(typeof(BGMusicType)))
                s.bgAudioDatas.Add(new BGAudioData { bgMusicType = m, audio = new AudioClip { name = m.ToString() }, maxVolume = 1f });
        });
    }

    // ---- "Startup": the title screen with fish swimming behind it ----
    static void Startup()
    {
        Cam("Camera", tag: "MainCamera");
        var managers = Obj("Managers");
        Add<StartUpManager>(managers);
        Add<SplineManager>(managers);
        Add<FishClusterManager>(managers);
        Add<FishControlManager>(managers);
        if (UnityEngine.Object.FindObjectOfType<FishSceneManager>() == null) Add<FishSceneManager>(Obj("FishSceneManager"));
        FishClusters("ClusterNormal");
        FishGroups();
        var ui = UIRoot();
        Add<UI_Logo>(Blank("UI_Logo", ui));
        Add<UI_SelectScene>(Blank("UI_SelectScene", ui));
        var notice = Blank("UI_Announcement", ui);
        Add<UI_Announcement>(notice, a =>
        {
            a.animTween = Tween(Blank("animTween", notice));
            // The two tab buttons, the announcement tab's highlight (child 1) between them.
            a.btnGroup = Blank("btnGroup", notice);
            foreach (var name in new[] { "activeButton", "highlight", "updateButton" }) Blank(name, a.btnGroup);
            a.AnnouncementPanel = Blank("AnnouncementPanel", notice);
            a.AnnouncementPanel.transform.GetChild(1).gameObject.SetActive(false);   // the update panel, open on its tab's click
        });
        Add<VersionNumber>(Blank("VersionNumber", ui));
        MessageBox(ui);
        Add<UIPlayTween>(Blank("ShutterOut", ui));
    }

    // "FishClusterRoot": a cluster of two waves, ten minutes apart, each sending group1 along path01 every 6 s.
    static void FishClusters(string cluster)
    {
        var c = Obj(cluster, Obj("FishClusterRoot"));
        Add<FishClusterDesc>(c, d => d.MaxFishCount = 10);
        for (int i = 0; i < 2; i++)
            Add<FishWaveDesc>(Obj("wave" + (i + 1), c), w =>
            {
                w.waveData.FishGroupList = new List<FishWaveGroupData> { new FishWaveGroupData { FishType = "group1" } };
                w.waveData.Times = 100;
                w.waveData.triggerCooldownTimeLoop = 6f;
                w.waveData.startTime = i * 600f;
                w.waveData.fishPrefix = "path01";
            });
    }

    // "FishGroupRoot": a group set (set1) and its group of placeholder fish (group1), kept inactive as a template.
    static void FishGroups()
    {
        var root = Obj("FishGroupRoot");
        var set = Obj("set1", root);
        Add<FishGroupSetDesc>(set, s =>
        {
            s.max_instance = 2; s.total_count = 4; s.interval_min = 2f; s.interval_max = 4f;
            s.fish_prefix_list.Add("path01"); s.fish_prefix_list.Add("path02");
        });
        var group = Obj("group1", set);
        group.SetActive(false);
        Add<FishGroupDesc>(group, g => { g.m_type = FishControlType.eFCT_Group; g.m_speed = 3f; g.init_chance = 1f; });
        for (int i = 0; i < 3; i++) Fish("fish01", group, new Vector3(i * 0.8f, (i % 2) * 0.6f, 0f));
        // A cluster looks its groups up directly under FishGroupRoot.
        var direct = UnityEngine.Object.Instantiate(group);
        direct.name = "group1";
        direct.transform.parent = root.transform;
    }

    static void Fish(string kind, GameObject group, Vector3 offset)
    {
        var fish = Obj(kind, group);
        fish.layer = LayerMask.NameToLayer("Fish");
        fish.transform.localPosition = offset;
        var anim = Add<Animation>(fish);
        foreach (var clip in new[] { "move", "gethit", "dead" }) anim.AddClip(new AnimationClip { name = clip, length = 1f, wrapMode = clip == "move" ? WrapMode.Loop : WrapMode.Once }, clip);
        Add<SphereCollider>(fish, c => c.radius = 0.5f);
        Add<FishAttrib>(fish, f => f.FishNodeName = kind);
    }

    // ---- "Loading": waits for the configs, then loads the game scene ----
    static void LoadingScene()
    {
        Cam("Camera", tag: "MainCamera");
        var page = Blank("Loading", UIRoot());
        Add<Loading>(page, l => l.sLoadScene = "test_wh1");
        Add<UI_LoadingTips>(Add<UILabel>(Blank("tips", page)).gameObject);   // the tip Loading picks
    }
}
