using GameRanking.Pack;

public class Action4005 : ActionTemplate<Request4005Pack, Response4005Pack>
{
	public Action4005()
		: base(ActionType.GetOnePiece)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
