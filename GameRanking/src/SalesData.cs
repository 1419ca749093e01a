/*
 * Holds one mall item as public fields, tagged with a MallType value; prices and counts are stored
 * as strings, and an item can hold other items.
 */
using System.Collections.Generic;


public class SalesData
{
	public MallType mallType;

	public int id;

	public string name;

	public string description;

	public string iconName;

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
	/// Starts as an empty list rather than null, so child items can be added or looped over without
	/// a null check; each child is itself a SalesData.
	/// </summary>
	public List<SalesData> subItems = new List<SalesData>();
	public string DiscountPrice;
	public string buyYellowGold;
	public string _value;
	public string _textureName;
	public int _specialValue;
	public string _valueIconName;
	public string _typeName;
	public string _mainTypeName;
	public float rentLength;
	public string _langStr;
	public string buyGold;
	public string buyDiamondCount;
	public bool IsShowSalesLine;
	public string flachIcon;
	public string saleSalesLine;
	public string ambitus;
}
