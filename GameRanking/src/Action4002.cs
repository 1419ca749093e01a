using GameRanking.Pack;

public class Action4002 : ActionTemplate<Request4002Pack, Response4002Pack>
{
	public Action4002()
		: base(ActionType.GetCurActivityInf)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
