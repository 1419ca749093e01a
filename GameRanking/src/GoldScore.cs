/*
 * Plays a score bubble's number animation, then fades and hides the bubble so the pooled object
 * can be reused; Start derives the timing from the clip anim.
 */
using UnityEngine;
using System.Collections;

public partial class GoldScore : MonoBehaviour {

    #region 新代码
    public AnimationClip anim;//唯一需要的动画剪辑
    Vector3 startPos;
    Transform tf;
    UnityEngine.Animator goldNumberAnim;
    float playTime;
    int scoreCount;
    UISprite sp;
    #endregion

    void Awake()
    {
        tf = transform;
    }
    void Start()
    {
        // sp is the score sprite that ActionMotion fades.
        sp = tf.GetChild(0).GetComponent<UISprite>();
        goldNumberAnim = tf.FindChild("ScoreNumber").GetComponent<UnityEngine.Animator>();
        // Half the clip length, used for both the wait and the fade, e.g. a 1 s clip gives 0.5 s
        // of animation and then 0.5 s of fading.
        playTime = anim.length/2;
    }

    public void StartActionMotion()
    {
        StartCoroutine(ActionMotion());
    }

    #region 新代码
    /// <summary>
    /// 设置动作
    /// </summary>
    /// <returns></returns>
    IEnumerator ActionMotion()
    {
        float frame = 0;
        // Covers a call made before Start has set goldNumberAnim.
        if (goldNumberAnim == null)
        {
            goldNumberAnim = tf.FindChild("ScoreNumber").GetComponent<UnityEngine.Animator>();
        }
        goldNumberAnim.enabled = true;
        yield return new WaitForSeconds(playTime);
        while (true)
        {
            yield return new WaitForEndOfFrame();
            frame = frame + Time.deltaTime;
            sp.alpha -= Time.deltaTime/playTime;
            if (frame > playTime)
            {
                goldNumberAnim.enabled = false;
                // Alpha and the animator are reset before hiding, so the next StartActionMotion
                // starts fully opaque.
                sp.alpha = 1;
                gameObject.SetActive(false);
                break;
            }
        }
    }
    #endregion

}
