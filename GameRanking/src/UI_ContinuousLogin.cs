/*
 * Drives four panels that read player state from Global.Instance.newPlayer and server values from
 * NetLogic.Instance: a seven-day continuous-login reward window with a month card offer, a paged
 * list of danMu records, a discount shop and a round experience gauge. Each class caches a static
 * instance that it finds lazily with FindObjectOfType. Most widgets are reached by fixed child
 * indices or child names, so the prefab hierarchy layout is part of the contract. The login window
 * needs Init before RefreshUI. It redraws on open and again after the network reply, then grants
 * the reward and checks month card expiry on close. The danMu list builds ten rows once and
 * changes page from pull gestures polled every frame, while the discount shop names each button by
 * item id so later lookups can find their data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Reward rows are the children of tfParentLoginReward, one per day in day order. Each row uses
/// child 0 for the value and child 2 for the reward text, and children 3 and 4 are toggled opposite
/// each other to show the day's state.
/// </summary>
public class UI_ContinuousLogin : UIWindow
{
    static UI_ContinuousLogin defaultInstance;

    public Transform tfParentLoginReward;
    public Transform tfMonthCard;
    public Transform tfWinContinueLogin;
    public GameObject ChildGetRewardButton;
    public GlobalNumCount neLabel;

    /// <summary>
    /// Seconds left in the countdown run by TimeoutChecker; it is set to -1 when the wait has
    /// already passed.
    /// </summary>
    private int pulishKeyValue = 0;

    /// <summary>
    /// 连续登录奖励的每天奖励状态组件
    /// </summary>
    public List<GameObject> RewardChildList = new List<GameObject>();

    /// <summary>
    /// Looks up the scene instance on first access and caches it; it stays null if none is present.
    /// </summary>
    public static UI_ContinuousLogin ins
    {
        get
        {
            if (defaultInstance == null)
            {
                defaultInstance = UnityEngine.Object.FindObjectOfType<UI_ContinuousLogin>();
            }
            return defaultInstance;
        }
    }

	/// <summary>
	/// Rebuilds RewardChildList from the children of tfParentLoginReward in hierarchy order and
	/// fills each row's labels from reward data keyed by the child's name; RefreshUI indexes this
	/// list by day, so this must run first.
	/// </summary>
	public void Init ()
    {
        RewardChildList.Clear();
        for (int i = 0; i < tfParentLoginReward.childCount; i++)
        {
            GameObject obj = tfParentLoginReward.GetChild(i).gameObject;
            InitRewardData(obj);
            RewardChildList.Add(obj);
        }
    }

    private void InitRewardData(GameObject obj)
    {
        string name = obj.name;
        // Each row's GameObject name must match a key of _rewardDict.
        LoginRewardData data = DataManager.Instance._rewardDict[name];

        obj.transform.GetChild(0).GetComponent<UILabel>().text = data._value;

        obj.transform.GetChild(2).GetComponent<UILabel>().text = data._rewardStr;
    }

    /// <summary>
    /// 刷新每一天领奖信息
    /// </summary>
    public void RefreshUI()
    {
        //连续登录状态组件的可领取最后一天的索引
        int iLastReward = (int)(Global.Instance.newPlayer.activityAttribute.ContinueDay + 1);

        //刷新每一天奖励数据
        if (Global.Instance.newPlayer.activityAttribute.ListLoginRewardDone.Count >= 7)
        {
            // When the server list holds at least seven entries, the first seven replace the
            // reward texts set by InitRewardData, so RewardChildList needs at least seven rows at
            // this point.
            for (int i = 0; i < 7; i++)
                RewardChildList[i].transform.GetChild(2).GetComponent<UILabel>().text =
                    Global.Instance.newPlayer.activityAttribute.ListLoginRewardDone[i].ToString();
        }

        // Walks days 1 to ContinueDay + 1. For ContinueDay 2, days 1 and 2 show child 3 and hide
        // child 4, and day 3 shows child 4 unless today's gold reward is zero. Rows past the last
        // day keep their previous state, and the list must hold at least ContinueDay + 1 rows.
        for (int i = 1; i <= iLastReward; i++)
        {
            GameObject RewardChild = RewardChildList[i - 1];

            if (i == iLastReward)
            {
                RewardChild.transform.GetChild(3).gameObject.SetActive(false);
                RewardChild.transform.GetChild(4).gameObject.SetActive(true);

                // A zero gold reward today gives the current day the same look as the days already
                // passed.
                if ((int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward == 0)
                {
                    RewardChild.transform.GetChild(3).gameObject.SetActive(true);
                    RewardChild.transform.GetChild(4).gameObject.SetActive(false);
                }
            }
            else if (i <= iLastReward - 1)
            {
                RewardChild.transform.GetChild(3).gameObject.SetActive(true);
                RewardChild.transform.GetChild(4).gameObject.SetActive(false);
            }
        }

        //total gold
        neLabel.ShowNumber((int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward +
            (int)Global.Instance.newPlayer.activityAttribute.TodayMonthlyCardGold +
            (int)Global.Instance.newPlayer.activityAttribute.TodayLoginDiamondReward);

        //倒计时
        tfWinContinueLogin.GetChild(1).GetComponent<UILabel>().text = "每4小时可领";
        tfWinContinueLogin.FindChild("count").GetComponent<UILabel>().text = NetLogic.Instance.iOSLoginRewardCount.ToString();
        // The claim button is shown only when today's gold, monthly card gold and diamond rewards
        // add up to more than zero, the same sum that neLabel displays.
        if ((int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward +
            (int)Global.Instance.newPlayer.activityAttribute.TodayMonthlyCardGold +
            (int)Global.Instance.newPlayer.activityAttribute.TodayLoginDiamondReward > 0)
            ChildGetRewardButton.gameObject.SetActive(true);
        else
            ChildGetRewardButton.gameObject.SetActive(false);

        //月卡
        IsLateMonthCard();
    }

    /// <summary>
    /// 登录奖励时间判断
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeoutChecker()
    {
        DateTime nowtime = System.DateTime.Now; //获取现在时间
        DateTime lastDBtime = Global.Instance.newPlayer.activityAttribute.TodayLoginTime;

        // Elapsed time since TodayLoginTime is made absolute below, so a stored time in the future
        // counts the same as one in the past.
        TimeSpan ts = System.DateTime.Now - lastDBtime;
        double difMSeconds = ts.TotalSeconds;
        if (difMSeconds < 0)
        {
            difMSeconds = difMSeconds * -1;
        }

        // m_fOnlineRewardTime is scaled by 3600, so it is read in hours. With 4 and 3600 seconds
        // elapsed, 10800 seconds remain, and the first tick shows 02:59:59 because the counter
        // drops before it is formatted.
        float f = NetLogic.Instance.m_fOnlineRewardTime;
        if (f * 3600 > difMSeconds)
            pulishKeyValue = (int)(f * 3600 - difMSeconds);
        else
            pulishKeyValue = -1;

        // Ticks once per second. While time remains, the label shows the countdown; after it
        // reaches zero, RefreshUI runs on every tick and puts back the default hint text.
        while (true)
        {
            if (pulishKeyValue > 0)
            {
                pulishKeyValue--;
                string info = TimeSpan.FromSeconds(pulishKeyValue).ToString();
                tfWinContinueLogin.GetChild(1).GetComponent<UILabel>().text = "还有" + info + "可领";
            }
            else
            {
                RefreshUI();
            }

            // Ends the coroutine once the window's first child is no longer active in the
            // hierarchy, so closing the window stops the ticking.
            if (transform.GetChild(0).gameObject.activeInHierarchy == false)
                yield break;

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 月卡续费提醒和超值月度礼包购买
    /// </summary>
    void IsLateMonthCard()
    {
        DateTime nowtime = System.DateTime.Now; //获取现在时间
        DateTime lastDBtime = Global.Instance.newPlayer.activityAttribute.LastMonthCardTime;//上次购买月卡时间
        // AddMonths adds a calendar month, so the expiry follows month length; a purchase on Jan
        // 31 expires on the last day of February.
        DateTime lastsDBtime = lastDBtime.AddMonths(1);                                                                //上次购买月卡时间+30天的时间

        TimeSpan ts = lastsDBtime - nowtime;
        // Days keeps whole days, truncated toward zero, so 2 days 20 hours counts as 2 and
        // anything less than a full day past expiry counts as 0.
        float inteval = ts.Days;

        string gold = NetLogic.Instance.iOSMonthGetGold.ToString();
        // The offer total is the daily gold times 30; the round trip through a string needs gold
        // to print as a plain integer for int.Parse.
        string countText = (int.Parse(gold) * 30).ToString() + "";

        string DiscountExpense = DataManager.Instance.GetGlobalVarString("MonthCardDiscountExpense");
        // The original price is the daily gold times 30 divided by 1000, so 1000 daily gold shows
        // 30.
        tfMonthCard.FindChild("OldExpense").GetComponent<UILabel>().text = "原价￥" + NetLogic.Instance.iOSMonthGetGold * 30f / 1000f + "元";
        tfMonthCard.FindChild("Button").FindChild("Label").GetComponent<UILabel>().text = "￥" + DiscountExpense + "元立即购买";

        tfMonthCard.FindChild("count").GetComponent<UILabel>().text = gold;

        // With zero or fewer whole days left, the purchase offer (child 4 and the old price) is
        // shown and children 2 and 3 are hidden. Otherwise the expiry date is shown and the offer
        // is hidden.
        if (inteval <= 0)
        {
            tfMonthCard.GetChild(1).GetComponent<UILabel>().text = "超值" + "[ff0000]" + countText + "[-]" + "金币月度礼包,连续" + "[ff0000]" + "30" + "[-]" + "天每天可领取" + "[ff0000]" + gold + "[-]" + "金币";
            tfMonthCard.GetChild(2).gameObject.SetActive(false);
            tfMonthCard.GetChild(3).gameObject.SetActive(false);
            tfMonthCard.GetChild(4).gameObject.SetActive(true);
            tfMonthCard.FindChild("OldExpense").gameObject.SetActive(true);
        }
        else
        {
            tfMonthCard.GetChild(1).GetComponent<UILabel>().text = "有效期至" + lastsDBtime.ToString("yyyy.MM.dd");
            tfMonthCard.GetChild(2).gameObject.SetActive(true);
            tfMonthCard.GetChild(3).gameObject.SetActive(true);
            tfMonthCard.GetChild(4).gameObject.SetActive(false);
            tfMonthCard.FindChild("OldExpense").gameObject.SetActive(false);
            // Because inteval is a whole number, this test matches only exactly 3 days left, and
            // then the expiry date turns red.
            if (inteval > 2 && inteval <= 3)
            {
                tfMonthCard.GetChild(1).GetComponent<UILabel>().text = "[ff0000]" + "有效期至" + lastsDBtime.ToString("yyyy.MM.dd") + "[-]";
            }
        }
    }
    /// <summary>
    /// Starts a payment for the discounted month card price read from global vars; the result is
    /// handled by UI_Mall's OnPayMonthCardResult.
    /// </summary>
    public void BuyMonthCard()
    {
        PayManager.Instance.PayRequest(DataManager.Instance.GetGlobalVarFloat("MonthCardDiscountExpense"),
            UI_Mall.Instance.OnPayMonthCardResult, "Y", "MonthCard");
    }
    /// <summary>
    /// 领取按钮
    /// </summary>
    public void GetRewardButton()
    {
        // Without a connection a message is shown, but the window closes either way; the reward
        // itself is requested in OnClose, which checks the network again.
        if (!Global.Instance.IsNetworkReachability())
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请求失败，请检察网络是否开启!", IconType.IT_None, 3.0f, 0, true);
        }
        CloseWindow();
    }

    /// <summary>
    /// Opening is allowed only when activity attributes are loaded and NetLogic reports that
    /// today's login reward is still available.
    /// </summary>
    public bool CanOpenLoginRewardWin()
    {
        if (null == Global.Instance.newPlayer.activityAttribute)
            return false;

        if (!NetLogic.Instance.CanGetLoginRewardToday())
        {
            return false;
        }

        return true;
    }

    #region --Wing interface --
    public override void OnOpen(string param)
    {
        // The panel's first child starts at a tenth of its size before the base opening runs.
        transform.GetChild(0).localScale = new Vector3(0.1f, 0.1f, 0.1f);
        base.OnOpen(param);

        // The "don'tsendnet" parameter only redraws from cached state. Any other value redraws
        // first and, when online, asks the server for reward data.
        if (param != "don'tsendnet")
        {
            RefreshUI();

            // RewardCalllBack redraws again when the reply arrives.
            if (Global.Instance.IsNetworkReachability())
                NetLogic.Instance.SendGetLoginRewardData(RewardCalllBack);
            else
            {
                // Offline, the window redraws from cached state and a message box explains that no
                // reward can be granted.
                RefreshUI();

                string content = "您未联网，无法获得奖励";
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, content);
            }
        }
        else
        {
            RefreshUI();
        }
    }

    private void RewardCalllBack(bool bGetReward)
    {
        // A true reply starts the per-second countdown; RefreshUI runs either way.
        if (bGetReward)
            StartCoroutine(TimeoutChecker());

        RefreshUI();
    }

    public override void OnClose(bool immediate)
    {
        // After the base close, the rest runs only when online. It plays the gold effect and sound
        // if today's reward sum is positive, asks NetLogic to grant the reward, refreshes the main
        // screen counters and then checks month card expiry.
        base.OnClose(immediate);
        if (Global.Instance.IsNetworkReachability())
        {
            if ((int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward +
            (int)Global.Instance.newPlayer.activityAttribute.TodayMonthlyCardGold +
            (int)Global.Instance.newPlayer.activityAttribute.TodayLoginDiamondReward > 0)
            {
                ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, transform.GetChild(0).position, 1f);
                SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);
            }

            NetLogic.Instance.GetLoginReward();

            UI_Main.Instance.RefreshDiamondCount();
            UI_Main.Instance.RefreshGoldCount();

            System.DateTime nowtime = System.DateTime.Now; //获取现在时间
            System.DateTime lastDBtime = Global.Instance.newPlayer.activityAttribute.LastMonthCardTime;//上次购买月卡时间
            System.DateTime lastsDBtime = lastDBtime.AddMonths(1);                                                              //上次购买月卡时间+30天的时间

            TimeSpan ts = lastsDBtime - nowtime;
            float inteval = ts.Days;
            // The renewal prompt appears only when Days is 0, meaning expiry is less than a full
            // day away in either direction, and no monthly card gold is due today; accepting it
            // calls BuyMonthCard.
            if (inteval >= 0 && inteval < 1 && (int)Global.Instance.newPlayer.activityAttribute.TodayMonthlyCardGold == 0)//即将过期购买提示
            {
                string guidetext = "您的月卡已到期，将无法继续享受月卡服务，是否续费？";
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, guidetext, BuyMonthCard);
            }
        }
    }
    #endregion
}

/// <summary>
/// Paged view of listDanMu at ten records per page. Update polls the scroll position every frame,
/// and pulls past the top or bottom change the page. Children 4 and 5 of the scroll view's parent
/// are the top and bottom pull hint labels.
/// </summary>
public class UI_DataWinow : MonoBehaviour
{
    static UI_DataWinow defaultInstance;

    #region --Components in scene--
    public UIPlayTween MDataWindow;

    public GameObject PostBarrageBtnObj;
    public UIScrollView ViewScroll;
    public UIScrollBar TtableScrollBar;

    public GameObject BarrageDataChild;

    public UIGrid MData;
    #endregion

    #region --变量--
    /// <summary>
    /// nowPageIndex is 1-based. lastPageIndex lags behind it until the new page is loaded, and that
    /// difference is what triggers the load.
    /// </summary>
    private int nowPageIndex;
    private int lastPageIndex;
    /// <summary>
    /// Set once a pull passes the first threshold, so a page only changes after its hint has been
    /// shown.
    /// </summary>
    private bool bIsRelease = false;
    /// <summary>
    /// Gates gesture detection: it is cleared when a page change is committed and set again by
    /// loadBarrageData.
    /// </summary>
    private bool bIsFirstOpenWindow = true;
    private int wData;
    #endregion

    public static UI_DataWinow ins
    {
        get
        {
            if (defaultInstance == null)
            {
                defaultInstance = UnityEngine.Object.FindObjectOfType<UI_DataWinow>();
            }
            return defaultInstance;
        }
    }

    private void ScrollviewScrolling()
    {
        // The page count rounds up, so 25 records give 2 + 1 = 3 pages and 20 give exactly 2.
        wData = Global.Instance.newPlayer.danMuAttrib.listDanMu.Count / 10 + (Global.Instance.newPlayer.danMuAttrib.listDanMu.Count % 10 > 0 ? 1 : 0);

        if (bIsFirstOpenWindow)
        {

            // Pulling down at the top (position at or below -40 with the bar at 0) on any page
            // past the first arms a move to the previous page and fades in the top hint.
            if (ViewScroll.transform.localPosition.y <= -40f
                && TtableScrollBar.value == 0 && nowPageIndex > 1)// 往上拉刷新 
            {
                bIsRelease = true;
                ViewScroll.transform.parent.GetChild(4).GetComponent<UILabel>().text = "下拉刷新";
                ViewScroll.transform.parent.GetChild(4).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
                ViewScroll.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayForward();
            }
            // Pulling up at the bottom (position at or above 312 with the bar at 1) on any page
            // before the last arms a move to the next page and fades in the bottom hint.
            if (ViewScroll.transform.localPosition.y >= 312f
                && TtableScrollBar.value == 1 && nowPageIndex < wData)// 往下拉刷新
            {
                bIsRelease = true;
                ViewScroll.transform.parent.GetChild(5).GetComponent<UILabel>().text = "上拉刷新";
                ViewScroll.transform.parent.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
                ViewScroll.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayForward();
            }

            if (ViewScroll.transform.localPosition.y < 312f) // 拉刷新字符隐藏
            {
                // Between -7 and 312 both hints fade out.
                if (ViewScroll.transform.localPosition.y > -7)
                {
                    ViewScroll.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayReverse();
                    ViewScroll.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayReverse();
                }
            }

            if (bIsRelease)
            {
                // A deeper pull to -60 or below commits the previous page, marks the hint with the
                // commit text and stops detection until the page loads.
                if (ViewScroll.transform.localPosition.y <= -60f
                    && TtableScrollBar.value == 0 && nowPageIndex > 1)//往上滑回弹
                {
                    lastPageIndex = nowPageIndex;
                    nowPageIndex = nowPageIndex - 1;
                    ViewScroll.transform.parent.GetChild(4).GetComponent<UILabel>().text = "释放更新下一页";
                    ViewScroll.transform.parent.GetChild(4).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
                    bIsRelease = false;
                    bIsFirstOpenWindow = false;
                }
            }

            if (bIsRelease)
            {
                // Likewise, 370 or beyond commits the next page.
                if (ViewScroll.transform.localPosition.y >= 370f
                    && TtableScrollBar.value == 1 && nowPageIndex < wData)//往下滑回弹
                {
                    lastPageIndex = nowPageIndex;
                    nowPageIndex = nowPageIndex + 1;
                    ViewScroll.transform.parent.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
                    ViewScroll.transform.parent.GetChild(5).GetComponent<UILabel>().text = "释放更新下一页";
                    bIsFirstOpenWindow = false;
                    bIsRelease = false;
                }
            }
        }

        // Once dragging stops and a hint label carries the commit text, both hints fade and the
        // page loads after a short wait; lastPageIndex then catches up, so this runs once per
        // change.
        if (lastPageIndex != nowPageIndex && !ViewScroll.isDragging)
        {
            if (ViewScroll.transform.parent.GetChild(5).GetComponent<UILabel>().text == "释放更新下一页" ||
                ViewScroll.transform.parent.GetChild(4).GetComponent<UILabel>().text == "释放更新下一页")
            {
                ViewScroll.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayReverse();
                ViewScroll.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayReverse();
                StartCoroutine(Waittimes());
                lastPageIndex = nowPageIndex;
            }
        }

    }

    /// <summary>
    /// Shows the waiting overlay for half a second and then loads the current page.
    /// </summary>
    private IEnumerator Waittimes()
    {
        UI_Waiting.Instance.ShowWaitingUI("正在刷新，请等待。。。");
        yield return new WaitForSeconds(0.5f);
        UI_Waiting.Instance.CloseWaitingUI();

        loadBarrageData();
        yield return null;
    }

    /// <summary>
    /// Creates the ten reusable rows to match the page size; loadBarrageData needs at least ten
    /// children under MData.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject newChareer = Instantiate(BarrageDataChild) as GameObject;

            newChareer.transform.parent = MData.transform;
            newChareer.transform.localPosition = new Vector3(0, 0, -5);
            newChareer.transform.localScale = Vector3.one;
        }
        MData.Reposition();
    }

    void loadBarrageData()
    {
        for (int i = 0; i < MData.transform.childCount; i++)
        {
            MData.transform.GetChild(i).gameObject.SetActive(false);
        }

        // A page starts at index (page - 1) * 10, so page 2 starts at record 10, and reading
        // continues to the end of the list.
        int begin = (nowPageIndex - 1) * 10;
        int end = Global.Instance.newPlayer.danMuAttrib.listDanMu.Count;
        int k = 0;

        for (int i = begin; i < end; i++)
        {
            DanMuStateAttrib attrib = Global.Instance.newPlayer.danMuAttrib.listDanMu[i];
            // Both times are built from the stored tick counts and shown as short time strings.
            System.DateTime starttime = new System. DateTime(attrib.beginTime);
            System. DateTime Endtime = new System.DateTime(attrib.EndTiem);
            // Records whose EndTiem is 0 are skipped and take no row, so a page can show records
            // past its own ten-index range while pages are still counted by index.
            if (attrib.EndTiem != 0)
            {
                if (k < 10)
                {
                    MData.transform.GetChild(k).gameObject.SetActive(true);
                    MData.transform.GetChild(k).transform.localPosition = new Vector3(0, 0, -5);
                    MData.transform.GetChild(k).GetChild(0).GetComponent<UILabel>().text = starttime.ToShortTimeString();    // start time
                    MData.transform.GetChild(k).GetChild(1).GetComponent<UILabel>().text = Endtime.ToShortTimeString();     // end time
                    char[] temp = attrib.strMessage.ToCharArray();
                    // Messages of nine or more characters are cut to their first nine plus "...",
                    // so a 12-character message keeps 9 characters; shorter messages show whole.
                    MData.transform.GetChild(k).GetChild(2).GetComponent<UILabel>().text =
                                                             temp.Length < 9 ?
                        attrib.strMessage : attrib.strMessage.Substring(0, 9) + "...";                // message
                    MData.transform.GetChild(k).GetChild(3).GetComponent<UILabel>().text = attrib.nComboCount.ToString();     // combo count
                    MData.transform.GetChild(k).GetChild(4).GetComponent<UILabel>().text = attrib.kost.ToString();           // cost

                    // The row background depends only on whether IsVip is 0.
                    MData.transform.GetChild(k).GetComponent<UISprite>().spriteName =
                        attrib.IsVip == 0 ? "fish_phb_zhongt_2" : "fish_dm_hj_1";
                }
                else
                {
                    // The eleventh displayable record ends the loop, so at most ten rows are
                    // filled.
                    break;
                }
                k++;
            }
        }

        // Repositions the grid, scrolls back to the top and re-enables gesture detection for the
        // new page.
        MData.repositionNow = true;

        TtableScrollBar.value = 0;
        ViewScroll.UpdatePosition();
        bIsFirstOpenWindow = true;
    }

    /// <summary>
    /// Resets to page 1 with both hints invisible, plays the window in, loads the first page and
    /// turns off UI_Barrage's particle effect; CloseWindow undoes the tween, the button and the
    /// effect.
    /// </summary>
    public void OpenWindow()
    {
        nowPageIndex = 1;
        lastPageIndex = 1;
        ViewScroll.transform.parent.GetChild(4).GetComponent<UILabel>().alpha = 0;
        ViewScroll.transform.parent.GetChild(5).GetComponent<UILabel>().alpha = 0;

        MDataWindow.gameObject.SetActive(true);
        PostBarrageBtnObj.SetActive(true);
        MDataWindow.Play(true);
        loadBarrageData();
        TtableScrollBar.value = 0;

        UI_Barrage.Instance.ParticleSpecialEffectPlay(false);
    }

    // close
    public void CloseWindow()
    {
        MDataWindow.Play(false);
        PostBarrageBtnObj.SetActive(false);
        UI_Barrage.Instance.ParticleSpecialEffectPlay(true);
    }

    void Update()
    {
        ScrollviewScrolling();
    }
}

/// <summary>
/// Discount shop listing gold and jewel offers whose price differs from their discount price. Each
/// button is named by its item id, and RefreshUI and BuyMallButton use that name to find the item's
/// data.
/// </summary>
public class UI_Discount : UIWindow
{
    static UI_Discount defaultInstance;
    public GameObject TheMallButtonTwo;
    public UIGrid TheMallButtons;
    public UIScrollBar MSCrollBar;
    public UIScrollView MScrollView;


    public List<SalesData> SaleData = new List<SalesData>();
    /// <summary>
    /// Anti-cheat obscured float holding the VIP recharge bonus ratio.
    /// </summary>
    private ObscuredFloat addPercentValue;

    public static UI_Discount ins
    {
        get
        {
            if (defaultInstance == null)
            {
                defaultInstance = UnityEngine.Object.FindObjectOfType<UI_Discount>();
            }
            return defaultInstance;
        }
    }

    public void Init()
    {
        SaleData.Clear();

        SalesData empty = new SalesData();

        foreach (SalesData data in DataManager.Instance._saleDataDictEx.Values)
        {
            if (data.mallType == MallType.GOLD || data.mallType == MallType.JEWEL)
            {
                // Prices are compared as parsed integers, so both price strings must parse as int
                // or int.Parse throws a FormatException.
                if (int.Parse(data.price) != int.Parse(data.DiscountPrice))
                    SaleData.Add(data);
            }
        }

        int count = SaleData.Count;
        // Exchange sort: each position swaps with any later item of higher price, which leaves the
        // list in descending price order.
        for (int i = 0; i < count; ++i)
        {
            for (int j = i; j < count; ++j)
            {
                if (int.Parse(SaleData[i].price) < int.Parse(SaleData[j].price))
                {
                    empty = SaleData[i];
                    SaleData[i] = SaleData[j];
                    SaleData[j] = empty;
                }
            }
        }

        // Within a run of equal prices, a GOLD item at position i is swapped with each later
        // equal-priced item until a non-GOLD one lands at i, so JEWEL items end up ahead of GOLD
        // ones at the same price. Items at different prices never swap because the list is already
        // descending.
        for (int i = 0; i < count; ++i)
        {
            for (int j = i; j < count; ++j)
            {
                if (int.Parse(SaleData[i].price) == int.Parse(SaleData[j].price))
                {
                    if (SaleData[i].mallType == MallType.GOLD)
                    {
                        empty = SaleData[i];
                        SaleData[i] = SaleData[j];
                        SaleData[j] = empty;
                    }
                }
            }
        }

        // One button is made per listed item and named by its id, which RefreshUI finds with
        // FindChild.
        foreach (SalesData data in SaleData)
        {
            GameObject newChareer = Instantiate(TheMallButtonTwo) as GameObject;

            newChareer.transform.parent = TheMallButtons.transform;
            newChareer.transform.localPosition = Vector3.zero;
            newChareer.transform.localScale = Vector3.one;

            newChareer.SetActive(true);
            newChareer.name = data.id.ToString();
        }
    }

    public void RefreshUI()
    {
        // The ratio comes from the VIP level of the recharge total. The tiny added amount lets a
        // ratio stored just under a whole percent still yield that percent after (int)(x * 100).
        addPercentValue = DataManager.Instance.GetVipLevelDictFloat("RechargeAdd",
                DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) + 0.000001f;

        UI_Mall.Instance.VIPNum = addPercentValue;

        foreach (SalesData data in SaleData)
        {
            GameObject updatechid = TheMallButtons.transform.FindChild(data.id.ToString()).gameObject;
            updatechid.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = data._textureName;
            updatechid.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().width = updatechid.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width;
            updatechid.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().height = updatechid.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height;
            updatechid.transform.GetChild(1).GetComponent<UILabel>().text = data.name;
            // The shown amount is the base value plus the special value plus the VIP bonus in
            // whole percent; value 600, special 60 and ratio 0.1 give 600 + 60 + 60 = 720.
            updatechid.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = ((int.Parse(data._value)) + data._specialValue + Convert.ToInt32(int.Parse(data._value) * (int)(addPercentValue * 100) / 100)).ToString() + "";
            updatechid.transform.GetChild(3).GetComponent<UILabel>().text = "原价￥" + data.price + "元";
            updatechid.transform.GetChild(4).GetComponent<UILabel>().text = "立省￥" + (int.Parse(data.price) - int.Parse(data.DiscountPrice)) + "元";
            updatechid.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = "现价￥" + data.DiscountPrice + "元";
            // The discount is shown in truncated tenths of the original price, so 30 against 50
            // gives 6.
            updatechid.transform.GetChild(0).GetChild(5).FindChild("discountnumber").GetComponent<UILabel>().text =
                ((int)(float.Parse(data.DiscountPrice) / float.Parse(data.price) * 10)).ToString() + "";
            // Gold items use a full-size icon, and jewel items a 0.75 scale.
            if (data.mallType == MallType.GOLD)
            {
                updatechid.transform.GetChild(2).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_yub";
                updatechid.transform.GetChild(0).GetChild(4).localScale = new Vector3(1, 1, 1);
            }
            else
            {
                updatechid.transform.GetChild(2).GetChild(0).GetComponent<UISprite>().spriteName = "fish_shop_zuanshi";
                updatechid.transform.GetChild(0).GetChild(4).localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
        }

        TheMallButtons.Reposition();
        MScrollView.UpdatePosition();
        MSCrollBar.value = 0;
    }

    public override void OnOpen(string param)
    {
        base.OnOpen(param);
        // Hides the main screen's mall button, redraws every item and resets the scroll to the
        // top.
        UI_Main.Instance.MallWindowButton.SetActive(false);
        RefreshUI();
        if (MSCrollBar.value > 0)
            MSCrollBar.value = 0;
    }

    public void BuyMallButton(GameObject test)
    {
        // The clicked button's name is parsed back to the item id that selects the sale data
        // passed to UI_Mall.
        UI_Mall.Instance.onClickData = DataManager.Instance._saleDataDictEx[int.Parse(test.name)];
        UI_Mall.Instance.OnPaySale("DiscountCard");
    }
}

public partial class UI_Exp : MonoBehaviour
{
    /// <summary>
    /// Its value is the 0 to 1 fill ratio that the percent label and UpdateexpUIsprite both read.
    /// </summary>
    public UISlider exp_slider;
    public UISprite expsprite;
    public UISprite expframe;
    public UILabel vlauesize;
    private float eulerzValue;
    static UI_Exp defaultInstance;
    public static UI_Exp Instance
    {
        get
        {
            if (!defaultInstance)
            {
                defaultInstance = UnityEngine.Object.FindObjectOfType<UI_Exp>();
            }
            return defaultInstance;
        }
    }

    /// <summary>
    /// Reads the current level's upgradeExp as the total, passes it to the overload and records the
    /// sprite's current height in eulerzValue.
    /// </summary>
    public void Init()
    {
        LevelUpData data = DataManager.Instance.GetLevelUp((int)Global.Instance.newPlayer.level);
        Init((float)Global.Instance.newPlayer.exp, data.upgradeExp, (int)Global.Instance.newPlayer.level);
        eulerzValue = expsprite.height;
    }

    /// <summary>
    /// float cur_exp curexp ，float cur_volume maxvalue
    /// </summary>
    public void Init(float cur_exp, float cur_volume, int role_level)
    {
        // The ratio is clamped to 0 to 1, so 300 of 1200 gives 0.25 and the label shows "25%".
        exp_slider.value = Mathf.Clamp(cur_exp / cur_volume, 0, 1);
        vlauesize.text = (int)(exp_slider.value * 100) + "%";
    }

    /// <summary>
    /// Sizes expsprite as a horizontal slice of a circle whose diameter is expframe.width. Its
    /// width is the chord 2 * sqrt(h * h - d * d), where h is half the frame width and d is the
    /// fill line's distance from the center.
    /// </summary>
    public void UpdateexpUIsprite()
    {
        float value = exp_slider.value;
        float temp = 1 - value;
        float haflWidth = expframe.width * 0.5f;
        // Below half, d = h - value * 2h. With a frame of 100 and value 0.25, h is 50 and d is 25,
        // so the width is (int)(2 * sqrt(1875)) = 86 and the height is (int)12.5 = 12, clamped to
        // 2 to 50.
        if (value < 0.5)
        {
            expsprite.width = (int)(2 * Mathf.Sqrt(haflWidth * haflWidth -
                                                   (haflWidth - value * 2 * haflWidth) *
                                                   (haflWidth - value * 2 * haflWidth)
                                                   ));

            expsprite.height = Mathf.Clamp((int)(exp_slider.value * haflWidth), 2, (int)haflWidth);
        }
        else
        {
            // From half upward the sizes mirror through 1 - value, so 0.75 gives the same 86 width
            // and 12 height as 0.25.
            expsprite.width = (int)(2 * Mathf.Sqrt(haflWidth * haflWidth -
                                                   (haflWidth - temp * 2 * haflWidth) *
                                                   (haflWidth - temp * 2 * haflWidth)
                                                   ));

            expsprite.height = Mathf.Clamp((int)((1 - exp_slider.value) * haflWidth), 2, (int)haflWidth);
        }
        vlauesize.text = (int)(exp_slider.value * 100) + "%";
    }
}
