/*
 * Action for GetTokenCode. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5011Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5011 : ActionTemplate<Request5011Pack, Response5011Pack>
{
	public Action5011()
		: base(ActionType.GetTokenCode)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
		Request5011Pack request = (Request5011Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
