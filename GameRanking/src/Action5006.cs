/*
 * Action for AddUserComment. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5006Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5006 : ActionTemplate<Request5006Pack, Response5006Pack>
{
	public Action5006()
		: base(ActionType.AddUserComment)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5006Pack request = (Request5006Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
