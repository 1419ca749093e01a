/*
 * Queues on-screen notices (level-up, shark kill, windfall, star pieces, discount, card, fish book
 * and weapon-card news) so that only one plays at a time. Each public Play method starts a
 * coroutine that polls isUpdating every frame until it reads false. It then claims the flag and
 * plays a sound. Finally it either activates its own notice object or hands the payload string to
 * UI_News. The class only ever sets isUpdating to true, so a waiting notice stays queued until the
 * flag is cleared elsewhere.
 */
using UnityEngine;
using System.Collections;


public class UIInformEffect : MonoBehaviour {
    /// <summary>
    /// Cached by the singleton getter; it stays null until first accessed.
    /// </summary>
    private static UIInformEffect _sgUIInformEffect;
    public Levelup levelup;

    public Sharkdead sharkDead;

    public FaCaila faCaila;

    public Transform win_cur_gold;
    public Transform win_cur_money;
    /// <summary>
    /// Shared gate for every coroutine below: true while a notice is showing.
    /// </summary>
    public bool isUpdating = false;
    public static UIInformEffect singleton
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed instance as null, so the scene
            // is searched again; it returns null if the scene has no UIInformEffect.
            if(!_sgUIInformEffect)
            {
                _sgUIInformEffect = GameObject.FindObjectOfType<UIInformEffect>();
            }

            return _sgUIInformEffect;
        }
    }

    public SoundEffect se_levelUp = SoundEffect.Effect_LevelUp;
    SoundEffect se_sharkDead = SoundEffect.SE_SharkDeadNews;

    //获得折扣卡
    public void PlayGetDiscountCard(string value)
    {   
        StartCoroutine(IEGetDiscountCard(value));
    }

    IEnumerator IEGetDiscountCard(string val)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        // Coroutines resume one after another on the main thread, so setting the flag before the
        // next yield keeps other waiting notices looping.
        isUpdating = true;
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);
        UI_News.Instance.ShowDiscountCard ();
    }

    public void PlayGetStar(string value)
    {
        StartCoroutine(IEGetStar(value)); 
    }

    IEnumerator IEGetStar(string val)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        isUpdating = true;
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);

        // val must hold an integer; int.Parse throws otherwise, and by then the flag is already
        // set and the sound has played.
        int value = int.Parse(val);

        UI_News.Instance.ShowPiecesNews(value);
    }

    public void PlayLevelup(string value)
    {
        StartCoroutine(IEPlayLevelup()); 
    }
    IEnumerator IEPlayLevelup()
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        isUpdating = true;
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);

        ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown,levelup.transform.position);
        levelup.gameObject.SetActive(true);
        levelup.PlayUIInform();
    }

    public void PlaySharkDead(string value)
    {
        StartCoroutine(IEPlaySharkDead()); 
    }
    IEnumerator IEPlaySharkDead()
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        // The effect and sound start before the flag is claimed, but nothing yields in between, so
        // no other notice can slip in.
        ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown,sharkDead.transform.position);

        SoundManager.inst.PlaySound(se_sharkDead);
        isUpdating = true;
        sharkDead.gameObject.SetActive(true);
        sharkDead.PlayUIInform();
    }

    public void PlayFaCaila(string value)
    {
        StartCoroutine(IEPlayFaCaila(value)); 
    }
    IEnumerator IEPlayFaCaila(string value)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown,faCaila.transform.position);

        SoundManager.inst.PlaySound(SoundEffect.Effect_FaCaiLa);
        isUpdating = true;
        faCaila.gameObject.SetActive(true);
        // Only this notice forwards the payload to its own component.
        faCaila.PlayUIInform(value);
    }

    public void PlayCard(string value)
    {
        StartCoroutine(IEPlayCard(value));
    }
    IEnumerator IEPlayCard(string val)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);
        isUpdating = true;

        UI_News.Instance.ShowCardNews(val);
    }


    public void PlayFishBook(string value)
    {
        StartCoroutine(IEPlayFishBook(value));
    }
    IEnumerator IEPlayFishBook(string val)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);
        isUpdating = true;

        UI_News.Instance.ShowFishBookNews(val);
    }

    public void PlayWeaponCard(string value)
    {
        StartCoroutine(IEPlayWeaponCard(value));
    }
    IEnumerator IEPlayWeaponCard(string val)
    {
        //等待上个升级动画播完
        while (isUpdating)
        {
            yield return new WaitForEndOfFrame();
        }
        //这里播放的是音效
        SoundManager.inst.PlaySound(se_levelUp);
        isUpdating = true;

        UI_News.Instance.ShowWeaponCardNews(val);
    }
}
