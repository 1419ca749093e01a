using GameRanking.Pack;

public class Action4003 : ActionTemplate<Request4003Pack, Response4003Pack>
{
	public Action4003()
		: base(ActionType.ChangeCurActivity)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
