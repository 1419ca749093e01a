/*
 * Shows the fish book. _loadData, run through Init or Refresh, builds one row per entry in
 * DataManager._fishBookDataDict, named by the entry ID and preset to first-star values.
 * UpdataUIFishList runs on each open and lays the player's fishbookAttirb progress over those
 * rows: stars earned, progress slider, next reward and completed styling. It finds rows by name
 * with FindChild, so the rows must already exist. The one-key receive claims rewards for every
 * progress entry, marks entries at the final step as done, then redraws the list and plays a coin
 * effect.
 */
using UnityEngine;

public class UI_FishList : UIWindow
{
    public UIScrollBar mScrollBar;
    public Transform mListTableTrans;
    public GameObject mListTableItemObj;
    public Transform mGridTrans;
    public GameObject mReceiveCircle;
    public GlobalNumCount mGlobalCoinNum;
    public PropData mGlobalCoin;
    public GameObject mTableMask;//活动中导致图案闪烁

    public GameObject mFishPanel;

    private static UI_FishList t_UIFishList;
    public static UI_FishList Instance
    {
        get
        {
            if (t_UIFishList == null)
            {
                t_UIFishList = GameObject.FindObjectOfType<UI_FishList>();
            }
            return t_UIFishList;
        }
    }

    public void Init()
    {
        _loadData();
    }

    public void OneKeyReceive()
    {
        foreach (var item in Global.Instance.newPlayer.fishbookAttirb)
        {
            // Every entry is sent to AcceptingFishbookReward, whether or not it has a pending
            // reward.
            MainLogic.instance.AcceptingFishbookReward(item.Key);

            // An entry whose rewardStep is two states past the one-star state is also marked done
            // after claiming.
            if ((FishBookState)(int)item.Value.rewardStep == FishBookState.ENUM_STATE_1STARACHEIVED + 2)
            {
                MainLogic.instance.SetFishbookDone(item.Key);
            }
        }
        mReceiveCircle.SetActive(false);
    }

    public void OnReceiveBtnDown()
    {
        // The button works only while the receive indicator is lit; only UpdataUIFishList turns it
        // on, when some entry has a pending reward.
        if (mReceiveCircle.activeSelf ==false)
        {
            return;
        }

        OneKeyReceive();
        UpdataUIFishList();

        // Spawns the coin effect under mGlobalCoin._parent; ClearAnimation destroys those children
        // on the next open.
        PropManager.Instance.CreatProp(mGlobalCoin);
        UI_Main.Instance.fishBookRewardBtn.SetActive(false);
        
    }

    private void _loadData()
    {
        // The count is taken once so only the rows present before this rebuild are destroyed.
        int childCnt = mGridTrans.childCount;
        for (int i = 0; i < childCnt; i++)
        {
            Destroy(mGridTrans.GetChild(i).gameObject);
        }
        foreach (var item in DataManager.Instance._fishBookDataDict)
        {
            GameObject tmp = (GameObject)Instantiate(mListTableItemObj);
            tmp.transform.name = item.Value.ID;
            tmp.transform.GetChild(3).GetComponent<UISprite>().spriteName = item.Value.Icon;
            tmp.transform.GetChild(3).GetComponent<UISprite>().MakePixelPerfect();

            tmp.transform.GetChild(5).GetComponent<UILabel>().text = item.Value.Name;//鱼名
            tmp.transform.GetChild(9).GetComponent<UILabel>().text = item.Value.Desc;//进度说明
            //find star
            string maxNum = string.Empty;
            string reward = string.Empty;
            // Each row starts with the one-star reward and threshold as "0/count"; with no star
            // equal to 1 both stay empty.
            foreach (var star in item.Value.stars)
            {
                if (star.star == 1)
                {
                    reward = star.reward.ToString();
                    maxNum = star.count.ToString();
                    break;
                }
            }

            FishProp fishProp = DataManager.Instance.GetFishPropData(item.Key);
            string score = fishProp.score.ToString();
            tmp.transform.GetChild(0).GetComponent<UILabel>().text = score + "分";
            tmp.transform.GetChild(2).GetComponent<UILabel>().text = reward;
            tmp.transform.GetChild(8).GetChild(2).GetComponent<UILabel>().text = "0/" + maxNum;

            // Reparenting, then resetting local position and scale, lets the grid place the row at
            // unit scale.
            tmp.transform.parent = mGridTrans;
            tmp.transform.localPosition = Vector3.zero;
            tmp.transform.localScale = Vector3.one;

            // Entries already done get completed styling right away, without waiting for
            // UpdataUIFishList.
            if (MainLogic.instance.IsFishbookDone(item.Key))
            {
                LevelCompleted(item.Key);
            }

        }
    }
    public void Refresh()
    {
        _loadData();
    }

