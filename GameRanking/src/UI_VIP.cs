/*
 * Drives the VIP window: it builds one selectable item per VIP level, shows the benefits and price
 * of a chosen level, and sells upgrades. Init must run first, because it splits labelTip's
 * design-time text and creates the level items that ChooseVIPLevel indexes by level - 1. Every
 * price is the rechargeNumber gap between the target level and the cached nowVipLevel, and
 * ifOutOfPayMax sends large gaps to a recharge prompt instead of a direct payment. A successful
 * payment returns through BuyVipCallBack, which grants the gold and diamond gap and hands
 * OnRechargeChange to the success message box to refresh the cache and markers.
 */
using UnityEngine;


using System.Collections.Generic;

public class UI_VIP : UIWindow
{
    private static UI_VIP uiVIP;
    public static UI_VIP Instance
    {
        get
        {
            if (uiVIP == null)
            {
                uiVIP = FindObjectOfType<UI_VIP>();
            }
            return uiVIP;
        }
    }

    /// <summary>
    /// Cached VIP level; OnRechargeChange and OnOtherUIRecharge compare it with MainLogic's level
    /// to detect an upgrade, and all price gaps are measured from it.
    /// </summary>
    int nowVipLevel;
    int choosedVipLevel = 1;

    public UIGrid vipLevelGrid;
    public GameObject vipLevelObj;

    /// <summary>
    /// Segments of labelTip's original text split on '*'. ChooseVIPLevel rebuilds the tip as
    /// segment 0, the missing amount, segment 1 and the level, overwriting labelTip.text, so
    /// splitting again after that would read the generated text.
    /// </summary>
    string[] rechargeTip;

    public UIScrollView scrollView;
    public UIScrollBar scrollBar;
    public UIProgressBar VipProgressBar;
    public GameObject btnBuy;
    public UILabel labelTip;
    public UILabel labelPages;
    public UILabel labelGap;
    /// <summary>
    /// Index i holds the item for level i + 1; each item's child 0 is the level icon, child 1 the
    /// selection marker and child 2 the current-level marker.
    /// </summary>
    public List<GameObject> vipLevelList = new List<GameObject>();
    public void Init()
    {
        rechargeTip = labelTip.text.Split(new[] { '*' });
        if (rechargeTip.Length < 2)
        {
            Debug.LogError("The RechargeTip was wrong!");
        }

        vipLevelList.Clear();
        for (int i = 1; i <= DataManager.Instance.maxVipLevel; i++ )
        {
            GameObject vip = Instantiate(vipLevelObj) as GameObject;
            vip.transform.parent = vipLevelGrid.transform;
            vip.transform.localScale = Vector3.one;
            vip.SetActive(true);
            // Each item is named with its level number so OnChooseVIPLevel can recover the level
            // with int.Parse.
            vip.name = i.ToString();
            vip.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + i;
            vipLevelList.Add(vip);
        }

        vipLevelGrid.Reposition();
        nowVipLevel = MainLogic.instance.GetPlayerVipLevel();
    }

    public override void OnOpen(string param)
    {
        base.OnOpen(param);
        OnRechargeChange();
        // OnRechargeChange runs first so that nowVipLevel is current before the next level is
        // chosen.
        ChooseNextVipLevel();
        btnBuy.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
    }


    public void OnChooseVIPLevel(GameObject pClick)
    {
        ChooseVIPLevel(int.Parse( pClick.name));
    }

