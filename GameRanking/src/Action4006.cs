/*
 * Action for GetActivityReward. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request4006Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action4006 : ActionTemplate<Request4006Pack, Response4006Pack>
{
	public Action4006()
		: base(ActionType.GetActivityReward)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request4006Pack request = (Request4006Pack)param.GetValue();
		request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
