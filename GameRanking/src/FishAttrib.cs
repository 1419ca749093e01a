#define MULTI_VIEW
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void OnFishDestroyDelegate(FishAttrib sender);
public delegate void OnFishDeadDelegate(FishAttrib sender);
public class FishAttrib : MonoBehaviour {
	[NonSerialized]
	public float ViewFood;
	[NonSerialized]
	public float ViewFansize;
	[NonSerialized]
	public Transform m_transform;
	[NonSerialized]
	public uint InstanceID;
	[NonSerialized]
	public FishControl csFishObj;
	[NonSerialized]
	public int HpLevel;
    public GameObject headObj;    
	[NonSerialized]
	public System.Random Rand;
	[NonSerialized]
	public bool IsViewing;
    public string FishNodeName;
	[NonSerialized]
	public float DirScale;
	[NonSerialized]
	public float InteractCD;
	[NonSerialized]
	public Vector3 CurPos = Vector3.zero;
	[NonSerialized]
	public Vector3 CurDir = new Vector3();
    [NonSerialized]
    public float ShadowAlpha = 1f;
    [NonSerialized]
    public AnimationState[] MoveAniState = new AnimationState[3];   // 3个move动画
	public float Speed = 1f;
    [NonSerialized]
    public Vector3 FishLinearVelocity = new Vector3();
    [NonSerialized]
    public string CurMoveAniName = "move";
    [NonSerialized]
    List<OnFishDestroyDelegate> OnFishDestroyDelegates = new List<OnFishDestroyDelegate>();
    [NonSerialized]
    List<OnFishDeadDelegate> OnFishDeadDelegates = new List<OnFishDeadDelegate>();
	public WorldEffectType eEffectType = WorldEffectType.Qitayu;
    public SoundEffect m_FishDeadSound = SoundEffect.SE_SharkDead;
    public static Dictionary<string, Dictionary<string, Material>> sMaterialWithFish = new Dictionary<string, Dictionary<string, Material>>();
    [NonSerialized]
    public bool isDead;
    [NonSerialized]
    public float RunTime;            // time along the fish's spline
    [NonSerialized]
    public float _forwardSpeed;      // current speed along the path
    [NonSerialized]
    public Vector3 targetPosition;   // where the fish swims to when entering
    [NonSerialized]
    public float targetSpeed;
    [NonSerialized]
    public Vector3 baseScale;
    public float fishScale = 1f;
    [NonSerialized]
    public int goldCount;
    [NonSerialized]
    public GameObject extScoreEffect;
    public int bossGroup;
    public float FishDistance;
    [NonSerialized]
    public int RemainHP;
    [NonSerialized]
    public int _curBulletPowerRatio;
    [NonSerialized]
    public Vector3 addPosition;
    public static bool isCanIn = true;
    public static List<FishAttrib> fishAttribList = new List<FishAttrib>();
	void Awake() {
		m_transform = transform;
	}
	void OnDestroy() {
        NotifyFishRemoved();
	}
    void NotifyFishRemoved() {
        for (int i = 0; i < OnFishDestroyDelegates.Count; ++i) {
            OnFishDestroyDelegates[i](this);
        }
        OnFishDestroyDelegates.Clear();
    }
    void OnDisable() {
        NotifyFishRemoved();
    }
    public void AddFishDestroyCallback(OnFishDestroyDelegate callback) {
        OnFishDestroyDelegates.Add(callback);
    }
    public void RemoveFishDestroyCallback(OnFishDestroyDelegate callback) {
        OnFishDestroyDelegates.Remove(callback);
    }
    public void AddFishDeadCallback(OnFishDeadDelegate callback) {
        OnFishDeadDelegates.Add(callback);
    }

