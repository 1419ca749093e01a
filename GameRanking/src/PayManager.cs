/*
 * Runs one in-app payment at a time. PayRequest stores the request in payData and gets an order
 * key, either built locally for prices up to Platform.directPayMax or fetched from the server.
 * GetOrderKeyCallback then names the goods and hands off to the platform payment. OnPayCallback
 * either finishes a direct payment at once or starts server verification, which
 * VerifyOrderKeyCallback retries. Success or PayFailed calls the stored handler and clears
 * payData, which frees the manager for the next request.
 */
using UnityEngine;
using System.Collections;

public class PayManager : MonoBehaviour
{

    /// <summary>
    /// Per-request state, kept in payData from PayRequest until success or failure. verifyCount
    /// counts verification replies and drives the retry limit.
    /// </summary>
    public class PayData
    {
        public PayResultHandler handler;
        public float price;
        public string goods;
        public int verifyCount;
        public string orderKey;
        public string extraData;
    }

    private static PayManager instance;
	/// <summary>
	/// Non-null while a payment is pending; PayRequest refuses new requests until it is cleared.
	/// </summary>
	public PayManager.PayData payData;
    public bool isPaying;
    /// <summary>
    /// Set from the global var "PayFlag" by GetPayFlag and sent with server order-key requests. It
    /// stays 0 if GetPayFlag has not run.
    /// </summary>
    public int payFlag;
    // when set, mall packs picked in UIMessageBox first show the MB_EvritraBox confirmation
    public bool bIsEvritraOrder;
    // when set, gold, diamond and RMB-gift buys in UI_Mall first show the MB_LenovoBox confirmation
    public bool isLenovo;

	public PayManager() {
	}

	
    /// <summary>
    /// Holds 60 characters, so indices 0 to 59 are valid; GenOrderId maps each time part to one
    /// character by index.
    /// </summary>
    private static string orderIdChars = "ACvwxD1GH23KLOPnoQRSTWefXY78Z45UV69abcdghiIJjklMNmpqEF0rstBu";

