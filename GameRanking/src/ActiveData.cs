/// <summary>
/// Plain data holder for one activity entry, with no methods; every field is a string, including
/// the start and end times, Gold and Diamond.
/// </summary>
public class ActiveData
{
	public string activityId;

	public string title;

	public string content;

	public string startTime;

	public string endTime;

	public string iconName;

	public string imageUrl;

	public string linkUrl;

	public string rewardDesc;

	public string remark;
	public string _activationButtonValue;
	public string _noActivationButtonValue;
	public string ButtonSpriteName;
	public string ColorType;
	public string Gold;
	public string Diamond;
}
