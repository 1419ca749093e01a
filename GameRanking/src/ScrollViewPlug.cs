/*
 * Scrolls an NGUI scroll view one step per button click by animating its scroll bar. Start wires
 * the button's click to ViewMove, which restarts the IEMove coroutine with a direction of +1 or
 * -1. IEMove eases the bar value toward the next step. When the bar is already at the end in the
 * pressed direction, it can instead ask the ranking list to turn its page. The bar is picked once
 * at Start, so TargetScrollView needs its scroll bar assigned by then.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 左箭头
/// </summary>
public class ScrollViewPlug : MonoBehaviour {

    /// <summary>
    /// Which way a click moves the bar: Left goes toward 0 and Rigth toward 1.
    /// </summary>
    public enum DirectType
    { 
        Left,
        Rigth
    };

    public DirectType SetDirectType;
    public UIScrollView TargetScrollView;
    public UIButton BrithAnimationButton;
    UIScrollBar scrollBar;
    /// <summary>
    /// Set on the first ViewMove so that Init runs once, at the first click rather than at Start.
    /// </summary>
    bool BtnTypeBtrue;
    int count;

    /// <summary>
    /// When 1, a click at the matching end of the bar refreshes UI_RankList instead of scrolling.
    /// </summary>
    public int boatsInformationType;

    void GetComponentss()
    {
        // Prefers the horizontal bar and falls back to the vertical one; with neither, it only
        // logs an error and scrollBar stays null.
        UIScrollBar tmp1 = TargetScrollView.horizontalScrollBar as UIScrollBar;
        UIScrollBar tmp2 = TargetScrollView.verticalScrollBar as UIScrollBar;
        if (tmp1 != null) scrollBar = tmp1;
        else if (tmp2 != null) scrollBar = tmp2;
        else Debug.LogError("TargetScrollView's scrollView is Null!");

        if (BrithAnimationButton == null) BrithAnimationButton = GetComponent<UIButton>();
        
        // Depths 101 and 102 draw the button and its first child above widgets of lower depth; the
        // child at index 0 must carry a UISprite.
        BrithAnimationButton.GetComponent<UISprite>().depth = 101;
        BrithAnimationButton.transform.GetChild(0).GetComponent<UISprite>().depth = 102;
        EventDelegate.Add(BrithAnimationButton.onClick, ViewMove);
    }

    void Init()
    {
        // Counts the children of the scroll view's first child.
        count = TargetScrollView.transform.GetChild(0).childCount;
    }

    /// <summary>
    /// 移动对应的面板
    /// </summary>
    public void ViewMove()
    {
        if (!BtnTypeBtrue)
        {
            Init();
            BtnTypeBtrue = true;
        }
        int type = 1;    //类型标记
        if (SetDirectType == DirectType.Left)
        {
            type = -1; 
        }
        // Stopping the running move first lets a quick second click restart from the bar's current
        // value instead of two coroutines both writing it; stopping by name works because the
        // coroutine is also started by name.
        StopCoroutine("IEMove");
        StartCoroutine("IEMove", type);
    }

    IEnumerator IEMove(float i)
    {
        // Moves one step of the bar in the direction; a bar of fewer than three steps moves the
        // whole way.
        float target = scrollBar.value + (i) / Mathf.Max(1, scrollBar.numberOfSteps - 1);

        float time = 0f;              //计时

        while (true)
        {
            // Already at the end in the pressed direction there is nothing to scroll, so the move
            // ends at once, after an optional page update.
            if (scrollBar.value == 1 && SetDirectType == DirectType.Rigth)
            {
                if (boatsInformationType == 1)
                {
                    UI_RankList.Instance.KeyControlUpdataPage();
                    UI_RankList.Instance.DoUpdate();
                    yield return new WaitForFixedUpdate();
                }
                break;
            }
            else
              if (scrollBar.value == 0 && SetDirectType == DirectType.Left)
            {
                if (boatsInformationType == 1)
                {
                    UI_RankList.Instance.KeyControlUpdataPage();
                    UI_RankList.Instance.DoUpdate();
                    yield return new WaitForFixedUpdate();
                }
                break;
            }
            else
            {
                // Each fixed update closes half the remaining gap: from 0.5 toward 0.75 the value
                // goes 0.625, 0.6875, 0.71875, and after six updates the gap is under 0.005, so
                // the snap below ends the move.
                float scaleValue = Mathf.Lerp(scrollBar.value, target, 0.5f);    //根据当前当前值而非相对滑块来每次只移动一个格子
                // A target beyond 0 or 1 is clamped to that end, which also ends the move.
                if (scaleValue <= 0)
                {
                    scrollBar.value = 0f;
                    break;
                }
                else if (scaleValue >= 1f)
                {
                    scrollBar.value = 1f;
                    break;
                }
                else
                {
                    scrollBar.value = scaleValue;
                    time += Time.deltaTime;    //时间计时
                    yield return new WaitForFixedUpdate();
                }

                if (Mathf.Abs(scrollBar.value - target) <= 0.005f)
                {
                    scrollBar.value = target;
                    break;
                }
                else if (time > 1f)            //超过一秒跳出
                {
                    break;
                }
            }
        }
    }

    void Start()
    {
        GetComponentss();
    }
}
