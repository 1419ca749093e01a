/*
 * Action for GetGiftBag. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5005Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5005 : ActionTemplate<Request5005Pack, Response5005Pack>
{
	public Action5005()
		: base(ActionType.GetGiftBag)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5005Pack request = (Request5005Pack)param.GetValue();
        request.subCMD = Global.Instance.LoginSubCmd;
        request.CMD = Global.Instance.LoginCmd;
    }
}
