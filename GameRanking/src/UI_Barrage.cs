/*
 * Runs the bullet-comment window. It shows one ten-item page of
 * Global.Instance.newPlayer.danMuAttrib.listDanMu in a pool of ten reusable cells, along with
 * currency totals, remaining daily sends and a send countdown. Update polls the scroll view every
 * frame. Pulling past a threshold at either end arms a page change, and releasing the drag starts
 * a coroutine that shows a waiting screen and then rebuilds the page. The pageChange flag is
 * shared by the scroll check and loadBarrageData: it is cleared when a page change is committed
 * and set again after the reload. Sending checks a weighted input length and a bad-word filter,
 * then sends an add request with a price that BarragePriceChange derives from the input length.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class UI_Barrage : UIWindow
{
    /// <summary>
    /// Looks up the scene object on first access and caches it in s_instance. If none exists, it
    /// returns null and searches again on the next access.
    /// </summary>
    public static UI_Barrage Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = FindObjectOfType<UI_Barrage>();
            return s_instance;
        }
    }

    public GameObject mainObj;// 主窗体

    public GlobalNumCount goldDiamond;// 表示钻石
    public GlobalNumCount goldCoin;// 表示金币
    public GlobalNumCount ticket;//表示摩卡点

    public GameObject barrageCellItem;// 弹幕cell预制体
    public UIGrid barrageCellGrid;// 弹幕grid
    public UIScrollView barrageScrollView;// 弹幕cell父节点scollView
    public UIScrollBar barrageScrollBar;// 弹幕列表ScollBar
    public GameObject barrageSpecialBtn;// 特殊按钮
    public GameObject barrageOrdinaryBtn;// 普通按钮
    public GameObject barragePriceLabel;// 价格示意。
    public UIInput barrageContent;//弹幕输入框
    public GameObject barrageChineseSelected;
    public GameObject barrageHideToggle;// 隐藏其他玩家按钮
    public GameObject barrageShowToggle;// 显示其他玩家按钮
    public GameObject selectedEffect;
    public GameObject specialSendEffect;
    public GameObject barrageTimeoutCountdown;// 倒计时
    public UILabel barrageCountPerDay;
    /// <summary>
    /// Static, so the show or hide choice outlives a single window instance. SelectHiddenButton and
    /// SelectShowButton set it and pass it to DanMuManager.
    /// </summary>
    private static bool barrageShowSelected = true;
    /// <summary>
    /// Copied from danMuAttrib.RemainSecond. It is only read back to decide whether the countdown
    /// is visible.
    /// </summary>
    private int timeRemain = 0;
    private int goldSpend = 0;
    /// <summary>
    /// Recomputed every frame in CellsRollChecker as the ceiling of the list count divided by ten.
    /// </summary>
    private int barrageTotalPage;
    /// <summary>
    /// One-based page shown in the cells. CellsRollChecker changes it when a pull is committed.
    /// </summary>
    private int barrageCurrentPage = 1;
    /// <summary>
    /// Page that was last loaded. A difference from barrageCurrentPage, once the drag ends,
    /// triggers a reload.
    /// </summary>
    private int barrageShowPages = 1;
    /// <summary>
    /// While true, pull gestures are detected. It is cleared when a page change is committed, so
    /// further pulls are ignored until loadBarrageData sets it again.
    /// </summary>
    private bool pageChange = true;
    public PropData rankData;
    /// <summary>
    /// Set when a pull hint is shown. The deeper pull only commits a page change while this is set,
    /// and committing clears it.
    /// </summary>
    private bool ToggleRoll;
    /// <summary>
    /// The base prices and per-character rates are read once in Init. args1 is the normal rate and
    /// args2 the special rate.
    /// </summary>
    private int priceForSpecialDanMu;
    private int priceForNormalDanMu;
    private int args1;
    private int args2;
    /// <summary>
    /// Written only by BarragePriceChange and sent as the price in the add requests.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt priceForNormal;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt priceForSpecial;

    private static UI_Barrage s_instance;

    private void Update()
    {
        CellsRollChecker();
    }
    // 检测列表滚动
    private void CellsRollChecker()
    {
        // 获取排行榜内容多少页
        barrageTotalPage = (Global.Instance.newPlayer.danMuAttrib.listDanMu.Count / 10) + (Global.Instance.newPlayer.danMuAttrib.listDanMu.Count % 10 > 0 ? 1 : 0);// 计算页码
        // The page count on the line above rounds up. For example, 23 entries give 2 full pages
        // plus 1 partial page, so 3.
        if (pageChange)
        {
            // A downward pull past -40 while the bar sits at 0 shows the hint on parent child 4
            // and arms the change. This only happens when a previous page exists.
            if (barrageScrollView.transform.localPosition.y <= -40 && barrageScrollBar.value == 0)// 小于
            {
                if (barrageCurrentPage > 1)// 第二页以上
                {
                    ToggleRoll = true;
                    barrageScrollView.transform.parent.GetChild(4).GetComponent<UILabel>().text = "下拉刷新";
                    barrageScrollView.transform.parent.GetChild(4).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
                    barrageScrollView.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayForward();
                }
            }
            // This mirrors the top check for the bottom end. A pull past 340 with the bar at 1
            // shows the hint on child 5, but only when a later page exists.
            if (barrageScrollView.transform.localPosition.y >= 340 && barrageScrollBar.value == 1)
            {
                if (barrageCurrentPage < barrageTotalPage)
                {
                    ToggleRoll = true;
                    barrageScrollView.transform.parent.GetChild(5).GetComponent<UILabel>().text = "上拉刷新";
                    barrageScrollView.transform.parent.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
                    barrageScrollView.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayForward();
                }
            }
            // Once the content is back between -6 and 340, both hints fade out.
            if (barrageScrollView.transform.localPosition.y < 340)
            {
                if (barrageScrollView.transform.localPosition.y > -6)
                {
                    barrageScrollView.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayReverse();
                    barrageScrollView.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayReverse();
                }
            }
            if (ToggleRoll)
            {
                // A deeper pull to -60 while armed commits the change. For example, on page 3 this
                // records 3 as the shown page and moves to page 2. Detection then stays off until
                // the reload re-enables it.
                if (barrageScrollView.transform.localPosition.y <= -60 && barrageScrollBar.value == 0 && barrageCurrentPage > 1)
                {
                    barrageShowPages = barrageCurrentPage;
                    barrageCurrentPage--;
                    barrageScrollView.transform.parent.GetChild(4).GetComponent<UILabel>().text = "释放更新下一页";
                    barrageScrollView.transform.parent.GetChild(4).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
                    ToggleRoll = false;
                    pageChange = false;
                }
            }
            if (ToggleRoll)
            {
                // This is the bottom-end commit at 370. For example, from page 1 of 3 the shown
                // page is recorded as 1 and the current page becomes 2.
                if (barrageScrollView.transform.localPosition.y >= 370 && barrageScrollBar.value == 1 && barrageCurrentPage < barrageTotalPage)
                {
                    barrageShowPages = barrageCurrentPage;
                    barrageCurrentPage++;
                    barrageScrollView.transform.parent.GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
                    barrageScrollView.transform.parent.GetChild(5).GetComponent<UILabel>().text = "释放更新下一页";
                    pageChange = false;
                    ToggleRoll = false;
                }
            }
        }
        // The reload waits until the drag is released. It is confirmed by comparing the hint label
        // text with the release text set during the commit.
        if (barrageShowPages != barrageCurrentPage && !barrageScrollView.isDragging)
        {
            if (barrageScrollView.transform.parent.GetChild(5).GetComponent<UILabel>().text == "释放更新下一页" || barrageScrollView.transform.parent.GetChild(4).GetComponent<UILabel>().text == "释放更新下一页")
            {
                barrageScrollView.transform.parent.GetChild(4).GetComponent<TweenAlpha>().PlayReverse();
                barrageScrollView.transform.parent.GetChild(5).GetComponent<TweenAlpha>().PlayReverse();
                StartCoroutine(Waittimes());
                // Updating the shown page right away stops the next frame from starting the
                // coroutine a second time.
                barrageShowPages = barrageCurrentPage;
            }
        }
    }
    /// <summary>
    /// Covers the screen with the waiting UI for half a second, then rebuilds the page. The rebuild
    /// also turns pull detection back on.
    /// </summary>
    IEnumerator Waittimes()
    {
        UI_Waiting.Instance.ShowWaitingUI("正在刷新，请等待。。。"); // 打开loading界面防止点击
        yield return new WaitForSeconds(0.5f);
        UI_Waiting.Instance.CloseWaitingUI();
        loadBarrageData();
        yield return null;
    }
    // 初始化
    public void Init()
    { // 初始化界面
        // Creates exactly ten cells named 1 to 10. This count must match the page size of ten used
        // by loadBarrageData and the page-count formula.
        for (int i = 0; i < 10; ++i)
        {
            GameObject go = (GameObject)Instantiate(barrageCellItem);
            go.name = (i + 1).ToString();
            go.transform.parent = barrageCellGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        barrageCellGrid.Reposition();
        // These global values set the base price and per-character rate for each kind of message.
        // BarragePriceChange reads them.
        priceForSpecialDanMu = DataManager.Instance.GetGlobalVarInt("DiamondsForSpecialDanMu");
        priceForNormalDanMu = DataManager.Instance.GetGlobalVarInt("DiamondsForNormalDanMu");
        args2 = DataManager.Instance .GetGlobalVarInt ("DiamondsForSpecialDanMuPerChar");
        args1 = DataManager.Instance.GetGlobalVarInt("DiamondsForNormalDanMuPerChar");
    }
    // 数据界面
    public void DataButton()
    {
        UI_DataWinow.ins.OpenWindow();
    }
    // 规则界面
    public void RulesButton()
    {
        UI_Rules.Instance.ShowOpenWindow("barrage");
    }
    // 充值按钮
    public void TopUpButton()
    {
        UIManager.instance.OpenWindow(UIViewType.UI_MALL, "Diamond");
    }
    // 打开界面
    public override void OnOpen(string param)
    {
        // Every open starts back at the first page.
        barrageCurrentPage = 1;
        UI_Main.Instance.ShowArrowTip(3, false);
        base.OnOpen(param);
        // Hides the first two children of the main object.
        mainObj.transform.GetChild(0).gameObject.SetActive(false); // 打开界面清除聊天文本
        mainObj.transform.GetChild(1).gameObject.SetActive(false);
        ClearAnimation();
        // The page is then built from whatever listDanMu currently holds.
        NetLogic.Instance.SendGetDanMuStateListRequest(); // 请求列表数据刷新数据
        loadBarrageData();// 加载列表数据
        RefreshUI(true);// 刷新数据介绍
        barrageCellGrid.Reposition();
        // Resets the scroll bar to the top.
        barrageScrollBar.value = 0; // 滑动条初始化
        ResetTimeRemain(); // 倒计时初始化
        // A new countdown loop starts on each open. The loop ends by itself once the window's
        // first child is inactive.
        StartCoroutine(TimeoutChecker());// 启动查询计时器
        UI_Main.Instance.ShowRedPoint(3, false);
        ShowBarrageInputValue();
    }

    private void ShowBarrageInputValue()
    {
        // Random.Range with ints excludes the upper bound, so the index falls in 0 to count - 1.
        // The list needs at least one sentence.
        int semtencesCount = DataManager.Instance._danMuWeaponValueList.Count;
        int sentenceIndex = UnityEngine.Random.Range(0 , semtencesCount);
        barrageContent.value = DataManager.Instance._danMuWeaponValueList[sentenceIndex];
    }
    // 发送按钮背景特效播放
    public void ParticleSpecialEffectPlay(bool play)
    {
        // Switches the background effect under each of the three send controls on or off together.
        barrageOrdinaryBtn.transform.GetChild(0).GetChild(0).gameObject.SetActive(play);
        barragePriceLabel.transform.GetChild(0).GetChild(0).gameObject.SetActive(play);
        barrageSpecialBtn.transform.GetChild(0).GetChild(0).gameObject.SetActive(play);
    }
    // 收取奖励
    public void ReceiveButton()
    {
        NetLogic.Instance.SendGetDanMuRewardRequest();
    }
    // 刷新显示
    public void RefreshGoldUI()
    {
        // The daily gift count drives goldCoin. RefreshUI(false) then repeats this without playing
        // the gold effect.
        goldSpend = (int)Global.Instance.newPlayer.danMuAttrib.UserSingleDayGiftCount;
        ticket.ShowNumber((int)Global.Instance.newPlayer.vipPoint);
        goldCoin.ShowNumber(goldSpend);
        // Builds the reward display from rankData. ClearAnimation destroys the children of
        // rankData._parent when the window opens.
        PropManager.Instance.CreatProp(rankData);
        RefreshUI(false);
    }
    // 刷新介绍数据
    public void RefreshUI(bool goldDiamondAssemble)
    {
        // 初始化UI
        barrageScrollView.transform.parent.GetChild(4).GetComponent<UILabel>().alpha = 0;
        // Both pull hints start fully transparent.
        barrageScrollView.transform.parent.GetChild(5).GetComponent<UILabel>().alpha = 0;
        goldSpend = (int)Global.Instance.newPlayer.danMuAttrib.UserSingleDayGiftCount;
        RefreshGoldDiamond();
        goldCoin.ShowNumber(goldSpend);
        // A zero gift count greys out the claim button and turns off its collider so it cannot be
        // clicked.
        if (goldSpend == 0)// 赛事钻石为0按钮不能点击
        {
            barrageChineseSelected.transform.GetComponent<UIButton>().enabled = false;
            barrageChineseSelected.transform.GetComponent<BoxCollider>().enabled = false;
            barrageChineseSelected.transform.GetComponent<UISprite>().spriteName = "fish_Set_anniu_h2";
            barrageChineseSelected.transform.GetChild(0).GetComponent<UILabel>().color = new Color(68f / 255, 58f / 255, 55f / 255);
            barrageChineseSelected.transform.GetChild(1).GetComponent<UISprite>().color = new Color(167f / 255, 167f / 255, 167f / 255, 1);
            barrageChineseSelected.transform.GetChild(2).GetComponent<UISprite>().color = new Color(167f / 255, 167f / 255, 167f / 255, 1);
        }
        else
        {// 赛事钻石不为0按钮可以点击
            barrageChineseSelected.transform.GetComponent<UIButton>().enabled = true;
            barrageChineseSelected.transform.GetComponent<BoxCollider>().enabled = true;
            barrageChineseSelected.transform.GetComponent<UISprite>().spriteName = "fish_Set_anniu_h";
            barrageChineseSelected.transform.GetChild(0).GetComponent<UILabel>().color = new Color(113f / 255, 57f / 255, 31 / 255f);
            barrageChineseSelected.transform.GetChild(1).GetComponent<UISprite>().color = new Color(1, 1, 71f / 255);
            barrageChineseSelected.transform.GetChild(2).GetComponent<UISprite>().color = new Color(1, 1, 158f / 255);

            // The gold effect plays only when the caller passes true, which OnOpen does, and only
            // when the count is non-zero.
            if (goldDiamondAssemble)// 点击按钮弹出特效
                ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, MainLogic.instance.PointScreenToUI(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f)));
        }
        // Remaining sends are the VIP-level daily limit minus today's sends. For example, a limit
        // of 10 with 3 sent shows 7/10.
        barrageCountPerDay.text = "[00ABFF]今日剩余次数:[F2EF4B]" + (DataManager.Instance.GetVipLevelDictFloat("DanMuSendCount") - (int)Global.Instance.newPlayer.danMuAttrib.UserSingleDayCount) + "/" + DataManager.Instance.GetVipLevelDictFloat("DanMuSendCount") + "[-]";
        // While the first-send flag is set, children 3 and 4 of specialSendEffect stay hidden.
        // Child 4 holds the normal price label, and that first send is free.
        if (Global.Instance.newPlayer.danMuAttrib._isFirstDanMuDanMu)
        {
            specialSendEffect.transform.GetChild(3).gameObject.SetActive(false);
            specialSendEffect.transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            specialSendEffect.transform.GetChild(3).gameObject.SetActive(true);
            specialSendEffect.transform.GetChild(4).gameObject.SetActive(true);
            specialSendEffect.transform.GetChild(6).gameObject.SetActive(false);
        }
        // Every refresh also rebuilds the current page.
        loadBarrageData();// 刷新选择项
    }
    // 刷新钻石摩卡值
    public void RefreshGoldDiamond()
    {
        goldDiamond.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
        ticket.ShowNumber((int)Global.Instance.newPlayer.vipPoint);
    }
    // 加载弹幕列表
    private void loadBarrageData()
    {
        // 先初始化 把所有的弹幕设为不激活 进行刷新激活
        int cellcount = barrageCellGrid.transform.childCount;
        // Every cell is hidden first, so cells beyond a shorter page stay hidden.
        for (int i = 0; i < cellcount; i++)
        {
            barrageCellGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        // 实际处理页数和页码，实际图内容数目
        int lenIndex = (barrageCurrentPage - 1) * 10;
        // The page starts at index (page - 1) * 10. For example, page 2 starts at entry 10 and
        // shows at most entries 10 to 19.
        int lenLast = Global.Instance.newPlayer.danMuAttrib.listDanMu.Count;
        int index = 0;
        for (int i = lenIndex; i < lenLast; ++i)
        {
            DanMuStateAttrib item = Global.Instance.newPlayer.danMuAttrib.listDanMu[i];
            // The cell index stops at ten, matching the ten pooled cells.
            if (index < 10)
            {
                barrageCellGrid.transform.GetChild(index).gameObject.SetActive(true);
                barrageCellGrid.transform.GetChild(index).transform.localPosition = Vector3.zero;
                // A non-zero danMuId shows the fixed status text and child 2. Otherwise the cell
                // shows the begin time and hides child 2.
                if (item.danMuId != 0)
                {
                    barrageCellGrid.transform.GetChild(index).GetChild(0).GetComponent<UILabel>().text = "已生效";
                    barrageCellGrid.transform.GetChild(index).GetChild(2).gameObject.SetActive(true);
                }
                else
                {
                    barrageCellGrid.transform.GetChild(index).GetChild(0).GetComponent<UILabel>().text = item.beginTime.ToString();
                    barrageCellGrid.transform.GetChild(index).GetChild(2).gameObject.SetActive(false);
                }
                char[] test = item.region.ToCharArray();
                string txt;
                // A region of 14 or more characters is cut to its first 13 plus an ellipsis. For
                // example, 20 characters become 13 characters followed by "...".
                if (test.Length < 14)
                {
                    txt = item.region;
                }
                else
                {
                    txt = item.region.Substring(0, 13) + "...";
                }
                barrageCellGrid.transform.GetChild(index).GetChild(1).GetComponent<UILabel>().text = txt;
                // goldType 0 picks one cell background, and any other value picks the other.
                barrageCellGrid.transform.GetChild(index).GetComponent<UISprite>().spriteName = item.goldType == 0 ? "fish_phb_zhongt_2" : "fish_dm_hj_1";
                barrageCellGrid.transform.GetChild(index).GetChild(3).GetComponent<UILabel>().text = item.strMessage.ToString();
            }
            else
            {
                break;
            }
            index++;
        }
        // After the rebuild the grid is repositioned, the scroll bar and view are reset, and pull
        // detection is re-enabled.
        barrageCellGrid.repositionNow = true;
        barrageScrollBar.value = 0; // 复位滚动条
        barrageScrollView.UpdatePosition();// 更新scrollView位置
        pageChange = true;                           // 用于分页控制
    }
    // 统计字符长度
    private int StatisticalCharacterNumber(string str)
    {
        // Characters above code 127 count as two and all others as one. For example, three ASCII
        // letters plus two Chinese characters give 3 + 4 = 7, which is below the send minimum of
        // 8.
        int len = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] > 127)
            {
                len += 2;
            }
            else
            {
                len++;
            }
        }
        return len;
    }
    // 创建特殊弹幕按钮
    public void CreateGoldBarrageButton()
    {
        int len = StatisticalCharacterNumber (barrageContent.value);
        // Needs at least 8 weighted units, such as eight ASCII characters or four wide ones.
        if (len >= 8)
        {
            if (!CheckTheSensitiveCharacter(barrageContent.value))
            {//特殊弹幕。
                // Type 1 is the special kind and is sent at priceForSpecial. The countdown is then
                // re-read and the input is refilled with a new random sentence.
                NetLogic.Instance.SendAddDanMuRequest(1, barrageContent.value, (int)priceForSpecial);
                ResetTimeRemain();
                ShowBarrageInputValue();
            }
        }
        else
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请至少输入8个字符或4个汉字！", IconType.IT_None, MsgBoardPos.MBP_Middle, MsgBoardBg.MBT_Solid, 2f);
        }
    }
    // 创建普通弹幕按钮
    public void CreateOrdinaryBarrageButton()
    {
        int len = StatisticalCharacterNumber (barrageContent.value);
        if (len >= 8)
        {
            if (!CheckTheSensitiveCharacter(barrageContent.value))
            {
                //普通弹幕。
                if (Global.Instance.newPlayer.danMuAttrib._isFirstDanMuDanMu)
                {
                    // The first normal message goes out at price 0, and the flag is cleared
                    // locally so later sends use priceForNormal.
                    NetLogic.Instance.SendAddDanMuRequest(0, barrageContent.value, 0);
                    Global.Instance.newPlayer.danMuAttrib._isFirstDanMuDanMu = false;
                }
                else
                {
                    NetLogic.Instance.SendAddDanMuRequest(0, barrageContent.value, (int)priceForNormal);
                }
                ResetTimeRemain();
                ShowBarrageInputValue();
            }
        }
        else
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请至少输入8个字符或4个汉字！", IconType.IT_None, MsgBoardPos.MBP_Middle, MsgBoardBg.MBT_Solid, 2f);
        }
    }
    // 查找敏感字符
    public bool CheckTheSensitiveCharacter(string sendDanMuString)
    {
        // Returns true when the filter finds a bad word, after showing a message. Both send
        // methods skip sending on true.
        if (DataManager.Instance._threadTree.HasBadWord(sendDanMuString))
        {
            UI_MessageBoard.Instance.ShowMessageBoard("含有敏感字符！", IconType.IT_None, MsgBoardPos.MBP_Middle, MsgBoardBg.MBT_Solid, 2f);
            return true;
        }
        else
        {
            return false;
        }
    }
    // 弹幕价格变化
    public void BarragePriceChange()
    {
        // Pricing uses the raw character count, not the weighted count used by the send check.
        // Each character beyond ten adds the per-character rate. For example, 15 characters at
        // rate 2 on a base of 20 give 5 * 2 + 20 = 30.
        int length = barrageContent.value.Length;
        if (length > 10)
        {
            priceForNormal = ((length - 10) * args1) + priceForNormalDanMu;
            priceForSpecial = ((length - 10) * args2) + priceForSpecialDanMu;
        }
        else
        {
            priceForNormal = priceForNormalDanMu;
            priceForSpecial = priceForSpecialDanMu;
        }
        // The normal price goes to child 4 of specialSendEffect and the special price to child 4
        // of selectedEffect. Each label and its first child show the same text.
        specialSendEffect.transform.GetChild(4).GetComponent<UILabel>().text = priceForNormal.ToString();
        specialSendEffect.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = priceForNormal.ToString();
        selectedEffect.transform.GetChild(4).GetComponent<UILabel>().text = priceForSpecial.ToString();
        selectedEffect.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = priceForSpecial.ToString();
    }
    // 隐藏其他玩家按钮设置
    public void SelectHiddenButton()
    {
        Color picMin = new Color(124f / 255f, 76f / 255f, 41f / 255f);
        Color picMax = UnityEngine.Color.white;
        // In hidden mode the show toggle becomes clickable and the hide toggle is disabled. False
        // is then passed to DanMuManager.
        barrageShowSelected = false;
        barrageShowToggle.GetComponent<UISprite>().spriteName = "fish_qt_han_2";
        barrageShowToggle.GetComponent<UIButton>().normalSprite = "fish_qt_han_2";
        barrageShowToggle.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
        barrageShowToggle.GetComponent<BoxCollider>().enabled = true;
        barrageShowToggle.GetComponent<UIButton>().enabled = true;
        barrageShowToggle.transform.GetChild(0).GetComponent<UILabel>().color = picMax;
        barrageHideToggle.GetComponent<UISprite>().spriteName = "fish_qt_huanan_2";
        barrageHideToggle.GetComponent<UIButton>().normalSprite = "fish_qt_huanan_2";
        barrageHideToggle.transform.GetChild(0).GetComponent<UILabel>().color = picMin;
        barrageHideToggle.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
        barrageHideToggle.GetComponent<UIButton>().enabled = false;
        barrageHideToggle.GetComponent<BoxCollider>().enabled = false;
        DanMuManager.Instance.DontShowDanMu(barrageShowSelected);
    }
    // 显示其他玩家按钮设置
    public void SelectShowButton()
    {
        Color picMin = new Color(124f / 255f, 76f / 255f, 41f / 255f);
        Color picMax = Color.white;
        // This mirrors SelectHiddenButton. Both sprites are flipped horizontally, the show toggle
        // is disabled, the hide toggle is enabled, and true is passed on.
        barrageShowSelected = true;
        barrageShowToggle.GetComponent<UISprite>().spriteName = "fish_qt_huanan_2";
        barrageShowToggle.GetComponent<UIButton>().normalSprite = "fish_qt_huanan_2";
        barrageShowToggle.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
        barrageShowToggle.transform.GetChild(0).GetComponent<UILabel>().color = picMin;
        barrageShowToggle.GetComponent<UIButton>().enabled = false;
        barrageShowToggle.GetComponent<BoxCollider>().enabled = false;
        barrageHideToggle.GetComponent<UISprite>().spriteName = "fish_qt_han_2";
        barrageHideToggle.GetComponent<UIButton>().normalSprite = "fish_qt_han_2";
        barrageHideToggle.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
        barrageHideToggle.transform.GetChild(0).GetComponent<UILabel>().color = picMax;
        barrageHideToggle.GetComponent<BoxCollider>().enabled = true;
        barrageHideToggle.GetComponent<UIButton>().enabled = true;
        DanMuManager.Instance.DontShowDanMu(barrageShowSelected);
    }
    // 重设倒计时
    private void ResetTimeRemain()
    {
        // The countdown object is visible only while RemainSecond is positive.
        timeRemain = (int)Global.Instance.newPlayer.danMuAttrib.RemainSecond;
        if (timeRemain > 0)
        {
            barrageTimeoutCountdown.gameObject.SetActive(true);
        }
        else
        {
            barrageTimeoutCountdown.gameObject.SetActive(false);
        }
    }
    // 倒计时计数器启动
    IEnumerator TimeoutChecker() // 独立更新计时器，依据更新发送按钮的开启和显示和价格
    {
        while (true)
        {
            // Re-reads the remaining seconds once per second. For example, 3725 seconds formats as
            // 01:02:05.
            timeRemain = (int)Global.Instance.newPlayer.danMuAttrib.RemainSecond;
            if (timeRemain > 0)
            {
                barrageTimeoutCountdown.gameObject.SetActive(true);
                string timeString = TimeSpan.FromSeconds((double)timeRemain).ToString();
                barrageTimeoutCountdown.transform.GetChild(1).GetComponent<UILabel>().text = timeString;
            }
            else
            {
                OnTimeOver();
            }
            // The loop keeps running only while the window's first child is active, and the
            // coroutine ends once it is not.
            if (transform.GetChild(0).gameObject.activeInHierarchy)
            {
                yield return new WaitForSeconds(1);
            }
            else
            {
                yield break;
            }
        }
    }
    // 超时处理
    public void OnTimeOver()
    {
        // Called each second from TimeoutChecker whenever no time remains.
        barrageTimeoutCountdown.gameObject.SetActive(false);
    }

    // 清理奖励对象
    private void ClearAnimation()
    {
        // Unity's Destroy takes effect after the current frame, so childCount stays fixed during
        // the loop and indexing by i reaches every child.
        for (int i = 0; i < rankData._parent.childCount; i++)
        {
            Destroy(rankData._parent.GetChild(i).gameObject);
        }
    }
}
