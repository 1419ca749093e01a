/*
 * Action for GetBackOrder. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5010Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5010 : ActionTemplate<Request5010Pack, Response5010Pack>
{
	public Action5010()
		: base(ActionType.GetBackOrder)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5010Pack request = (Request5010Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
