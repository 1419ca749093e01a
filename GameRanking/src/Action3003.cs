using GameRanking.Pack;

public class Action3003 : ActionTemplate<Request3003Pack, Response3003Pack>
{
	public Action3003()
		: base(ActionType.PickOneDanMu)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
