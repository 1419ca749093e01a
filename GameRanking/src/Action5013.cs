/*
 * Action for CreateOrModifyRedPacket. SetTVCode copies Global.Instance.LoginCmd and LoginSubCmd
 * into the Request5013Pack before it is serialized.
 */
using GameRanking.Pack;

public class Action5013 : ActionTemplate<Request5013Pack, Response5013Pack>
{
	public Action5013()
		: base(ActionType.CreateOrModifyRedPacket)
	{
	}

	public override void SetTVCode(ActionParam param)
	{
        Request5013Pack request = (Request5013Pack)param.GetValue();
        request.CMD = Global.Instance.LoginCmd;
        request.subCMD = Global.Instance.LoginSubCmd;
    }
}
