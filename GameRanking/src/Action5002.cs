/*
 * Action for VerifyOrder. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5002Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5002 : ActionTemplate<Request5002Pack, Response5002Pack>
{
	public Action5002()
		: base(ActionType.VerifyOrder)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5002Pack request = (Request5002Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
