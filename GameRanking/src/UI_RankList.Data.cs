using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RankListGridData
{
	//排行榜类别
	public RankListType Type;
	//排行榜不领取时按钮上显示的对象
	public GameObject Tips;
	//排行榜领取时按钮上显示的对象
	public GameObject ButtonOfReward;
}
/// <summary>
/// ListSprite数据
/// </summary>
[Serializable]
public class ListSpriteNameData
{
	//限时结束
	public string kUITimeGridState_Finished;
	//限时未开始
	public string kUITimeGridState_Unstarted;
	//限时已开始
	public string kUITimeGridState_Started;
	//限时已领取
	public string kUITimeGridState_Fetched;
	//限时未上榜
	public string kUITimeGridState_NotInList;
}
/// <summary>
/// 刷新界面数据
/// </summary>
public class RefreshRankListDataClass
{
	//当前列表号数据
	public List<RankUser> curPageData;
	//是所有数据否
	public bool isAll;
	//刷新界面提示信息
	public string tipMeg;
}
