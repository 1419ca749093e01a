/*
 * Action for AddSysMsg. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5007Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5007 : ActionTemplate<Request5007Pack, Response5007Pack>
{
	public Action5007()
		: base(ActionType.AddSysMsg)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5007Pack request = (Request5007Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
