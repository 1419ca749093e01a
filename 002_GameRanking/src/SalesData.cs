using System.Collections.Generic;


public class SalesData
{
	public MallType mallType;

	public int id;

	public string name;

	public string description;

	public string iconName;

	/// <summary>
	/// Price, counts and times stay strings; callers must parse them before doing arithmetic.
	/// </summary>
	public string price;

	public string priceType;

	public string originalPrice;

	public string productId;

	public string goodsCount;

	public string giftCount;

	public bool isHot;

	public int limitCount;

	public string startTime;

	public string endTime;

	public bool isRecommend;

	public string tagName;

	public string backgroundName;

	public string rewardDesc;

	public float discount;

	public string remark;

	/// <summary>
	/// Nested bundle offers reuse this type; starts as an empty list, so it is never null unless
	/// reassigned.
	/// </summary>
	public List<SalesData> subItems = new List<SalesData>();
}