    /// <summary>
    /// Levels are 1-based and must lie between 1 and vipLevelList.Count for the vipLevelList[level
    /// - 1] lookup below.
    /// </summary>
    public void ChooseVIPLevel( int level)
    {
        if(level > vipLevelList.Count)
        {
            Debug.LogError("No such VIP level of" + level);
        }

        choosedVipLevel = level;
        foreach (GameObject gItem in vipLevelList)
        {
            gItem.transform.GetChild(1).gameObject.SetActive(false);
        }
        nowVipLevel = MainLogic.instance.GetPlayerVipLevel();
        vipLevelList[level - 1].transform.GetChild(1).gameObject.SetActive(true);

        VipLevelData vipLevelData = DataManager.Instance.GetVipLevelData(level);

        VipLevelData nowVipLevelData = DataManager.Instance.GetVipLevelData(nowVipLevel);

        labelPages.text = getVipInfo(level);
        scrollView.UpdatePosition();
        scrollView.UpdateScrollbars();

        scrollBar.value = 0.0f;

        // Example: a target rechargeNumber of 100 against a current 30 shows a 70 gap on the label
        // and button; with rechargeDiamond at 45, the tip asks for 55 more and the bar shows 45 /
        // 100 = 0.45. The tip and bar measure against rechargeDiamond, while the gap measures
        // against the current level's threshold.
        if (level > nowVipLevel)
        {

            labelGap.text = "VIP" + level + " ￥" + (vipLevelData.rechargeNumber - nowVipLevelData.rechargeNumber) + "元";
            labelTip.gameObject.SetActive(true);
            labelTip.text = rechargeTip[0] + (vipLevelData.rechargeNumber - (int)Global.Instance.newPlayer.rechargeDiamond) + rechargeTip[1] + level;
            VipProgressBar.value = ((int)Global.Instance.newPlayer.rechargeDiamond / (float)vipLevelData.rechargeNumber);

            btnBuy.GetComponent<UIButton>().isEnabled = true;
            if(ifOutOfPayMax(vipLevelData.rechargeNumber - nowVipLevelData.rechargeNumber))
            {
                btnBuy.transform.GetChild(0).GetComponent<UILabel>().text = "我要充值";
            }
            else
            {
                btnBuy.transform.GetChild(0).GetComponent<UILabel>().text = "直接购买VIP" + level;
            }
            btnBuy.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            labelGap.text = "已获得VIP" + level;
            labelTip.gameObject.SetActive(false);

            VipProgressBar.value = 1;
            btnBuy.GetComponent<UIButton>().isEnabled = false;
            btnBuy.transform.GetChild(0).GetComponent<UILabel>().text = "已获得";
            btnBuy.transform.GetChild(1).gameObject.SetActive(true);
        }//if-else
    }

    /// <summary>
    /// Selects the level after the player's, so 0 gives 1, and stays on the last level when the
    /// player already holds maxVipLevel.
    /// </summary>
    void ChooseNextVipLevel()
    {
        int pNowVIPLevel = MainLogic.instance.GetPlayerVipLevel();
        if (pNowVIPLevel == DataManager.Instance.maxVipLevel)
        {
            ChooseVIPLevel(pNowVIPLevel);
        }
        else
        {
            ChooseVIPLevel(pNowVIPLevel + 1);
        }
    }

