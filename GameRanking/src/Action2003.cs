using GameRanking.Pack;

public class Action2003 : ActionTemplate<Request2003Pack, Response2003Pack>
{
	public Action2003()
		: base(ActionType.GetRankReward)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
