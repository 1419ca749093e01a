/*
 * Share reward window. Init clones the item template under Grid, one row per ShareRewardData
 * entry, showing the reward icon and amount and a claim button labelled with its friend
 * requirement. Every button starts disabled. Each OnOpen lays out the grid once rows exist and
 * shows the player's share count. It then enables each row's button by comparing that count with
 * the row's requirement, pairing data entry i with grid child i. Init has to run before OnOpen for
 * any rows to exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PicShareReward : UIWindow {
    private static UI_PicShareReward instance = null;
    public static UI_PicShareReward Instance
    {
		get{
	        if (instance == null)
	        {
	            instance = GameObject.FindObjectOfType(typeof(UI_PicShareReward)) as UI_PicShareReward;
	        }

	        return instance;
		}
    }
    public UIGrid Grid;
    public GameObject item;
    public GlobalNumCount shareNum;
    /// <summary>
    /// Stays true until the first OnOpen that finds rows, so an open before Init simply retries
    /// layout next time.
    /// </summary>
    private bool isInit = true;

    public void Init()
    {
        List<ShareRewardData> lst = DataManager.Instance._shareRewardDataList;

        string acrepic = "flsh_yqjl_othy";
        string finishpic = "flsh_yqjl_qmhy";
        string goldpic = "fish_Set_yub";
        string diamondpic = "fish_shop_zuanshi";

        int len = lst.Count;
        for (int i = 0; i < len; ++i)
        {
            GameObject temp = Instantiate(item) as GameObject;
            temp.transform.parent = Grid.transform;
            temp.SetActive(true);
            temp.name = "item" + i;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;

            // 领取数量
            temp.transform.GetChild(1).GetComponent<UISprite>().spriteName = (lst[i].type == 0) ? goldpic : diamondpic;
            // Type 0 shows the gold amount, any other type the diamond amount. A gold reward of
            // 500 reads "x500".
            temp.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "x" + ((lst[i].type == 0) ? lst[i]._goldNum : lst[i]._diamondNum);
            // 领取按钮
            temp.transform.GetChild(2).GetComponent<UIButton>().isEnabled = false;
            // Condition type 0 counts normal friends; any other type counts good friends, with its
            // own sprite and threshold.
            temp.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = (lst[i].condtype == 0) ? acrepic : finishpic;
            temp.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<UILabel>().text = "≥" + ((lst[i].condtype == 0) ? lst[i]._needNormalFriend : lst[i]._needGoodFriend);
        }
    }

    public override void OnOpen(string _params)
    {
        base.OnOpen(_params);
        if (isInit)
        {
            if (Grid.transform.childCount > 0)
            {
                // Runs once per window instance, using the first row's widget width as the grid's
                // per-line value.
                Grid.maxPerLine = Grid.transform.GetChild(0).GetComponent<UIWidget>().width;
                Grid.Reposition();
                isInit = false;
            }
        }
        shareNum.ShowNumber((int)Global.Instance.newPlayer.sharecount);
        UpdataUIShareReward();
    }

    // A claim is enabled where the share count meets the item's condition.
    private void UpdataUIShareReward()
    {
        List<ShareRewardData> lst = DataManager.Instance._shareRewardDataList;
        // Bounded by both the data count and the child count, so rows or entries without a partner
        // are skipped. For example, a share count of 3 against a need of 5 leaves that button
        // disabled.
        for (int i = 0; i < lst.Count && i < Grid.transform.childCount; ++i)
        {
            int need = (lst[i].condtype == 0) ? lst[i]._needNormalFriend : lst[i]._needGoodFriend;
            Grid.transform.GetChild(i).GetChild(2).GetComponent<UIButton>().isEnabled = Global.Instance.newPlayer.sharecount >= need;
        }
    }

    /// <summary>
    /// Swaps the row's claim button (child 2) for children 3 and 4 on screen; nothing here changes
    /// the share data.
    /// </summary>
    public void OnReceiveBtnDown(GameObject gobj)
    {
        gobj.transform.GetChild(2).gameObject.SetActive(false);
        gobj.transform.GetChild(3).gameObject.SetActive(true);
        gobj.transform.GetChild(4).gameObject.SetActive(true);
    }
}
