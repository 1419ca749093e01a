/*
 * Flies a gold object from a start point to a target along a parabola while it swells and shrinks.
 * MotionParabola starts the ArcTraced coroutine, which reads its settings from
 * GoldManager.Instance.flyData, fires the run trigger on the GoldTex child's animator, waits for
 * most of the clip, then moves the object every frame. When the flight time is used up it plays
 * beginSoundEffect, passes destoryTime and _gold to the callback, and destroys or hides the
 * object. Awake must run first, because ArcTraced uses the cached myTransform.
 */
using UnityEngine;
using System.Collections;

public class Gold : MonoBehaviour
{

    /// <summary>
    /// 物理曲线运动
    /// </summary>
    /// <param name="segments">曲线点的集合</param>
    /// <param name="sacle">初始缩放比例</param>
    /// <param name="isDestory">运动结束是否销毁</param>
    /// <param name="GoldOnTargetReached">委托</param>
    /// <param name="_gold">金币数</param>
    /// <param name="destoryTime">销毁时间</param>
    public void MotionParabola(Vector3[] segments, Vector3 sacle, bool isDestory, GoldOnTargetReachedDelegate GoldOnTargetReached, int _gold, float destoryTime)
    {
        StartCoroutine(ArcTraced(segments, sacle, isDestory, GoldOnTargetReached, _gold, destoryTime));
    }

    public AnimationClip curClip;

    /// <summary>
    /// When false, the animator is disabled right after the run trigger is set.
    /// </summary>
    public bool ai_ = true;
    public SoundEffect beginSoundEffect = SoundEffect.SE_GetGoldForEat;
    private Transform myTransform;

    private Animator m_anim = null;

    void RefreshRefrence()
    {
        myTransform = transform;
    }

    IEnumerator ArcTraced(Vector3[] segments, Vector3 sacle, bool isDestory, GoldOnTargetReachedDelegate GoldOnTargetReached, int _gold, float destoryTime)
    {
        float time = GoldManager.Instance.flyData.time;        //时间
        float accelerate_x = GoldManager.Instance.flyData.accelerate_x;  //水平加速度
        float accelerate_y = GoldManager.Instance.flyData.accelerate_y;      //重力加速度
        float scaleMutiple = GoldManager.Instance.flyData.scaleMutiple;  //金币大小变化倍数
        float midPointProp = GoldManager.Instance.flyData.midPointProp; //大小最大值出现的运动比例 0-1

        if (m_anim == null)
        {
            m_anim = myTransform.FindChild("GoldTex").GetComponent<Animator>();
        }
        m_anim.SetTrigger("run");

        float ctTime = 0; //current time

        //下面代码根据水平初速度为零的曲线求出初速度
        Vector3 abPos = segments[0];

        if (m_anim != null)
        {
            if (ai_)
            {
                m_anim.enabled = true;
            }
            else
            {
                m_anim.enabled = false;
            }
        }

        // The initial speed solves disX = v*time - 0.5*a*time² for v, with the acceleration
        // pointing against disX; for example disX 4, accelerate_x 2 and time 1 give v = 5, and 5 -
        // 1 = 4 at the end.
        float disX = (segments[1].x - segments[0].x);
        float disY = (segments[1].y - segments[0].y);
        float initial_velocity_x = (disX
										+ 0.5f * accelerate_x * time * time * Mathf.Sign(disX)) / time;
        float initial_velocity_y = (disY + 0.5f * accelerate_y * time * time) / time;

        if (m_anim != null)
        {
            // Movement starts only after 80% of curClip has played.
            yield return new WaitForSeconds(curClip.length * 0.8f);
        }

        if (m_anim != null)
        {
            m_anim.enabled = false;
        }

        yield return new WaitForEndOfFrame();

        while (true)
        {
            ctTime += Time.deltaTime;
            myTransform.position = abPos + new Vector3(initial_velocity_x * ctTime - 0.5f * accelerate_x * ctTime * ctTime * Mathf.Sign(disX),
										initial_velocity_y * ctTime - 0.5f * accelerate_y * ctTime * ctTime, 0);

            // Scale rises along a quarter sine to sacle*(1+scaleMutiple) at time*midPointProp,
            // then falls back to sacle at time; with midPointProp 0.5, time 1 and scaleMutiple 1
            // it peaks at twice sacle at 0.5 s.
            if (ctTime < (time * midPointProp))
            {
                myTransform.localScale = sacle * (Mathf.Sin((ctTime * Mathf.PI * 0.5f) / (time * midPointProp)) * scaleMutiple + 1);
            }
            else
            {
                myTransform.localScale = sacle * (Mathf.Sin((ctTime - (time * midPointProp)) * Mathf.PI * 0.5f / (time * (1 - midPointProp)) + Mathf.PI * 0.5f) * scaleMutiple + 1);
            }

            // The loop ends on the first frame after ctTime passes time, so the sound plays once.
            if (ctTime > (time))
            {
                SoundManager.inst.PlaySound(beginSoundEffect);
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        if (GoldOnTargetReached != null)
        {
            GoldOnTargetReached(destoryTime, _gold);
        }

        if (isDestory)
        {
            Destroy(gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        RefreshRefrence();
    }

}
