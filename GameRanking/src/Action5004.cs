/*
 * Action for GetOnlineReward. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5004Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5004 : ActionTemplate<Request5004Pack, Response5004Pack>
{
	public Action5004()
		: base(ActionType.GetOnlineReward)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5004Pack request = (Request5004Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
