using GameRanking.Pack;

public class Action4001 : ActionTemplate<Request4001Pack, Response4001Pack>
{
	public Action4001()
		: base(ActionType.CreateOrModifyActivity)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
