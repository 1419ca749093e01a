/*
 * Action for GetRedPacketState. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd into the
 * Request5014Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5014 : ActionTemplate<Request5014Pack, Response5014Pack>
{
	public Action5014()
		: base(ActionType.GetRedPacketState)
	{
	}

	public override void SetTVCode(ActionParam param) 
    {
        Request5014Pack request = (Request5014Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
