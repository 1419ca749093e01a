// Stand-in for the CyberCloud TV billing SDK's result types (CBMP.ApplicationServiceSdk.vo), written
// from the game's callers (SBYPayObj.cs reads result_code, result_desc and ret_desc, and logs the rest
// through AppUtils.DataToStrJSON).
namespace CBMP.ApplicationServiceSdk.vo
{
    public class CSDK_Result
    {
        public int result_code;
        public string result_desc;
    }

    public class OrderProductResult
    {
        public CSDK_Result ret_desc;
    }

    public class GetAppProductInfoResult
    {
        public CSDK_Result ret_desc;
    }

    public class GetUserInfoResult
    {
        public CSDK_Result ret_desc;
    }

    public class GetRankListInfoResult
    {
        public CSDK_Result ret_desc;
    }

    public enum CSDK_OrderState
    {
        ORDER_OK,
        ORDER_OPERATING,
        ORDER_DELIVER,
        ORDER_CANCEL,
        ORDER_TIME_OUT,
        ORDER_FAILURE
    }
}
