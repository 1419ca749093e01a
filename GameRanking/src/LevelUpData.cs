/// <summary>
/// Plain public fields for one level's data, with no methods.
/// </summary>
public class LevelUpData
{
	public float expRatio;

	public int level;

	public int rewardGold;

	public string rewardDesc;
	public float upgradeExp;
	public int _rewardDiamond;
	public string _unLockStr;
}
