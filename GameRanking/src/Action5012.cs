/*
 * Action for BuyMonthlyCard. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5012Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5012 : ActionTemplate<Request5012Pack, Response5012Pack>
{
	public Action5012()
		: base(ActionType.BuyMonthlyCard)
	{
	}

	public override void SetTVCode(ActionParam param) 
    {
        Request5012Pack request = (Request5012Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
