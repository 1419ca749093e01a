/// <summary>
/// Plain integer fields for one ratio entry with no methods; only multiplier has a default, 1.5.
/// </summary>
public class GetRatioData
{
	public int ratioId;

	public int minRatio;

	public int maxRatio;

	public int ratioStep;

	public int unlockLevel;

	public int unlockCost;

	public int rewardGold;

	public int rewardDiamond;

	public float multiplier = 1.5f;
}
