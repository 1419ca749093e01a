using UnityEngine;
using System.Collections;

using ZyGames.Framework.Common.Serialization;
using ZyGames.Framework.Common.Security;
using ZyGames.Framework.Game.Contract;
using Message;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Lives on a scene GameObject and is reached through Instance. Coroutines and FixedUpdate need the
/// component to be active, so the poll loop and tick counting stop if the object is disabled or
/// destroyed.
/// </summary>
public class NetLogic : MonoBehaviour
{
    /// <summary>
    /// Cache for Instance, filled on first access and never assigned anywhere else.
    /// </summary>
    private static NetLogic _instance;

	/// <summary>
	/// Receives 0 on success or when already registered, 100 when the nickname is null, -1 on a
	/// registration timeout or a failed region lookup, and otherwise the server's registration
	/// result code.
	/// </summary>
	public delegate void RegisterCalllBack(int errorCode);
    public delegate void OnShowErrorCallback();
    /// <summary>
    /// The third value is 0 when an order key is returned, -1 on failure, the server charge when an
    /// order is verified, and 2 for verify result 302.
    /// </summary>
    public delegate void OrderRequetCalllBack(bool ret, string strOrder, int payeco);
    /// <summary>
    /// retMessage is the server's retMsg on success and null on any failure, including an
    /// unregistered player.
    /// </summary>
    public delegate void GiftBagCalllBack(bool ret,string retMessage);
    /// <summary>
    /// The bool is true only when the server call behind it succeeded and, for online rewards,
    /// returned a reward other than -1.
    /// </summary>
    public delegate void RewardCalllBack(bool ret);

    /// <summary>
    /// Guards the one-time part of Init, so callbacks and coroutines are not set up twice.
    /// InitServerUrl and StartUpdate still run on every Init call.
    /// </summary>
    private bool m_bInited = false;
    private string m_strTCode = "Default";

    [System.NonSerialized]
    public float m_fSubOfflineScoreScale = 1.0f;

    /// <summary>
    /// Only controls whether the poll loop sends state packets and activity checks; server messages
    /// are handled whatever its value.
    /// </summary>
    private bool m_bUpdate = false;

    /// <summary>
    /// FIFO of server strings taken from the msgList of state replies. The poll loop handles the
    /// first entry and removes it, one per 10-second cycle.
    /// </summary>
    private List<string> m_listServerMsg = new List<string>();

    /// <summary>
    /// Set from a "cmd:changeregion" server message and sent as newRegion and newPayRegion in every
    /// later region request; nothing in this class resets them.
    /// </summary>
    private string m_strNewRegion = null;
    private string m_strNewPayRegion = null;

    /// <summary>
    /// Set once the first state packet goes out. From then on FixedUpdate counts ticks into
    /// m_updateStateCount, and each state reply resets the count to 0.
    /// </summary>
    private bool m_bSend2001Pack = false;
    private int m_updateStateCount = 0;
    /// <summary>
    /// True while DoSendRegisterRequest is between the region request and the registration reply.
    /// Other registration calls wait on it for up to 240 frames.
    /// </summary>
    private bool m_bInRegister = false;

    /// <summary>
    /// Minimum minutes between state packets. It starts at 0.2 (12 seconds), is replaced by posTime
    /// from each successful reply, is multiplied by 0.1 on a rank change and by 0.2 on each
    /// unregistered attempt, and grows by 0.2 up to 4 on network failures.
    /// </summary>
    private float m_fUpdateTime = 0.2f;
    
    /// <summary>
    /// Rank-list cooldown in minutes, replaced by stateInterval from each successful rank-list
    /// reply.
    /// </summary>
    private float m_fStateUpdateCD = 1.0f;

    [System.NonSerialized]
    public int m_iDanMuStan = 5;

    /// <summary>
    /// Cooldown in minutes shared by the activity-data and red-packet-info requests, each with its
    /// own timestamp; replaced by activityInterval from the activity-data reply.
    /// </summary>
    private float m_fActivityCD = 1.0f;
    /// <summary>
    /// Starts 20 minutes in the past, so the first activity request passes both the m_fActivityCD
    /// check and the 20-minute check in UpdateActivityState.
    /// </summary>
    private System.DateTime g_dtLastActivityRequestTime = System.DateTime.Now.AddMinutes(-20);

    /// <summary>
    /// In-flight flag for the activity-data request; it is cleared in the callback for every result
    /// code.
    /// </summary>
    private bool m_bSendGetActivityDataPack = false;

    /// <summary>
    /// Cooldown in minutes for the star-piece request, replaced by delaTime from each successful
    /// reply.
    /// </summary>
    private float m_fActivityOnePieceCD = 0.2f;
    /// <summary>
    /// Starts 10 minutes in the past, so the first star-piece request is not throttled.
    /// </summary>
    private System.DateTime g_dtLastGetActivityOnePieceTime = System.DateTime.Now.AddMinutes(-10);

    /// <summary>
    /// Counts result-225 replies to the star-piece request in this session; prompts are shown only
    /// while the count is below 40.
    /// </summary>
    private int m_iFishTickTime = 0;

    [System.NonSerialized]
    public int m_iSignUpAheadMinutes = 120;

    [System.NonSerialized]
    public int m_iRedPacketBuyCount = 1;

    [System.NonSerialized]
    public int m_iMaxRedPacketBuyCount = 1;

    [System.NonSerialized]
    public System.DateTime g_dtLastGetRedPacketTime = System.DateTime.Now.AddMinutes(-2);

    [System.NonSerialized]
    public int m_iRedPacketCost = 7000;

    [System.NonSerialized]
    public int m_iContestPoint = 1000;

    [System.NonSerialized]
    public int RedPacketUnitValue = 1;

    [System.NonSerialized]
    public int mDrawChargeMony;

    [System.NonSerialized]
    public int iOSLoginRewardCount;

    [System.NonSerialized]
    public int iOSMonthGetGold;

    // Read by UI_Mall (pay-failure text) and UI_VIP (recharge that unlocks the rank list).
    [System.NonSerialized]
    public bool isNetLinkError;

    [System.NonSerialized]
    public int RankListMin;

    /// <summary>
    /// Replaced by notifyActivityOnePiece from each successful state reply.
    /// </summary>
    [System.NonSerialized]
    public bool m_bNotifyActivityOnePieceReward = true;

    /// <summary>
    /// Replaced by auditVersion from each successful state reply.
    /// </summary>
    [System.NonSerialized]
    public bool m_bAuditVestion = true;

    // Main-screen icons, set by MainLogic.LogicInit from the GlobalVar Show*Icon values.
    [System.NonSerialized]
    public bool showHaiDaoChuanIcon;
    /// <summary>
    /// Unlike the field above, these two have no NonSerialized attribute, so Unity serializes them
    /// and a value saved in the scene or prefab applies until code assigns a new one.
    /// </summary>
    public bool showRedPacketIcon;
    public bool showQRCodeIcon;

    [System.NonSerialized]
    public bool m_bNotifyOnlineReward = false;

    [System.NonSerialized]
    public float m_fUploadUserDataInterval = 20.0f; //20 minute

    [System.NonSerialized]
    public float m_fOnlineRewardTime = 4.0f; //4 hour

    [System.NonSerialized]
    public bool m_bInPayOrder = false;

    /// <summary>
    /// Starts 10 hours in the past, so the first online-reward request passes the hour-based
    /// cooldown.
    /// </summary>
    System.DateTime g_dtLastGetOnlineRewardTime = System.DateTime.Now.AddHours(-10);
    /// <summary>
    /// The no-network box for online rewards appears once: the first display clears this flag, and
    /// nothing in this class sets it again.
    /// </summary>
    private bool m_bNotifyNoInternetConnection = true;
    /// <summary>
    /// Compared with TotalHours, not minutes, unlike most cooldowns here.
    /// </summary>
    private float m_fGetBackIntervalHours = 0.11f;
    /// <summary>
    /// m_bInGetOnlineReward is true while an online-reward request is in flight; m_bGetOnlineReward
    /// records whether the last one succeeded and is read by DoSendGetLoginRewardData after it
    /// waits.
    /// </summary>
    bool m_bInGetOnlineReward = false;
    bool m_bGetOnlineReward = false;
    /// <summary>
    /// Starts 10 minutes in the past; compared in hours against the FeedBackCD global var.
    /// </summary>
    private System.DateTime g_dtLastSendFeedBackTime = System.DateTime.Now.AddMinutes(-10);

    /// <summary>
    /// Starts at the current time, so a recovery request within 10 seconds of the component being
    /// created is refused as too frequent.
    /// </summary>
    System.DateTime g_dtLastGetBackOrderTime = System.DateTime.Now;

    /// <summary>
    /// Echoes initDanMuCount from the last state reply back to the server in the next state packet.
    /// </summary>
    private int m_nLastInitDanMuCount = 0;

    [System.NonSerialized]
    public List<GameRanking.Pack.DanMuItem> m_gameMsgItemList = new List<GameRanking.Pack.DanMuItem>();
    [System.NonSerialized]
    public int m_iDanMuCostGolds = 5;
    [System.NonSerialized]
    public float m_fDanMuInterval = 1.0f;

    [System.NonSerialized]
    public float m_fDanMuStateInterval = 0.1f;

    System.DateTime g_dtLastGetDanMuTime = System.DateTime.Now.AddMinutes(-10);
    /// <summary>
    /// Both timestamps start 10 minutes in the past, so a first request is not throttled.
    /// </summary>
    System.DateTime g_dtLastGetDanMuStateTime = System.DateTime.Now.AddMinutes(-10);


    public NetLogic()
    {
        m_strTCode = "Default";
    }

    /// <summary>
    /// Looks up the first active NetLogic in the scene with FindObjectOfType on first use and
    /// caches it; it returns null if none exists and never creates one. Because Unity's equality
    /// check treats a destroyed object as null, the lookup runs again after the cached component is
    /// destroyed.
    /// </summary>
    public static NetLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<NetLogic>();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Call once the player data exists: it reads Global.Instance.newPlayer and the DataManager
    /// globals. Repeated calls refresh the URL and the month-card value and resume updates without
    /// restarting coroutines.
    /// </summary>
    public void Init()
    {
        InitServerUrl();
        iOSMonthGetGold = DataManager.Instance.GetGlobalVarInt("MonthCardGetGold");

        if (!m_bInited)
        {
            // The Net callbacks are set before the coroutines start, because the first activity
            // request is sent from inside StartCoroutine below.
            Net.Instance.ProcessCommonDataCallback = NetCommonDataCallback;
            Net.Instance.ProcessRequestCallback = NetRequestNotifyCallback;
            Net.Instance.ProcessErrorCallback = NetError;

            // StartCoroutine runs UpdateStateLogic up to its first yield at once, so its
            // SendGetActivityDataRequest(false) call happens here, before InitDanMu runs and
            // before m_bInited is set.
            StartCoroutine(UpdateStateLogic());
            StartCoroutine(UpdateDanMuTimeLogic());

            InitDanMu();

            m_bInited = true;
        }


        // Runs on every Init call, so Init after StopUpdate resumes state packets.
        StartUpdate();

    }

    /// <summary>
    /// Priority: region URL from the server, otherwise the configured URL for the stored region
    /// ("Default" maps to RegionTV); a TCode is prepended as a subdomain; localhost:9001 only if
    /// nothing was found.
    /// </summary>
    void InitServerUrl()
    {
        Player player = Global.Instance.newPlayer;

        try
        {
            // curSaveUDID is where DoSendRegisterRequest stores the gameRegion URL from the region
            // reply; ResetPlayerRegInf nulls it, which makes this method fall back to the
            // configured URL.
            string strUrl = player.curSaveUDID;
            if (strUrl == null || strUrl.Length == 0)
            {
                string strRegion = Player.gRegionName;
                if (strRegion == "Default")
                    strRegion = "RegionTV";
                string strUrlKey = "ServerUrl" + strRegion;

                // GetGlobalVarString is expected to return null for a missing key, which the check
                // below logs.
                strUrl = DataManager.Instance.GetGlobalVarString(strUrlKey);

                if (strUrl == null)
                    Debug.LogError("Global var key not found:" + strUrlKey);
            }

            // Example: TCode "abc" and URL "host:80" give "abc.host:80".
            if (Player.CurrentChannelName != null && Player.CurrentChannelName.Length > 0)
                strUrl = Player.CurrentChannelName + "." + strUrl;


            if (strUrl == null)
                strUrl = "localhost:9001";
            // Every later request goes to the URL set here. The region reply, ResetPlayerRegInf
            // and Init all call this method, so the target moves between the configured server and
            // the region server.
            NetWriter.SetUrl(strUrl);
        }
        catch (System.Exception ex)
        {
            // Any exception skips SetUrl, so the URL set by an earlier call stays in use.
            Debug.LogError("InitServerUrl, Exception" + ex);
        }

    }

    /// <summary>
    /// Does not restart the poll coroutine, which Init starts once; it only lets the loop send
    /// again.
    /// </summary>
    public void StartUpdate()
    {
        m_bUpdate = true;
    }


    public void StopUpdate()
    {
        m_bUpdate = false;
    }

    /// <summary>
    /// Called on every poll cycle while updates are on, so the offline score scale returns to 1
    /// within about 10 seconds after the network comes back.
    /// </summary>
    void UpdateLogicState(float fUpdateTime)
    {
        if (Global.Instance.IsNetworkReachability())
        {
            m_fSubOfflineScoreScale = 1.0f;
        }
        else
        {
            m_fSubOfflineScoreScale = DataManager.Instance.GetGlobalVarFloat("SubOfflineFishScoreScale");
        }
    }

