using UnityEngine;

/// <summary>
/// Base for skill components. Subclasses override only the hooks they need, and the default hooks
/// do nothing.
/// </summary>
public class Skill : MonoBehaviour
{
    //技能名字
    public string SkillName;
    //technology金币技能
    public Transform CoinSkillGameObject;
    //machinegun机关炮技能
    public Transform machineGunSkillTransform;
    //战士状态
    public SkillState skillState;
    public bool isSkill = false;

    public ParticleSystem StarguardSkillEffect;
    //技能施法需要的鱼数
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt needFishCount;
    // the skill button's parts: countdown label and fill, lock animation, state children (locked / first / normal use), running effect
    public UILabel m_TimeLabel;
    public UISprite m_SuoDuanImage;
    public Transform m_LockAniTrans;
    public Transform m_SkillStateTrans;
    public GameObject m_ParticleObject;
    //技能剩余秒数
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_SuoDuanTime;
    //初始化
    public virtual void Init() { }
    //收集小船
    public virtual void AddSkillCount(int count) { }
    //解锁
    public virtual void UnLock(int _stage) { }
    //刷新战士
    public virtual void Refresh() { }
    //施放技能
    public virtual void OnDoSkill() { }
}
