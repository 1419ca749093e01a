/*
 * Runs an editor panel for ranking activities and red-packet activities. It fills input fields
 * from server replies, checks what the user types, and passes the values to NetLogic requests.
 * Replies come back through SetActiveInfo and SetRedPacketParams, and SetActiveInfo reuses text
 * templates read from two labels at Start, so Start must run first. The password typed in
 * ActPassword goes with every request. Reward and winner lists travel as space-separated
 * "vip:name" tokens in both directions.
 */
using UnityEngine;

public partial class UI_ActivityEditor : MonoBehaviour
{
    private static UI_ActivityEditor _instance;

    public GameObject EditorRoot;

    #region Active Info Attribute
    public UIInput ActID;
    public UIInput ActName;
    public UIInput ActPassword;
    public UIInput StartTime;
    public UIInput EndTime;
    public UIInput Desc;
    public UIInput Prize;
    public UIInput GiftCode;
    public UIPopupList GiftType;
    public UIInput GiftNum;
    public UIInput OpenLevel;
    public UIInput OpenVip;
    public UIInput CostMoneyType;
    public UIInput CostMoneyVal;
    /// <summary>
    /// ActiveTitle's original text, cut at each '*'. SetActiveInfo writes live values between the
    /// pieces, so it needs at least three.
    /// </summary>
    private string[] _activeStatusOriginStrArray;
    public UITextList RewardList;
    /// <summary>
    /// Pieces 0 to 3 of the RewardList label text frame each reward row: rank, name, VIP level and
    /// the prize-taken flag.
    /// </summary>
    private string[] _activeRewardListOriginStrArray;
    public UIInput RewardListInput;
    public UIInput SysmtemMessageVal;
    public UIInput SysmtemMessagePrize;
    public UIInput CommonMessage;
    public UILabel ActiveTitle;
    #endregion

    public GameObject ActiveID;

    #region SysMsg
    public GameObject SysMsgEditor;
    public GameObject RewardUserList;
    #endregion

    #region 红包活动面板GameObject
    public GameObject RedPacketEditor;
    #endregion

    #region Red Packet property
    public UIInput PackActID;
    public UIInput PackageEndTime;
    public UIInput PackageMax;
    public UIInput PackageCount;
    public UIInput PackageDesc;
    public UIInput PackageMoneyType;
    public UIInput PackageMoneyNum;
    public UIInput PackageTotalCountInput;
    public UIInput PackageActRequestMoney;
    public UIInput PackageActWinnerMessage;
    #endregion

    /// <summary>
    /// Finds the component with FindObjectOfType on first use and caches it. Returns null while no
    /// instance exists in the loaded scenes.
    /// </summary>
    public static UI_ActivityEditor Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UI_ActivityEditor>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Captures the templates once, before SetActiveInfo overwrites ActiveTitle.text with filled-in
    /// values; reading them later would split the filled text. A label with too few '*' separators
    /// is only logged and execution continues.
    /// </summary>
    void GetActiveStatusOrinStr()
    {
        _activeStatusOriginStrArray = ActiveTitle.text.Split('*');
        _activeRewardListOriginStrArray = RewardList.textLabel.text.Split('*');
        if ( _activeStatusOriginStrArray.Length < 3 || _activeRewardListOriginStrArray.Length < 4)
        {
            UnityEngine.Debug.LogError("Label.text was wrong!");
        }
    }