    public void RemoveFishDeadCallback(OnFishDeadDelegate callback) {
        OnFishDeadDelegates.Remove(callback);
    }
    void NotifyFishDead()
    {
        for (int i = 0; i < OnFishDeadDelegates.Count; ++i) {
            OnFishDeadDelegates[i](this);
        }
        OnFishDeadDelegates.Clear();
    }
    public void Init(string fishPrefabName) {
        MoveAniState[0] = animation["move"];
        MoveAniState[1] = animation["move1"];
        MoveAniState[2] = animation["move2"];
#if MULTI_VIEW
        IsViewing = false;
        DirScale = 2.0f;
        if(Global.s_GPVersionProb.相机视角可以缩放)
        {
            foreach (Renderer rebder in transform.GetComponentsInChildren<Renderer>()) {
                if (rebder.sharedMaterial.shader.name == "Custom/Fish" ||
                    rebder.sharedMaterial.shader.name == "Custom/fish_transparent_nocaustics") {
                    Material mat = rebder.sharedMaterial;
                    bool find = false;
                    string matName = mat.name;
                    Dictionary<string, Material> dictMats = null;
                    if (sMaterialWithFish.ContainsKey(fishPrefabName)) {
                        dictMats = sMaterialWithFish[fishPrefabName];
                        if (dictMats.ContainsKey(matName)) {
                            rebder.sharedMaterial = dictMats[matName];
                            find = true;
                        }
                    }
                    else
                    {
                        sMaterialWithFish.Add(fishPrefabName, new Dictionary<string, Material>());
                        dictMats = sMaterialWithFish[fishPrefabName];
                    }
                    if (!find) {
                        Vector3 offset = csFishObj.CameraPos;
                        offset.z -= csFishObj.m_zOffset;
                        rebder.material.SetVector("BasePos", offset);
                        dictMats.Add(matName, rebder.sharedMaterial);
                    }
                }
            }
            return;
        }        
#endif
        foreach (Renderer rebder in transform.GetComponentsInChildren<Renderer>())
        {
            if (rebder.sharedMaterial.shader.name == "Custom/Fish" ||
                rebder.sharedMaterial.shader.name == "Custom/fish_transparent_nocaustics")
            {
                Material mat = rebder.sharedMaterial;
                Vector3 offset = new Vector3(0f, 0f, 1000f);
                mat.SetVector("BasePos", offset);
            }
        }
	}
	public void OnFishHited() {
        Animation anim = gameObject.animation;
        if (anim != null && anim["gethit"] && !anim.IsPlaying("gethit"))
            StartCoroutine(IE_Logic_OnFishHited(this));
	}
    IEnumerator IE_Logic_OnFishHited(FishAttrib csFish) {
        yield return new WaitForEndOfFrame();
        Animation anim = csFish.gameObject.animation;
        CurMoveAniName = "gethit";           // 被击中的动画是公用的
        anim.CrossFade(CurMoveAniName);
        float animTime = anim[CurMoveAniName].clip.length;
        yield return new WaitForSeconds(animTime - animTime * 0.1f);        // 这里稍微缩短一点时间
        if (!IsViewing) {
            CurMoveAniName = "move";
            anim.CrossFade(CurMoveAniName);
        }
    }
    
    public void UpdateMoveAnim(float dt) {
    }

	// 播放move1,move2中一个动画
    IEnumerator PlayOtherMove() {
        int move1or2 = UnityEngine.Random.Range(1, 3);
        if (!object.ReferenceEquals(MoveAniState[move1or2], null)) {
            CurMoveAniName = "move" + move1or2.ToString();
            yield return new WaitForEndOfFrame();
            string aniName = CurMoveAniName; 
            Animation ani = gameObject.animation;
            ani.Play(CurMoveAniName);
            float animTime = ani[CurMoveAniName].clip.length;
            yield return new WaitForSeconds(animTime);
            if (CurMoveAniName == aniName) {
                ani.Play("move");
            }
        }
    }

    IEnumerator FishDeading(FishAttrib csFish) {
        Animation anim = gameObject.animation;
        if (anim != null) {
            float animTime = 0f;
            if (anim["dead"]) {
                CurMoveAniName = "dead";
                anim.CrossFade(CurMoveAniName);
                animTime = anim[CurMoveAniName].clip.length;
                yield return new WaitForSeconds(animTime * 0.2f);
            }
        }                
        float fadeTime = 0.35f;
        float fadeCountDown = 0f;
        float startScaleX = gameObject.transform.localScale.x;
        float scaleRate = 1f;
        while (true) {
            yield return new WaitForEndOfFrame();
            fadeCountDown += Time.deltaTime;
            scaleRate = 1.5f - fadeCountDown / fadeTime;
            if (scaleRate > 1f) {
                scaleRate = 1f;
            }
            csFish.ShadowAlpha = scaleRate;
            if (fadeCountDown > fadeTime) {
                gameObject.SetActive(false);
                yield break;
            }
        }
    }

    public void OnFishDead() {
        NotifyFishDead();
		StartCoroutine(FishDeading(this));
        FishProp prop = DataManager.Instance.GetFishPropData(FishNodeName);
        switch (prop._size) {
        case 1:
            eEffectType = WorldEffectType.Qitayu;
            break;
        case 2:
            eEffectType = WorldEffectType.Dayu;
            break;
        case 3:
            eEffectType = WorldEffectType.Dashayu;
            break;
        case 4:
            eEffectType = WorldEffectType.BaoXiangyu;
            break;
        default: break;
        }

        if (FishNodeName == "dashayu" && HpLevel == 0) {
            UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlaySharkDead, string.Empty);
        }
        if (headObj != null) {
            GameObject.Destroy(headObj);
            headObj = null;
        }

        ParticleForWorld.instance.PlayEffectFromCache(eEffectType, m_transform.position, prop._deadEffectSize);
    }
}