    /// <summary>
    /// Finds the scene's PayManager on first access and caches it; it returns null if no such
    /// object exists.
    /// </summary>
    public static PayManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PayManager>();
            }
            return instance;
        }
    }

    public void Init()
    {

    }

    public void GetPayFlag()
    {
        payFlag = DataManager.Instance.GetGlobalVarInt("PayFlag");
    }

    /// <summary>
    /// Builds a 10-character id. It uses one character each for year mod 60, month, day, hour,
    /// minute and second, then three for the millisecond digits (units first), then one random
    /// character. Every index stays below 60; for example, millisecond 347 gives indices 7, 4 and
    /// 3. Unity's integer Random.Range excludes 60.
    /// </summary>
    string GenOrderId()
    {
        char[] chars = orderIdChars.ToCharArray();

        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        System.DateTime now = System.DateTime.Now;

        int yearIndex = now.Year % 60;
        char yearChar = chars[yearIndex];
        builder.Append(yearChar);

        char monthChar = chars[now.Month];
        builder.Append(monthChar);

        char dayChar = chars[now.Day];
        builder.Append(dayChar);

        char hourChar = chars[now.Hour];
        builder.Append(hourChar);

        char minuteChar = chars[now.Minute];
        builder.Append(minuteChar);

        char secondChar = chars[now.Second];
        builder.Append(secondChar);

        int msUnits = now.Millisecond % 10;
        char msUnitsChar = chars[msUnits];
        builder.Append(msUnitsChar);

        int msTens = now.Millisecond / 10 % 10;
        char msTensChar = chars[msTens];
        builder.Append(msTensChar);

        int msHundreds = now.Millisecond / 100 % 10;
        char msHundredsChar = chars[msHundreds];
        builder.Append(msHundredsChar);

        int randomIndex = Random.Range(0, 60);
        char randomChar = chars[randomIndex];
        builder.Append(randomChar);


        return builder.ToString();
    }

    /// <summary>
    /// Returns true once the order-key step has started, and false on rejection or early failure.
    /// payData is filled before the network and client-state checks, so those failures still reach
    /// the handler through DelayPayFailed. A second request while one is pending gets handler(-1,
    /// 0, null) at once, and the pending payment is left untouched.
    /// </summary>
    public bool PayRequest(float price, PayResultHandler handler, string goods, string extraData)
    {
        if (payData == null)
        {
            payData = new PayData();
            payData.handler = handler;
            payData.price = price;
            payData.goods = goods;
            payData.verifyCount = 0;
            payData.extraData = extraData;

            UI_Waiting.Instance.ShowWaitingUI("正在支付，请等待。。。");

            if (!Global.Instance.IsNetworkReachability())
            {
                // The coroutine waits for the end of the frame, so the handler and message run
                // after PayRequest has already returned false.
                StartCoroutine(DelayPayFailed("支付失败, 网络未连接！"));
                return false;
            }

            if (Global.Instance.clientState != 0)
            {
                StartCoroutine(DelayPayFailed("支付失败, ErrorCode:-1"));
                return false;
            }

            // Small payments skip the server: the key is built here as prefix-orderId-goods and
            // passed straight to GetOrderKeyCallback as a success.
            if (price <= Platform.directPayMax)
            {
                Debug.Log("PRequest 1...");
				
				string orderId = GenOrderId();
				
                string prefix = Global.Instance.newPlayer.curRegionHardwareId;
                // Falls back to "D" when the hardware id is null or empty, so the key still has
                // three dash-separated parts.
                if (prefix == null || prefix.Length == 0)
                {
                    prefix = "D";
                }

                string orderKey = prefix + "-" + orderId + "-" + goods;
                GetOrderKeyCallback(true, orderKey, 0);

            }
            else
            {
                Debug.Log("PRequest 2...");

                NetLogic.Instance.SendGetOrderKeyRequest(price, goods, GetOrderKeyCallback, payFlag, extraData);
            }

            return true;
        }
        else
        {
            UI_MessageBoard.Instance.ShowMessageBoard("正在等待支付，不能同时进行多次支付！", IconType.IT_None, 3f, 0, true);
            if (handler != null)
            {
                handler(-1, 0, null);
            }
        }

        return false;
    }

    IEnumerator DelayPayFailed(string message)
    {
        yield return new WaitForEndOfFrame();

        UI_MessageBoard.Instance.ShowMessageBoard(message, IconType.IT_None, 3f, 0, true);

        PayFailed("false");
    }

    /// <summary>
    /// Parses the third '-'-separated part of the key as an integer. It returns -1 when there are
    /// fewer than three parts or parsing fails; for example, "P-ABC-12" gives 12, while an empty or
    /// non-numeric third part gives -1.
    /// </summary>
    public static int GetGoodsId(string orderKey)
    {
        string[] parts = orderKey.Split(new char[]{'-'});
        if (parts.Length < 3)
        {
            return -1;
        }

        string goodsStr = parts[2];
        if (goodsStr == null)
            return -1;

        int goodsId = 0;
        try
        {
            goodsId = int.Parse(goodsStr);
        }
        catch (System.Exception)
        {
            return -1;
        }

        return goodsId;
    }

    /// <summary>
    /// Uses the same split as GetGoodsId but returns the third part unparsed, or null when the key
    /// has fewer than three parts.
    /// </summary>
    public static string GetGoodsStr(string orderKey)
    {
        string[] parts = orderKey.Split(new char[]{'-'});
        if (parts.Length < 3)
        {
            return null;
        }

        string goodsStr = parts[2];
        return goodsStr;
    }

    /// <summary>
    /// Maps the first character of the goods code to a display name, and some letters are split
    /// further on the full code. Letters without a case, including 'f', keep "Goods".
    /// </summary>
    string GetGoodsTypeNameByChar(char typeChar, string goods)
    {
        string name = "Goods";

        switch (typeChar)
        {
            case 'V':
               if (goods == "V1")
               {
                    name = "VIP1特权";
               }
               else
               {
                    name = "VIP";
               }
               break;
            case 'W':
                name = "高级大炮";
                break;
            case 'R':
                name = "大炮租借";
                break;
			case 'U':
				name = "升满爆击率";
                break;
			case 'Z':
				name = "升满爆击倍数";
                break;
            case 'Y':
               name = "月卡";
               break;
            case 'a':
                if (goods == "a01")
                {
                    name = "6次倍速";
                }
                else
                {
                    name = "20次倍速";
                }
                break;
 
            case 'b':
                if (goods == "b03")
                {
                    name = "3次超级炮";
                }
                else
                {
                    name = "10次超级炮";
                }
               break;
			case 'c':
               name = "一袋金币";
               break;
			case 'd':
               name = "5折金币";
               break;
            case 'e':
               name = "暴走特惠";
               break;
        }


        return name;
    }



    /// <summary>
    /// On success, records the key and works out the goods name and code. Codes that start with a
    /// listed letter are passed as they are, named by GetGoodsTypeNameByChar. All other codes must
    /// parse as numeric ids named by DataManager, or the payment fails before the platform is
    /// called.
    /// </summary>
    public void GetOrderKeyCallback(bool success, string orderKey, int code)
    {
        if (!success)
        {
            PayFailed("false");
            return;
        }

        Debug.Log("GetOrderKeyCallback, orderKey:" + orderKey);
        payData.orderKey = orderKey;

        string goodsCode = null;
        string goodsName = "none";

        string goodsStr = GetGoodsStr(orderKey);
        // An empty goods part goes to the numeric branch, where parsing fails and the payment ends
        // through PayFailed.
        if (goodsStr.Length > 0)
        {
            if (goodsStr[0] == 'V' || goodsStr[0] == 'W' || goodsStr[0] == 'R'
				|| goodsStr[0] == 'U' || goodsStr[0] == 'Z' || goodsStr[0] == 'Y'
                || goodsStr[0] == 'a' || goodsStr[0] == 'b' || goodsStr[0] == 'c'
                || goodsStr[0] == 'd' || goodsStr[0] == 'e' || goodsStr[0] == 'f')
            {
                goodsCode = goodsStr;
                goodsName = GetGoodsTypeNameByChar(goodsStr[0], goodsStr);
            }
            else
            {
                int goodsId = GetGoodsId(orderKey);
                if (goodsId < 0)
                {
                    Debug.LogError("GetOrderKeyCallback, goodsId is invalid, orderKey:" + orderKey);
                    PayFailed("false");
                    return;
                }

                goodsName = DataManager.Instance.GetGoodsName(goodsId);
                goodsCode = goodsId.ToString();
            }

           
        }
        else
        {
			int goodsId = GetGoodsId(orderKey);
			if (goodsId < 0)
			{
				Debug.LogError("GetOrderKeyCallback, goodsId is invalid, orderKey:" + orderKey);
				PayFailed("false");
				return;
			}
			
			goodsName = DataManager.Instance.GetGoodsName(goodsId);
			goodsCode = goodsId.ToString();
        }

        CallPlatformPay(orderKey, payData.price, goodsName, goodsCode, payData.extraData);
    }

    /// <summary>
    /// Counts every reply. A failure is retried while the network is reachable, the key is non-null
    /// and the count is at most 10, so at most 11 replies are handled before PayFailed. Success
    /// closes the waiting UI and reports code 0 with the price and goods string.
    /// </summary>
    public void VerifyOrderKeyCallback(bool success, string orderKey, int code)
    {
        payData.verifyCount++;
        if (!success)
        {
            if (Global.Instance.IsNetworkReachability() && orderKey != null && payData.verifyCount <= 10)
            {
                StartCoroutine(DoVerifyPayRequest(orderKey));
            }
            else
            {
                PayFailed("false");
            }
        }
        else
        {
            UI_Waiting.Instance.CloseWaitingUI();

            if (payData != null)
            {
                payData.handler(0, payData.price, payData.goods);
                payData = null;
            }
        }
    }

    /// <summary>
    /// Also used for cancels: the handler gets -1 with the reason, and clearing payData lets
    /// PayRequest accept a new payment. With no pending payment, it only closes the waiting UI.
    /// </summary>
    public void PayFailed(string reason = "false")
    {
        UI_Waiting.Instance.CloseWaitingUI();

        if (payData != null)
        {
            payData.handler(-1, 0, reason);
            payData = null;
        }
    }

    /// <summary>
    /// Waits 5 seconds before each retry, which is sent with the last argument false, unlike the
    /// first verification.
    /// </summary>
    public IEnumerator DoVerifyPayRequest(string orderKey)
    {
		yield return new WaitForSeconds(5.0f);
		
        NetLogic.Instance.SendVerifyOrderRequest(orderKey, VerifyOrderKeyCallback, false);
    }

    void CallPlatformPay(string orderKey, float price, string goodsName, string goodsCode, string extraData)
    {
        Debug.Log("CallPlatformP...");
        Platform.Instance.CallPayMoney((int)Global.Instance.newPlayer.accountId, orderKey, price, goodsName, goodsCode, extraData, OnPayCallback);
    }

    /// <summary>
    /// Only the exact string "true" counts as paid. "channel_invalid" is passed through as the
    /// failure reason, and any other result reports "cancel".
    /// </summary>
    public void OnPayCallback(string result)
    {
        Debug.Log("OnPCallback 1，param:" + result);
        if (result == "true")
        {
            // A direct payment is reported with OnDirectPayed and finished at once by a successful
            // verification call made here; other payments go to server verification.
            if (payData.price <= Platform.directPayMax)
            {
                Debug.Log("OnPCallback 2.");
                NetLogic.Instance.OnDirectPayed(payData.price, payData.orderKey);
                VerifyOrderKeyCallback(true, payData.orderKey, 1);
            }
            else
            {
                Debug.Log("OnPCallback 3.");
                StartCoroutine(DoFirstVerifyPayRequest(payData.orderKey));
            }
        }
        else if (result == "channel_invalid")
        {
            PayFailed(result);
        }
        else
        {
            PayFailed("cancel");
        }
    }

    /// <summary>
    /// Waits 2 seconds before the first verification, which is sent with the last argument true;
    /// later retries go through DoVerifyPayRequest.
    /// </summary>
    public IEnumerator DoFirstVerifyPayRequest(string orderKey)
    {
		yield return new WaitForSeconds(2.0f);
		
        NetLogic.Instance.SendVerifyOrderRequest(orderKey, VerifyOrderKeyCallback, true);
    }
}