    /// <summary>
    /// Main poll loop, run every 10 seconds once Init has started it. State requests go out only
    /// while m_bUpdate is set, but queued server messages are handled in every cycle.
    /// </summary>
    IEnumerator UpdateStateLogic()
    {
        // Sent as soon as Init starts the coroutine; SendGetActivityDataRequest drops it without
        // sending while the player is unregistered.
        SendGetActivityDataRequest(false);

        // The same value sets the loop period and the play-time increment below, so changing it
        // changes both.
        float fUpdateTime = 10.0f;

        yield return new WaitForSeconds (fUpdateTime);

        while (true)
        {
            if (m_bUpdate)
            {
                // SendUpdateStateRequest applies its own rate limit in minutes. With m_fUpdateTime
                // at 0.2, the call 10 seconds after a send is dropped (0.17 minutes) and the one
                // after 20 seconds goes through, so a packet goes out about every 20 seconds.
                SendUpdateStateRequest();

                //每20分钟更新一次
                UpdateActivityState();

                UpdateLogicState(fUpdateTime);

                // fUpdateTime is in seconds, so each cycle adds 10/60 of a minute.
                Global.Instance.newPlayer.activityAttribute.PlayMinutes += fUpdateTime / 60;
            }

            // One server message is handled per cycle. "cmd:changeregion:<region>[:<payRegion>]"
            // forces re-registration; "<number>:<text>" shows the error for that number and the
            // text; a string without a colon is shown as it is.
            if (m_listServerMsg.Count > 0)
            {
                string strString = m_listServerMsg[0];
                // Split cuts on every colon, so for "3:a:b" only "a" reaches the message board,
                // and a changeregion command reads its region from the third part and its pay
                // region from the fourth.
                string[] strStrings = strString.Split(':');
                if (strStrings.Length > 1)
                {
                    if (strStrings[0] == "cmd")
                    {
                        if (strStrings[1] == "changeregion")
                        {
                            if (strStrings.Length >= 3)
                            {
                                // Example: "cmd:changeregion:north:pay2" sets the new region to
                                // "north" and the pay region to "pay2" before re-registering.
                                m_strNewRegion = strStrings[2];
                                if (strStrings.Length >= 4)
                                    m_strNewPayRegion = strStrings[3];

                                // The reset zeroes accountId before registering; otherwise
                                // SendRegisterRequest would return at once as already registered.
                                ResetPlayerRegInf();
                                SendRegisterRequest();
                            }
                            else
                            {
                                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "ChangeRegion参数不正确:" + strString);
                                Debug.LogError("ChangeRegion参数不正确:" + strString);
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // The leading number goes straight to ShowError, so "10013:text" also
                            // runs the 10013 handling before the text is shown; a prefix that is
                            // not a number throws and is only logged.
                            int msgColor = int.Parse(strStrings[0]);
                            ShowError(msgColor);
                            if (UI_MessageBoard.Instance != null)
                                UI_MessageBoard.Instance.ShowMessageBoard(strStrings[1], IconType.IT_None, 3.0f);
                        }
                        catch(System.Exception ex)
                        {
                            Debug.LogError("UpdateStateLogic, parse error:" + ex);
                        }
                    }
                }
                else
                {
                    // A string with no colon becomes a plain info box. A "cmd" message with any
                    // subcommand other than changeregion matches no branch and is removed without
                    // effect.
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, strString);
                }

                // The entry is removed whatever happened above, so a bad message is not handled
                // again.
                m_listServerMsg.RemoveAt(0);
            }


            yield return new WaitForSeconds(fUpdateTime);
        }

    }

    /// <summary>
    /// Counts FixedUpdate ticks between state packets; the count is sent in subfhscore and reset
    /// when the reply arrives.
    /// </summary>
    void CountFixedUpdate()
    {
        if (m_bSend2001Pack)
            m_updateStateCount++;
    }



    /// <summary>
    /// Started once by Init. RemainSecond is set again from server replies, in minutes times 60, by
    /// the DanMu state-list and send-DanMu callbacks.
    /// </summary>
    IEnumerator UpdateDanMuTimeLogic()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            Player player = Global.Instance.newPlayer;
            // Counts the bullet-comment time down once a second and never below 0.
            player.danMuAttrib.RemainSecond -= 1;
            if (player.danMuAttrib.RemainSecond < 0)
                player.danMuAttrib.RemainSecond = 0;

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 通讯请求通知回调
    /// </summary>
    /// <param name="_State">请求状态</param>
    /// <param name="_DataLenth">内容长度</param>
    /// <param name="_Msg">内容</param>
    void NetRequestNotifyCallback(Net.Status _State, int _DataLenth, string _Msg)
    {
        // Shows the waiting overlay when a request starts and closes it when it ends; other
        // statuses are ignored. The null checks let requests run before the waiting UI exists.
        if (_State == Net.Status.eStartRequest)
        {
            if (UI_Waiting.Instance != null)
            {
                UI_Waiting.Instance.ShowWaitingUI("正在请求服务器，请稍候...");
            }
        }
        else if (_State == Net.Status.eEndRequest)
        {
            if (UI_Waiting.Instance != null)
            {
                UI_Waiting.Instance.CloseWaitingUI();
            }
        }
    }

    /// <summary>
    /// 通讯错误回调
    /// </summary>
    /// <param name="_nCode">错误码</param>
    /// <param name="_kDP">通讯包</param>
    void NetError(int _nCode, NetPackage _kDP, int actionId, string strMsg)
    {
        // These action and code pairs are handled by their own callbacks or run in the background,
        // so they are not logged as errors.
        if (actionId == (int)ActionType.UpdateState || actionId == 3001)
            return;

        if (actionId == (int)ActionType.GetRankListNew && _nCode == 2)
            return;

        if (actionId == (int)ActionType.GetDanMuStateList && _nCode == 2)
            return;

        if (actionId == (int)ActionType.PickOneDanMu)
            return;

        if (actionId == (int)ActionType.SendDanMu && _nCode == 2)
            return;

        if (actionId == (int)ActionType.GetActivityData)
        {
            if (_nCode == 2)
                return;
            else if (_nCode == 213)
                return;
        }

        if (actionId == (int)ActionType.GetOnePiece)
            return;

        if (actionId == (int)ActionType.VerifyOrder && _nCode == 301)
            return;

        if (actionId == (int)ActionType.GetBackOrder)
            return;

        if (actionId == (int)ActionType.GetRedPacketState)
            return;

        // Anything not filtered above is only logged here; the message the user sees comes from
        // each request's own callback through ShowError.
        Debug.LogError("NetError, actionId:" + actionId + " msg:" + strMsg);
    }


    /// <summary>
    /// Logs every action id at error level and returns true for every action.
    /// </summary>
    bool NetCommonDataCallback(int actionId, ActionResult actionResult)
    {
        Debug.LogError("NetCommonDataCallback, actionId:" + actionId) ;
        return true;
    }

    /// <summary>
    /// The callback gets 0 when the player is already registered and 100 when NickName is null;
    /// otherwise the result of DoSendRegisterRequest.
    /// </summary>
    public void SendRegisterRequest(RegisterCalllBack registerCalllBack = null)
    {
        if (Global.Instance.newPlayer.accountId != 0)
        {
            Debug.LogError("SendRegisterRequest, UserID was already registered.");

            if (registerCalllBack != null)
                registerCalllBack(0);
            return;
        }

        if (Global.Instance.newPlayer.name == null)
        {
            Debug.Log("SendRegisterRequest, The NickName is null.");

            if(registerCalllBack != null)
                registerCalllBack(100);
            return;
        }

        Debug.Log("SendRegisterRequest...");

        // The coroutine is needed because registration waits on m_bInRegister and on the region
        // reply; the callback therefore fires later, not before this method returns.
        StartCoroutine(DoSendRegisterRequest(registerCalllBack));
    }

    /// <summary>
    /// Clearing accountId and the region fields makes the next SendRegisterRequest go ahead, and
    /// the null curSaveUDID sends InitServerUrl back to the configured server URL. Callers are a
    /// failed registration, error codes 10001 and 10002, and the changeregion command.
    /// </summary>
    void ResetPlayerRegInf()
    {
        Player player = Global.Instance.newPlayer;
        player.accountId = 0;
        player.uid = null;
        player.curSaveUDID = null;
        player.curRegionName = null;
        player.curRegionHardwareId = null;

        InitServerUrl();
    }

    /// <summary>
    /// Waits up to 240 frames for a registration already in progress; if it is still busy the
    /// callback gets -1, and if it finished with a user id the callback gets 0 without a new
    /// request.
    /// </summary>
    IEnumerator DoSendRegisterRequest(RegisterCalllBack registerCalllBack)
    {
        // Each wait is one frame, so 240 frames is about 4 seconds at 60 frames per second.
        int testCount = 0;
        while (m_bInRegister)
        {
            testCount++;
            if (testCount > 240)
                break;

            yield return new WaitForEndOfFrame();
        }


        if(m_bInRegister)
        {
            if(registerCalllBack != null)
                registerCalllBack(-1);
            yield break;
        }

        if (Global.Instance.newPlayer.accountId != 0)
        {
            if (registerCalllBack != null)
                registerCalllBack(0);
            yield break;
        }

        // The flag must be set before any yield below and cleared on every exit path, or later
        // registrations would always time out with -1.
        m_bInRegister = true;

        string strPayRegion = null;

        bool getRegionNeed = true;
        
        Player player = Global.Instance.newPlayer;

        //获取服务器区
        GameRanking.Pack.Request2007Pack ReturnPack2 = Net.Instance.GetRequestPack<GameRanking.Pack.Request2007Pack>( ActionType.GetRegion );
        // The device identifier from GetLocalUID is the uid for both the region request and the
        // registration request that follows.
        ReturnPack2.query = 0;
        ReturnPack2.uid = NetLogic.GetLocalUID();
        ReturnPack2.tcode = Player.CurrentChannelName;
        ReturnPack2.plat = Platform.platformName;
        ReturnPack2.gameVersion = DataManager.Instance.GetVersion();
        // Null unless a changeregion command was received.
        ReturnPack2.newRegion = m_strNewRegion;
        ReturnPack2.newPayRegion = m_strNewPayRegion;

        // The region reply sets newRegion and rebuilds the server URL before the registration
        // packet is sent, so registration goes to the region server.
        Net.Instance.Send( ActionType.GetRegion, delegate( int nResult, ActionResult actionResult )
        {
            if( nResult == 0 )
            {
                GameRanking.Pack.Response2007Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2007Pack>();
                // regionTitle goes into curRegionHardwareId, which is later sent as headChar in
                // the registration pack.
                player.curRegionName = retPack.regionName;
                player.curRegionHardwareId = retPack.regionTitle;
                strPayRegion = retPack.regionPayInfoStr;

                string gameregion = retPack.gameRegion;
                player.curSaveUDID = gameregion;
                InitServerUrl();
            }
            else if (nResult == 401)
            {
                // Other failure codes show nothing here and leave curSaveUDID as it was, so the
                // check below decides whether registration goes ahead.
                ShowError(nResult);
            }

            getRegionNeed = false;
        }, false, Net.eEncodeType.ET_Com1 );

        // Busy-waits until the region callback runs; getRegionNeed is cleared on success and on
        // failure alike.
        while(getRegionNeed)
        {
            yield return new WaitForEndOfFrame();
        }

        // An empty region URL means the region step failed, whatever the reply code was.
        if (player.curSaveUDID == null || player.curSaveUDID.Length == 0)
        {
            Debug.LogError("DoSendRegisterRequest, get region  failed.");
            if (registerCalllBack != null)
                registerCalllBack(-1);

            // Cleared on this early exit path too, so a later registration does not wait out the
            // 240 frames.
            m_bInRegister = false;
        }
        else
        {
            Debug.Log("DoSendRegisterRequest, get region succeed, server url:" + player.curSaveUDID + " RegionShowName:" + player.curRegionName + " RegionHeadChar:" + player.curRegionHardwareId);

            GameRanking.Pack.Request2004Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request2004Pack>(ActionType.RegisterUser);

            ReturnPack.uid = NetLogic.GetLocalUID();
            ReturnPack.nickname = Global.Instance.newPlayer.name;
            ReturnPack.region = Global.Instance.newPlayer.curRegionName;
            ReturnPack.headChar = Global.Instance.newPlayer.curRegionHardwareId;
            ReturnPack.tCode = Player.CurrentChannelName;
            // Registration sends platformAbb, while the region request above sends platformName.
            ReturnPack.plat = Platform.platformAbb;
            ReturnPack.regionPayInfoStr = strPayRegion;

            Net.Instance.Send(ActionType.RegisterUser, delegate(int nResult, ActionResult actionResult)
            {
                if (nResult == 0)
                {
                    GameRanking.Pack.Response2004Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2004Pack>();
                    string uid = retPack.uid;
                    int userID = retPack.userId;

                    // accountId becomes nonzero here; it is the value that every other request
                    // checks before sending.
                    Global.Instance.newPlayer.uid = uid;
                    Global.Instance.newPlayer.accountId = userID;

                    // Pulls activity data right after registration, still subject to the activity
                    // cooldown.
                    OnRegisterSucceed();

                    Debug.Log("DoSendRegisterRequest,uid:" + uid + " id:" + userID.ToString());
                }
                else
                {
                    Debug.LogError("DoSendRegisterRequest  failed.");
                }

                // A failed registration clears the region information so the next attempt asks for
                // a region again.
                if(nResult != 0)
                {
                    ResetPlayerRegInf();
                }

                // Cleared before the callback runs, so a callback that registers again does not
                // see a registration still in progress.
                m_bInRegister = false;

                // The callback gets the raw server result, 0 for success.
                if(registerCalllBack != null)
                    registerCalllBack(nResult);

            }, false, Net.eEncodeType.ET_Com1 );
        }
    }

    /// <summary>
    /// The diamond check here runs before any registration, so a player who cannot pay is not
    /// registered first; DoSendModifyUserInfRequest deducts the same config amount when it sends.
    /// </summary>
    public void SendModifyUserInfRequest(string _nickName,string headChar, string gender)
    {
        string nickName = _nickName;
        string region = headChar;
        string sex = gender;


        int needCost = DataManager.Instance.GetGlobalVarInt("DiamondsNumForModifyUserInfo");
        if (Global.Instance.newPlayer.diamondNum < needCost)
        {
            string strText = "修改信息需要" + needCost.ToString() + "钻石,您的钻石不足.";
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox,
                                                 needCost.ToString() + ":钻石不足，请购买:PlayerInfo");
            return;
        }
        
        // An unregistered player is registered first and the modification is retried from the
        // callback; the diamond check above has already run.
        if (Global.Instance.newPlayer.accountId == 0)
        {
            UI_Waiting.Instance.ShowWaitingUI("正在请求服务器，请稍候...");
            Debug.Log("SendModifyUserInfRequest, UserID  not registered yet!");
            SendRegisterRequest((int errorcode) =>
            {
                if (errorcode == 0)
                {
                    // Runs with the values captured before registration started.
                    DoSendModifyUserInfRequest(nickName, region, sex);
                }
                else
                {
                    UI_Waiting.Instance.CloseWaitingUI();
                    ShowError(errorcode, () =>
                    {
                        // On a failed registration the error box is shown and the player-info
                        // panel is hidden right after.
                        UI_PlayerInfo.Get.Hide();
                    });
                }
            });
            return;
        }


        DoSendModifyUserInfRequest(nickName, region, sex);
    }



    /// <summary>
    /// Public and does no balance or account check of its own; callers run those first, as
    /// SendModifyUserInfRequest does.
    /// </summary>
    public void DoSendModifyUserInfRequest(string _nickName,string _headChar, string _gender)
    {
		
			string nickName = _nickName;
			string region = _headChar;
			string sex = _gender;

			// The stats event is sent before the request, so it is counted even when the change
			// fails.
			Platform.Instance.CallSendGameStats("modify_userinf", Global.Instance.newPlayer.accountId,"channel",Player.CurrentChannelName);



			int needCost = DataManager.Instance.GetGlobalVarInt("DiamondsNumForModifyUserInfo");

			Debug.Log("SendModifyUserInfRequest...");



			// Diamonds are taken before sending and given back in the callback when the result is
			// not 0.
			Global.Instance.newPlayer.diamondNum -= needCost;

			//修改玩家信息包
			GameRanking.Pack.Request2005Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request2005Pack>(ActionType.ModifyUserInf);

			// The headChar argument goes into the pack's headChar field; the reply's headChar is
			// stored in userName and its gender in guild.
			ReturnPack.userId = (int)Global.Instance.newPlayer.accountId;
			ReturnPack.uid = Global.Instance.newPlayer.uid;
			ReturnPack.nickName = nickName;
			ReturnPack.headChar = region;
			ReturnPack.gender = sex;

			Net.Instance.Send(ActionType.ModifyUserInf, delegate(int nResult, ActionResult actionResult)
				{
					if (nResult == 0)
					{
						GameRanking.Pack.Response2005Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2005Pack>();

						Global.Instance.newPlayer.name = retPack.nickname;
						Global.Instance.newPlayer.userName = retPack.headChar;
						Global.Instance.newPlayer.guild = retPack.gender;

						Debug.Log("玩家信息" + retPack.nickname + retPack.headChar + retPack.gender);

                        // Closing the success box hides the player-info panel.
                        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "修改成功.", () =>
                        {
                            UI_PlayerInfo.Get.Hide();
                        });
                        UI_RankList.Instance.FreshenGoldsValue();
					}
					else
					{
                        ShowError(nResult, () =>
                        {
                            UI_PlayerInfo.Get.Hide();
                        });
					}

					// The refund reads the config value again instead of the amount taken, so the
					// two agree only while the config does not change in between.
					if (nResult != 0)
					{
						int needCost1 = DataManager.Instance.GetGlobalVarInt("DiamondsNumForModifyUserInfo");
						Global.Instance.newPlayer.diamondNum += needCost1;
					}


					// The diamond display is refreshed on both paths, because diamonds were
					// deducted before sending.
					UI_Main.Instance.RefreshDiamondCount();

				}, true, Net.eEncodeType.ET_Com1);

    }





    //发送更新状态请求
    public void SendUpdateStateRequest()
    {
        System.DateTime dtTime = System.DateTime.Now;
        float sendPackUpdateTime = m_fUpdateTime;
        float fTotalMinutes = (float)(dtTime - Global.Instance.newPlayer.LastUpdateStatePackTime).TotalMinutes;
        // Keeps the signed minute difference before the absolute value is taken below; it is
        // reported as time_diff in subfhscore.
        float newfTotalMinutes = fTotalMinutes;

        // An unregistered player or a missing TCode gets a short fixed interval (0.2 or 0.15
        // minutes), so the server interval cannot hold back registration or recovery.
        if (Global.Instance.newPlayer.accountId == 0)
            sendPackUpdateTime = 0.2f;

        string strTCode = Global.Instance.appTcode;

        if (strTCode == null || strTCode.Length == 0)
            sendPackUpdateTime = 0.15f;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        // Rate limit in minutes: with m_fUpdateTime 0.2, calls less than 12 seconds apart are
        // dropped. The absolute value above keeps a clock set backwards from blocking sends
        // forever.
        if (fTotalMinutes < sendPackUpdateTime)
        {
            Debug.Log("SendUpdateStateRequest too frequently.");
            return;
        }

        if(Global.Instance.newPlayer.accountId == 0)
        {
            // Shrinking the interval makes the next state packet due sooner once registration
            // finishes; the server reply overwrites it with posTime afterwards.
            m_fUpdateTime = m_fUpdateTime * 0.2f;

            SendRegisterRequest();
            return;
        }

        // The timestamp is stored only after the registration check, so an unregistered client
        // keeps retrying registration on every tick instead of waiting out the interval.
        Global.Instance.newPlayer.LastUpdateStatePackTime = dtTime;

        // From here on FixedUpdate counts ticks until the reply resets the count.
        m_bSend2001Pack = true;

        Debug.Log("SendUpdateStateRequest...");


        Player player = Global.Instance.newPlayer;

            GameRanking.Pack.Request2001Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request2001Pack>( ActionType.UpdateState );
            // Pack fields carry other names than their sources: lavel gets RankID, expPercent gets
            // FishScore and expValue gets FireScore.
            ReturnPack.lavel = (int)player.rankAttirb.RankID;
            // The double cast truncates the score, so 12.9 is sent as 12.
            ReturnPack.expPercent = (int)(float)player.rankAttirb.FishScore;
            
            ReturnPack.expValue = (int)(float)player.rankAttirb.FireScore;
            ReturnPack.score = (int)(float)player.rankAttirb.Score;

            ReturnPack.userId = (int)player.accountId;
            ReturnPack.uid = player.uid;
            ReturnPack.initDanMuCount = m_nLastInitDanMuCount;

            ReturnPack.clientDataVer = DataManager.Instance.GetVersion();

            // Both times go out in UTC; LastMoneyChangTime is stored in local time (ShowError sets
            // it from DateTime.Now) and is converted here.
            ReturnPack.clientDateTime = System.DateTime.UtcNow;

            ReturnPack.lastModifyTime = player.activityAttribute.LastMoneyChangTime.ToUniversalTime();

            // A diagnostic string such as "fixed_update_count:500 update_interval_time:0.2
            // fixed_dtime:0.02 time_diff:0.35 subfhscore:12", where 500 ticks at 0.02 seconds make
            // 10 seconds.
            ReturnPack.subfhscore = "fixed_update_count:" + m_updateStateCount.ToString() + " update_interval_time:" + sendPackUpdateTime + " fixed_dtime:" + Time.fixedDeltaTime + " time_diff:" + newfTotalMinutes +" subfhscore:" +(int)(float)SubmarineManager.Instance.GetCurSubmarineAttrib().sbAddition;

            // ConsumeGolds and PayRecordList are moved into the packet and cleared before the
            // reply; the failure branch of the callback restores both, so they are neither lost
            // nor sent twice.
            int cost = (int)player.ConsumeGolds;
            ReturnPack.consumeGolds = cost;
            player.ConsumeGolds = 0;


            // A copy is needed because the original list is cleared right after; the callback adds
            // the copy back if the send fails.
            List<string> payRecords = new List<string>();
            for (int i = 0; i < player.PayRecordList.Count; i++ )
            {
                payRecords.Add(player.PayRecordList[i]);
            }
            ReturnPack.payRecords = payRecords;
            player.PayRecordList.Clear();




            // The full user data and ranking attributes are attached only once every
            // m_fUploadUserDataInterval minutes; in between both fields are sent as null.
            float timeDiff = (float)(dtTime - player.LastSendStatePackTime).TotalMinutes;
			if (timeDiff < 0)
				timeDiff *= -1;
            if (timeDiff > m_fUploadUserDataInterval)
            {

                ReturnPack.RankUploadAttribute = player.CalcSubmarineInformation;

                player.LastSendStatePackTime = dtTime;

                ReturnPack.UserData = new GameRanking.Pack.ClientData();

                ReturnPack.UserData.type = (int)player.activityAttribute.LotteryDifficulty;
                ReturnPack.UserData.curSubmarine = (int)player.activityAttribute.CurSubmarine;
                ReturnPack.UserData.submarineDestroyCount = (int)player.activityAttribute.SubmarineDestroyCount;
                ReturnPack.UserData.golds = (int)player.gold;
                // vipLevel carries diamondNum, not a VIP level.
                ReturnPack.UserData.vipLevel = (int)player.diamondNum;
                ReturnPack.UserData.curWeapon = (int)WeaponManager.Instance.curWeaponType;
                ReturnPack.UserData.submarineType = (short)(int)SubmarineManager.Instance.GetCurSubmarineAttrib().UpLevel;

                ReturnPack.UserData.submarineScore = (int)(float)SubmarineManager.Instance.GetCurSubmarineAttrib().sbAddition;

                ReturnPack.UserData.submarineLevel = (int)SubmarineManager.Instance.GetCurSubmarineAttrib().CurSubmarineUpLevel;

                ReturnPack.UserData.submarineValue = (float)SubmarineManager.Instance.GetCurSubmarineAttrib().SubmarineValue;

                ReturnPack.UserData.starNum = (short)player.bottleAttrib.GetStarCount();

                ReturnPack.UserData.clearingTimes = (int)player.activityAttribute.ClearingTimes;
                ReturnPack.UserData.speedCount = (int)player.activityAttribute.SpeedCount;
                ReturnPack.UserData.continueShotCount = (int)player.activityAttribute.ContinueShotCount;
                // OnlineSeconds is turned into minutes: 90 seconds gives 1.5.
                ReturnPack.UserData.onlineMinutes = (float)SubmarineManager.Instance.GetCurSubmarineAttrib().OnlineSeconds / 60;
                ReturnPack.UserData.spRateBonusLevel = (int)SubmarineManager.Instance.GetCurSubmarineAttrib().SpRateBonusLevel;
                ReturnPack.UserData.subRateBonusLevel = (int)SubmarineManager.Instance.GetCurSubmarineAttrib().SubRateBonusLevel;
                ReturnPack.UserData.playMinutes = (float)player.activityAttribute.PlayMinutes;

                try
                {
                    ReturnPack.UserData.deviceType = 0;
                }
                catch(System.Exception ex)
                {
                    Debug.LogError(ex);
                }

                // Each weapon becomes one string, for example
                // "3-UnlockMode:1-UnLockHours:2.5-UnlockTime:<time>-usedTime:<value>".
                foreach (var kv in player.weaponListAttirb)
                {
                    string temp = kv.Value.weaponType.ToString()+"-UnlockMode:"
                        + ((int)kv.Value.UnlockMode).ToString()+"-UnLockHours:"
                        + ((float)kv.Value.UnlockHours).ToString()+"-UnlockTime:"
                        + kv.Value.UnlockTime.ToString()+"-usedTime:"
                        + kv.Value.UsedTime;
                    ReturnPack.UserData.weaponInf.Add(temp);
                    
                }

            }
            else
            {
                ReturnPack.RankUploadAttribute = null;

                ReturnPack.UserData = null;
            }




        Net.Instance.Send( ActionType.UpdateState, delegate( int nResult, ActionResult actionResult )
        {
            if( nResult == 0 )
            {
                GameRanking.Pack.Response2001Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2001Pack>();
                // fishTokenCode arrives as a string; a value that is not a number is logged and
                // the token is left unchanged.
                if (retPack.fishTokenCode != null && retPack.fishTokenCode.Length > 0)
                {
                    try
                    {
                        int tokenCode = int.Parse(retPack.fishTokenCode);
                        FishScriptMain.Instance.UpdateTkCode(tokenCode);
                    }
                    catch(System.Exception ex)
                    {
                        Debug.LogError("SendUpdateStateRequest, " + ex);
                    }
                }


                // rechargeDiamond is brought to the server's vipLevel value. Equal values go to
                // the decrease branch with 0, so the recharge-dependent UI is refreshed after
                // every successful state reply.
                if ((int)player.rechargeDiamond < (int)retPack.vipLevel)
                {
                    OnPlayerRechargedValueInc((int)retPack.vipLevel - (int)player.rechargeDiamond);
                    
                }
                else
                {
                    OnPlayerRechargedValueDec((int)player.rechargeDiamond - (int)retPack.vipLevel);
                }



                // The server sets the poll interval and the upload interval; a rank change below
                // then scales the interval by 0.1 so the next sync follows soon after.
                m_fUpdateTime = retPack.posTime;
                m_fUploadUserDataInterval = retPack.userDataInterval;

                // The messages are queued and shown by the poll loop one per 10-second cycle, so
                // three messages take about 30 seconds.
                if (retPack.msgList.Count != 0)
                {
                    for (int i = 0; i < retPack.msgList.Count; i++)
                    {
                        m_listServerMsg.Add(retPack.msgList[i]);
                    }
                    retPack.msgList.Clear();
                }

                player.rankAttirb.NationFishRed = retPack.nationFishRed;
                player.danMuAttrib.UserSingleDayGiftCount = retPack.danMuGiftCount;

                m_bNotifyActivityOnePieceReward = retPack.notifyActivityOnePiece;
                m_bAuditVestion = retPack.auditVersion;
                m_bNotifyOnlineReward = retPack.notifyOnlineReward;

                // Both refreshes run on every successful reply, not only when the values changed.
                OnRefreshMainUIIcon();
                OnRefreshRankingAndDanMuReward();

                if ((int)player.sysMsgAttrib.lastSysMsgDataId != retPack.sysMsgOrderBegin || (int)player.sysMsgAttrib.lastSysMsgId != retPack.sysMsgIndex)
                {
                    StartCoroutine(DelaySendGetSysMsgRequest());
                }

                m_nLastInitDanMuCount = retPack.initDanMuCount;
                m_iDanMuCostGolds = retPack.danMuCostGolds;
                // The bullet-comment cost is clamped to at least 3 golds whatever the server
                // sends.
                if (m_iDanMuCostGolds < 3)
                    m_iDanMuCostGolds = 3;

                try
                {
                    if (retPack.danMuData != null)
                    {
                        // DeCompress returns null on any failure; the decoded items are added to
                        // m_gameMsgItemList.
                        byte[] bytes = DeCompress(retPack.danMuData);
                        if (bytes != null)
                        {
                            var list = ProtoBufUtils.Deserialize<GameRanking.Pack.DanMuItemList>(bytes);
                            for (int i = 0; i < list.items.Count; i++)
                            {
                                GameRanking.Pack.DanMuItem item = list.items[i];
                                m_gameMsgItemList.Add(item);
                            }
                            Debug.Log("SendUpdateStateRequest, danmu count:" + list.items.Count);
                        }
                        else
                        {
                            Debug.Log("SendUpdateStateRequest, danmu count: 0.");
                        }

                        // The sort runs whenever danMuData was present, even when nothing was
                        // decoded.
                        m_gameMsgItemList.Sort(DanMuItemSortCompare);
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("SendUpdateStateRequest, Decode error!" + ex);
                }

                // When the rank period changes, SyncRankId resets local scores and the ranking
                // fields are left for the next packet; otherwise rankings are compared and shown
                // as up or down.
                if ((int)Global.Instance.newPlayer.rankAttirb.RankID != retPack.rankId)
                {
                    SyncRankId(retPack.rankId);
                    m_fUpdateTime *= 0.1f;
                }
                else
                {
                    // A localScore of 0 from the server clears the local Score.
                    if (retPack.localScore == 0)
                    {
                        player.rankAttirb.Score = 0;
                    }

                    // The ranking messages need UI_MessageBoard, but the ranking fields below are
                    // stored either way.
                    if (UI_MessageBoard.Instance != null)
                    {
                        int offment = 0;
                        // A stored ranking of 0 means none yet, so no change message is shown; the
                        // new ranking is still stored below.
                        if ((int)player.rankAttirb.CatchRanking != 0)
                        {
                            // Positive means the rank number fell, which is an improvement: stored
                            // 50, new 40 gives offment 10, shown with the up icon.
                            offment = (int)player.rankAttirb.CatchRanking - retPack.localFishScoreRanking;
                        }


                        if ((int)player.rankAttirb.CatchRanking != 0)
                        {
                            if (offment >= 0)
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国捕鱼榜 排名[00C0FF]" + retPack.localFishScoreRanking + "[-]  ",
                                                                              IconType.IT_Up, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));
                            }
                            else
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国捕鱼榜 排名[00C0FF]" + retPack.localFishScoreRanking + "[-]  ",
                                                                               IconType.IT_Down, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));

                            };
                        }

                        offment = 0;
                        if ((int)player.rankAttirb.OneShotRanking != 0)
                        {
                            offment = (int)player.rankAttirb.OneShotRanking - retPack.localOneShotScoreRanking;
                        }

                        if ((int)player.rankAttirb.OneShotRanking != 0)
                        {
                            if (offment >= 0)
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国火力榜 排名[00C0FF]" + retPack.localOneShotScoreRanking + "[-]  ",
                                                                              IconType.IT_Up, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));
                            }
                            else
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国火力榜 排名[00C0FF]" + retPack.localOneShotScoreRanking + "[-]  ",
                                                                               IconType.IT_Down, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));

                            };
                        }

                        // Each stored ranking is compared with its own reply field: CatchRanking
                        // with localFishScoreRanking, OneShotRanking with localOneShotScoreRanking
                        // and BigFishRanking with localScoreRanking.
                        offment = 0;
                        if ((int)player.rankAttirb.BigFishRanking != 0)
                        {
                            offment = (int)player.rankAttirb.BigFishRanking - retPack.localScoreRanking;
                        }
                        
                        if ((int)player.rankAttirb.BigFishRanking != 0)
                        {
                            if (offment >= 0)
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国大鱼榜 排名[00C0FF]" + retPack.localScoreRanking + "[-]  ",
                                                                              IconType.IT_Up, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));
                            }
                            else
                            {
                                UI_MessageBoard.Instance.ShowMessageBoard("全国大鱼榜 排名[00C0FF]" + retPack.localScoreRanking + "[-]  ",
                                                                               IconType.IT_Down, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 3.0f, Mathf.Abs(offment));

                            };
                        }
                    }
                    // Stored after the messages, so the next reply is compared against these
                    // values.
                    player.rankAttirb.FireScoreRanking = retPack.fireScoreRanking;
                    player.rankAttirb.FishScoreRanking = retPack.fishScoreRanking;
                    player.rankAttirb.FishGoldRanking = retPack.fishGoldRanking;
                    player.rankAttirb.FireGoldRanking = retPack.fireGoldRanking;
                    player.rankAttirb.OneShotRanking = retPack.localOneShotScoreRanking;
                    player.rankAttirb.CatchRanking = retPack.localFishScoreRanking;
                    player.rankAttirb.BigFishRanking = retPack.localScoreRanking;
                    player.rankAttirb.SkillRanking = retPack.skillRanking;
                }
                Debug.Log("OnUpdateStateCallback,rankID:" + retPack.rankId);
            }
            else
            {
                // Only these listed codes and the three ranges below reach ShowError; others, such
                // as a code the server adds later, are only logged, and -1 or -2 instead lengthen
                // the polling interval.
                if (nResult == 10001 ||
                   nResult == 10002 ||
                   nResult == 10010 ||
                   nResult == 10011 ||
                   nResult == 10012 ||
                   nResult == 10013 ||
                   nResult == 10014 ||
                   nResult == 10100 ||
                   nResult == 10300
                   || nResult == 10490
                   || nResult == 10491
                   || nResult == 10492
                   || nResult == 10493
                   || nResult == 10494
                   || nResult == 10495
                   || nResult == 10496
                   || nResult == 10497
                   || nResult == 10498
                    )
                {
                    ShowError(nResult);
                }
                else if (nResult >= 10301 && nResult <= 10350)
                {
                    ShowError(nResult);
                }
                else if (nResult >= 10401 && nResult <= 10450)
                {
                    ShowError(nResult);
                }
                else if (nResult >= 10500 && nResult <= 10550)
                {
                    ShowError(nResult);
                }
                else if(nResult == -2 || nResult == -1)
                {
                    // Each -1 or -2 result adds 0.2 minutes to the interval, up to 4 minutes: from
                    // 0.2 it takes 19 failures to reach the cap.
                    m_fUpdateTime += 0.2f;
                    if (m_fUpdateTime > 4.0f)
                        m_fUpdateTime = 4.0f;
                }



                Debug.Log("OnUpdateStateCallback falied. errorCode:" + nResult );
            }

            if (nResult != 0)
            {
                // A failed send puts back the consumed golds and pay records taken out before
                // sending, so the next state packet carries them again; on success they stay
                // cleared.
                player.ConsumeGolds += cost;

                for (int i = 0; i < payRecords.Count; i++)
                {
                    player.PayRecordList.Add(payRecords[i]);
                }
            }

            // Reset for every result, success or failure, so the count covers only the time since
            // the last reply.
            m_updateStateCount = 0;
        }, false, Net.eEncodeType.ET_Com1);
    }

    //发送获取排行榜请求
    public void SendGetRankListRequest()
    {
        // The stats event is sent before the cooldown check, so throttled refreshes are counted
        // too.
        Platform.Instance.CallSendGameStats("refresh_ranklist", Global.Instance.newPlayer.accountId, "channel", Player.CurrentChannelName);

        // The cooldown comes from the server stateInterval; with an empty red ranking list it is
        // 0.15 minutes so the first load happens quickly.
        float serverUpdateTime = m_fStateUpdateCD;
        if (Global.Instance.newPlayer.rankAttirb.FireRedRanking.Count == 0)
        {
            serverUpdateTime = 0.15f;
        }

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - Global.Instance.newPlayer.LastRequestRankListTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        // Inside the cooldown the cached lists are shown again instead of sending a request.
        if (fTotalMinutes < serverUpdateTime)
        {
            UI_RankList.Instance.RefreshRankListUI();
            Debug.Log("SendGetRankListRequest too frequently.");
            return;
        }

        if (Global.Instance.newPlayer.accountId == 0)
        {
            UI_Waiting.Instance.ShowWaitingUI("正在请求服务器，请稍候...");
            // The waiting overlay is shown because registration has to finish first.
            SendRegisterRequest((int errorCode) =>
            {
                if (errorCode == 0)
                {
                    DoSendGetRankListRequest();
                }
                else
                {
                    UI_Waiting.Instance.CloseWaitingUI();
                    // banshow false only hides the "server busy" box for code 2; a -1 from
                    // registration still shows the network message.
                    ShowError(errorCode, false);
                }
            });
        }
        else
        {
            DoSendGetRankListRequest();
        }
    }
    //解压数据包
    private byte[] DeCompress(byte[] bytes)
    {
        try
        {
            // The first 4 bytes of the payload are skipped before decompression, so an input
            // shorter than 4 bytes throws here and the method returns null instead of data.
            byte[] data = new byte[bytes.Length - 4];
            System.Buffer.BlockCopy(bytes, 4, data, 0, bytes.Length - 4);

            byte[] retBytes = NetReader.Decompression(data);
            return retBytes;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("DeCompress exception:" + ex);
        }

        return null;
    }


    /// <summary>
    /// Sent without a cooldown check of its own; SendGetRankListRequest applies that first.
    /// </summary>
    void DoSendGetRankListRequest()
    {
        Debug.Log("SendGetRankListRequest...");


        {

            GameRanking.Pack.Request2006Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request2006Pack>(ActionType.GetRankListNew);

            ReturnPack.userId = Global.Instance.newPlayer.accountId;

            ReturnPack.uid = Global.Instance.newPlayer.uid;

            ReturnPack.queryType = 0;

            Net.Instance.Send(ActionType.GetRankListNew, delegate(int nResult, ActionResult actionResult)
                {
                    if (nResult == 0)
                    {
                        // The timestamp is stored only on success, so a failed request can be
                        // retried at once.
                        Global.Instance.newPlayer.LastRequestRankListTime = System.DateTime.Now;


                        GameRanking.Pack.Response2006Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2006Pack>();

                        // The rank id may change here, and SyncRankId then resets the local
                        // scores.
                        SyncRankId((int)retPack.rankId);

                        Player player = Global.Instance.newPlayer;


                        player.rankAttirb.FishRedRankValue = retPack.fishRedRanking;

						player.rankAttirb.FireScoreRanking = retPack.fireScoreRanking;

						player.rankAttirb.FishScoreRanking = retPack.fishScoreRanking;

						player.rankAttirb.FishGoldRanking = retPack.fishGoldRanking;

						player.rankAttirb.FireGoldRanking = retPack.fireGoldRanking;

						player.rankAttirb.OneShotRanking = retPack.oneShotRanking;
						player.rankAttirb.CatchRanking = retPack.catchRanking;
						player.rankAttirb.BigFishRanking = retPack.bigFishRanking;
						player.rankAttirb.SkillRanking = retPack.skillRanking;

						player.rankAttirb.NationFishRed = retPack.nationFishRed;
						player.rankAttirb.NationFire = retPack.nationFire;

						player.rankAttirb.GoldLevel = retPack.goldLevel;

						// The rank-list reply also replaces the player's name and region fields
						// with the server's values.
						player.name = retPack.nickName;
						player.curRegionName = retPack.region;
						player.curRegionHardwareId = retPack.headChar;
						// stateInterval sets the cooldown for the next rank-list request.
						m_fStateUpdateCD = retPack.stateInterval;

						player.rankAttirb.SkillCountRanking = retPack.skillCountRanking;
						player.rankAttirb.SkillLastRanking = retPack.skillLastRanking;
						player.rankAttirb.SkillNumkillRanking = retPack.skillNumkillRanking;
						player.rankAttirb.SkillRewardRanking = retPack.skillRewardRanking;

						player.rankAttirb.RankList = retPack.rankList;

						// Each compressed list fills four local ranking lists; a decompression or
						// parse failure leaves those four lists unchanged.
						if(retPack.fishRankList != null)
						{
						byte[] bytes = DeCompress(retPack.fishRankList);
							
								if (bytes != null)
								{
							try
							{
									var list = ProtoBufUtils.Deserialize<GameRanking.Pack.RankItemList>(bytes);
									CopyRankList(list.fishList, player.rankAttirb.FishScoreRankList);
									CopyRankList(list.fishRedList, player.rankAttirb.FishRedRanking);
									CopyRankList(list.fishGoldList, player.rankAttirb.FishGoldRankingList);
									CopyRankList(list.fishSkillList, player.rankAttirb.FishSkillRanking);
							}
							catch(System.Exception ex)
							{
								Debug.LogError("DoSendGetRankListRequest, Deserialize error!" + ex);
							}
								}
						}


						if (retPack.fireRankList != null)
						{
						byte[] bytes2 = DeCompress(retPack.fireRankList);
									
								if (bytes2 != null)
								{
							try{
									var list2 = ProtoBufUtils.Deserialize<GameRanking.Pack.RankItemList>(bytes2);
									CopyRankList(list2.fishList, player.rankAttirb.FireScoreList);
									CopyRankList(list2.fishRedList, player.rankAttirb.FireRedRanking);
									CopyRankList(list2.fishGoldList, player.rankAttirb.FireGoldRankingList);
									CopyRankList(list2.fishSkillList, player.rankAttirb.FireSkillRanking);
							}
							catch(System.Exception ex)
							{
								Debug.LogError("DoSendGetRankListRequest, Deserialize error!" + ex);
							}
								}
						}

                        // UI_RankList.Instance is used directly, so the rank-list UI has to exist
                        // when the reply comes in.
                        UI_RankList.Instance.RefreshRankListUI();


                        Debug.Log("OnGetRankListCallback, rankID:" + retPack.rankId + " fireScoreRanking:" + retPack.fireScoreRanking);
                    }
                    else
                    {
                        // Failures also refresh the golds value shown on the rank list.
                        ShowError(nResult, false);
                        UI_RankList.Instance.FreshenGoldsValue();
                    }
                }, true, Net.eEncodeType.ET_Com1);
        }
    }


    /// <summary>
    /// The callback runs right after ShowError returns, not from the box's close action.
    /// </summary>
    void ShowError(int errorcode, OnShowErrorCallback cb)
    {
        ShowError(errorcode, true);
        if (cb != null)
        {
            cb();
        }
    }
    
    /// <summary>
    /// Maps server codes to messages or penalties. banshow only suppresses the "server busy" box
    /// for code 2; unknown positive codes and negative codes get generic network messages.
    /// </summary>
    void ShowError(int errorcode, bool banshow = true)
    {
        Debug.Log("ShowError, errorcode:" + errorcode);

        // Code 2 is the busy case; NetError and several callers pass banshow false to keep the box
        // from appearing.
        if (errorcode == 2)
        {
            if (banshow)
            {
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "服务器繁忙，请稍候再试！");
            }
        }
        else if (errorcode == 1)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，请稍候再试！");

        }
        else if (errorcode == 51)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，省份名称无效！");

        }
        else if (errorcode == 52)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，城市(地区)名称无效！");

        }
        else if (errorcode == 53)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，呢称参数无效！");

        }
        else if (errorcode == 100)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，弹幕超出单人每天的数量限制！");

        }
        else if (errorcode == 101)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，弹幕超出每天的总数量限制！");

        }
        else if (errorcode == 102)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，服务器正在结算数据,一个小时后开放此功能！");

        }
        else if (errorcode == 200)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，密码错误！");

        }
        else if (errorcode == 202)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，要修改的活动不存在！");

        }
        else if (errorcode == 203)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，当前活动还未结束，不能创建新的活动！");

        }
        else if (errorcode == 204)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，活动已过期，不可修改！");

        }
        else if (errorcode == 210)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，当前活动已生效，无法删除！");

        }
        else if (errorcode == 211)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，你的星星还未收集齐，请多努力哦！");

        }
        else if (errorcode == 213)
        {
        }
        else if (errorcode == 220)
        {
            // 220 and 221 are only logged.
            Debug.Log("当前无活动...........................");
        }
        else if (errorcode == 221)
        {
            Debug.Log("活动未开始或已结束...........................");
        }
        else if (errorcode == 225)
        {
        }
        else if (errorcode == 230)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "请求失败，充值任意金额，才能领取活动奖励！");

        }
        else if (errorcode == 330)
        {
            // 330 uses the message board, not a box; SendGetBackOrderRequest also trims the stored
            // order keys when it gets this code.
            UI_MessageBoard.Instance.ShowMessageBoard("没有可补回的订单，谢谢您的支持！", IconType.IT_None, 3);
        }
        else if (errorcode == 390)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "无该红包活动，无法修改！");

        }
        else if (errorcode == 391)
        {
        }
        else if (errorcode == 392)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "红包活动还未开始，无法报名参加，谢谢您的支持！");

        }
        else if (errorcode == 393)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "已经报过名了，请留意红包活动的时间！");

        }
        else if (errorcode == 394)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "本次活动报名人数已满，请留意下次红包活动的时间！");
        }
        else if (errorcode == 395)
        {
            // The text includes m_iSignUpAheadMinutes from the last red-packet-info reply, 120
            // until one arrives.
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "本次活动报名时间已经过了，请提前" + m_iSignUpAheadMinutes + "分钟报名!");
        }
        else if (errorcode == 397)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "当前活动未结束，不能创建新的活动!");
        }
        else if (errorcode == 401)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "注册失败,未找到注册分区服务器!");

        }
        else if (errorcode == 10001 ||
                 errorcode == 10002)
        {
            // 10001 and 10002 clear the registration without a message; the next state tick
            // registers again.
            ResetPlayerRegInf();
        }
        else if (errorcode == 10010)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "无效的版本，请安装正版游戏！");
        }
        else if (errorcode == 10011)
        {
            // Force-exit boxes quit the application from their close action.
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "无效的版本，请安装正版游戏！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10012)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "程序已被破坏，请勿使用外挂程序！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10013)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "程序已被破坏，请勿使用外挂程序！");
        }
        else if (errorcode == 10014)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("程序已被破坏，请勿使用外挂程序！", IconType.IT_None, 6);
        }
        else if (errorcode == 10100)
        {
            Debug.LogError("Invalid TCode:" + Global.Instance.appTcode);
			// The TCode is cleared and a new token is requested one frame later.
			Global.Instance.appTcode = null;
            StartCoroutine(DelaySendGetTokenCodeRequest());
        }
		else if (errorcode == 10200)
		{
			UI_MessageBoard.Instance.ShowMessageBoard("参数无效！", IconType.IT_None, 3);
		}
        else if (errorcode == 10300)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "客户端版本太旧，请开启网络重新启动更新版本，或者安装最新版！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10301)
        {
            // Codes in the 10301–10350 and 10401–10450 ranges only act on these exact values; the
            // others in between match no branch and fall through to the generic "unknown error"
            // box.
            Global.Instance.newPlayer.gold = 1;
        }
        else if (errorcode == 10310)
        {
            // Scales golds down with truncation: 1000 golds becomes 900.
            Global.Instance.newPlayer.gold = (ObscuredInt)(int)((int)Global.Instance.newPlayer.gold * 0.9f);
        }
        else if (errorcode == 10320)
        {
            Global.Instance.newPlayer.gold = (ObscuredInt)(int)((int)Global.Instance.newPlayer.gold * 0.8f);
        }
        else if (errorcode == 10330)
        {
            Global.Instance.newPlayer.gold = (ObscuredInt)(int)((int)Global.Instance.newPlayer.gold * 0.7f);
        }
        else if (errorcode == 10340)
        {
            Global.Instance.newPlayer.gold = (ObscuredInt)(int)((int)Global.Instance.newPlayer.gold * 0.6f);
        }
        else if (errorcode == 10350)
        {
            Global.Instance.newPlayer.gold = (ObscuredInt)(int)((int)Global.Instance.newPlayer.gold * 0.5f);
        }
        else if (errorcode == 10401)
        {
            // 10401 sets diamonds to 1; 10410 to 10450 scale them down with truncation, so 250
            // diamonds under 10410 become 225.
            Global.Instance.newPlayer.diamondNum = 1;
        }
        else if (errorcode == 10410)
        {
            Global.Instance.newPlayer.diamondNum = (ObscuredInt)(int)((int)Global.Instance.newPlayer.diamondNum * 0.9f);
        }
        else if (errorcode == 10420)
        {
            Global.Instance.newPlayer.diamondNum = (ObscuredInt)(int)((int)Global.Instance.newPlayer.diamondNum * 0.8f);
        }
        else if (errorcode == 10430)
        {
            Global.Instance.newPlayer.diamondNum = (ObscuredInt)(int)((int)Global.Instance.newPlayer.diamondNum * 0.7f);
        }
        else if (errorcode == 10440)
        {
            Global.Instance.newPlayer.diamondNum = (ObscuredInt)(int)((int)Global.Instance.newPlayer.diamondNum * 0.6f);
        }
        else if (errorcode == 10450)
        {
            Global.Instance.newPlayer.diamondNum = (ObscuredInt)(int)((int)Global.Instance.newPlayer.diamondNum * 0.5f);
        }
        else if (errorcode == 10490)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统时间不正确，请修改系统时间再进入游戏！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10491)
        {
            // 10491 also sets FishScriptMain's m_bSkipSave before the exit box, which 10490 does
            // not.
            FishScriptMain.Instance.m_bSkipSave = true;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统时间不正确，请修改系统时间再进行游戏！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10492)
        {
            FishScriptMain.Instance.m_bSkipSave = true;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统错误，请安装正版游戏，并且不要使用外挂程序！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10493)
        {
            // The time-check penalties differ: 10493 sets the three scores to 11 and takes 10000
            // gold; 10494 sets them to 1, takes 5000 and sets m_bSkipSave; 10495 scales them by
            // 0.8 and takes 100; 10496 sets 1 and takes 2000; 10497 does the same plus
            // m_bSkipSave; 10498 halves them and takes 3000. Each leaves at least 1 gold.
            Player player = Global.Instance.newPlayer;

            RankAttrib rank = player.rankAttirb;
            rank.FireScore = 11f;
            rank.FishScore = 11f;
            rank.Score = 11f;

            // The new time is sent as lastModifyTime in the next state packet.
            player.activityAttribute.LastMoneyChangTime = System.DateTime.Now;

            // Deducts a fixed amount but never leaves less than 1 gold.
            player.gold = (ObscuredInt)((int)player.gold - 10000);
            if ((int)player.gold < 1)
                player.gold = (ObscuredInt)1;

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统时间被往后修改过, 请不要作弊！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10494)
        {
            Player player = Global.Instance.newPlayer;

            RankAttrib rank = player.rankAttirb;
            rank.FireScore = 1f;
            rank.FishScore = 1f;
            rank.Score = 1f;

            player.activityAttribute.LastMoneyChangTime = System.DateTime.Now;

            player.gold = (ObscuredInt)((int)player.gold - 5000);
            if ((int)player.gold < 1)
                player.gold = 1;


            FishScriptMain.Instance.m_bSkipSave = true;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统时间被往后修改过, 请不要作弊, 存档将被重置！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10495)
        {
            Player player = Global.Instance.newPlayer;

            // Scores are scaled, not reset: 1000 becomes 800.
            player.rankAttirb.FireScore = (float)player.rankAttirb.FireScore * 0.8f;
            player.rankAttirb.FishScore = (float)player.rankAttirb.FishScore * 0.8f;
            player.rankAttirb.Score = (float)player.rankAttirb.Score * 0.8f;

            player.gold = (ObscuredInt)((int)player.gold - 100);
            if ((int)player.gold < 1)
                player.gold = (ObscuredInt)1;


            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "请不要使用加速外挂, 多次作弊存档将被重置！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10496)
        {
            Player player = Global.Instance.newPlayer;

            player.rankAttirb.FireScore = 1f;
            player.rankAttirb.FishScore = 1f;
            player.rankAttirb.Score = 1f;

            player.gold = (ObscuredInt)((int)player.gold - 2000);
            if ((int)player.gold < 1)
                player.gold = (ObscuredInt)1;

            
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "请不要使用加速外挂, 多次作弊存档将被重置!",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10497)
        {
            Player player = Global.Instance.newPlayer;

            player.rankAttirb.FireScore = 1f;
            player.rankAttirb.FishScore = 1f;
            player.rankAttirb.Score = 1f;

            player.gold = (ObscuredInt)((int)player.gold - 2000);
            if ((int)player.gold < 1)
                player.gold = (ObscuredInt)1;

            FishScriptMain.Instance.m_bSkipSave = true;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "请不要使用加速外挂, 存档将被重置！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10498)
        {
            Player player = Global.Instance.newPlayer;

            RankAttrib rank = player.rankAttirb;
            rank.FireScore = (float)rank.FireScore * 0.5f;
            rank.FishScore = (float)rank.FishScore * 0.5f;
            rank.Score = (float)rank.Score * 0.5f;

            player.activityAttribute.LastMoneyChangTime = System.DateTime.Now;

            player.gold = (ObscuredInt)((int)player.gold - 3000);
            if ((int)player.gold < 1)
                player.gold = (ObscuredInt)1;

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "系统时间被往后修改过, 请不要作弊！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10501)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "请安装正版游戏，并且不要使用外挂程序！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode == 10502)
        {
            FishScriptMain.Instance.m_bSkipSave = true;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, "请安装正版游戏，并且不要使用外挂程序！",
                () =>
                {
                    Application.Quit();
                });
        }
        else if (errorcode < 0)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "数据读取失败，请检查网络！");
        }
        else if (errorcode > 0)
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "未知错误，请检查网络！");
        }
    }


    public void SendGetRankRewardRequest()
    {
        Player player = Global.Instance.newPlayer;


        RankAttrib rank = player.rankAttirb;
        // Returns early only when there is no red reward, no fire reward and no gold level.
        if ((int)rank.NationFishRed == 0 && (int)rank.NationFire == 0)
        {
            //没有可领取的奖励
            if (rank.GoldLevel == null || rank.GoldLevel.Length < 1)
            {
                Debug.Log("SendGetRankRewardRequest, 没有可领取的奖励.");
                return;
            }
        }


        // The registration check comes after the reward check, so an unregistered player with
        // rewards is only logged.
        if (Global.Instance.newPlayer.accountId == 0)
        {
            Debug.Log("SendGetRankRewardRequest, 未注册的用户.");
            return;
        }


        Debug.Log("SendGetRankRewardRequest...");


        GameRanking.Pack.Request2003Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request2003Pack>( ActionType.GetRankReward );

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        Net.Instance.Send( ActionType.GetRankReward, delegate( int nResult, ActionResult actionResult )
        {
            if( nResult == 0 )
            {
                GameRanking.Pack.Response2003Pack retPack = actionResult.GetValue<GameRanking.Pack.Response2003Pack>();

                // The reply's rank id may trigger the score reset in SyncRankId before the reward
                // is added.
                SyncRankId(retPack.rankId);

                // Gold and diamonds are added and both nation rewards zeroed; GoldLevel is left as
                // it is.
                player.gold = (ObscuredInt)((int)player.gold + retPack.goldNum);
                player.diamondNum = (ObscuredInt)((int)player.diamondNum + retPack.diamondNum);


                player.rankAttirb.NationFishRed = 0;
                player.rankAttirb.NationFire = 0;


                Debug.Log("SendGetRankRewardRequest, GoldNum:" + retPack.goldNum + " DiamondNum:" + retPack.diamondNum);

                UI_RankList.Instance.ShowGetRewardAnimation();
            }
            else
            {
                Debug.Log("SendGetRankRewardRequest, 领取失败. errorCode:" + nResult);
                ShowError(nResult);
            }
        }, true, Net.eEncodeType.ET_Com1);
    }


    /// <summary>
    /// The local list is cleared and rebuilt in server order; an empty server list empties it, and
    /// a null one throws after the clear, which the caller catches.
    /// </summary>
    void CopyRankList(List<GameRanking.Pack.RankItem> list, List<RankUser> localList)
    {
        localList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameRanking.Pack.RankItem item = list[i];
            RankUser user = new RankUser();
            CopyRankItem(item, user);
            localList.Add(user);
        }

    }

	/// <summary>
	/// Several names differ across the copy: rankingValue goes to rankNumber, frozeValue to
	/// rankValue, goldValue to RedValue, angFire to RangFire and killCount to FireFishCount.
	/// </summary>
	void CopyRankItem(GameRanking.Pack.RankItem item, RankUser user)
	{
		user.rankNumber = item.rankingValue;
		user.rankValue = item.frozeValue;
		user.RedValue = item.goldValue;
		user.Lottery = item.lotteryValue;
		user.IsReward = (ObscuredInt)item.isReward;
		user.FishRednum = (ObscuredInt)(int)item.fishRedNum;
		user.FireCount = item.fireCount;
		user.FishSkillCount = item.fishSkillCount;
		user.nickName = item.nickName;
		user.RangFire = item.angFire;
		user.FireFishCount = item.killCount; 
    }
    
    /// <summary>
    /// Unity's device identifier, sent as uid in the region and registration requests.
    /// </summary>
    public static string GetLocalUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }


    private void SyncRankId(int rankId)
    {
        // Scores are reset only when moving away from a nonzero rank id, so the first id received
        // is just recorded and existing scores are kept.
        if ((int)Global.Instance.newPlayer.rankAttirb.RankID != rankId)
        {
            //排行榜清零
            if ((int)Global.Instance.newPlayer.rankAttirb.RankID != 0)
            {
                // Score is not reset here, only FireScore, FishScore and every submarine's
                // sbAddition; Score is cleared when a state reply has localScore 0.
                Global.Instance.newPlayer.rankAttirb.FireScore = 0f;
                Global.Instance.newPlayer.rankAttirb.FishScore = 0f;
                
                foreach (SubmarineAttrib sa in Global.Instance.newPlayer.submarineAttirb.Values)
                {
                    sa.sbAddition = 0f;
                }
            }
            Global.Instance.newPlayer.rankAttirb.RankID = rankId;
        }
    }

    public void OnRegisterSucceed()
    {
        try
        {
            // notify false keeps failures silent, and the request is still subject to the activity
            // cooldown.
            SendGetActivityDataRequest(false);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("OnRegisterSucceed, exception:" + ex);
        }
    }

    /// <summary>
    /// Red points 1 and 3 are only switched on here; this method never hides them when the counts
    /// drop to 0.
    /// </summary>
    public void OnRefreshRankingAndDanMuReward()
    {
        try
        {
            if (Global.Instance.newPlayer.rankAttirb.NationFishRed > 0)
            {
                UI_Main.Instance.ShowRedPoint(1, true);
            }

            if (Global.Instance.newPlayer.danMuAttrib.UserSingleDayGiftCount > 0)
            {
                UI_Main.Instance.ShowRedPoint(3, true);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Adds the difference and passes it on as a positive change.
    /// </summary>
    public void OnPlayerRechargedValueInc(int newValue)
    {
        Player player = Global.Instance.newPlayer;
        player.rechargeDiamond = (ObscuredInt)((int)player.rechargeDiamond + newValue);
        OnPlayerRechargedValueChanged(newValue);

    }

    /// <summary>
    /// Subtracts the difference and passes it on as a negative change: a decrease of 30 reports
    /// -30.
    /// </summary>
    public void OnPlayerRechargedValueDec(int newValue)
    {
        Player player = Global.Instance.newPlayer;
        player.rechargeDiamond = (ObscuredInt)((int)player.rechargeDiamond - newValue);
        OnPlayerRechargedValueChanged(-1 * newValue);
    }

    /// <summary>
    /// newValue is the signed change, not a new total; each UI target is refreshed only if it
    /// exists, and exceptions are logged.
    /// </summary>
    public void OnPlayerRechargedValueChanged(int newValue)
    {
        try
        {
            if (UI_Boat.UIInstance != null)
                UI_Boat.UIInstance.CheckBuySubmarine();
            if (UIManager.instance != null && UIManager.instance._mainView == UIViewType.UI_REWARD)
                UI_Reward.Instance.OnRechargeChange();
            if (MainLogic.instance != null)
                MainLogic.instance.UpdateVip();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    public void OnRefreshMainUIIcon()
    {
        try
        {
            UI_Main.Instance.RefreshMainUIIcon();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //-------------------------------------活动相关-------------------------------------------------
    void InitActivity()
    {

    }

    /// <summary>
    /// 发送创建或修改活动的请求
    /// </summary>
    public void SendCreateOrModifyActivityRequest(string strPassWord, int mode, string strActivityName, System.DateTime beginTime, System.DateTime endTime, string imageName0, string TitleName, string imageName1, int OpenType, int GoldValue, int AwardConditions, int DrawValue,string url, float radPackSum,int RankNum, string appName = null)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendCreateOrModifyActivityRequest, 未注册的用户.");
            return;
        }

        Debug.Log("SendCreateOrModifyActivityRequest...");

        GameRanking.Pack.Request4001Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4001Pack>(ActionType.CreateOrModifyActivity);

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.passWord = strPassWord;
        ReturnPack.mode = mode;
        ReturnPack.name = strActivityName;
        ReturnPack.beginTime = beginTime.Ticks;
        ReturnPack.endTime = endTime.Ticks;
        ReturnPack.imageName0 = imageName0;
        ReturnPack.ImagePanelName = TitleName;
        ReturnPack.imageName1 = imageName1;
        ReturnPack.OpenType = OpenType;
        ReturnPack.GoldValue = GoldValue;
        ReturnPack.AwardConditions = AwardConditions;
        ReturnPack.DrawValue = DrawValue;
        ReturnPack.url = url;
        ReturnPack.radPackSum = radPackSum;
        ReturnPack.RankNum = RankNum;
        ReturnPack.appName = appName;
        Net.Instance.Send(ActionType.CreateOrModifyActivity, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4001Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4001Pack>();
                int activityId = retPack.activityId;
                if (mode == 0)
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "创建活动成功,ActivityId:" + activityId);
                else
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "修改活动成功,ActivityId:" + activityId);
            }
            else
            {
                Debug.Log("SendCreateOrModifyActivityRequest, errorCode:" + nResult);
                ShowError(nResult);
            }


        }, true, Net.eEncodeType.ET_Com1);

    }



    /// <summary>
    /// 获取服务器上的当前活动信息
    /// </summary>
    /// <param name="strPassWord"></param>
    public void SendGetActivityInfRequest(string strPassWord,int Confirm)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("GetActivityInfRequest, 未注册的用户.");
            return;
        }

        Debug.Log("GetActivityInfRequest...");

        GameRanking.Pack.Request4002Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4002Pack>(ActionType.GetCurActivityInf);

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
              
        ReturnPack.Confirm = Confirm;
        ReturnPack.passWord = strPassWord;

        Net.Instance.Send(ActionType.GetCurActivityInf, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4002Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4002Pack>();
                int activityId = retPack.activityId;

                // The whole reply goes to the editor UI; nothing is stored on the player.
                UI_ActivityEditor.Instance.SetActiveInfo(retPack);
                
            }
            else
            {
                ShowError(nResult);
                Debug.Log("GetActivityInfRequest, errorCode:" + nResult.ToString());
            }


        }, true, Net.eEncodeType.ET_Com1);

    }


    /// <summary>
    /// 更改活动状态，暂停、恢复、删除
    /// </summary>
    /// <param name="strPassWord"></param>
    public void SendChangeActivityStateRequest(string strPassWord,int state)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("ChangeActivityStateRequest, 未注册的用户.");
            return;
        }

        Debug.Log("ChangeActivityStateRequest...");

        GameRanking.Pack.Request4003Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4003Pack>(ActionType.ChangeCurActivity);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.passWord = strPassWord;

        ReturnPack.state = state;

        // On success nothing local changes; failures go to ShowError.
        Net.Instance.Send(ActionType.ChangeCurActivity, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4003Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4003Pack>();
                int errorCode = retPack.errorCode;
            }
            else
            {
                ShowError(nResult);
                Debug.Log("ChangeActivityStateRequest, errorCode:" + nResult.ToString());
            }


        }, true, Net.eEncodeType.ET_Com1);

    }


    /// <summary>
    /// Called on each poll cycle while updates are on. The 20-minute check here and the
    /// m_fActivityCD check inside SendGetActivityDataRequest read the same timestamp, so the longer
    /// of the two applies.
    /// </summary>
    public void UpdateActivityState()
    {
        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - g_dtLastActivityRequestTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        if (fTotalMinutes >= 20.0f)
            SendGetActivityDataRequest(false);
    }

    //发送拉取活动数据请求

    public void SendGetActivityDataRequest()
    {
        SendGetActivityDataRequest(true);
    }

    /// <summary>
    /// notify decides whether a failure reaches ShowError and is also the flag passed to
    /// Net.Instance.Send.
    /// </summary>
    public void SendGetActivityDataRequest(bool notify)
    {
        bool check = notify;
        


        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("GetActivityDataRequest, 未注册的用户.");
            return;
        }

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - g_dtLastActivityRequestTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        // Rate limit in minutes using the server activityInterval; the timestamp is updated before
        // the in-flight check, so a call rejected as a duplicate still restarts the cooldown.
        if (fTotalMinutes < m_fActivityCD)
        {
            Debug.Log("GetActivityDataRequest too frequently.");
            return;
        }

        g_dtLastActivityRequestTime = dtTime;

        Debug.Log("GetActivityDataRequest...");
        if (m_bSendGetActivityDataPack)
        {
            return;
        }

        // Set before sending and cleared in the callback for any result, so only one activity
        // request is in flight at a time.
        m_bSendGetActivityDataPack = true;

        GameRanking.Pack.Request4004Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4004Pack>(ActionType.GetActivityData);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.spendGolds = (float)player.bottleAttrib.SpendGolds;

        Net.Instance.Send(ActionType.GetActivityData, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4004Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4004Pack>();
                try
                {
                    //使用活动数据
                    
                    player.bottleAttrib.ActivityId = (ObscuredInt)retPack.activityId;
                    player.bottleAttrib.ActivityName = retPack.name;
                    // Status 1 marks an active activity; the 213 failure branch sets 0.
                    player.bottleAttrib.mActivityStatus = 1;
                    // The ticks come back as they were sent in SendCreateOrModifyActivityRequest.
                    player.bottleAttrib.BeginTime = new System.DateTime(retPack.beginTime);
                    player.bottleAttrib.EndTime = new System.DateTime(retPack.endTime);
                    player.bottleAttrib.Banner = retPack.imageName0;
                    player.bottleAttrib.PanelImageName = retPack.ImagePanelName;
                    player.bottleAttrib.PicName = retPack.imageName1;
                    player.bottleAttrib.OpenType = (ObscuredInt)retPack.OpenType;
                    player.bottleAttrib.DrawValue = (ObscuredFloat)retPack.DrawValue;
                    player.bottleAttrib.Spend = (ObscuredFloat)retPack.Spend;
                    player.bottleAttrib.GoldValue = (ObscuredFloat)retPack.GoldValue;
                    // The new interval also applies to red-packet-info requests.
                    m_fActivityCD = retPack.activityInterval;
                    m_fUploadUserDataInterval = retPack.userDataInterval;
                    player.bottleAttrib.firstDraw = retPack.firstDraw;
                    // A null list keeps the previous winners; an empty list clears them.
                    if (retPack.list != null)
                    {
                        player.bottleAttrib.m_listRedPacketItem.Clear();
                        for (int i = 0; i < retPack.list.Count; i++)
                        {
                            GameRanking.Pack.RewardUserData item = retPack.list[i];
                            RedPacketUserItem user = new RedPacketUserItem();
                            user.RewardMoney = item.fishValue;
                            user.CreateTime = item.createTime;
                            user.NickName = item.nickName;
                            user.OpenId = item.openId;
                            user.Region = item.region;
                            user.RedHeadChar = item.redHeadChar;
                            user.UserName = item.userName;
                            player.bottleAttrib.m_listRedPacketItem.Add(user);
                        }
                    }

                    // An appGold of 0 keeps the previous m_iDanMuStan.
                    if (retPack.appGold != 0)
                        m_iDanMuStan = retPack.appGold;
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("GetActivityDataRequest exception 1:" + ex);
                }

                try
                {
                    //将领取过的活动礼包的值恢复到初始状态
                    for (int i = 0; i < player.bottleAttrib.RewardOneStar.Length; i++)
                    {
                        player.bottleAttrib.RewardOneStar[i] = 0;
                    }

                    // dicStar keys start at 1; a key outside the array throws and is caught,
                    // leaving the rest of the entries unset.
                    foreach (var kv in retPack.dicStar)
                    {
                        player.bottleAttrib.RewardOneStar[kv.Key - 1] = kv.Value;
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("GetActivityDataRequest exception:" + ex);
                }

                RefreshActivityUI();

            }
            else
            {
                // Only 213 (no activity) clears the activity data; other failures keep what was
                // stored and still refresh the UI.
                if (nResult == 213)
                {
                    player.bottleAttrib.ActivityName = "无活动";
                    player.bottleAttrib.mActivityStatus = 0;
                    player.bottleAttrib.Banner = string.Empty;
                    player.bottleAttrib.PanelImageName = string.Empty;
                    player.bottleAttrib.PicName = string.Empty;
                    ClearActivityData();
                }
                RefreshActivityUI();

                if (check)
                {
                    ShowError(nResult);
                }

                Debug.Log("GetActivityDataRequest, errorCode:" + nResult.ToString());
            }

            m_bSendGetActivityDataPack = false;

        },check, Net.eEncodeType.ET_Com1);
    }

    /// <summary>
    /// Resets only the amounts and stars; the activity id, name and images are left alone. Used
    /// when the activity changes, when the server reports none, and after a reward claim.
    /// </summary>
    private void ClearActivityData()
    {
        Player player = Global.Instance.newPlayer;
        //清除拉取的活动数据
        try
        {
            player.bottleAttrib.GoldValue = 0;
            player.bottleAttrib.SpendGolds = 0;

            for (int i = 0; i < player.bottleAttrib.RewardOneStar.Length; i++)
            {
                player.bottleAttrib.RewardOneStar[i] = 0;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("ClearActivityData, exception:" + ex);
        }
    }

    /// <summary>
    /// The cooldown timestamp is set in the callback, to the time of this call, whatever the
    /// result, so calls made before a reply arrives all pass the check.
    /// </summary>
    public void SendGetActivityOnePieceRequest()
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetActivityOnePieceRequest, 未注册的用户.");
            return;
        }

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - g_dtLastGetActivityOnePieceTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        if (fTotalMinutes < m_fActivityOnePieceCD)
        {
            Debug.Log("SendGetActivityOnePieceRequest too frequently.");
            return;
        }

        Debug.Log("SendGetActivityOnePieceRequest...");

        GameRanking.Pack.Request4005Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4005Pack>(ActionType.GetOnePiece);

        ReturnPack.mode = 0;

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.spendGolds = (float)player.bottleAttrib.SpendGolds;

        Net.Instance.Send(ActionType.GetOnePiece, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4005Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4005Pack>();

                // delaTime becomes the cooldown for the next piece request.
                m_fActivityOnePieceCD = retPack.delaTime;

                // Another activity now: the old one's data is cleared before the new data is kept.
                if (retPack.nowActivityId != (int)player.bottleAttrib.ActivityId)
                {
                    ClearActivityData();
                }

                player.bottleAttrib.GoldValue = retPack.goldValue;
                player.bottleAttrib.ActivityId = (int)retPack.nowActivityId;
                player.bottleAttrib.firstDraw = retPack.ifAddReward;
                player.bottleAttrib.OpenType = retPack.openType;
                player.bottleAttrib.Banner = retPack.imageName0;
                player.bottleAttrib.PanelImageName = retPack.ImagePanelName;
                player.bottleAttrib.PicName = retPack.imageName1;

                //记录用户活动令牌

                try
                {
                    // index is 1-based: index 3 adds a star at slot 2. An index outside the array
                    // throws and is logged, and the UI is still refreshed.
                    player.bottleAttrib.RewardOneStar[retPack.index - 1]++;
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("SendGetActivityOnePieceRequest exception:" + ex);
                }

                RefreshActivityUI();

                UI_Reward.Instance.ShowTip();
                UIManager.instance.ShowGoodNews(UIInformEffect.singleton.PlayGetStar, retPack.index.ToString());
            }
            else
            {
                if (nResult == 225)
                {
                    // The promotional prompts stop after 40 code-225 replies in this session; each
                    // prompt is picked at random, with n in 0..5.
                    m_iFishTickTime ++;

                    if (m_iFishTickTime < 40)
                    {
                        int n = Random.Range(0, 6);
                        
                        // With n from 0 to 5, the win prompt has a one-in-six chance, n 1 to 3
                        // shows the star-limit text and n 4 or 5 the recharge text.
                        if (n == 0)
                        {
                            string str = "中奖啦，您已获得[FF0000]" + player.bottleAttrib.GoldValue.ToString("f2") + "元[-][8080FF]" + player.bottleAttrib.PicName + "[-], 充值解锁可获得更多星星赢大奖！";
                            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, str, () =>
                                {
                                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyGoldBox, ":充值赢大奖!:unlockRewardActivity");
                                    if (UI_Main.Instance != null)
                                    {
                                        UI_Main.Instance.ShowRedPoint(2, true);
                                    }
                                }
                                );
                        }
                        else
                        {

                            
                            string des = "打到一颗星星，星星数量已达上限将被[FF0000]抛弃[-]，[FF0000]充值解锁[-]可获得更多星星！";
                            if (n > 3)
                            {
                                des = "[FF0000]充值解锁[-]才能获得更多星星，话费和手机大奖等着您来拿！";
                            }

                            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, des, () =>
                            {
                                if (UIManager.instance != null)
                                {
                                    UIManager.instance.OpenWindow(UIViewType.UI_REWARD);
                                }
                            });
                        }
                    }
                }

                Debug.Log("SendGetActivityOnePieceRequest, errorCode:" + nResult);
            }

            //更新计时器
            g_dtLastGetActivityOnePieceTime = dtTime;

        }, false, Net.eEncodeType.ET_Com1);
    }

    /// <summary>
    /// _uid goes to the server as openId and is stored on the player before the reply arrives.
    /// </summary>
    public void SendGetActivityRewardRequest(string _uid)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetActivityRewardRequest, 未注册的用户.");
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "用户未注册，领取奖励失败！");
            return;
        }

        Debug.Log("SendGetActivityRewardRequest...");


        GameRanking.Pack.Request4006Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request4006Pack>(ActionType.GetActivityReward);

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.openId = _uid;
        player.bottleAttrib.openId = _uid;
        Net.Instance.Send(ActionType.GetActivityReward, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response4006Pack retPack = actionResult.GetValue<GameRanking.Pack.Response4006Pack>();

                // The reply's userActivity becomes the activity id, and the activity amounts and
                // stars are cleared.
                player.bottleAttrib.ActivityId = (int)retPack.userActivity;
                player.bottleAttrib.firstDraw = false;



                ClearActivityData();
                RefreshActivityUI();

                if (UI_Reward.Instance != null)
                    UI_Reward.Instance.RewardGolds();

                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "已申请领奖，请等候奖品发放结果。");
            }
            else
            {
                Debug.Log("SendGetActivityRewardRequest, errorCode:" + nResult);
                ShowError(nResult);

            }
        }, true, Net.eEncodeType.ET_Com1);

    }

    public void RefreshActivityUI()
    {
        try
        {
            if (UI_Reward.Instance != null)
                UI_Reward.Instance.UpdataRewardUI();
        }
        catch (System.Exception ex)
        {
            Debug.Log("RefreshActivityUI, exception:" + ex);
        }
    }
    //-------------------------------------红包活动相关-------------------------------------------------
    public void SendCreateOrModifyRedPacketRequest(string password, int mode, string stratTime, System.DateTime endTime, int intParam, int intParam2, string strParam3, int awardCount, string desc, List<string> lastRewardUserList, int isRank)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendCreateOrModifyRedPacketRequest, 未注册的用户.");
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "用户未注册，请确认已联连网络！");
            return;
        }

        Debug.Log("SendCreateOrModifyRedPacketRequest...");

        if (lastRewardUserList != null)
        {
            for (int i = 0; i < lastRewardUserList.Count; i++)
            {
                string[] strList = lastRewardUserList[i].Split(':');
                if (strList.Length < 2)
                {
                    Debug.LogError("SendCreateOrModifyRedPacketRequest, The lastRewardUserList is invalid, str:" + lastRewardUserList[i]);
                    return;
                }
            }
        }

        GameRanking.Pack.Request5013Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5013Pack>(ActionType.CreateOrModifyRedPacket);


        ReturnPack.uid = player.uid;
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.passWord = password;
        ReturnPack.mode = mode; //是否是修改
        ReturnPack.beginTime = stratTime;
        ReturnPack.endTime = endTime;
        ReturnPack.intParam = intParam;
        ReturnPack.intParam2 = intParam2;
        ReturnPack.strParam3 = strParam3;
        ReturnPack.awardCount = awardCount;
        ReturnPack.strParam4 = desc;
        ReturnPack.lastRewardUserList = lastRewardUserList;
        ReturnPack.isRank = isRank;
        Net.Instance.Send(ActionType.CreateOrModifyRedPacket, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response5013Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5013Pack>();

                // appRedGold from the reply is passed to the editor as the red-packet cost.
                OnCreateOrModifyRedPacketInfSucceed(retPack.appRedGold);
            }
            else
            {
                Debug.Log("SendCreateOrModifyRedPacketRequest, errorCode:" + nResult.ToString());
                ShowError(nResult);
            }


        }, true, Net.eEncodeType.ET_Com1);
    }

    /// <summary>
    /// 获取红包信息
    /// </summary>
    public void SendGetRedPacketInfRequest(int mode = 0)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetRedPacketInfRequest, 未注册的用户.");
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "用户未注册，请确认已联连网络！");
            return;
        }

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - g_dtLastGetRedPacketTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        if (fTotalMinutes < m_fActivityCD)
        {
            Debug.Log("SendGetRedPacketInfRequest too frequently.");
            return;
        }
        g_dtLastGetRedPacketTime = dtTime;

        Debug.Log("SendGetRedPacketInfRequest...");

        GameRanking.Pack.Request5014Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5014Pack>(ActionType.GetRedPacketState);
        ReturnPack.uid = player.uid;
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.mode = mode;

        Net.Instance.Send(ActionType.GetRedPacketState, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response5014Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5014Pack>();                

                player.activityAttribute.RedPacketBeginTime = retPack.beginTime;
                player.activityAttribute.RedPacketEndTime = retPack.endTime;
                // distTime is truncated to int before it is stored.
                player.activityAttribute.RedPacketDistTime = (ObscuredInt)(int)retPack.distTime;
                player.activityAttribute.RedPacketState = (ObscuredInt)retPack.state;
                player.activityAttribute.ServerTime = retPack.serTime;
                player.activityAttribute.NetEndTime = retPack.netEndTime;
                player.activityAttribute.SignEndTime = (ObscuredInt)retPack.netEntryEndTime;
                player.activityAttribute.IsStartReq = (ObscuredInt)retPack.isStartReq;

                m_iSignUpAheadMinutes = retPack.signAheadMinutes;
                m_iRedPacketBuyCount = retPack.buyCount;
                m_iMaxRedPacketBuyCount = retPack.maxBuyCount;

                player.activityAttribute.RedPacketRecord = retPack.processTime;
                player.activityAttribute.IsSignedUp = retPack.isSignUp;

                player.activityAttribute.RedPacketUserList.Clear();
                for (int i = 0; i < retPack.list.Count; i++)
                {
                    GameRanking.Pack.RedPacketUser item = retPack.list[i];
                    RedPacketUserItem user = new RedPacketUserItem();
                    user.RewardMoney = item.fishValue;
                    user.CreateTime = item.createTime;
                    user.NickName = item.nickName;
                    user.OpenId = item.openId;
                    user.Region = item.region;
                    user.RedHeadChar = item.redHeadChar;
                    player.activityAttribute.RedPacketUserList.Add(user);
                }

                // Sorted newest first by CreateTime; equal times compare as 0.
                player.activityAttribute.RedPacketUserList.Sort((a,b) => {
                    if(a.CreateTime > b.CreateTime)
                    {
                        return -1;
                    }
                    else if(a.CreateTime == b.CreateTime)
                    {
                        return 0;
                    }
                    return 1;
                });

                OnRefreshRedPacketUI();
            }
            else
            {
                Debug.Log("SendGetRedPacketInfRequest, errorCode:" + nResult.ToString());
                ShowError(nResult);

                // The UI is refreshed on failure too, with the previously stored values.
                OnRefreshRedPacketUI();

            }


        }, true, Net.eEncodeType.ET_Com1);

    }


    public void SendSignUpRedPacketRequest(string _qqNum)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendSignUpRedPacketRequest, 未注册的用户.");
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "用户未注册，请确认已联连网络！");
            return;
        }

        Debug.Log("SendSignUpRedPacketRequest...");


        GameRanking.Pack.Request5015Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5015Pack>(ActionType.SignUpRedPacket);
        ReturnPack.uid = player.uid;
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.qqNum = _qqNum;
        Net.Instance.Send(ActionType.SignUpRedPacket, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                // IsSignedUp is set from the result code alone, before the reply pack is read.
                player.activityAttribute.IsSignedUp = true;
                GameRanking.Pack.Response5015Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5015Pack>();
                
                OnRedPacketSignUpSucceed();
            }
            else
            {
                Debug.Log("SendSignUpRedPacketRequest, errorCode:" + nResult.ToString());
                ShowError(nResult);

            }


        }, true, Net.eEncodeType.ET_Com1);
    }

    /// <summary>
    /// Both UI calls share one try, so if the first throws the second does not run.
    /// </summary>
    public void OnRefreshRedPacketUI()
    {
        try
        {
            UI_RedPacket.Instance.FlashRedPacketUI();
            UI_ActivityEditor.Instance.SetRedPacketParams();


        }
        catch (System.Exception ex)
        {
            Debug.Log("OnRefreshRedPacketUI, exception:" + ex);
        }
    }

    public void OnCreateOrModifyRedPacketInfSucceed(int _redCost)
    {
        try
        {
            UI_ActivityEditor.Instance.OnModifyRedPacketSucceed(_redCost);
        }
        catch (System.Exception ex)
        {
            Debug.Log("OnCreateOrModifyRedPacketInfSucceed, exception:" + ex);
        }
    }

    public void OnRedPacketSignUpSucceed()
    {
        try
        {
            UI_RedPacket.Instance.CommitQQNumSucceed();
        }
        catch (System.Exception ex)
        {
            Debug.Log("OnRedPacketSignUpSucceed, exception:" + ex);
        }
    }
    //-------------------------------------支付相关-------------------------------------------------
    public void SendGetOrderKeyRequest(float payValue, string paramStr,OrderRequetCalllBack payOrderCallback, int mode,string buySource)
    {
        OrderRequetCalllBack callback = payOrderCallback;

        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetOrderKeyRequest, 未注册的用户.");
            UI_MessageBoard.Instance.ShowMessageBoard("用户未注册，支付失败，请检查网络是否连通", IconType.IT_None, 3.0f);
            
            if (callback != null)
            {
                // An unregistered player gets (false, null, -1), the same as a failed order
                // request.
                callback(false, null, -1);
            }

            return;
        }

        // Set to false when the order is requested and to true only on failure, so after a failed
        // order the flag stays set until the next request.
        m_bInPayOrder = false;

        Debug.Log("SendGetOrderKeyRequest..., buySource:" + buySource + " paramStr:" + paramStr);

        GameRanking.Pack.Request5001Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5001Pack>(ActionType.GetOrderKey);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.param = paramStr;
        ReturnPack.payValue = payValue;
        ReturnPack.performance = false;

        ReturnPack.buySrc = buySource;

        ReturnPack.tcode = Player.CurrentChannelName;

        ReturnPack.channelOrder = Player.ChannelOrder;

        ReturnPack.mode = mode;

        ReturnPack.tplat = Platform.platformAbb;
        ReturnPack.toperator = Platform.mobileOperator;

        Net.Instance.Send(ActionType.GetOrderKey, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                m_bInPayOrder = false;

                GameRanking.Pack.Response5001Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5001Pack>();

                if (callback != null)
                {
                    // On success the callback gets the server's thirdOrderKey and 0.
                    callback(true, retPack.thirdOrderKey, 0);
                }
            }
            else
            {
                m_bInPayOrder = true;
               

                if (callback != null)
                {
                    callback(false, null,-1);
                }

                Debug.Log("SendGetOrderKeyRequest, errorCode:" + result.ToString());
            }


        },false, Net.eEncodeType.ET_Com1);
    }


    /// <summary>
    /// 向服务器发起充值确认的请求
    /// </summary>
    /// <param name="thirdOrderKey"></param>
    public void SendVerifyOrderRequest(string thirdOrderKey, OrderRequetCalllBack cb, bool localOrder)
    {
		Player player = Global.Instance.newPlayer;

		if (player.accountId == 0)
		{
			Debug.Log("SendVORequest, 未注册的用户.");
            UI_MessageBoard.Instance.ShowMessageBoard("用户未注册，支付失败，请检查网络是否连通", IconType.IT_None, 3.0f);
			
            if (cb != null)
            {
                cb(false, null, -1);
            }

			return;
		}


		Debug.Log("SendVORequest...");

        // Local orders are recorded before verification, so a dropped reply leaves the key for
        // GetBackOrder; it is removed only when the reply carries the same order id.
        if (localOrder)
        {
            //先保存起来，后发送
            Global.Instance.newPlayer.OrderList.Add(thirdOrderKey);
        }

		GameRanking.Pack.Request5002Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5002Pack>(ActionType.VerifyOrder);
		ReturnPack.userId = (int)player.accountId;
		ReturnPack.uid = player.uid;
		ReturnPack.orderId = thirdOrderKey;

		Net.Instance.Send(ActionType.VerifyOrder, delegate(int result, ActionResult actionResult)
			{
                if (result == 0)
                {
                    GameRanking.Pack.Response5002Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5002Pack>();

                    // RechargedValue follows the server total: a difference in either direction is
                    // applied as an increase or a decrease.
                    if ((int)player.rechargeDiamond < (int)retPack.diamond)
                    {
                        OnPlayerRechargedValueInc((int)retPack.diamond - (int)player.rechargeDiamond);

                    }
                    else
                    {
                        OnPlayerRechargedValueDec((int)player.rechargeDiamond - (int)retPack.diamond);
                    }


                    // The callback runs only when the reply names the same order; a reply for
                    // another order still syncs rechargeDiamond but leaves the local key stored.
                    if (retPack.orderId == thirdOrderKey)
                    {
                        if (cb != null)
                        {
                            cb(retPack.isSuccess, retPack.orderId, retPack.charge);
                        }
                        Platform.Instance.CallPaySucceed(retPack.orderId);

                        player.OrderList.Remove(retPack.orderId);

                        // The confirm request is sent one frame later, after the key has been
                        // removed locally.
                        StartCoroutine(DelaySendConfirmOrderRequest(thirdOrderKey));
                    }


                    Debug.Log("SendVORequest,  succeed.");
                }
                else
                {
                    // 301 returns the key with 0 (NetError also keeps 301 out of the log), 302
                    // returns null with 2, and any other failure null with -1; in each case the
                    // local key stays stored.
                    if (result == 301)
                    {
                        if (cb != null)
                        {
                            cb(false, thirdOrderKey, 0);
                        }
                    }
                    else if (result == 302)
                    {
                        if (cb != null)
                        {
                            cb(false, null, 2);
                        }
                    }
                    else
                    {
                        if (cb != null)
                        {
                            cb(false, null, -1);
                        }
                    }
                    

                    Debug.Log("SendVORequest, errorCode:" + result.ToString());
				}
			}, false, Net.eEncodeType.ET_Com1);
    }


    //-----------------领取登录奖励--------------------
    public void SendGetLoginRewardData(RewardCalllBack rewardCallback)
    {

        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            UI_Waiting.Instance.ShowWaitingUI("正在请求服务器，请稍候...");

            Debug.Log("SendRegisterRequest(SendGetLoginReward)," +
                "　 UserID  not registered yet!");
            SendRegisterRequest((int ret) =>
            {
                if (ret == 0)
                {
                    StartCoroutine(DoSendGetLoginRewardData(rewardCallback));
                }
                else
                {
                    UI_Waiting.Instance.CloseWaitingUI();
                    UI_MessageBoard.Instance.ShowMessageBoard("无法注册用户，请检察网络是否开启!", IconType.IT_None,3);
                    if (rewardCallback != null)
                        rewardCallback(false);
                }
            });
            
            return;
        }

        StartCoroutine(DoSendGetLoginRewardData(rewardCallback));
    }


    /// <summary>
    /// True once at least one minute has passed since TodayLoginTime, in either direction: 30
    /// seconds after it gives false.
    /// </summary>
    public bool CanGetLoginRewardToday()
    {
        Player player = Global.Instance.newPlayer;

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - player.activityAttribute.TodayLoginTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        if (fTotalMinutes < 1.0f)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Calls DoSendGetOnlineRewardDataRequest directly, which skips the reachability and cooldown
    /// checks in SendGetOnlineRewardDataRequest. That method sets m_bInGetOnlineReward before it
    /// returns, so the wait loop below sees it.
    /// </summary>
    IEnumerator DoSendGetLoginRewardData(RewardCalllBack rewardCallback)
    {
        UI_Waiting.Instance.ShowWaitingUI("正在请求服务器，请稍候...");

        DoSendGetOnlineRewardDataRequest(null);

        // Waits for the online-reward request started just above; the login reward is requested
        // only if that one succeeded.
        while (m_bInGetOnlineReward)
        {
            yield return new WaitForEndOfFrame();
        }

        if (!m_bGetOnlineReward)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("无法获取回归奖励和登录奖励，请检察网络是否开启!", IconType.IT_None,3);
            if (rewardCallback != null)
                rewardCallback(false);

            UI_Waiting.Instance.CloseWaitingUI();
            yield break;
        }

        Debug.Log("DoSendGetLoginReward...");

        Player player = Global.Instance.newPlayer;
        GameRanking.Pack.Request5003Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5003Pack>(ActionType.GetLoginReward);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        Net.Instance.Send(ActionType.GetLoginReward, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5003Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5003Pack>();
                int code = retPack.code;

                player.rankAttirb.NationFishRed = (ObscuredInt)retPack.nationFishRed;
                player.danMuAttrib.UserSingleDayGiftCount = (ObscuredInt)retPack.danMuGiftCount;

                OnRefreshRankingAndDanMuReward();

                // A code of -1 keeps the previous reward values; any other code is stored as
                // ContinueDay along with the new rewards.
                if (code != -1)
                {
                    player.activityAttribute.ContinueDay = (ObscuredInt)code;
                    player.activityAttribute.TodayLoginGoldReward = (ObscuredInt)retPack.loginGoldReward;
                    player.activityAttribute.TodayLoginDiamondReward = (ObscuredInt)retPack.todayLoginDiamondReward;
                    player.activityAttribute.TodayMonthlyCardGold = (ObscuredInt)retPack.monthlyCardGold;
                    player.activityAttribute.MonthlyCardEndTime = retPack.monthlyCardEnd;
                }

                m_iRedPacketCost = retPack.redPacketCost;

                // Both reward-done collections are emptied and refilled from the reply on each
                // success.
                player.activityAttribute.ListLoginRewardDone.Clear();
                player.activityAttribute.ListOnlineRewardDone.Clear();
                foreach (var kv in retPack.loginRewardDone)
                {
                    player.activityAttribute.ListLoginRewardDone.Add(kv.Key, kv.Value);
                }
                foreach (var kv in retPack.onlineRewardDone)
                {
                    player.activityAttribute.ListOnlineRewardDone.Add(kv.Key, kv.Value);
                }
                // Sets the time that CanGetLoginRewardToday measures from.
                player.activityAttribute.TodayLoginTime = System.DateTime.Now;
                

                if (rewardCallback != null)
                {
                    rewardCallback(true);
                }
            }
            else
            {
                Debug.Log("DoSendGetLoginReward, errorCode:" + result);

                UI_MessageBoard.Instance.ShowMessageBoard("无法获取登录奖励，请检察网络是否开启!", IconType.IT_None, 3.0f);
                if (rewardCallback != null)
                {
                    rewardCallback(false);
                }
            }
        }, true, Net.eEncodeType.ET_Com1);
    }


    /// <summary>
    /// Moves the pending login, month-card and diamond rewards into the balances and zeroes them,
    /// so a second call adds nothing; it also collects the pending online gold.
    /// </summary>
    public void GetLoginReward()
    {
        Player player = Global.Instance.newPlayer;

        player.gold = (ObscuredInt)((int)player.gold + (int)player.activityAttribute.TodayLoginGoldReward);


        player.gold = (ObscuredInt)((int)player.gold + (int)player.activityAttribute.TodayMonthlyCardGold);
        player.diamondNum = (ObscuredInt)((int)player.diamondNum + (int)player.activityAttribute.TodayLoginDiamondReward);

        player.activityAttribute.TodayLoginGoldReward = (ObscuredInt)0;
        player.activityAttribute.TodayMonthlyCardGold = (ObscuredInt)0;
        player.activityAttribute.TodayLoginDiamondReward = (ObscuredInt)0;


        GetOnlineReward();
    }


    //-------------------------------回归奖励-------------------------
    public void SendGetOnlineRewardDataRequest(RewardCalllBack cb)
    {
        Player player = Global.Instance.newPlayer;

        if (!Global.Instance.IsNetworkReachability())
        {
            if (m_bNotifyNoInternetConnection)
            {
                m_bNotifyNoInternetConnection = false;
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "网络没有开启，无法获得回归奖励！");
            }

            if (cb != null)
                cb(false);
            return;
        }

        if (player.accountId == 0)
        {
            Debug.Log("SendGetOnlineRewardDataRequest," +
                "　 UserID  not registered yet!");

            if (cb != null)
                cb(false);

            return;
        }

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalHours = (float)(dtTime - g_dtLastGetOnlineRewardTime).TotalHours;

        if (fTotalHours < 0)
            fTotalHours = -fTotalHours;


        // The 0.11-hour interval is about 6.6 minutes between online-reward requests.
        if (fTotalHours < m_fGetBackIntervalHours)
        {
            Debug.Log("SendGetOnlineRewardDataRequest too frequently.");
            if (cb != null)
                cb(false);
            return;
        }

        g_dtLastGetOnlineRewardTime = dtTime;

        DoSendGetOnlineRewardDataRequest(cb);
    }

    /// <summary>
    /// m_bInGetOnlineReward is set before sending and cleared in the callback for every result;
    /// m_bGetOnlineReward becomes true only on a successful reply.
    /// </summary>
    public void DoSendGetOnlineRewardDataRequest(RewardCalllBack cb)
    {
        RewardCalllBack callBackFunction = cb;

        Debug.Log("DoSendGetOnlineRewardDataRequest...");

        Player player = Global.Instance.newPlayer;
        GameRanking.Pack.Request5004Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5004Pack>(ActionType.GetOnlineReward);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        m_bInGetOnlineReward = true;


        m_bGetOnlineReward = false;

        Net.Instance.Send(ActionType.GetOnlineReward, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5004Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5004Pack>();

                player.rankAttirb.NationFishRed = (ObscuredInt)retPack.nationFishRed;

                player.danMuAttrib.UserSingleDayGiftCount = (ObscuredInt)retPack.danMuGiftCount;

                player.activityAttribute.LastServerTime = retPack.lastServerTime;

                m_iContestPoint = retPack.onlineReward;

                // -1 means no reward: GetOnlineGold keeps its value and the callback gets false
                // even though m_bGetOnlineReward is true.
                if (retPack.onlineGold != -1)
                {
                    player.activityAttribute.GetOnlineGold = (ObscuredInt)retPack.onlineGold;
                }
                else
                {
                    Debug.Log("No online reward.");
                }

                m_fOnlineRewardTime = retPack.onlineRewardTime;

                OnRefreshRankingAndDanMuReward();

           

                m_bGetOnlineReward = true;

                if (callBackFunction != null)
                {
                    if (retPack.onlineGold != -1)
                    {
                        callBackFunction(true);
                    }
                    else
                    {
                        callBackFunction(false);
                    }
                }
            }
            else
            {
                if (m_bNotifyNoInternetConnection)
                {
                    m_bNotifyNoInternetConnection = false;
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "连接服务器失败,无法获得回归奖励,请确认网络是否开启！");
                }
                Debug.Log("DoSendGetOnlineRewardDataRequest, errorCode:" + result.ToString());

                if (callBackFunction != null)
                {
                    callBackFunction(false);
                }
            }

            m_bInGetOnlineReward = false;
        }, false, Net.eEncodeType.ET_Com1);
    }


    /// <summary>
    /// Adds the pending online gold and zeroes it, so a second call adds nothing.
    /// </summary>
    public void GetOnlineReward()
    {
        Player player = Global.Instance.newPlayer;
        
        

        player.gold = (ObscuredInt)((int)player.gold + (int)player.activityAttribute.GetOnlineGold);


        player.activityAttribute.GetOnlineGold = (ObscuredInt)0;
    }




    public void SendGetGiftBagData(string strCode, GiftBagCalllBack callback)
    {
        GiftBagCalllBack cb = callback;


        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetGiftBagData,　 UserID  not registered yet!");

            UI_MessageBoard.Instance.ShowMessageBoard("无法获取礼包，请检察网络是否开启!", IconType.IT_None, 2.0f);

            if (cb != null)
                cb(false, null);

            return;
        }

        Debug.Log("SendGetGiftBagData...");
        GameRanking.Pack.Request5005Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5005Pack>(ActionType.GetGiftBag);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.code = strCode;
        // On failure the code goes to ShowError and the callback gets (false, null).
        Net.Instance.Send(ActionType.GetGiftBag, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5005Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5005Pack>();

                if (cb != null)
                    cb(true, retPack.retMsg);
            }
            else
            {
                Debug.Log("SendGetGiftBagData, errorCode:" + result.ToString());
                ShowError(result);

                if (cb != null)
                    cb(false, null);
            }
        }, true, Net.eEncodeType.ET_Com1);
    }



    public void SendUserComment(string message)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendUserComment,　 UserID  not registered yet!");

            UI_MessageBoard.Instance.ShowMessageBoard("无法发送消息，请检察网络是否开启!", IconType.IT_None, 2.0f);
            return;
        }


        // FeedBackCD is in hours, matching the TotalHours difference below.
        float feedBackCD = DataManager.Instance.GetGlobalVarFloat("FeedBackCD");

        System.DateTime dtTime = System.DateTime.Now;
        float fTotalHours = (float)(dtTime - g_dtLastSendFeedBackTime).TotalHours;

        if (fTotalHours < 0)
            fTotalHours = -fTotalHours;

        if (fTotalHours < feedBackCD)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("发送太频繁，请稍候再试!", IconType.IT_None, 2.0f);
            Debug.Log("SendUserComment too frequently.");
            return;
        }

        // Set before sending, so a failed send still starts the cooldown.
        g_dtLastSendFeedBackTime = dtTime;



        Debug.Log("SendUserComment...");
        GameRanking.Pack.Request5006Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5006Pack>(ActionType.AddUserComment);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        ReturnPack.comment = message;
        Net.Instance.Send(ActionType.AddUserComment, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5006Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5006Pack>();

                // The success text ends with the GMQQ global var.
                string _feedBackString = "发送成功,感谢您的支持,充值付费遇到问题请点击商城里的<补单>按钮,如有疑问请联系客服QQ:" + DataManager.Instance.GetGlobalVarString("GMQQ");
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, _feedBackString);
            }
            else
            {
                Debug.Log("SendUserComment, errorCode:" + result.ToString());
                UI_MessageBoard.Instance.ShowMessageBoard("无法发送消息，请检察网络是否开启!", IconType.IT_None, 2.0f);
            }
        }, true, Net.eEncodeType.ET_Com1);
    }

    public void OnlineRewardUpdateSucceed()
    {
    }



