/*
 * Action for SignUpRedPacket. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5015Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5015 : ActionTemplate<Request5015Pack, Response5015Pack>
{
	public Action5015()
		: base(ActionType.SignUpRedPacket)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5015Pack request = (Request5015Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
