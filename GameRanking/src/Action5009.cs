/*
 * Action for ConfirmOrder. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5009Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5009 : ActionTemplate<Request5009Pack, Response5009Pack>
{
	public Action5009()
		: base(ActionType.ConfirmOrder)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5009Pack request = (Request5009Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
