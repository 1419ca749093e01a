/// <summary>
/// Per-fish movement, reward and special-behaviour values; all fields default to zero.
/// </summary>
public class FishProp
{
	public float moveSpeed;

	public float turnSpeed;

	public float scale;

	public float colliderRadius;

	public int fishId;

	public int score;

	public int multiple;

	public float deathRate;

	public float lifeTime;

	public int groupCount;

	public SpecialFishType specialType;

	public float effectRange;

	public int rewardGold;
}