    public override void OnOpen(string arg)
    {
        base.OnOpen(arg);

        ClearAnimation();
        UpdataUIFishList();
    }
    

    void ClearAnimation()
    {
        for (int i = 0; i < mGlobalCoin._parent.childCount;i++ )
        {
            Destroy(mGlobalCoin._parent.GetChild(i).gameObject);
        }
    }

    public void StarLevelUp(string bookKey,int level)
    {
        Transform tmpCell = mGridTrans.transform.FindChild(bookKey);
    }

    /// <summary>
    /// Completed styling tints children 6 and 7 yellow and hides the reward, progress and claim
    /// marker children. It swaps the background sprite on child 12 and shows child 13.
    /// </summary>
    private void LevelCompleted(string bookKey)
    {
        Transform tmpCell = mGridTrans.transform.FindChild(bookKey);
        tmpCell.GetChild(6).GetComponent<UISprite>().color = Color.yellow;
        tmpCell.GetChild(7).GetComponent<UISprite>().color = Color.yellow;
        tmpCell.GetChild(2).gameObject.SetActive(false);
        tmpCell.GetChild(4).gameObject.SetActive(false);
        tmpCell.GetChild(8).gameObject.SetActive(false);
        tmpCell.GetChild(11).gameObject.SetActive(false);

        tmpCell.GetChild(12).GetComponent<UISprite>().spriteName = "fish_huanban-1";
        tmpCell.GetChild(13).gameObject.SetActive(true);
    }

    void UpdataUIFishList()
    {
        // Cell height follows the template's child 12 height plus 30 px of spacing; it must be set
        // before Reposition lays the rows out.
        mGridTrans.GetComponent<UIGrid>().cellHeight = mListTableItemObj.transform.GetChild(12).GetComponent<UIWidget>().height + 30;
        mGridTrans.parent.gameObject.SetActive(true);
        mGridTrans.GetComponent<UIGrid>().Reposition();

        foreach (var item in Global.Instance.newPlayer.fishbookAttirb)
        {
            // Progress entries with no book data are skipped because _loadData built no row for
            // them.
            if (!DataManager.Instance._fishBookDataDict.ContainsKey(item.Key))
            {
                continue;
            }

            int starLevel = (int)item.Value.rewardStep;
            Transform tmpCell = mGridTrans.transform.FindChild(item.Key);
            // Lights the filled icon of the first starLevel stars; rewardStep 2 lights stars 0 and
            // 1.
            for (int i = 0; i < starLevel;i++ )//得到所有星星
            {
                tmpCell.GetChild(1).GetChild(i).GetChild(0).gameObject.SetActive(true);
            }

            if (MainLogic.instance.IsFishbookDone(item.Key))
            {
                LevelCompleted(item.Key);
            }
            else
            {
                string numUI = item.Value.checkNum.ToString();
                string maxNum = string.Empty;
                string reward = string.Empty;

                float tmpFillAmount = 0;
                FishBookData tmpFishBookData = DataManager.Instance.GetFishBookData(item.Key);
                foreach (var star in tmpFishBookData.stars)
                {
                    // With a pending diamond reward, the current star's values show with a full
                    // slider and claim markers. Otherwise the next star's threshold sets the fill:
                    // checkNum 30 against count 50 gives 0.6. If neither matches, the reward and
                    // max stay empty and the fill stays 0.
                    if (MainLogic.instance.GetFishBookRewardDiamond(item.Key) != 0 && star.star == starLevel)
                    {
                        reward = star.reward.ToString();
                        maxNum = star.count.ToString();
                        tmpFillAmount = 1;
                        mReceiveCircle.SetActive(true);
                        tmpCell.GetChild(11).gameObject.SetActive(true);

                        break;
                    }
                    else if (star.star == starLevel + 1)
                    {
                        reward = star.reward.ToString();
                        maxNum = star.count.ToString();
                        tmpFillAmount = (int)(item.Value.checkNum) *1f / (star.count) *1f;
                        tmpCell.GetChild(11).gameObject.SetActive(false);
                        break;
                    }
                }
                // The fill child of the slider shows only once some progress exists.
                if ((int)item.Value.checkNum == 0)
                {
                    tmpCell.GetChild(8).GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    tmpCell.GetChild(8).GetChild(1).gameObject.SetActive(true);
                }
                tmpCell.GetChild(2).GetComponent<UILabel>().text = reward;
                tmpCell.GetChild(8).GetChild(2).GetComponent<UILabel>().text = numUI +  "/" + maxNum;
                tmpCell.GetChild(8).GetComponent<UISlider>().value = tmpFillAmount;
            }
        }

        // The counter shows the player's gold, truncated to int.
        mGlobalCoinNum.ShowNumber((int)Global.Instance.newPlayer.gold);
    }

    public void RulesButton()
    {
        UI_Rules.Instance.ShowOpenWindow("fishlist");
    }

}
