/*
 * Action for GetSysMsg. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5008Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5008 : ActionTemplate<Request5008Pack, Response5008Pack>
{
	public Action5008()
		: base(ActionType.GetSysMsg)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5008Pack request = (Request5008Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
