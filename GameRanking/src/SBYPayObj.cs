/*
 * Bridges game purchases to CyberSDK. Charge finds the fee point and asks the player to confirm.
 * OnChargeOk calls AsynOrderProduct, which resets order tracking, starts OrderListen and submits
 * the order with OrderStateCallback. The callback queues state reports under mutex, and
 * OrderListen drains that queue once per second, reporting "true", "false" or "cancel" to
 * Platform.OnPayCallback. Other failure paths report through payfalse.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CBMP.ApplicationServiceSdk;
using CBMP.ApplicationServiceSdk.vo;
using CBMP.ApplicationServiceSdk.Util;


public class SBYPayObj : MonoBehaviour {
    /// <summary>
    /// Holds one state report queued by OrderStateCallback.
    /// </summary>
    private class OrderState{
        public string m_order_number;
        public int m_order_state;
        public string m_order_state_desc;
    }
    
    /// <summary>
    /// isOk ends the OrderListen loop and stops TimeOutCheck from reporting failure;
    /// AsynOrderProduct resets it for each order.
    /// </summary>
    bool isOk =false;
    
    /// <summary>
    /// Multiplies the price shown in the prompt, so a chargeBean of 6 is shown as 600.
    /// </summary>
    int num = 100;
    string cpId = string.Empty;
    int amount=1;

    string gameOrderId = string.Empty;

    string privateInfo = string.Empty;
    string backUrl = string.Empty;

    /// <summary>
    /// This starts true, so Charge proceeds even before Init has run.
    /// </summary>
    bool isSdkOk = true;
	
    /// <summary>
    /// Guards m_orderStates, which both OrderStateCallback and OrderListen touch.
    /// </summary>
    object mutex = new object();
    List<OrderState> m_orderStates = new List<OrderState>();

    private static SBYPayObj _Instance = null;
    public static SBYPayObj Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<SBYPayObj>();
            }
            return _Instance;
        }
    }
    /// <summary>
    /// This is write-only: assigning a value logs it with a prefix.
    /// </summary>
    public string Log
    {   
        set
        {
            Debug.Log("+++ SBY +++\n"+value);
        }
    }
	
    void Awake () {
    }

	void Start () {
	}

    public void Init()
    {
        CSDK_Result result = CyberSDK.CSDK_Init();
        // A result_code of 0 means success; any other code sets isSdkOk to false so the next
        // Charge retries Init.
        if (result.result_code == 0)
        {
            this.Log = "初始化成功";
            CSDK_GetUserInfo();
            isSdkOk = true;
        }
        else
        {
            this.Log = "初始化失败:" + result.result_desc;
            isSdkOk = false;
        }
    }

    //执行退出
    public void OnExitOk()
    {
        this.Log = "反初始化";
        CyberSDK.CSDK_Deinit();
        Application.Quit();
    }

    //点击退出
    public void OnExitGame()
    {
        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "是否退出游戏？", OnExitOk);
    }

    public void Charge(int uid, string userName, float chargeBean, string netName, string args)
    {
        string fee = DataManager.Instance.GetFeePoint(args);
        // With no fee point, failure is reported and no prompt is shown.
        if(fee == string.Empty){
            this.Log = "找不到计费点";
			StartCoroutine(payfalse());
            return;
        }

        // The current purchase is reported as failed; Init is retried only so that a later
        // purchase can work.
        if (!isSdkOk) {
            this.Log = "sdk不可用";
			StartCoroutine(payfalse());
            Init();
            return;
        }

        // These are stored in fields because the OnChargeOk callback takes no arguments.
        // gameOrderId and privateInfo both receive userName.
        cpId = fee;
        amount = 1;
        gameOrderId = userName;
        privateInfo = userName;
        backUrl = string.Empty;

        // If either UI singleton is missing, no prompt appears and nothing is reported.
        if (UIMessageBox.instance != null && UI_Waiting.Instance != null)
        {
            UI_Waiting.Instance.CloseWaitingUI();

            string notice = "是否花费" + chargeBean * num + "云币购买" + netName + "?";
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, notice, OnChargeOk, OnChargeCancel);
        }
    }

    public void OnChargeCancel()
    {
        UnityEngine.Debug.LogError("OnChargeCancel");
        StartCoroutine(payfalse());
    }
	
	/// <summary>
	/// Waits 0.2 seconds, reports "false" to Platform, then shows a failure board if one exists.
	/// </summary>
	IEnumerator payfalse()
    {
		yield return new WaitForSeconds(.2f);
		Platform.Instance.OnPayCallback("false");
		if(UI_MessageBoard.Instance!=null)
            {
                UI_MessageBoard.Instance.ShowMessageBoard("购买失败！", IconType.IT_None, 2.0f, 0, true);
            }
	}

    public void OnChargeOk()
    {
        UI_Waiting.Instance.ShowWaitingUI("正在支付，请等待。。。");
        // Submits the order using the values Charge stored.
        AsynOrderProduct(cpId, amount, gameOrderId, privateInfo, backUrl);
    }

    public void GetAppProductInfo()
    {
        GetAppProductInfoResult result=CyberSDK.CSDK_GetAppProductInfo();
        this.Log = "GetAppProductInfo:" + AppUtils.DataToStrJSON(result);
    }

    public void CSDK_GetUserInfo()
    {
        GetUserInfoResult result = CyberSDK.CSDK_GetUserInfo();
        this.Log = "GetUserInfo:" + AppUtils.DataToStrJSON(result);
    }

    public void ConfirmOrder(String orderNumber,int consumeCode)
    {
        CSDK_Result result = CyberSDK.CSDK_ConfirmOrder(orderNumber, consumeCode);
        this.Log = "ConfirmOrder:"+AppUtils.DataToStrJSON(result);
    }

    public void AsynOrderProduct(string cpId, int amount, string gameOrderId = "", string uid = "", string backUrl = "")
    {
        Hashtable args=new Hashtable();
        args.Add("AppOrderNumber", gameOrderId);
        args.Add("ProductCode", cpId);
        args.Add("Amount", amount);
        args.Add("PrivateInfo", uid);
        args.Add("BackUri", backUrl);

        // Resetting and starting the listener before CSDK_OrderProduct means that only reports for
        // this order are kept; clearing afterwards could drop reports that had already arrived.
        isOk = false;
        lock(mutex){
            m_orderStates.Clear();
        }
        StartCoroutine(OrderListen());

       OrderProductResult result= CyberSDK.CSDK_OrderProduct(args, new CyberSDK.OrderStateCallback(OrderStateCallback));
        this.Log = "AsynOrderProduct:" + AppUtils.DataToStrJSON(result);
        // A non-zero code means the order was not created, so payfalse reports failure.
        if (result.ret_desc.result_code != 0)
        {
            this.Log = "创建订单失败";
            StartCoroutine(payfalse());
        }
    }
	
	
	/// <summary>
	/// Started only from OrderListen's default case. If no terminal state has arrived after 30
	/// seconds, it reports "false" and sets isOk, which ends the listener on its next pass.
	/// </summary>
	IEnumerator TimeOutCheck()
    {
        this.Log = "超时检测开始";
        yield return new WaitForSeconds(30 * 1f);
        if (!isOk) { 
            this.Log = "超时未收到回调，购买失败";
			Platform.Instance.OnPayCallback("false");
            isOk = true;  
        }
        this.Log = "超时检测结束";
    }

    IEnumerator OrderListen()
    {
        this.Log = "进入订单状态监听";
        // Each pass handles every queued report in arrival order, then waits one second; a
        // terminal state ends the loop.
        while (!isOk)
        {
            lock (mutex)
            {
                while (m_orderStates.Count > 0 )
                {
                    switch (m_orderStates[0].m_order_state)
                    {
                        // ORDER_OK only ends listening; the "true" report to Platform is sent on
                        // ORDER_DELIVER.
                        case (int)CSDK_OrderState.ORDER_OK:
                            {
                                this.Log = "恭喜您，购买XX道具成功";
                                isOk = true;
                            }
                            break;
                        case (int)CSDK_OrderState.ORDER_OPERATING:
                            {
                                this.Log = "订单处理中";
                            }
                            break;
                        case (int)CSDK_OrderState.ORDER_DELIVER:
                            {
                                this.Log = "发货";

					  // Delivery reports success and confirms the order with consume code 0, but
					  // isOk stays false, so listening continues until a terminal state arrives.
					  Platform.Instance.OnPayCallback("true");
                               ConfirmOrder(m_orderStates[0].m_order_number, 0);
                            }
                            break;
                        case (int)CSDK_OrderState.ORDER_CANCEL:
					 Platform.Instance.OnPayCallback("cancel");
                            isOk = true;
                            this.Log = "订单取消，购买道具失败！";
                            break;
                        case (int)CSDK_OrderState.ORDER_TIME_OUT:
					Platform.Instance.OnPayCallback("false");
                            isOk = true;
                            this.Log = "订购超时";
                            break;
                        case (int)CSDK_OrderState.ORDER_FAILURE:
					Platform.Instance.OnPayCallback("false");
                            isOk = true;
                            this.Log = "购买道具失败！";
                            break;
                        // Every unrecognized state logs its text and starts its own 30-second
                        // timeout check.
                        default:
                            {
                                this.Log = m_orderStates[0].m_order_state_desc;
                                StartCoroutine(TimeOutCheck());
                            }
                            break;
                    }
                    // The head is removed only after it has been handled, which keeps reports in
                    // first-in, first-out order.
                    m_orderStates.RemoveAt(0);
                }
            }
            yield return new WaitForSeconds(1 * 1f);
        }
        this.Log = "退出订单状态监听";
    }


    // OrderStateCallback包含三个参数，第一个参数为商户订单号，第二个参数为订单状态（意义参考
    // CSDK_OrderState），第三个参数为该状态附带的文字信息。
    public void OrderStateCallback(string orderNumber, int orderState, string orderStateDesc)
    {
        // This method only queues the report, so every reaction to it happens in OrderListen.
        this.Log = "OrderStateCallback:order_number=" + orderNumber + "order_state=" + orderState + "order_state_desc=" + orderStateDesc;
        OrderState order = new OrderState();
        {
            order.m_order_number = orderNumber;
            order.m_order_state = orderState;
            order.m_order_state_desc = orderStateDesc;

            lock (mutex)
            {
                m_orderStates.Add(order);
            }
        }
    }

    public void CSDK_SubmitUserScore(String rankListId, int rankListType, int Score)
    {
        // This overload queries rank list info for the given id, type and score; the two-string
        // overload below calls CSDK_SubmitUserScore.
        GetRankListInfoResult result = CyberSDK.CSDK_GetRankListInfo(rankListId, rankListType, Score);
        this.Log = "SubmitUserScore:" + AppUtils.DataToStrJSON(result);
    }

    public void CSDK_SubmitUserScore(String AppGlobalId, String rankListId)
    {
        CSDK_Result result = CyberSDK.CSDK_SubmitUserScore(AppGlobalId, rankListId);
        this.Log = "SubmitUserScore:" + AppUtils.DataToStrJSON(result);
    }
}
