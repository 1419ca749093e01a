using GameRanking.Pack;

public class Action3002 : ActionTemplate<Request3002Pack, Response3002Pack>
{
	public Action3002()
		: base(ActionType.GetDanMuStateList)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