    /// <summary>
    /// Works as a toggle: a second call closes everything through HideActiveEditor, and opening
    /// shows the root together with the ActiveID block.
    /// </summary>
    public void ShowActiveEditor()
    {
        if (EditorRoot.activeSelf)
        {
            HideActiveEditor();
        }
        else
        {
            ActiveID.SetActive(true);
            EditorRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Also deactivates the three sub-panels, so they are inactive when the editor is next opened.
    /// </summary>
    public void HideActiveEditor()
    {
        RewardUserList.SetActive(false);
        SysMsgEditor.SetActive(false);
        RedPacketEditor.SetActive(false);
        EditorRoot.SetActive(false);
    }

    public void GetCurActiveInfo()
    {
        // Stays 0 when ActID holds no valid integer. The exception is only logged, and the request
        // below still goes out with id 0 if a password is given.
        int actID = 0;
        try
        {
            string str = ActID.value;
            actID = int.Parse(str);
        }
        catch(System.Exception e)
        {
            Debug.LogError("GetCurActiveInfo, exception: " + e);
        }

        if (ActPassword.value == string.Empty)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请输入密码！");
            return;
        }
        NetLogic.Instance.SendGetActivityInfRequest(ActPassword.value, actID);
    }

    /// <summary>
    /// The start and end values in the message are raw DateTime ticks; they are shown as
    /// "yyyy/MM/dd HH:mm".
    /// </summary>
    public void SetActiveInfo(GameRanking.Pack.Response4002Pack msg)
    {
        ActID.value = msg.activityId.ToString();
        ActName.value = msg.m_activeName;
        System.DateTime startDate = new System.DateTime(msg.m_nStartTime);
        System.DateTime endDate = new System.DateTime(msg.m_nEndTime);
        StartTime.value = startDate.ToString("yyyy/MM/dd HH:mm");
        EndTime.value = endDate.ToString("yyyy/MM/dd HH:mm");
        Desc.value = msg.m_activeDesc;
        Prize.value = msg.m_prize;
        GiftCode.value = msg.m_giftCode;
        // Gift type 0 selects the first popup item and any other value selects the second.
        // CommitChange maps back the same way: the first item gives 0 and anything else gives 1.
        GiftType.value = ( msg.m_nGiftType == 0 ) ? GiftType.items[0] : GiftType.items[1];
        GiftNum.value = msg.m_nGiftNum.ToString();
        OpenLevel.value = msg.m_nOpenLevel.ToString();
        OpenVip.value = msg.m_nOpenVip.ToString();
        CostMoneyVal.value = msg.m_fCostMoneyVal.ToString();
        CostMoneyType.value = msg.m_nCostMoneyType.ToString();

        string activeStatus = string.Empty;
        // Only statuses 0, 1 and 2 have a word; any other value leaves the status text empty.
        switch (msg.m_activeStatus)
        {
            case 0:
                activeStatus = "暂停";
                break;
            case 1:
                activeStatus = "开始";
                break;
            case 2:
                activeStatus = "结束";
                break;
            default:
                break;
        }

        // Example: the template "A*B*C" gives the pieces "A", "B" and "C". With status text S, max
        // rank 50 and 3 winners, the result is "ASB50C3".
        ActiveTitle.text = _activeStatusOriginStrArray[0] + activeStatus + _activeStatusOriginStrArray[1] + msg.m_nMaxRank + _activeStatusOriginStrArray[2] + msg.m_nWinnerCount;

        // The rows are rebuilt on every reply, one row per winner, each ending in a taken or
        // not-taken marker.
        RewardList.Clear();
        foreach(GameRanking.Pack.WinnerUserItem item in msg.m_winners)
        {
            string textLabelText = _activeRewardListOriginStrArray[0] + item.m_nRankNum + _activeRewardListOriginStrArray[1] + item.m_strPlayerName + _activeRewardListOriginStrArray[2] + item.m_nVip;
            textLabelText += _activeRewardListOriginStrArray[3] + (item.m_bIsTakePrize ? "已领" : "未领");
            RewardList.Add(textLabelText);
        }

        // The editable reward input is refilled from the red-packet user list held in Global, not
        // from this message.
        ReadRewarderList();
    }

    /// <summary>
    /// Joins "vip:name" tokens with single spaces and then drops the trailing space. Example: users
    /// (3, A) and (5, B) give "3:A 5:B " and then "3:A 5:B". An empty list leaves the input empty,
    /// and the removal step is skipped.
    /// </summary>
    public void ReadRewarderList()
    {
        System.Collections.Generic.List<RedPacketUserItem> packList = Global.Instance.newPlayer.activityAttribute.RedPacketUserList;
        RewardListInput.value = string.Empty;
        foreach(var pack in packList)
        {
            RewardListInput.value += pack.VipNum + ":" + pack.NickName + " ";
        }
        if(RewardListInput.value != string.Empty)
        {
            RewardListInput.value = RewardListInput.value.Remove(RewardListInput.value.LastIndexOf(' '), 1);
        }
    }

    /// <summary>
    /// Every failed check shows a message-board text and returns before anything is sent.
    /// </summary>
    public void CommitChange()
    {
        if(ActID.value == string.Empty || ActName.value == string.Empty || ActPassword.value == string.Empty
            || Desc.value == string.Empty || Prize.value == string.Empty || GiftCode.value == string.Empty || GiftNum.value == string.Empty
            || OpenLevel.value == string.Empty || OpenVip.value == string.Empty || CostMoneyType.value == string.Empty || CostMoneyVal.value == string.Empty)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("有为空选项！");
            return;
        }
        System.DateTime tTemp;
        // Because || short-circuits, both strings must parse, and after this line tTemp holds the
        // parsed EndTime.
        if (!System.DateTime.TryParse(StartTime.value, out tTemp) || !System.DateTime.TryParse(EndTime.value, out tTemp))
        {
            UI_MessageBoard.Instance.ShowMessageBoard("日期格式不合法！");
            return;
        }

        // So only the end time is compared with the current local time; a start time in the past
        // is accepted.
        if (tTemp < System.DateTime.Now)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("活动时间已过期！");
            return;
        }

