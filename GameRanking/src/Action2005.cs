using GameRanking.Pack;

public class Action2005 : ActionTemplate<Request2005Pack, Response2005Pack>
{
	public Action2005()
		: base(ActionType.ModifyUserInf)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