    public void OnBuyVIP()
    {
        VipLevelData vipLevelData = DataManager.Instance.GetVipLevelData(choosedVipLevel);
        VipLevelData nowVipLevel = DataManager.Instance.GetVipLevelData(this.nowVipLevel);

        if(ifOutOfPayMax(vipLevelData.rechargeNumber - nowVipLevel.rechargeNumber))
        {
            // The recharge prompt's amount is the platform limit converted to diamonds plus the
            // diamonds already held: a limit of 50, with GetOneYuanDiamondExpense() returning 10
            // and 20 diamonds held, gives 520. The message box parameter packs this amount with
            // two colon-separated fields.
            int needDiamond = Platform.maxExcludePayValue * DataManager.Instance.GetOneYuanDiamondExpense() + (int)Global.Instance.newPlayer.diamondNum;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, needDiamond + ":充值VIP:VIP");
        }
        else
        {
            // The product id is "V" plus the chosen level, such as "V3", and BuyVipCallBack parses
            // it back to decide what to grant.
            PayManager.Instance.PayRequest(vipLevelData.rechargeNumber - nowVipLevel.rechargeNumber, BuyVipCallBack, "V" + choosedVipLevel, "VIP");
        }    
    }

    public void BuyVipCallBack(int flag, float Price, string productID)
    {
        if(flag == 0)
        {
            int buyVipID = 0;
            try
            {
                // Substring(1) drops the leading "V"; on a malformed id the level falls back to
                // nowVipLevel, which makes both grants below zero.
                buyVipID  = int.Parse(productID.Substring(1));
            }
            catch(System.Exception ex)
            {
                Debug.LogError("Exception BuyVipCallBack:" + ex);
                buyVipID = nowVipLevel;
            }
            Debug.Log("当前Vip等级:" + nowVipLevel + "\n目标Vip等级:" + buyVipID);
            VipLevelData vipLevelDataToBuy = DataManager.Instance.GetVipLevelData(buyVipID);

            VipLevelData nowVipLevelData = DataManager.Instance.GetVipLevelData(nowVipLevel);

            // Only the difference between the bought level's presents and those of the cached
            // nowVipLevel is granted, since MainLogic.UpdateVip has not run yet; 5000 against 1000
            // adds 4000.
            Global.Instance.newPlayer.gold += (vipLevelDataToBuy.presentGolds - nowVipLevelData.presentGolds);
            Global.Instance.newPlayer.diamondNum += (vipLevelDataToBuy.presentDiamond - nowVipLevelData.presentDiamond);

            UI_Main.Instance.RefreshGoldCount();
            UI_Main.Instance.RefreshDiamondCount();

            MainLogic.instance.UpdateVip();

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "购买成功！",OnRechargeChange);

            MainLogic.Save();
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "购买失败,如果已扣款,请点击商城里的补单按钮！");
        }
    }

    public void OnRechargeChange()
    {
        int curVipLevel = MainLogic.instance.GetPlayerVipLevel();

        // An upgrade is detected only when MainLogic reports a level above the cache; the
        // vipTakeGolds reset, the gold effect at screen centre and the level news then happen once
        // per rise.
        if (curVipLevel > 0 && curVipLevel > nowVipLevel)
        {
            nowVipLevel = curVipLevel;
            Global.Instance.newPlayer.vipTakeGolds = 0;
            ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, MainLogic.instance.PointScreenToUI((Vector2)new Vector2(Screen.width * 0.5f, Screen.height * 0.5f)), 1f);
            UI_News.Instance.ShowVipLevelNews(curVipLevel);
        }

        // Level 0 skips the marker update, which would otherwise index vipLevelList[-1].
        if (curVipLevel > 0 && UIManager.instance._mainView == UIViewType.UI_VIP)
        {
            ChooseVIPLevel(curVipLevel);

            foreach (GameObject gItem in vipLevelList)
            {
                gItem.transform.GetChild(2).gameObject.SetActive(false);
            }
            vipLevelList[curVipLevel - 1].transform.GetChild(2).gameObject.SetActive(true);
        }//if
    }

    /// <summary>
    /// Handles an upgrade the same way as OnRechargeChange but without the gold effect, and keeps
    /// the player's current selection instead of jumping to the current level.
    /// </summary>
    public void OnOtherUIRecharge()
    {
        int curVipLevel = MainLogic.instance.GetPlayerVipLevel();

        if (curVipLevel > 0 && curVipLevel > nowVipLevel)
        {
            nowVipLevel = curVipLevel;
            Global.Instance.newPlayer.vipTakeGolds = 0;
            UI_News.Instance.ShowVipLevelNews(curVipLevel);
        }

        if (UIManager.instance._mainView == UIViewType.UI_VIP)
        {
            ChooseVIPLevel(choosedVipLevel);
            if(curVipLevel > 0)
            {
                foreach (GameObject gItem in vipLevelList)
                {
                    gItem.transform.GetChild(2).gameObject.SetActive(false);
                }
                vipLevelList[curVipLevel - 1].transform.GetChild(2).gameObject.SetActive(true);
            }
        }//if
    }

    /// <summary>
    /// Builds the benefit text one line at a time. Gift amounts appear only for a higher level that
    /// can be bought directly, and other lines appear only when their threshold or multiplier
    /// applies.
    /// </summary>
    private string getVipInfo(int level)
    {
        string info = string.Empty;
        VipLevelData vipLevelData = DataManager.Instance.GetVipLevelData(level);

        VipLevelData nowVipLevelData = DataManager.Instance.GetVipLevelData(nowVipLevel);

            if (level > nowVipLevel && !ifOutOfPayMax(vipLevelData.rechargeNumber - nowVipLevelData.rechargeNumber))
            {
                 info += string.Format(DataManager.Instance.GetStringFormat("vip_SendGolds"), vipLevelData.presentGolds - nowVipLevelData.presentGolds);
                info += "\n";
                info += string.Format(DataManager.Instance.GetStringFormat("vip_SendDiamond"), vipLevelData.presentDiamond - nowVipLevelData.presentDiamond);
                info += "\n";
            }
            if (vipLevelData.rechargeNumber >= NetLogic.Instance.RankListMin)
            {
                info += DataManager.Instance.GetStringFormat("vip_UnlockPieces") + "\n";
            }

            BottleAttribData bottleAttrib = DataManager.Instance.GetBottleAttbByRecharge(vipLevelData.rechargeNumber);
            if (bottleAttrib.sendDropLuckyValue > 0)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_UpBottleLuckyValue"), bottleAttrib.sendDropLuckyValue);
                info += "\n";
            }
            if (vipLevelData.rechargeNumber >= SubmarineManager.Instance.GetCurSubmarineData().mBuyExpense)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_UnlockSubmarine"), SubmarineManager.Instance.GetCurSubmarineData().Name );
                info += "\n";
            }
            // A multiplier of exactly 1 means no bonus and is omitted; others print as
            // percentages, so 1.2 prints as 120.
            if (DataManager.Instance.GetVipLevelDictFloat("CatchFishAccumulatePoints", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_CatchFishAccumulatePoints"), DataManager.Instance.GetVipLevelDictFloat("CatchFishAccumulatePoints", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("BigFishAccumulatePoints", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_BigFishAccumulatePoints"), DataManager.Instance.GetVipLevelDictFloat("BigFishAccumulatePoints", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("FireFishAccumulatePoints", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_FireFishAccumulatePoints"), DataManager.Instance.GetVipLevelDictFloat("FireFishAccumulatePoints", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_RechargeAdd"), DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("DanMuSendCount", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_DanMuSendCount"), DataManager.Instance.GetVipLevelDictFloat("DanMuSendCount", level));
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("FishExtGoldAdd", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_FishExtGoldAdd"), DataManager.Instance.GetVipLevelDictFloat("FishExtGoldAdd", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("FishExpAdd", level) != 1)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_FishExpAdd"), DataManager.Instance.GetVipLevelDictFloat("FishExpAdd", level) * 100);
                info += "\n";
            }
            if (DataManager.Instance.GetVipLevelDictFloat("FireSpeedTimeAdd", level) > 0)
            {
                info += string.Format(DataManager.Instance.GetStringFormat("vip_FireSpeedTimeAdd"), DataManager.Instance.GetVipLevelDictFloat("FireSpeedTimeAdd", level));
                info += "\n";
            }
            // Weapon gifts accumulate: every level from 1 up to the chosen one adds a line when
            // its vipGift has the form weapon:<id>.
            for (int i = 1; i <= level; i++)
            {
                vipLevelData = DataManager.Instance.GetVipLevelData(i);

                if (vipLevelData.vipGift.Length > 0)
                {
                    string[] gifts = vipLevelData.vipGift.Split(new[] { ':' });
                    if (gifts[0] == "weapon" && gifts.Length > 1)
                    {
                        SalesData salesData = DataManager.Instance.GetWeaponAllAttribute(gifts[1]);
                        info += string.Format(DataManager.Instance.GetStringFormat("vip_GetWeapon"), salesData.name);
                        info += "\n";
                    }
                }
            }
        return info;
    }

    /// <summary>
    /// True means the gap cannot be paid directly. Any platform limit of 30 or less always returns
    /// true; above that, gaps at or over the limit return true, so a limit of 50 gives true for 70
    /// and false for 20.
    /// </summary>
    private bool ifOutOfPayMax(int money)
    {
        if (Platform.maxExcludePayValue <= 30)
        {
            return true;
        }
        return Platform.maxExcludePayValue <= money ? true : false;
    }
}
