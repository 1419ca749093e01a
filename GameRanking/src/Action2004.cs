using GameRanking.Pack;

public class Action2004 : ActionTemplate<Request2004Pack, Response2004Pack>
{
	public Action2004()
		: base(ActionType.RegisterUser)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
