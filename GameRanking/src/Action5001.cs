/*
 * Action for GetOrderKey. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5001Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5001 : ActionTemplate<Request5001Pack, Response5001Pack>
{
	public Action5001()
		: base(ActionType.GetOrderKey)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5001Pack request = (Request5001Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
