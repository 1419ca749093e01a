using GameRanking.Pack;

public class Action2007 : ActionTemplate<Request2007Pack, Response2007Pack>
{
	public Action2007()
		: base(ActionType.GetRegion)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
