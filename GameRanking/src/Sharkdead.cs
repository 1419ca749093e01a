/*
 * Shows a notice that hides itself `time` seconds after PlayUIInform, and while enabled moves
 * three pairs of marker transforms around 50 child points of propPos. Each pair sits 25 points
 * apart, half the ring. Repeated PlayUIInform calls restart IEReset by name, which pushes back the
 * hide. Disabling clears UIInformEffect.singleton.isUpdating.
 */
using UnityEngine;
using System.Collections;

public class Sharkdead : MonoBehaviour
{
    public UIPlayTween playtween;
    public Transform propPos;
    public float time = 1.0f;
    public Transform[] points01 = new Transform[3];
    public Transform[] points02 = new Transform[3];
    public int intval = 60;

    /// <summary>
    /// The tween's finish handler marks it playing again; each call adds another such handler.
    /// </summary>
    public void PlayUIInform()
    {
        playtween.Play(true);
        EventDelegate.Add(playtween.onFinished, delegate()
        {
            playtween.isPlaying = true;
        });
        StopCoroutine("IEReset");
        StartCoroutine("IEReset");
    }

    IEnumerator IEReset()
    {
        yield return new WaitForSeconds(time);
        Reset();
    }

    private void Reset()
    {
        gameObject.SetActive(false);
    }

    #region 跑马灯
    void OnEnable()
    {
        StartCoroutine(IEMarquee());
    }

    void OnDisable()
    {
        UIInformEffect.singleton.isUpdating = false;
        StopCoroutine("IEMarquee");
    }

    /// <summary>
    /// 跑马灯
    /// </summary>
    IEnumerator IEMarquee()
    {
        int value = 0;
        int i = 0;
        int j = 0;
        while (true)
        {
            // The step delay is the current frame time times intval, so the marquee speed follows
            // the frame rate.
            yield return new WaitForSeconds(Time.deltaTime * intval);
            value += 1;
            if (value > 49)
            {
                value = 0;
            }
            for (int test = 0; test < points01.Length; test++)
            {
                i = value + test;
                if (i > 49)
                {
                    i = i - 50;
                }
                // Both indices wrap past 49, so value 40 with test 2 gives i=42 and j=67-50=17.
                j = value + test + 25;
                if (j > 49)
                {
                    j = j - 50;
                }
                points01[test].position = propPos.GetChild(i).position;
                points02[test].position = propPos.GetChild(j).position;
            }
        }
    }
    #endregion
}
