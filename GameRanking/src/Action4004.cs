using GameRanking.Pack;

public class Action4004 : ActionTemplate<Request4004Pack, Response4004Pack>
{
	public Action4004()
		: base(ActionType.GetActivityData)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
