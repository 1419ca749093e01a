/*
 * Drives a reward-activity screen, a rules popup and a screenshot-sharing popup, each found
 * through a static Instance property that looks up the scene object on first use. UI_Reward builds
 * its 16 reward slots and 20 ranking rows once in Init. Label texts split on '*' at that point
 * become templates that later methods fill with activity data from Global's player record. Each
 * open requests activity data through NetLogic and redraws the recharge progress. Applying for a
 * reward opens a phone-number window whose checked number is sent to the server, and RewardGolds
 * credits the red packet worked out at apply time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//奖励
public partial class UI_Reward : UIWindow
{
    public GameObject    mRewardItem;
    public Transform     mItemGrid;
    public GameObject    mPayPanel;
    public GameObject    mInputWindow;
    public UIInput       mInputPhoneNum;
    public UIInput       mInputPhoneNumAgain;
    public GameObject    mExchangeBtn;
    public GameObject    mBcakGround;
    public GameObject    mRewarderItem;
    public UIScrollView  mScrollView;
    public UIScrollBar   mScrollBar;
    public UIGrid        mRewarderGrid;
    public List<GameObject> mRewarder;
    public Transform     mRewardTitle;
    public UIProgressBar mProBar;
    public UIProgressBar mProBar2;
    public UILabel       mLabel_active;
    public UILabel       mLabel_active2;
    public UILabel       mLabel_progress2;
    public UILabel       mLabel_reward;
    public UILabel       mLabel_goldCount;
    public UILabel       mLabel_time;
    public UILabel       mLabel_phoneNum;
    public UILabel       mLabel_hbValue;
    public UITexture     mBgTexture;
    public List<GameObject> mRewards = new List<GameObject>();
    
    /// <summary>
    /// Cached by Instance; stays null until the first FindObjectOfType call finds a UI_Reward in
    /// the scene.
    /// </summary>
    private static UI_Reward instance;
    private string[] messageLable;//活动文字
    private string[] messageRewardNum;//奖励数量
	private string messageReward1;//奖励文字
    private int mRewardGolds;
    private int mRedpacketValue;
    /// <summary>
    /// Starts at -1 so no real recharge amount matches it before OnRechargeChange has run.
    /// </summary>
    private int mRecharges = -1;
    /// <summary>
    /// Number of ranking rows made by InitRewarderList and the most records ShowRewarderList can
    /// show.
    /// </summary>
    private int maxRewarder = 20;


    public static UI_Reward Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UI_Reward>();
            }
            return instance;
        }
    }


    public void Init()
    {
        // The designer text is used as a template: GetActiveInfo needs at least four '*'-separated
        // parts here and OnRechargeChange needs three in mLabel_progress2. A short template is
        // only logged, so later indexing can still fail.
        messageLable = mLabel_active.text.Split('*');
        messageRewardNum = mLabel_progress2.text.Split('*');
        // Kept before GetActiveInfo overwrites mLabel_reward, so each refresh starts again from
        // the original prefix.
        messageReward1 = mLabel_reward.text;
                
        if (messageLable.Length < 4 || messageRewardNum.Length < 3)
        {
            Debug.LogError("The lable.text was wrong !");
        }
        mRewards.Clear();
        // Sixteen slots, numbered 1 to 16 through the first grandchild label; UpdataRewardUI and
        // UnlockStar index them by position.
        for (int j = 0; j < 16; j++)
        {
            GameObject todayReward = Instantiate(mRewardItem) as GameObject;
            todayReward.transform.parent = mItemGrid;
            todayReward.SetActive(true);
            todayReward.transform.localPosition = Vector3.zero;
            todayReward.transform.localScale = Vector3.one;

            todayReward.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = (j + 1).ToString();
            mRewards.Add(todayReward);
        }
		mItemGrid.GetComponent<UIGrid>().Reposition();
        
        InitRewarderList();
    }

    /// <summary>
    /// Set to false after the first OnOpen, so the grid cell size is only worked out once.
    /// </summary>
    bool m_repositiongrid = true;

    public override void OnOpen(string oldUI)
    {
        base.OnOpen(oldUI);

        if (m_repositiongrid)
        {
            // Each cell is a quarter of the background texture, e.g. a 800x600 texture gives
            // 200x150 cells.
            mItemGrid.GetComponent<UIGrid>().cellWidth = mBgTexture.width / 4;
            mItemGrid.GetComponent<UIGrid>().cellHeight = mBgTexture.height / 4;
            mItemGrid.GetComponent<UIGrid>().Reposition();
            m_repositiongrid = false;
        }

        NetLogic.Instance.SendGetActivityDataRequest();

        OnRechargeChange();
        
        UI_Main.Instance.ShowRedPoint(2, false);
    }

    //每天领取奖励后，刷新界面
    public void UpdataRewardUI()
    {
        // One entry per slot: 0 means empty, 1 and above are counts. mRewards must hold at least
        // as many entries as this array.
        int[] starArr = Global.Instance.newPlayer.bottleAttrib.RewardOneStar;

        int starNums = 0;
        for (int i = 0; i < starArr.Length; i++)
        {
            // Children 0 to 2 are alternative state images and child 3 is the count label; all
            // three images are cleared so only one shows after the branch below.
            mRewards[i].transform.GetChild(0).gameObject.SetActive(false);
            mRewards[i].transform.GetChild(1).gameObject.SetActive(false);
            mRewards[i].transform.GetChild(2).gameObject.SetActive(false);

            // More than one star uses image 2, exactly one uses image 1, and zero uses image 0
            // with the count hidden.
            if (starArr[i] > 1)
            {
                mRewards[i].transform.GetChild(2).gameObject.SetActive(true);
                mRewards[i].transform.GetChild(3).gameObject.SetActive(true);
                mRewards[i].transform.GetChild(3).GetComponent<UILabel>().text = starArr[i].ToString();
            }
            else if (starArr[i] == 1)
            {
                mRewards[i].transform.GetChild(1).gameObject.SetActive(true);
                mRewards[i].transform.GetChild(3).gameObject.SetActive(true);
                mRewards[i].transform.GetChild(3).GetComponent<UILabel>().text = starArr[i].ToString();
            }
            else
            {
                mRewards[i].transform.GetChild(0).gameObject.SetActive(true);
                mRewards[i].transform.GetChild(3).gameObject.SetActive(false);
                mRewards[i].transform.GetChild(3).GetComponent<UILabel>().text = starArr[i].ToString();
            }
            // Running total gives the same value that GetStarsNum returns.
            starNums = starNums + starArr[i];
        }

        activeExchangeBtn(Global.Instance.newPlayer.bottleAttrib.mIsExchange);
        mLabel_goldCount.text = starNums.ToString();

        GetActiveInfo();

        OnRechargeChange();
    }

	//抽奖改成充值
	public void OnRechargeChange ()
	{
		UILabel payLabel = mPayPanel.transform.GetChild(0).GetComponent<UILabel>();
		// Replace only acts while a '*' remains, so after the first call the label keeps the
		// amount written then.
		payLabel.text = payLabel.text.Replace ("*", NetLogic.Instance.mDrawChargeMony.ToString());
		mRecharges = (int)Global.Instance.newPlayer.rechargeDiamond;
        // The pay panel shows only while the player's recharge is below mDrawChargeMony.
        mPayPanel.SetActive(mRecharges >= NetLogic.Instance.mDrawChargeMony ? false : true);

        // currentData is the level reached by this recharge and nextData the level after it; level
        // 50 supplies the cap for both the recharge and the day totals.
        BottleAttribData currentData = DataManager.Instance.GetBottleAttbByRecharge(mRecharges);
        BottleAttribData nextData = DataManager.Instance.GetBottleAttribute((currentData._number + 1));
        int maxNum = (DataManager.Instance.GetBottleAttribute(50))._recharge;
        int maxCountNum = (DataManager.Instance.GetBottleAttribute(50)).mContinuousDays;

        if (mRecharges < maxNum)
        {
            // Fills the three template parts with the recharge still needed and the extra days it
            // brings, e.g. recharge 30 against a next level of 50 gives 20.
            string lablePro2 = messageRewardNum[0] + (nextData._recharge - mRecharges) + messageRewardNum[1] + (nextData.mContinuousDays - currentData.mContinuousDays) + messageRewardNum[2];
            mLabel_progress2.text = lablePro2;
            // mProBar shows days already earned and mProBar2 the days at the next level, both as
            // fractions of the level-50 days.
            mProBar.value = (float)currentData.mContinuousDays / (float)maxCountNum;
            mProBar2.value = (float)nextData.mContinuousDays / (float)maxCountNum;
            mProBar.transform.GetChild(2).GetComponent<UILabel>().text = currentData.mContinuousDays + "/" + maxCountNum;
        }
        else
        {
            // At or above the level-50 recharge both bars are full and the count shows max/max.
            mLabel_progress2.text = "[0A3260]幸运值已满！[-]";
            mProBar.value = 1;
            mProBar2.value = 1;
            mProBar.transform.GetChild(2).GetComponent<UILabel>().text = maxCountNum + "/" + maxCountNum;
        }
    }

	//获取活动信息
	public void GetActiveInfo()
	{
        BottleAttrib data = Global.Instance.newPlayer.bottleAttrib;
		// Status 0 means no activity: the name and time fields get "无" and the rewards and titles
		// are left as they were.
		if (data.mActivityStatus == 0) {
						
			mLabel_active.text = 
				messageLable [0] + "无" + 
				messageLable [1] + "无" + 
				messageLable [2];
			
			mLabel_active2.text = "[FF0000]无[-]";
			return;
		}
		
		// Template parts 0 to 3 wrap the activity name, start time and end time in that order.
		string labelStr = messageLable [0] + data.ActivityName;
		labelStr += 
			messageLable [1] + 
			data.BeginTime.ToString ("yyyy年M月d日H时");
		
		labelStr += 
			messageLable [2] + 
			data.EndTime.ToString ("yyyy年M月d日H时") + 
			messageLable [3];
		
		mLabel_active.text = labelStr;
		mLabel_time.text = "活动时间：" + data.BeginTime.ToString ("yyyy/M/d") + "~" + data.EndTime.ToString ("yyyy/M/d");

        mRewardTitle.GetChild(0).GetComponent<UILabel>().text = "[0A3260]一等奖[-]\n[FF0000]" + data.mRewardFirst + "[-]";
        mRewardTitle.GetChild(1).GetComponent<UILabel>().text = "[0A3260]二等奖[-]\n[FF0000]" + data.mRewardSecond + "[-]";
        mRewardTitle.GetChild(2).GetComponent<UILabel>().text = "[0A3260]三等奖[-]\n[FF0000]" + data.mRewardThird + "[-]";

        // The combined reward text is used if any of the three prizes is non-empty; otherwise a
        // generic phrase follows the saved prefix.
        if (data.mRewardFirst.Length > 0 || data.mRewardSecond.Length > 0 || data.mRewardThird.Length > 0)
        {
            mLabel_reward.text = messageReward1 + string.Format("{0}、{1}、{2}", data.mRewardFirst, data.mRewardSecond, data.mRewardThird);
        }
        else
        {
            mLabel_reward.text = messageReward1 + "相应奖励";
        }

        // mIsRecharge 0 shows GoldValue as money with two decimals plus mOnceRecharge; otherwise
        // GoldValue is a count of the item named by PicName.
        if (data.mIsRecharge == 0)
			mLabel_active2.text = string.Format ("[FF0000]{0}元+额外{1}元[-]", data.GoldValue.ToString ("f2"), Global.Instance.newPlayer.bottleAttrib.mOnceRecharge);
		else
			mLabel_active2.text = string.Format ("[FF0000]{0}个[-][3030FF]{1}[-]", data.GoldValue, data.PicName);
		
	}

	
	/// <summary>
	/// 显示提示文字
	/// </summary>
	public void ShowTip()
	{
		string txt = string.Empty;
		
        BottleAttrib data = Global.Instance.newPlayer.bottleAttrib;
		// The message board is posted only from the mIsRecharge 0 branch, with the money value
		// shown to two decimals.
		if (data.mIsRecharge == 0) {
			txt = data.GoldValue.ToString ("f2") + "元 [8080FF]" + data.PicName + "[-]";
			UI_MessageBoard.Instance.ShowMessageBoard ("累积" + txt, IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 2, 0, true);
		} else
            txt = data.GoldValue + "个 [8080FF]" + data.PicName + "[-]";
	}
	
	//兑换按钮
	void activeExchangeBtn(bool isActive)
	{
		mExchangeBtn.GetComponent<UIButton>().isEnabled = isActive;
        // Enabled text uses the brown 108/52/32 out of 255; disabled text uses a flat dark grey.
        Color colorActive = new Color(108f / 255f, 52f / 255f, 32f / 255f);
        Color colorUnActive = new Color(0.25f, 0.25f, 0.25f);
        mExchangeBtn.transform.GetChild(1).GetComponent<UILabel>().color = isActive ? colorActive : colorUnActive;
	}

	//点亮星亮
	public void UnlockStar(int index)
	{
        // index is 1-based: 1 maps to mRewards[0]. Zero, negative or values past the slot count
        // are ignored.
        if (index <= 0 || index > mRewards.Count)
            return;

		mRewards[index - 1].transform.GetChild(0).gameObject.SetActive(true);
		mRewards[index - 1].transform.GetChild(2).gameObject.SetActive(true);
	}
	
	//得到获得宝箱数量
	public int  GetStarsNum()
	{
        int[] starArr = Global.Instance.newPlayer.bottleAttrib.RewardOneStar;
		
		int starNums = 0;
		for (int i=0;i< starArr.Length;i++)
		{
			starNums = starNums + starArr[i];
		}
		return starNums;
	}
	
	//申请领取奖励
	public void OnApplyReward()
	{
        mInputWindow.SetActive(true);

        BottleAttrib data = Global.Instance.newPlayer.bottleAttrib;
		// The float sum is truncated to int, then integer division and multiplication by 10 round
		// it down to a multiple of ten, e.g. 37.5 + 5 = 42.5 gives 42 and then 40.
		mRewardGolds = (int)((float)data.GoldValue + (float)Global.Instance.newPlayer.bottleAttrib.mOnceRecharge) / 10 * 10;
        // The red packet value is what that rounding leaves over, multiplied by mRewardRatio.
        mRedpacketValue = (int)(((float)data.GoldValue + (float)data.mOnceRecharge - mRewardGolds) * DataManager.Instance.bottleControl.mRewardRatio);
        mLabel_phoneNum.text = "￥" + mRewardGolds + "元";
        mLabel_hbValue.text = mRedpacketValue.ToString();
	}
	
	
	//输入手机号码
	public void OnInputNumberOk()
	{
        // Both entries must match exactly before the length check runs; a mismatch stops the
        // request.
        if (mInputPhoneNum.value != mInputPhoneNumAgain.value)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("两次输入的手机号不同，请重新输入！", IconType.IT_None, 2.0f, 0, true);
            return;
        }

        // Only the length is checked, and it must be exactly 11 characters.
        if (mInputPhoneNum.value.Length != 11)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请输入合法的手机号！", IconType.IT_None, 2.0f, 0, true);
            return;
        }

		NetLogic.Instance.SendGetActivityRewardRequest(mInputPhoneNum.value);		
	}
	
	//给手机号红包奖励
	public void RewardGolds()
	{
        // mRedpacketValue is cleared after crediting, so a second call adds nothing until
        // OnApplyReward works it out again.
        Global.Instance.newPlayer.gold += mRedpacketValue;
        mRedpacketValue = 0;
        UI_Main.Instance.RefreshGoldCount();
	}
	
	//关闭申请窗口
	public void CloseInputWindow()
	{
        mInputWindow.SetActive(false);
	}

    #region 奖励排行榜
    //初始化奖励列表
    public void InitRewarderList()
    {
        // Clearing only empties the list; rows are named by index and parented to the grid, and
        // stay as the prefab made them until ShowRewarderList activates them.
        mRewarder.Clear();
        for (int j = 0; j < maxRewarder; j++)
        {
            GameObject star = Instantiate(mRewarderItem) as GameObject;
            star.name = j.ToString();
            star.transform.parent = mRewarderGrid.transform;
            star.transform.localPosition = Vector3.zero;
            star.transform.localScale = Vector3.one;

            mRewarder.Add(star);
        }
    }

    public void ShowRewarderList()
    {
        BottleAttrib acd = Global.Instance.newPlayer.bottleAttrib;
        int index = 0;
        // Records fill rows in list order, and anything past maxRewarder is dropped.
        foreach (RedPacketUserItem record in acd.m_listRedPacketItem)
        {
            if (index >= maxRewarder)
                break;

            GameObject tempRewarder = mRewarder[index];
            tempRewarder.SetActive(true);

            Transform info = tempRewarder.transform.GetChild(0);
            info.GetChild(0).GetComponent<UILabel>().text = (index + 1).ToString();

            // Only ranks 1 to 3 get the medal sprite, named with the rank as a suffix.
            info.GetChild(0).GetChild(0).gameObject.SetActive(index + 1 <= 3);
            if (index + 1 <= 3)
            {
                info.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "fish_phb_wg1_" + (index + 1);
            }

            // The VIP badge shows only when the recharge value maps to a level above zero.
            int vipLevel = DataManager.Instance.GetVipLevel(record.RechargeValue);
            if (vipLevel > 0)
            {
                info.GetChild(1).gameObject.SetActive(true);
                info.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + vipLevel;
            }
            else
            {
                info.GetChild(1).gameObject.SetActive(false);
            }

            info.GetChild(2).GetComponent<UILabel>().text = record.tel;
            info.GetChild(3).GetComponent<UILabel>().text = record.act_rev + "/" + record.exchange;
            // Defaults to the money amount with two decimals plus PicName; a non-empty prize_value
            // replaces it.
            info.GetChild(4).GetComponent<UILabel>().text = "￥" + record.RewardMoney.ToString("f2") + acd.PicName;
            if (record.prize_value != null && record.prize_value.Length > 0)
            {
                info.GetChild(4).GetComponent<UILabel>().text = record.prize_value;
            }

            // The current player's own row gets a different background sprite.
            if (record.UserId == (int)Global.Instance.newPlayer.accountId)
            {
                tempRewarder.GetComponent<UISprite>().spriteName = "fish_dm_hj_1";
            }
            else
            {
                tempRewarder.GetComponent<UISprite>().spriteName = "fish_phb_zhongt_2";
            }

            index++;

        }

        mBcakGround.SetActive(true);
        // Repositioning before updating the scroll view lets the scrollbars match the new content,
        // and value 0 then moves the list to its top.
        mRewarderGrid.Reposition();
        mScrollView.UpdatePosition();
        mScrollView.UpdateScrollbars();
        mScrollBar.value = 0;
    }

    public void HideRewardList()
    {
        mBcakGround.SetActive(false);
    }

    #endregion


    //规则按钮
    public void RulesButton()
    {
        UI_Rules.Instance.ShowOpenWindow("reward");
    }
	
	/// <summary>
	/// 截图分享
	/// </summary>
	public void ScreenshotsToShare ()
	{
        UI_Main.Instance.ShowScreenshotUI();
	}
	
    public void OnRecharge()
    {
        // Players below the draw threshold get the lucky-reward box; others get the recommended
        // gold purchase box.
        if ((int)Global.Instance.newPlayer.rechargeDiamond < NetLogic.Instance.mDrawChargeMony)
        {          
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_LuckyRewardBox, "::FirstunlockRewardActivity");
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyGoldBox, ":充值赢大奖!:unlockRewardActivity");
        }
    }
}
    


//----------------------------------------------------------------
//规则界面
public partial class UI_Rules : MonoBehaviour
{
    public UIPlayTween mWindow;
    public GameObject mBackGround;
    public UIScrollView mScrollView;
    public UIScrollBar mScrollBar;
    public bool isOpen = false;
    public UILabel mLabelRuies;



    private static UI_Rules instance;


    /// <summary>
    /// Found lazily in the same way as UI_Reward.Instance.
    /// </summary>
    public static UI_Rules Instance
    {
        get
        {
            if (instance == null)
            { instance = FindObjectOfType<UI_Rules>(); }
            return instance;
        }
    }


    /// <summary>
    /// The window is opened before the text is set; the text is looked up in DataManager by
    /// keyName, e.g. "reward" from UI_Reward.RulesButton.
    /// </summary>
    public void ShowOpenWindow(string keyName)
    {
        Onpen();
        mLabelRuies.text = DataManager.Instance.GetRulesDataValues(keyName);
    }

    //打开界面
    void Onpen()
    {
        // isOpen only records state for other code; nothing here reads it.
        isOpen = true;
        mWindow.gameObject.SetActive(true);

        mBackGround.SetActive(true);

        mWindow.Play(true);

        RefreshScrollBar();
    }

    //关闭界面
    public void Close()
    {
        isOpen = false;
        mWindow.Play(true);
        mBackGround.SetActive(false);
    }
    //刷新滚动条至顶端
    void RefreshScrollBar()
    {
        // Resets the rules text to the top each time the window opens.
        if (mScrollBar.value > 0)
        {
            mScrollBar.value = 0;
        }
    }
}


//------------------------------------------------------
//分享界面
public partial class UI_ScreenshotShare : UIWindow
{
    public UIPlayTween mWindow;
    public GameObject mBtnTxShare;
    public UILabel mPlayerId;
    public UITexture mShareImage;
    private static UI_ScreenshotShare instance;
    private int mWidth;
    private int mHeight;
    private string shareContent;
    Texture2D mShotTexture;
    public static UI_ScreenshotShare Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<UI_ScreenshotShare>();
            return instance;
        }
    }

    /// <summary>
    /// Share text comes from the global variable DefaultShareContent; on the QH360 platform the
    /// mBtnTxShare button is hidden.
    /// </summary>
    public void Init()
    {
        shareContent = DataManager.Instance.GetGlobalVarString("DefaultShareContent");
        if (Global.Instance.mPlatformType == ThirdPlatformType.Platform_QH360)
        {
            mBtnTxShare.SetActive(false);
        }
    }

    // 分享到微信朋友圈
    public void OpenTecentWX()
    {
        Platform.Instance.CallWXShare(shareContent);
    }


    public void OpenTecentWB()
    {

    }


    public void OpenSinaWB()
    {
        Platform.Instance.CallSinaWBShare(shareContent);
    }




    public override void OnOpen(string oldUI)
    {
        // Shows the account id and region name in red markup before the base open and the window
        // tween.
        mPlayerId.text = "用户ID:[FF0000]" + Global.Instance.newPlayer.accountId.ToString() + "[-]  所在大区:[FF0000]" + Global.Instance.newPlayer.curRegionName + "[-]";
        base.OnOpen(null);

        mWindow.Play(true);
    }

    /// <summary>
    /// 截图,然后分享
    /// </summary>
    /// <returns></returns>
    public IEnumerator ScreenshotShare()
    {
        // The mark is shown before capture and hidden after, so it appears in the screenshot but
        // not afterwards.
        UI_Main.Instance.ShowScreenshotMark(true);

        // ReadPixels needs a finished frame; two end-of-frame waits let the mark be drawn first.
        yield return new WaitForEndOfFrame();
        
        yield return new WaitForEndOfFrame();

        // The zero and one factors make the area the whole screen.
        Rect _rect = new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width * 1f, Screen.height * 1f); //获取图片区域
        // RGB24 with no mipmaps; the texture is kept in mShotTexture for Reset to save.
        mShotTexture = new Texture2D((int)_rect.width, (int)_rect.height, TextureFormat.RGB24, false);
        mShotTexture.ReadPixels(_rect, 0, 0);
        mShotTexture.Apply();
        
        UI_Main.Instance.ShowScreenshotMark(false);
        mShareImage.mainTexture = mShotTexture;
    }



    /// <summary>
    /// Writes to the same Screenshot.png under persistentDataPath each time, replacing any earlier
    /// file, and creates the folder first if it is missing.
    /// </summary>
    void SaveToPng(Texture2D _texture)
    {
        string _path = Application.persistentDataPath;
        //判断文件夹是否存在  
        if (!Directory.Exists(_path + "/Screenshot"))
        {
            Directory.CreateDirectory(_path + "/Screenshot");    //创建文件夹    
        }
        byte[] data = _texture.EncodeToPNG();
        string _name = _path + "/Screenshot/Screenshot.png";
        File.WriteAllBytes(_name, data); //写入字节
    }


    /// <summary>
    /// Uses the texture from the last ScreenshotShare, so that coroutine must have finished before
    /// this is called.
    /// </summary>
    public void Reset()
    {
        mWindow.isBackAndDestory = true;
        SaveToPng(mShotTexture);
    }
}
