// Stand-in for the CyberCloud TV billing SDK (CBMP.ApplicationServiceSdk.CyberSDK), written from the
// game's callers (SBYPayObj.cs). Nobody is ever signed in here and nothing is ever paid: init works,
// every account, product, score or order call answers with an error, and an order is reported failed
// through its callback, never delivered.
using System.Collections;
using CBMP.ApplicationServiceSdk.vo;

namespace CBMP.ApplicationServiceSdk
{
    public static class CyberSDK
    {
        /// <summary>orderNumber, orderState (a CSDK_OrderState), orderStateDesc</summary>
        public delegate void OrderStateCallback(string orderNumber, int orderState, string orderStateDesc);

        const int NotSignedIn = -1;
        const string NotSignedInDesc = "not signed in";

        static CSDK_Result NotSignedInResult()
        {
            return new CSDK_Result { result_code = NotSignedIn, result_desc = NotSignedInDesc };
        }

        public static CSDK_Result CSDK_Init()
        {
            return new CSDK_Result { result_code = 0, result_desc = "ok" };
        }

        public static void CSDK_Deinit()
        {
        }

        public static GetAppProductInfoResult CSDK_GetAppProductInfo()
        {
            return new GetAppProductInfoResult { ret_desc = NotSignedInResult() };
        }

        public static GetUserInfoResult CSDK_GetUserInfo()
        {
            return new GetUserInfoResult { ret_desc = NotSignedInResult() };
        }

        public static CSDK_Result CSDK_ConfirmOrder(string orderNumber, int consumeCode)
        {
            return NotSignedInResult();
        }

        /// <summary>Accepts the request, then reports the order failed.</summary>
        public static OrderProductResult CSDK_OrderProduct(Hashtable args, OrderStateCallback callback)
        {
            if (callback != null)
                callback(args["AppOrderNumber"] as string, (int)CSDK_OrderState.ORDER_FAILURE, NotSignedInDesc);
            return new OrderProductResult { ret_desc = new CSDK_Result { result_code = 0, result_desc = "ok" } };
        }

        public static GetRankListInfoResult CSDK_GetRankListInfo(string rankListId, int rankListType, int score)
        {
            return new GetRankListInfoResult { ret_desc = NotSignedInResult() };
        }

        public static CSDK_Result CSDK_SubmitUserScore(string appGlobalId, string rankListId)
        {
            return NotSignedInResult();
        }
    }
}
