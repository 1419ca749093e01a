using GameRanking.Pack;

public class Action2006 : ActionTemplate<Request2006Pack, Response2006Pack>
{
	public Action2006()
		: base(ActionType.GetRankListNew)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