        System.DateTime startDate = System.DateTime.Parse(StartTime.value);
        System.DateTime endDate = System.DateTime.Parse(EndTime.value);
        UnityEngine.Debug.Log(startDate);
        UnityEngine.Debug.Log(endDate);
        string msgStr1 = Desc.value;
        string msgStr2 = Prize.value;
        string msgStr3 = GiftCode.value;

        System.Collections.Generic.List<string> winnerListTemp = new System.Collections.Generic.List<string>();

        // Each space-separated token must contain a ':'. "3:A 5:B" passes, but "3:A  5:B" with two
        // spaces yields an empty token and is rejected. The raw input string is what gets sent
        // below.
        if (RewardListInput.value != string.Empty)
        {
            string[] strArray = RewardListInput.value.Split(' ');
            foreach (var str in strArray)
            {
                string[] subStr = str.Split(':');
                if(subStr.Length < 2)
                {
                    UI_MessageBoard.Instance.ShowMessageBoard("获奖名单格式不正确！");
                    return;
                }
                winnerListTemp.Add(str);
            }
        }

        NetLogic.Instance.SendCreateOrModifyActivityRequest(
            ActPassword.value,
            int.Parse(ActID.value), 
            ActName.value, 
            System.DateTime.Parse(StartTime.value), 
            System.DateTime.Parse(EndTime.value),
            msgStr1,
            msgStr2,
            msgStr3,
            int.Parse(GiftNum.value),
            GiftType.value == GiftType.items[0] ? 0 :1,
            int.Parse(OpenLevel.value),
            int.Parse(OpenVip.value), 
            string.Empty,
            float.Parse(CostMoneyVal.value),
            int.Parse(CostMoneyType.value),
            RewardListInput.value);
    }

    /// <summary>
    /// These three state changes send only the password and a state code, with no activity id.
    /// </summary>
    public void StartThisActive()
    {
        NetLogic.Instance.SendChangeActivityStateRequest(ActPassword.value, (int)ActiveStatus.StartActive);
    }

    public void StopThisActive()
    {
        NetLogic.Instance.SendChangeActivityStateRequest(ActPassword.value, (int)ActiveStatus.StopActive);
    }

    public void DeleteThisActive()
    {
        NetLogic.Instance.SendChangeActivityStateRequest(ActPassword.value, (int)ActiveStatus.DeleteActive);
    }

    /// <summary>
    /// Toggles the winner list, and shows ActiveID only while the list is closed; the next two
    /// methods do the same for their own panels. The toggles are independent, so if two sub-panels
    /// are open and one is closed, ActiveID reappears while the other panel stays open.
    /// </summary>
    public void ShowRewardList()
    {
        RewardUserList.SetActive(!RewardUserList.activeSelf);
        ActiveID.SetActive(!RewardUserList.activeSelf);
    }

    public void ShowSysMessageEditor()
    {
        SysMsgEditor.SetActive(!SysMsgEditor.activeSelf);
        ActiveID.SetActive(!SysMsgEditor.activeSelf);
    }

    public void ShowRedPacketEditor()
    {
        RedPacketEditor.SetActive(!RedPacketEditor.activeSelf);
        ActiveID.SetActive(!RedPacketEditor.activeSelf);
    }

    public void AddPieces()
    {
        NetLogic.Instance.SendGetActivityOnePieceRequest();
    }

    /// <summary>
    /// A winner announcement built from the name and prize fields takes priority. The free-text
    /// message is used only when either of those two fields is empty.
    /// </summary>
    public void SendSysMsg()
    {
        UnityEngine.Debug.Log("===发送公告===");
        if(ActPassword.value == string.Empty)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请输入密码！");
            // This toggles the panel, so an open editor closes when the password is missing.
            ShowSysMessageEditor();
            return;
        }
        if (SysmtemMessageVal.value != string.Empty && SysmtemMessagePrize.value != string.Empty)
        {
            // The bracket codes are NGUI color tags around the name and the prize; "[-]" ends each
            // color.
            string str = string.Format("恭喜[00FF00]{0}[-]获得[FFFF00]{1}[-]奖励!", SysmtemMessageVal.value, SysmtemMessagePrize.value);
            NetLogic.Instance.SendSysMsg(str, ActPassword.value);
        }
        else if(CommonMessage.value != string.Empty)
        {
            NetLogic.Instance.SendSysMsg(CommonMessage.value, ActPassword.value);
        }
        else
        {
            UI_MessageBoard.Instance.ShowMessageBoard("获奖公告或者其他公告不能都为空！");
        }
    }

    public void RedPacketCommit()
    {
        if(PackActID.value == string.Empty || PackageEndTime.value == string.Empty
            || PackageMax.value == string.Empty || PackageCount.value == string.Empty || PackageDesc.value == string.Empty || PackageMoneyType.value == string.Empty
            || PackageMoneyNum.value == string.Empty || PackageTotalCountInput.value == string.Empty)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("有为空选项！");
            return;
        }

        if(ActPassword.value == string.Empty)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请输入密码！");
            ShowRedPacketEditor();
            return;
        }

        System.DateTime endDate = new System.DateTime();
        if (!System.DateTime.TryParse(PackageEndTime.value, out endDate))
        {
            UI_MessageBoard.Instance.ShowMessageBoard("日期格式不合法！");
            return;
        }

        if (endDate < System.DateTime.Now)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("活动时间已过期！");
            return;
        }

        // PackageActRequestMoney is not in the emptiness check, but an empty value still fails
        // here: splitting "" gives one empty token with no ':'. This string is sent without being
        // split.
        string[] requestNumStrs = PackageActRequestMoney.value.Split(' ');
        foreach (var str in requestNumStrs)
        {
            string[] subStr = str.Split(':');
            if (subStr.Length < 2)
            {
                UI_MessageBoard.Instance.ShowMessageBoard("活动条件格式不正确！");
                return;
            }
        }

        System.Collections.Generic.List<string> winnerListTemp = new System.Collections.Generic.List<string>();

        // Optional; when present, it is split into "vip:name" tokens that are sent as a list.
        if (PackageActWinnerMessage.value != string.Empty)
        {
            string[] strArray = PackageActWinnerMessage.value.Split(' ');
            foreach (var str in strArray)
            {
                string[] subStr = str.Split(':');
                if (subStr.Length < 2)
                {
                    UI_MessageBoard.Instance.ShowMessageBoard("获奖名单格式不正确！");
                    return;
                }
                winnerListTemp.Add(str);
            }
        }


        NetLogic.Instance.SendCreateOrModifyRedPacketRequest(
            ActPassword.value, 
            int.Parse(PackActID.value), 
            PackageActRequestMoney.value, 
            System.DateTime.Parse(PackageEndTime.value),
            int.Parse(PackageMax.value),
            int.Parse(PackageCount.value),
            PackageDesc.value, 
            int.Parse(PackageMoneyType.value),
            PackageMoneyNum.value,
            winnerListTemp,
            int.Parse(PackageTotalCountInput.value));
    }

    public void GetRedPacketParams()
    {
        NetLogic.Instance.SendGetRedPacketInfRequest(0);
    }

    /// <summary>
    /// Does nothing while the red-packet panel is closed. The values come from the activity
    /// attributes in Global, not from an argument.
    /// </summary>
    public void SetRedPacketParams()
    {
        if (!RedPacketEditor.activeSelf)
        {
            return;
        }
        ActivityAttrib attrib = Global.Instance.newPlayer.activityAttribute;
        PackActID.value = attrib.ActivityId.ToString();
        PackageEndTime.value = attrib.RedPacketEndTime.ToString();
        PackageMax.value = attrib.UserCount.ToString();
        PackageCount.value = attrib.m_redPacketWinnerCount.ToString();
        PackageDesc.value = attrib.m_redPacketTypeCombine.ToString();
        PackageMoneyType.value = attrib.m_redPacketMoneyType.ToString();
        PackageActRequestMoney.value = attrib.m_redPacketActivityRequestMoney;
        PackageMoneyNum.value = attrib.m_redPacketMoneyNum;
        PackageTotalCountInput.value = attrib.m_redPacketWinnerMessage.ToString();

        // Uses the same token format as ReadRewarderList, so the text passes RedPacketCommit's
        // split when sent back.
        PackageActWinnerMessage.value = string.Empty;
        foreach (var pack in attrib.RedPacketUserList)
        {
            PackageActWinnerMessage.value += pack.VipNum + ":" + pack.NickName + " ";
        }
        if (PackageActWinnerMessage.value != string.Empty)
        {
            PackageActWinnerMessage.value = PackageActWinnerMessage.value.Remove(PackageActWinnerMessage.value.LastIndexOf(' '), 1);
        }
    }

    /// <summary>
    /// Index 0 shows the created text; any other value shows the modified text.
    /// </summary>
    public void OnModifyRedPacketSucceed(int nMsgContentIndex)
    {
        if (nMsgContentIndex == 0)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "创建红包活动成功！");
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "红包活动修改成功！");
        }
    }

    // Use this for initialization
    void Start()
    {
        // Must run before any SetActiveInfo call, which reads the captured templates.
        GetActiveStatusOrinStr();
    }


}
