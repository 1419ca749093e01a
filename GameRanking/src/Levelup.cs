/*
 * Plays a level-up popup that flies gold and diamond rewards and runs a marquee of lights around a
 * ring. PlayUIInform plays the tween forward, reverses it when the scale tween finishes, and
 * restarts a timer coroutine. That coroutine shows the prop, launches the rewards, and after time
 * seconds hides both the prop and the whole object. While the object is enabled, a marquee
 * coroutine moves two sets of markers around the children of propPos.
 */
using UnityEngine;
using System.Collections;

public class Levelup : MonoBehaviour
{
    public UIPlayTween playtween;
    public TweenScale tweenscale;
    public GameObject propPrefab;
    public Transform propPos;
    public float time = 1.0f;
    public Transform[] points01 = new Transform[3];
    public Transform[] points02 = new Transform[3];
    public int intval = 60;

    public void PlayUIInform()
    {
        playtween.Play(true);
        EventDelegate.Add(tweenscale.onFinished, delegate()
        {
            playtween.Play(false);
        });
        // Stopping the coroutine by name first restarts the hide timer when the popup is triggered
        // again.
        StopCoroutine("IEReset");
        StartCoroutine("IEReset");
    }

    private void PropFly()
    {
        GoldManager.Instance.ShowGold02(propPrefab.transform.position, 10, MainLogic.instance.levelPropData.rewardGold, OnGoldTargetReachedDelegate);
        GoldManager.Instance.ShowDimaond(propPrefab.transform.position, MainLogic.instance.levelPropData._rewardDiamond, MainLogic.instance.levelPropData._rewardDiamond, MainLogic.instance.OnDiamondTargetReachedDelegate, 1);
    }

    IEnumerator IEReset()
    {
        propPrefab.SetActive(true);
        PropFly();
        yield return new WaitForSeconds(time);
        Reset();
    }

    private void Reset()
    {
        propPrefab.SetActive(false);
        gameObject.SetActive(false);
    }

    #region 跑马灯
    void OnEnable()
    {
        RunMarquee();
    }

    void OnDisable()
    {
        UIInformEffect.singleton.isUpdating = false;
        StopCoroutine("IEMarquee");
    }

    private void RunMarquee()
    {
        StartCoroutine("IEMarquee");
    }

    IEnumerator IEMarquee()
    {
        int value = 0;
        int i = 0;
        int j = 0;
        while (true)
        {            
            // Waits intval times the current frame time, which is about one second at 60 frames
            // per second with the default of 60.
            yield return new WaitForSeconds(Time.deltaTime * intval);
            value += 1;
            if (value > 23)
            {
                value = 0;
            }
            for (int test = 0; test < points01.Length; test++)
            {
                // Indices wrap over 24 positions, and j sits 12 ahead on the opposite side: value
                // 22 and test 2 give i 0 and j 12.
                i = value + test;
                if (i > 23)
                {
                    i = i - 24;
                }
                j = value + test + 12;
                if (j > 23)
                {
                    j = j - 24;
                }
                points01[test].position = propPos.GetChild(i).position;
                points02[test].position = propPos.GetChild(j).position;
            }
        }
    }
    #endregion

    void OnDiamondTargetReachedDelegate(float value, int j)
    {
        Global.Instance.newPlayer.diamondNum += (int)(value * j);
        UI_Main.Instance.RefreshDiamondCount();
    }

    void OnGoldTargetReachedDelegate(float value, int j)
    {
        Global.Instance.newPlayer.gold += (int)value * j;
        UI_Main.Instance.RefreshGoldCount();
    }
}
