/*
 * Action for GetLoginReward. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5003Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5003 : ActionTemplate<Request5003Pack, Response5003Pack>
{
	public Action5003()
		: base(ActionType.GetLoginReward)
	{
	}

	public override void SetTVCode(ActionParam param) 
    {
        Request5003Pack request = (Request5003Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
