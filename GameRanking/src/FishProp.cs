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
	/// <summary>
	/// The three get ratios and ratioWithDiamond are plain floats; nothing in this class clamps
	/// them or checks their range.
	/// </summary>
	public float getRatioA;
	public float getRatioB;
	public float getRatioC;
	public float ratioWithDiamond;
	public int _unlockLevel;
	public int _size;
	public float _effectRatio;
	public int _effectType;
	public float _deadEffectSize;
	public float _isspfishratio;
	public int FishLevel;
	public float ZanBangPercent;
	public CatchNetCheckType catchNetCheckType;
	public int FishHP;
	/// <summary>
	/// isBoss is an int, not a bool, so callers compare it with a number rather than testing it
	/// directly.
	/// </summary>
	public int isBoss;
}
