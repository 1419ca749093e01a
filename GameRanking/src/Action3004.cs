using GameRanking.Pack;

public class Action3004 : ActionTemplate<Request3004Pack, Response3004Pack>
{
	public Action3004()
		: base(ActionType.SendDanMu)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