//----------------滚动公告-------------------

    public void SendSysMsg(string strContent, string strColor)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendSysMsg,　 UserID  not registered yet!");

            UI_MessageBoard.Instance.ShowMessageBoard("无法发送消息，请检察网络是否开启!", IconType.IT_None, 2.0f);
            return;
        }

        Debug.Log("SendSysMsg...");
        GameRanking.Pack.Request5007Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5007Pack>(ActionType.AddSysMsg);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        ReturnPack.content = strContent;
        ReturnPack.color = strColor;
        // Adds a scrolling message to the server; the local message list is not changed.
        Net.Instance.Send(ActionType.AddSysMsg, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5007Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5007Pack>();

                UI_MessageBoard.Instance.ShowMessageBoard("发送成功!", IconType.IT_None, 2.0f);
            }
            else
            {
                Debug.Log("SendSysMsg, errorCode:" + result.ToString());
                UI_MessageBoard.Instance.ShowMessageBoard("无法发送消息，请检察网络是否开启!", IconType.IT_None, 2.0f);
            }
        }, true, Net.eEncodeType.ET_Com1);
    }


	/// <summary>
	/// Sends the stored series id and index; the reply's messages are appended and both values
	/// replaced.
	/// </summary>
	public void SendGetSysMsgRequest()
    {
		Player player = Global.Instance.newPlayer;
		
		if (player.accountId == 0)
        {
			Debug.Log("SendGetSysMsgRequest,　 UserID  not registered yet!");
			return;
		}
		

			Debug.Log("SendGetSysMsgRequest...");
           GameRanking.Pack.Request5008Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5008Pack>(ActionType.GetSysMsg);
            ReturnPack.userId = (int)player.accountId;
            ReturnPack.uid = player.uid;

            ReturnPack.orderId = (int)player.sysMsgAttrib.lastSysMsgDataId;
            ReturnPack.msgIndex = (int)player.sysMsgAttrib.lastSysMsgId;

            Net.Instance.Send(ActionType.GetSysMsg, delegate(int result, ActionResult actionResult)
            {
			if (result == 0)
				{
			
					GameRanking.Pack.Response5008Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5008Pack>();
					// A new orderBegin starts a new message series, so the local messages are
					// cleared before the new ones are appended.
					if ((int)player.sysMsgAttrib.lastSysMsgDataId != retPack.orderBegin)
					{
						ClearSysMsgData();
					}


					//添加新的滚动消息
					for (int i = 0; i < retPack.msgValue.Count; i++)
					{
						player.sysMsgAttrib.sysMsgShowList.Add(retPack.msgValue[i]);
					}
					// Stored after the append, so the next request starts from the reply's
					// orderBegin and nMsgIndex.
					player.sysMsgAttrib.lastSysMsgDataId = retPack.orderBegin;
					 player.sysMsgAttrib.lastSysMsgId =  retPack.nMsgIndex;
				}
				else
				{
					Debug.Log("SendGetSysMsgRequest, errorCode:" + result.ToString());
				}
			},false, Net.eEncodeType.ET_Com1);
    }

	

	
	IEnumerator DelaySendGetSysMsgRequest()
	{


		// Random delay of 2 to 59 seconds, since integer Random.Range excludes the upper bound.
		int seconds = Random.Range(2, 60);
		yield return new WaitForSeconds(seconds);

        SendGetSysMsgRequest();
	}


    /// <summary>
    /// Resetting cusSysMsgShowId to 0 sets that value back together with the cleared list.
    /// </summary>
    void ClearSysMsgData()
    {
		Player player = Global.Instance.newPlayer;

		//清除本地滚动消息
		player.sysMsgAttrib.sysMsgShowList.Clear();

		player.sysMsgAttrib.cusSysMsgShowId = 0;
    }





    //----------------订单相关-------------------

    public void OnDirectPayed(float charge, string strkey)
    {
        Player player = Global.Instance.newPlayer;

        if (charge >= 0)
        {
            OnPlayerRechargedValueInc((int)charge);
        }
        else
        {
            OnPlayerRechargedValueDec((int)charge * -1);
        }


        player.ConsumeGolds = (ObscuredInt)((int)player.ConsumeGolds + (int)charge);


        string payRecord = strkey + ":" + ((int)charge).ToString();
        player.PayRecordList.Add(payRecord);
    }

    /// <summary>
    /// The result is only logged; nothing local changes.
    /// </summary>
    public void SendConfirmOrderRequest(string thirdOrderKey)
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendCORequest,　 UserID  not registered yet!");

            return;
        }


        Debug.Log("SendCORequest...");

        GameRanking.Pack.Request5009Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5009Pack>(ActionType.ConfirmOrder);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        ReturnPack.orderId = thirdOrderKey;

        Net.Instance.Send(ActionType.ConfirmOrder, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5009Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5009Pack>();
            }
            else
            {
                Debug.Log("SendCORequest, errorCode:" + result.ToString());
            }
        }, false, Net.eEncodeType.ET_Com1);
    }

    /// <summary>
    /// Waits to the end of the current frame before sending, so the caller's local changes are made
    /// first.
    /// </summary>
    IEnumerator DelaySendConfirmOrderRequest(string thirdOrderKey)
	{
		yield return new WaitForEndOfFrame();
        
        SendConfirmOrderRequest(thirdOrderKey);
	}


    /// <summary>
    /// A local 10-second cooldown; the timestamp is set before sending, so a failed request still
    /// blocks a retry for 10 seconds.
    /// </summary>
    public void SendGetBackOrderRequest()
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetBackOrderRequest,　 UserID  not registered yet!");

            return;
        }
        else
        {
            System.DateTime dtTime = System.DateTime.Now;
            float serverUpdateTime = 10.0f;
            float fTotalSeconds = (float)(dtTime - g_dtLastGetBackOrderTime).TotalSeconds;

            if (fTotalSeconds < 0)
                fTotalSeconds = -fTotalSeconds;

            if (fTotalSeconds < serverUpdateTime)
            {
                UI_MessageBoard.Instance.ShowMessageBoard("请求太频繁，请稍候再试！", IconType.IT_None, 2.0f);
                return;
            }

            g_dtLastGetBackOrderTime = dtTime;
        }

        Debug.Log("SendGetBackOrderRequest...");

        GameRanking.Pack.Request5010Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5010Pack>(ActionType.GetBackOrder);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;
        // The whole stored order-key list is sent; the reply's ongetOrderList says which ones to
        // deliver.
        ReturnPack.orderList = player.OrderList;


        Net.Instance.Send(ActionType.GetBackOrder, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5010Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5010Pack>();

                // rechargeDiamond is brought to the server total here too, as in the state and
                // verify replies.
                if ((int)player.rechargeDiamond < retPack.diamond)
                {
                    OnPlayerRechargedValueInc(retPack.diamond - (int)player.rechargeDiamond);
                }
                else
                {
                    OnPlayerRechargedValueDec((int)player.rechargeDiamond - retPack.diamond);
                }

                GetBackOrderList(retPack.ongetOrderList);
            }
            else
            {
                if (result == 330)
                {
                    ShowError(result);
                    // When the server has nothing to recover and more than 50 keys are stored, the
                    // oldest are dropped down to 30: 60 stored means 30 removed.
                    if (player.OrderList.Count > 50)
                    {
                        int count = player.OrderList.Count - 30;
                        for (int i = 0; i < count; i++)
                        {
                            player.OrderList.RemoveAt(0);
                        }
                    }
                }
                else
                {
                    // Failures other than 330 keep every stored key for a later attempt.
                    UI_MessageBoard.Instance.ShowMessageBoard("请求失败，请检查网络是否开启！", IconType.IT_None, 3.0f);
                }

                Debug.Log("SendGetBackOrderRequest, errorCode:" + result.ToString());
            }
        }, true, Net.eEncodeType.ET_Com1);
    }

    public void GetBackOrderList(List<string> _getBackOrderList)
    {
        if (_getBackOrderList == null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("没有可补回的订单，谢谢您的支持！", IconType.IT_None, 3);
            return;
        }

        Player player = Global.Instance.newPlayer;
        var getBackOrderList = _getBackOrderList;
        // The first character of the goods string picks the handler. Each order is confirmed and
        // removed even when its handler returns early for an unknown id, so it is not recovered
        // again.
        foreach (string orderId in getBackOrderList)
        {
            // An empty goods string skips the rest of the loop body, so that order is neither
            // confirmed nor removed and stays stored.
            string str = PayManager.GetGoodsStr(orderId);
            if (str.Length == 0)
            {
                continue;
            }

            if (str[0] == 'V')
            {
                OnGetBackVipOrder(str);
            }
            else if (str[0] == 'W')
            {
                OnGetBackBuyWeaponOrder(str);
            }
            else if (str[0] == 'R')
            {
                OnGetBackRentWeaponOrder(str);
            }
            else if (str[0] == 'U')
            {
                OnGetBackUpLevel1WeaponOrder(str);
            }
            else if (str[0] == 'Z')
            {
                OnGetBackUpLevel2WeaponOrder(str);
            }
            else if (str[0] == 'Y')
            {
                OnGetBackBuyMonthlyCardOrder(str);
            }
            else if (str[0] == 'a')
            {
                OnGetBackSpeedSkillOrder(str);
            }
            else if (str[0] == 'b')
            {
                OnGetBackChongFengSkillOrder(str);
            }
            else if (str[0] == 'c')
            {
                OnGetBackLuckyRewardOrder(str);
            }
            else if (str[0] == 'd')
            {
                OnGetBackDiscountCardOrder(str);
            }
            else if (str[0] == 'e')
            {
                OnGetBackPreferentialWeaponOrder(str);
            }
            else if (str[0] == 'f')
            {
            }
            else
            {
                // Orders with no known prefix fall back to a goods id; -1 means none and nothing
                // is granted.
                int goodsID = PayManager.GetGoodsId(orderId);
                if (goodsID != -1)
                {
                    OnGetBackOrder(goodsID);
                }
            }

            StartCoroutine(DelaySendConfirmOrderRequest(orderId));
            //发送给服务器的,就从本地队列中删除
            player.OrderList.Remove(orderId);
        }
    }
    


    /// <summary>
    /// The text after the prefix must be a number: "e12" gives 12. A non-numeric id makes int.Parse
    /// throw, which leaves GetBackOrderList's loop.
    /// </summary>
    public void OnGetBackPreferentialWeaponOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDict[dataId];

        string str = "已补回订单,物品名：限时优惠礼包_ " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        // The extra gold from the AchieveMaxLimit value and the purchase are both given only when
        // the mall UI exists; the message is shown either way.
        if (UI_Mall.Instance != null)
        {
            Player player = Global.Instance.newPlayer;
            player.gold += DataManager.Instance.GetExperienceInt("AchieveMaxLimit");
            UI_Mall.Instance.GetOnPayMall(info, order.Substring(0, 1));
        }
    }

    public void OnGetBackDiscountCardOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        // Discount cards are looked up in _saleDataDictEx, not _saleDataDict like the other
        // handlers.
        if (!DataManager.Instance._saleDataDictEx.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDictEx[dataId];

        string str = "已补回订单,物品名：打折卡_ " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayMall(info, order.Substring(0, 1));
        }
    }

    public void OnGetBackLuckyRewardOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDict[dataId];

        string str = "已补回订单,物品名：幸运大奖充值_ " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayMall(info, order.Substring(0, 1));
        }
    }

    public void OnGetBackBuyMonthlyCardOrder(string order)
    {
        string str = "已补回订单,物品名：月卡，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }
        // Sends the month-card request to refresh the card's end time and daily gold.
        SendBuyMonthlyCardRequest();
    }

    public void OnGetBackBuyWeaponOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDict[dataId];

        string str = "已补回订单,物品名： " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayMall(info, order.Substring(0, 1));
        }
    }
    public void OnGetBackRentWeaponOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDict[dataId];

        string str = "已补回订单,物品名： " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayMall(info, order.Substring(0, 1));
        }
    }
    public void OnGetBackUpLevel1WeaponOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        // The sale entry's _typeName selects the weapon; a weapon with no props stops here, and
        // the text uses the "CIR" prop's display name.
        string weaponIdName = DataManager.Instance._saleDataDict[dataId]._typeName;
        if (DataManager.Instance.GetWeaponProp(weaponIdName) == null)
        {
            return;
        }

        WeaponProp weaponProp = DataManager.Instance.GetWeaponProp(weaponIdName);
        string weaponName = DataManager.Instance.GetWeaponDisplayName(weaponIdName);

        string str = "已补回订单,物品名： " + weaponName + weaponProp.propID["CIR"]._propShowName + "升满 ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }
        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayWeaponAttribute(weaponProp, order);
        }
    }

    public void OnGetBackUpLevel2WeaponOrder(string order)
    {
        int dataId = int.Parse(order.Substring(1));

        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        // Same steps as the level-1 handler, including the "CIR" text; only the order string
        // passed to the mall differs.
        string weaponIdName = DataManager.Instance._saleDataDict[dataId]._typeName;
		if (DataManager.Instance.GetWeaponProp(weaponIdName) == null)
			return;
		WeaponProp weaponProp = DataManager.Instance.GetWeaponProp(weaponIdName);
        string weaponName = DataManager.Instance.GetWeaponDisplayName(weaponIdName);

        string str = "已补回订单,物品名： " + weaponName + weaponProp.propID["CIR"]._propShowName + "升满 ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }
        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayWeaponAttribute(weaponProp, order);
        }
    }

    public void OnGetBackSpeedSkillOrder(string order)
    {
        if (UI_Skill.Instance != null)
        {
            string str = "已补回订单,请查收加速次数，谢谢您的支持！";
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);

            // The whole order string is passed on, and the handler is skipped when UI_Skill does
            // not exist.
            UI_Skill.Instance.BuySKillCount(0, 0, order);
        }
    }
    public void OnGetBackChongFengSkillOrder(string order)
    {
        if (UI_Skill.Instance != null)
        {
            string str = "已补回订单,请查收冲锋炮EX次数，谢谢您的支持！";
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);

            UI_Skill.Instance.BuySKillCount(0, 0, order);
        }
    }
    public void OnGetBackVipOrder(string order)
    {
        if (UI_VIP.Instance != null)
        {
            string str = "已补回订单,vip： " + order + " ，谢谢您的支持！";
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);

            // VIP orders are handled only when UI_VIP exists, and the full order string goes to
            // BuyVipCallBack.
            UI_VIP.Instance.BuyVipCallBack(0, 0, order);
        }
    }


    /// <summary>
    /// Passes an empty prefix to the mall, unlike the prefixed handlers.
    /// </summary>
    public void OnGetBackOrder(int dataId)
    {
        if (!DataManager.Instance._saleDataDict.ContainsKey(dataId))
        {
            return;
        }

        SalesData info = DataManager.Instance._saleDataDict[dataId];

        string str = "已补回订单,物品名： " + info.name + " ，谢谢您的支持！";
        if (UI_MessageBoard.Instance != null)
        {
            UI_MessageBoard.Instance.ShowMessageBoard(str, IconType.IT_None, 3);
        }

        if (UI_Mall.Instance != null)
        {
            UI_Mall.Instance.GetOnPayMall(info, string.Empty);
        }
    }

    /// <summary>
    /// Triggered one frame after error 10100 clears appTcode; the new token goes to FishScriptMain.
    /// </summary>
    private void SendGetTokenCodeRequest()
    {
        Player player = Global.Instance.newPlayer;

        if (player.accountId == 0)
        {
            Debug.Log("SendGetTokenCodeRequest,　 UserID  not registered yet!");
            return;
        }

        Debug.Log("SendGetTokenCodeRequest...");

        GameRanking.Pack.Request5011Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5011Pack>(ActionType.GetTokenCode);
        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        Net.Instance.Send(ActionType.GetTokenCode, delegate(int result, ActionResult actionResult)
        {
            if (result == 0)
            {
                GameRanking.Pack.Response5011Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5011Pack>();

                FishScriptMain.Instance.UpdateTkCode(retPack.tokenCode);
            }
            else
            {
                // Only positive failure codes reach ShowError; negative ones are only logged.
                if(result > 0)
                    ShowError(result);

                Debug.Log("SendGetTokenCodeRequest, errorCode:" + result.ToString());
            }
        }, false, Net.eEncodeType.ET_Com1);
    }

	
	IEnumerator DelaySendGetTokenCodeRequest()
	{
		yield return new WaitForEndOfFrame();
        
		SendGetTokenCodeRequest();
	}

	
	//发送获取月卡领取情况
	public void SendBuyMonthlyCardRequest()
	{
		Player player = Global.Instance.newPlayer;
		
		if (player.accountId == 0)
        {
			Debug.Log("SendBuyMonthlyCardRequest,　 UserID  not registered yet!");
			return;
		}
		

		Debug.Log("SendBuyMonthlyCardRequest...");
		GameRanking.Pack.Request5012Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request5012Pack>(ActionType.BuyMonthlyCard);
		ReturnPack.userId = (int)player.accountId;
		ReturnPack.uid = player.uid;

		Net.Instance.Send(ActionType.BuyMonthlyCard, delegate(int result, ActionResult actionResult) {
			if (result == 0) {
				GameRanking.Pack.Response5012Pack retPack = actionResult.GetValue<GameRanking.Pack.Response5012Pack>();
				// activeEnd from the reply is stored as TodayMonthlyCardGold.
				player.activityAttribute.MonthlyCardEndTime = retPack.goldMonthlyCardend;
				player.activityAttribute.TodayMonthlyCardGold = (ObscuredInt)retPack.activeEnd;
			} else {
				Debug.Log("SendBuyMonthlyCardRequest, errorCode:" + result.ToString());
			}
		}, false, Net.eEncodeType.ET_Com1);
	}

	
	
	
    /// <summary>
    /// Called once from Init; SendAddDanMuRequest repeats the same daily reset before each send.
    /// </summary>
    void InitDanMu()
    {
        Player player = Global.Instance.newPlayer;
        //检查免费的弹幕数
        System.DateTime dtTime = System.DateTime.Now;
		// Resets the daily free bullet-comment count when the local calendar date changes.
		if (player.danMuAttrib.lastUpdateDanMuTime.Day != dtTime.Day ||
            player.danMuAttrib.lastUpdateDanMuTime.Month != dtTime.Month ||
            player.danMuAttrib.lastUpdateDanMuTime.Year != dtTime.Year)
        {
			player.danMuAttrib.lastUpdateDanMuTime = dtTime;
			player.danMuAttrib.UserSingleDayCount = 0;
        }
    }

    //弹幕排序
    static int DanMuItemSortCompare(GameRanking.Pack.DanMuItem inResultA, GameRanking.Pack.DanMuItem inResultB)
    {
        int nReturn = 0;

        if (inResultA.msgRedHeadChar > inResultB.msgRedHeadChar)
        {
            return -1;
        }
        else if (inResultA.msgRedHeadChar < inResultB.msgRedHeadChar)
        {
            return 1;
        }

        if (inResultA.createTimeStamp < inResultB.createTimeStamp)
        {
            return -1;
        }
        else if (inResultA.createTimeStamp > inResultB.createTimeStamp)
        {
            return 1;
        }
        return nReturn;
    }

    /// <summary>
    /// When both begin times are nonzero the later one sorts first; when either is 0 the smaller
    /// sorts first, so entries with 0 go to the front. Ties fall back to higher goldType, then
    /// older createtime.
    /// </summary>
    static int DanMuStateItemSortCompare(DanMuStateAttrib inResultA, DanMuStateAttrib inResultB)
    {
        int nReturn = 0;

        // Example: begin times 5, 9 and 0 sort as 0, 9, 5, since 0 comes first against any value
        // and nonzero times run newest first.
        if (inResultA.beginTime != 0 && inResultB.beginTime != 0)
        {
            if (inResultA.beginTime > inResultB.beginTime)
            {
                return -1;
            }
            else if (inResultA.beginTime < inResultB.beginTime)
            {
                return 1;
            }
        }
        else
        {
            if (inResultA.beginTime > inResultB.beginTime)
            {
                return 1;
            }
            else if (inResultA.beginTime < inResultB.beginTime)
            {
                return -1;
            }
        }


        if (inResultA.goldType > inResultB.goldType)
        {
            return -1;
        }
        else if (inResultA.goldType < inResultB.goldType)
        {
            return 1;
        }

        if (inResultA.createtime < inResultB.createtime)
        {
            return -1;
        }
        else if (inResultA.createtime > inResultB.createtime)
        {
            return 1;
        }

        return nReturn;
    }


    //请求获取弹幕状态
    public void SendGetDanMuStateListRequest()
    {
        Player player = Global.Instance.newPlayer;
        
        if (player.accountId == 0)
        {
            Debug.Log("SendGetDanMuStateListRequest, 未注册的用户.");
            return;
        }

        
        // Inside the cooldown the cached list is shown again instead of sending.
        float sendPackUpdateTime = m_fDanMuStateInterval;
        System.DateTime dtTime = System.DateTime.Now;
        float fTotalMinutes = (float)(dtTime - g_dtLastGetDanMuStateTime).TotalMinutes;

        if (fTotalMinutes < 0)
            fTotalMinutes = -fTotalMinutes;

        if (fTotalMinutes < sendPackUpdateTime)
        {
            Debug.Log("SendGetDanMuStateListRequest too frequently.");
            RefreshDanMuStateUI();
            return;
        }

        // Set before sending, so a failed request still starts the cooldown.
        g_dtLastGetDanMuStateTime = dtTime;


        Debug.Log("SendGetDanMuStateListRequest...");

        GameRanking.Pack.Request3002Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request3002Pack>(ActionType.GetDanMuStateList);

        ReturnPack.userId = (int)player.accountId;
        ReturnPack.uid = player.uid;

        Net.Instance.Send(ActionType.GetDanMuStateList, delegate(int nResult, ActionResult actionResult)
        {
            if (nResult == 0)
            {
                GameRanking.Pack.Response3002Pack retPack = actionResult.GetValue<GameRanking.Pack.Response3002Pack>();

		        // remainSecond arrives in minutes and is stored in seconds: 1.5 becomes 90.
		        player.danMuAttrib.RemainSecond = (ObscuredInt)(int)(retPack.remainSecond * 60);

                // The local list is replaced by the server list and then sorted.
                CopyDanMuStateItemList(retPack.list, player.danMuAttrib.listDanMu);

		        player.danMuAttrib.listDanMu.Sort(DanMuStateItemSortCompare);
                player.danMuAttrib.UserSingleDayGiftCount = (ObscuredInt)retPack.danMuGiftCount;

                // stateInterval sets the cooldown for the next state-list request.
                m_fDanMuStateInterval = retPack.stateInterval;

                RefreshDanMuStateUI();
            }
            else
            {
                Debug.Log("SendGetDanMuStateListRequest, errorCode:" + nResult.ToString());
                ShowError(nResult, false);

            }


        }, true, Net.eEncodeType.ET_Com1);
    }


    /// <summary>
    /// Clears the local list and rebuilds it in server order; the caller sorts afterwards.
    /// </summary>
    void CopyDanMuStateItemList(List<GameRanking.Pack.DanMuStateItem> list, List<DanMuStateAttrib> localList)
    {
        localList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameRanking.Pack.DanMuStateItem item = list[i];
            DanMuStateAttrib attrib = new DanMuStateAttrib();
            attrib.createtime = item.createtime;
            attrib.msgRedHeadChar = item.msgRedHeadChar;
            attrib.beginTime = item.beginTime;
            attrib.region = item.region;
            attrib.goldType = item.goldType;
            attrib.team = item.team;
            attrib.uid = item.uid;
            attrib.strMessage = item.strMessage;
            localList.Add(attrib);
        }
    }
    
    /// <summary>
    /// Refreshes the barrage UI only if it exists, and logs any exception instead of passing it to
    /// the network callback.
    /// </summary>
    void RefreshDanMuStateUI()
    {
        try
        {
            if (UI_Barrage.Instance != null)
                UI_Barrage.Instance.RefreshUI(false);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("RefreshDanMuStateUI, exception:" + ex);
        }
    }
	
	//拉取一个弹幕
    public void SendPickOneDanMuRequest(int danMuId)
    {
		
		Player player = Global.Instance.newPlayer;
		
		if (player.accountId == 0)
        {
			Debug.Log("SendPickOneDanMuRequest, 未注册的用户.");
			return;
		}

			Debug.Log("SendPickOneDanMuRequest...");

            GameRanking.Pack.Request3003Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request3003Pack>(ActionType.PickOneDanMu);

            ReturnPack.userId = (int)player.accountId;
            ReturnPack.uid = player.uid;
            ReturnPack.msgNo = danMuId;

            // Errors are only logged here, and NetError also leaves PickOneDanMu out of the log.
            Net.Instance.Send(ActionType.PickOneDanMu, delegate(int nResult, ActionResult actionResult)
            {
                if (nResult != 0)
                {
                    Debug.Log("SendPickOneDanMuRequest, errorCode:" + nResult.ToString());
                }
            }, false, Net.eEncodeType.ET_Com1);
    }
	
	
	//发送添加弹幕请求
	public void SendAddDanMuRequest(int danMuId, string danMuString, int costGolds)
	{
		int cost = costGolds;
		int danMuID = danMuId;
		string strText = danMuString;
		
		// The cost is checked against diamonds before any other check, so the shortage box can
		// appear even for empty text.
		if (Global.Instance.newPlayer.diamondNum < cost)
        {
			string strText2 = "发送此弹幕需要" + cost.ToString() + "钻石,您的钻石不足.";
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, cost.ToString() + ":钻石不足，请购买:Barrage");
			return;
		}
		
		//检查说明内容
		if (strText == null || strText.Length < 1)
        {
			return;
		}
		
		
		
		Player player = Global.Instance.newPlayer;
		
		if (player.accountId == 0)
        {
			Debug.Log("SendAddDanMuRequest, 未注册的用户.");
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "连接服务器失败，请检查网络！");
			return;
		}
		
		
		//检查免费的弹幕数
		System.DateTime dtTime = System.DateTime.Now;
		
		
		// The daily free count resets when the local date differs from the stored one.
		if (player.danMuAttrib.lastUpdateDanMuTime.Day != dtTime.Day ||
		player.danMuAttrib.lastUpdateDanMuTime.Month != dtTime.Month ||
		player.danMuAttrib.lastUpdateDanMuTime.Year != dtTime.Year)
		{
			player.danMuAttrib.lastUpdateDanMuTime = dtTime;
			player.danMuAttrib.UserSingleDayCount = 0;
		}

		// The daily limit comes from the VIP table's DanMuSendCount value, truncated to int.
		int nCost = (int)DataManager.Instance.GetVipLevelDictFloat("DanMuSendCount");
		if (player.danMuAttrib.UserSingleDayCount >= nCost)
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "弹幕发送次数超过限制！");
			return;
		}
		
		
			Debug.Log("SendAddDanMuRequest...");
			
			// The input box is cleared before the reply arrives; the text is kept in strText for
			// the new local entry.
			UI_Barrage.Instance.barrageContent.value = string.Empty;

			GameRanking.Pack.Request3004Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request3004Pack>(ActionType.SendDanMu);

			ReturnPack.userId = (int)player.accountId;
			ReturnPack.uid = player.uid;

			ReturnPack.msgNo = danMuID;
			ReturnPack.message = strText;

		// Message id 0 is counted as a normal comment and any other id as a special one.
		if (danMuID == 0)
		{
			Platform.Instance.CallSendGameStats("danmu_normal", Global.Instance.newPlayer.accountId, "channel", Player.CurrentChannelName);
		}
		else {
			Platform.Instance.CallSendGameStats("danmu_special", Global.Instance.newPlayer.accountId, "channel", Player.CurrentChannelName);
		}
			

			// Diamonds are taken before sending and given back on any failure result.
			Global.Instance.newPlayer.diamondNum -= cost;




			Net.Instance.Send(ActionType.SendDanMu, delegate(int nResult, ActionResult actionResult)
				{

					if (nResult == 0)
					{
					// Only paid comments count against the daily limit; a cost of 0 leaves the
					// count unchanged.
					if (cost != 0)
					{
						player.danMuAttrib.UserSingleDayCount ++;
					}

                    GameRanking.Pack.Response3004Pack retPack = actionResult.GetValue<GameRanking.Pack.Response3004Pack>();

                    DanMuStateAttrib newDanMu = new DanMuStateAttrib();

                    // beginTime 0 puts the new entry at the front under DanMuStateItemSortCompare.
                    newDanMu.beginTime = 0;
                    newDanMu.region = retPack.region;
                    newDanMu.createtime = retPack.createtime;
                    newDanMu.msgRedHeadChar = retPack.msgRedHeadChar;
                    newDanMu.goldType = danMuID;
                    newDanMu.strMessage = strText;
                    newDanMu.team = 0;
                    newDanMu.uid = 0;


                    // The remaining time is reset only when no entry with beginTime 0 is already
                    // in the list.
                    bool haveNotReadDanMu = true;
                    for (int i = 0; i < player.danMuAttrib.listDanMu.Count; i++)
                    {
                        DanMuStateAttrib v = player.danMuAttrib.listDanMu[i];
                        if (v.beginTime == 0)
                        {
                            haveNotReadDanMu = false;
                            break;
                        }
                    }

                    if (haveNotReadDanMu)
                    {
                        player.danMuAttrib.RemainSecond = (ObscuredInt)((int)(retPack.remainSecond * 60));
                    }


                    player.danMuAttrib.listDanMu.Add(newDanMu);
                    player.danMuAttrib.listDanMu.Sort(DanMuStateItemSortCompare);


                    RefreshDanMuStateUI();
					}
					else
					{
                        //服务器返送失败,需退钻石
						Global.Instance.newPlayer.diamondNum += cost;
                        ShowError(nResult);

						Debug.Log("SendAddDanMuRequest, errorCode:" + nResult.ToString());
					}

					// The diamond display is refreshed on both paths, because diamonds were taken
					// before sending.
					UI_Main.Instance.RefreshDiamondCount();

				}, true, Net.eEncodeType.ET_Com1);
	}
	
	
	
	
	/// <summary>
	/// On success the reward gold is added and the daily gift count zeroed, which is what the red
	/// point 3 check reads.
	/// </summary>
	public void SendGetDanMuRewardRequest()
	{
		
		Player player = Global.Instance.newPlayer;
		
		if (player.accountId == 0)
        {
			Debug.Log("SendGetDanMuRewardRequest, 未注册的用户.");
			return;
		}
		

		
			Debug.Log("SendGetDanMuRewardRequest...");

			GameRanking.Pack.Request3005Pack ReturnPack = Net.Instance.GetRequestPack<GameRanking.Pack.Request3005Pack>(ActionType.GetDanMuReward);

			ReturnPack.userId = (int)player.accountId;
			ReturnPack.uid = player.uid;


			Net.Instance.Send(ActionType.GetDanMuReward, delegate(int nResult, ActionResult actionResult)
				{
					if (nResult == 0)
					{
						
						GameRanking.Pack.Response3005Pack retPack = actionResult.GetValue<GameRanking.Pack.Response3005Pack>();

						Player playerT = player;
						
						
						playerT.gold = (ObscuredInt)((int)playerT.gold + retPack.goldAmount);
						player.danMuAttrib.UserSingleDayGiftCount = (ObscuredInt)0;
                        UI_Barrage.Instance.RefreshGoldUI();

					}
					else
					{
						Debug.Log("SendGetDanMuRewardRequest, errorCode:" + nResult.ToString());
                        ShowError(nResult);
					}

				}, true, Net.eEncodeType.ET_Com1);
	}
    
    /// <summary>
    /// Unity calls this at the fixed timestep, for example 50 times a second with fixedDeltaTime
    /// 0.02, which is the tick count reported in subfhscore.
    /// </summary>
    void FixedUpdate()
    {
        CountFixedUpdate();
    }


}
