using GameRanking.Pack;

public class Action2001 : ActionTemplate<Request2001Pack, Response2001Pack>
{
	public Action2001()
		: base(ActionType.UpdateState)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
