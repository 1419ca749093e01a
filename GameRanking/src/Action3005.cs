using GameRanking.Pack;

public class Action3005 : ActionTemplate<Request3005Pack, Response3005Pack>
{
	public Action3005()
		: base(ActionType.GetDanMuReward)
	{
	}

	/// <summary>
	/// This request carries no TV login command.
	/// </summary>
	public override void SetTVCode(ActionParam param)
	{
	}
}
