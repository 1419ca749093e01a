/*
 * Shows a paged ranking list with four tabs, each of which can show a local or a national list,
 * plus the player's own scores, ranks and pending reward. A tab or scope button sets isLocal and
 * currentListType, points refreshData at the matching list from the player's rank data, resets to
 * page 1 and calls RefreshRankList. RefreshRankList fills the 25 row objects that LoadRankListData
 * creates once. Paging shares currentPage, previousPage, canPull, pullTriggered and isRefreshing
 * between DoUpdate, KeyControlUpdataPage and the Waittimes coroutine. A mismatch between
 * currentPage and previousPage marks a page change that has not yet been drawn.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public partial class UI_RankList : UIWindow
{
	/// <summary>
	/// Grid entry of the selected tab, kept so DisPlayList can hide its Tips and reward button when
	/// another tab is chosen.
	/// </summary>
	private RankListGridData currentGrid;
	private RankListType currentListType;
	public GlobalNumCount playerGoldCount;
	public GlobalNumCount rewardGoldCount;
	public GameObject rankItemPrefab;
	public Transform rankItemGrid;
	public GameObject getRewardButton;
	public GameObject scorePanel;
	public PropData rewardPropData;
	public GameObject localButton;
	public GameObject nationalButton;
	public GameObject rankTitleObject;
	public GameObject auxiliaryObject1;
	public GameObject auxiliaryObject2;
	public GameObject auxiliaryObject3;
	public GameObject effectRoot;
	/// <summary>
	/// Number of 25-row pages in refreshData.curPageData, recomputed at the start of each DoUpdate
	/// call.
	/// </summary>
	private int totalPages;
	/// <summary>
	/// Set once a pull hint has been shown. It is cleared when the pull goes far enough to change
	/// the page.
	/// </summary>
	private bool pullTriggered;
	public UIScrollBar scrollBar;
	public UIScrollView scrollView;
	public GameObject vipBadge;
	public UILabel sharkDaysLabel;
	public UILabel sharkDaysLabel2;
	public UILabel onlineDaysLabel;
	public UILabel onlineDaysLabel2;
	public UILabel issueRewardHourLabel;
	private static UI_RankList instance;
	/// <summary>
	/// True while Waittimes is pending, so KeyControlUpdataPage ignores scroll input during the
	/// half-second wait.
	/// </summary>
	private bool isRefreshing;
	public ListSpriteNameData spriteNames = new ListSpriteNameData();
	public RankListGridData[] rankGrids = new RankListGridData[4];
	public RefreshRankListDataClass refreshData = new RefreshRankListDataClass();
	/// <summary>
	/// 1-based page index. RefreshRankList starts at entry (currentPage - 1) * 25.
	/// </summary>
	private int currentPage = 1;
	private int previousPage = 1;
	/// <summary>
	/// Cleared when a pull changes the page and set again at the end of RefreshRankList, so one
	/// drag can move at most one page.
	/// </summary>
	private bool canPull = true;

	/// <summary>
	/// Static, so every instance shares the scope. SelectNationalButton sets it to false and
	/// SelectLocalButton sets it to true.
	/// </summary>
	public static bool isLocal = false;

	/// <summary>
	/// Finds the window in the scene on first access and caches the result. It returns null if no
	/// UI_RankList exists.
	/// </summary>
	public static UI_RankList Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<UI_RankList>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Points the refresh data at the national fish-score list before any tab is selected. Start
	/// calls it.
	/// </summary>
	private void InitDefaultList()
	{
		refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.gFishScoreRankList;
		refreshData.isAll = false;
		refreshData.tipMeg = "fish_phb_cy";
	}

	/// <summary>
	/// Pages from the scroll bar alone: a value of exactly 0 steps back and exactly 1 steps
	/// forward, within 1..totalPages. The refresh starts only when the view is not being dragged.
	/// Until then previousPage keeps its old value and the change stays pending.
	/// </summary>
	public void KeyControlUpdataPage()
	{
		if (isRefreshing)
		{
			return;
		}
		if (scrollBar.value == 0.0 && currentPage > 1)
		{
			previousPage = currentPage;
			currentPage--;
		}
		if (scrollBar.value == 1.0 && currentPage < totalPages)
		{
			previousPage = currentPage;
			currentPage++;
		}
		if (previousPage != currentPage)
		{
			if (!scrollView.isDragging)
			{
				scrollView.transform.parent.GetChild(9).GetComponent<TweenAlpha>().PlayReverse();
				scrollView.transform.parent.GetChild(8).GetComponent<TweenAlpha>().PlayReverse();
				StartCoroutine(Waittimes());
				previousPage = currentPage;
			}
		}
	}

	/// <summary>
	/// Handles pull-to-page gestures at the ends of the scroll view. Example: on page 2, scrolled
	/// to the top, a drag to y = -50 shows the top hint (child 8). A drag to y = -75 moves to page
	/// 1 and sets the release text. On release, the check at the end fades the hints and starts
	/// Waittimes.
	/// </summary>
	public void DoUpdate()
	{
		// Rounds up. For example, 60 entries give 60 / 25 = 2 plus 1 for the remainder of 10, so 3
		// pages. An empty list gives 0 pages.
		totalPages = refreshData.curPageData.Count / 25 + ((refreshData.curPageData.Count % 25 > 0) ? 1 : 0);
		if (canPull)
		{
			// The first stage arms the pull at -40 at the top or 1430 at the bottom. The second
			// stage below needs -70 or 1480, so a short pull only shows the hint.
			if (scrollView.transform.localPosition.y <= -40.0 && scrollBar.value == 0.0 && currentPage > 1)
			{
				pullTriggered = true;
				scrollView.transform.parent.GetChild(8).GetComponent<UILabel>().text = "下拉刷新";
				scrollView.transform.parent.GetChild(8).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
				scrollView.transform.parent.GetChild(8).GetComponent<TweenAlpha>().PlayForward();
			}
			if (scrollView.transform.localPosition.y >= 1430.0 && scrollBar.value == 1.0 && currentPage < totalPages)
			{
				pullTriggered = true;
				scrollView.transform.parent.GetChild(9).GetComponent<UILabel>().text = "上拉刷新";
				scrollView.transform.parent.GetChild(9).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
				scrollView.transform.parent.GetChild(9).GetComponent<TweenAlpha>().PlayForward();
			}
			// Between -6 and 1430 the view is back in its normal range, so both hints fade out.
			if (scrollView.transform.localPosition.y < 1430.0)
			{
				if (scrollView.transform.localPosition.y > -6.0)
				{
					scrollView.transform.parent.GetChild(9).GetComponent<TweenAlpha>().PlayReverse();
					scrollView.transform.parent.GetChild(8).GetComponent<TweenAlpha>().PlayReverse();
				}
			}
			if (pullTriggered)
			{
				if (scrollView.transform.localPosition.y <= -70.0 && scrollBar.value == 0.0 && currentPage > 1)
				{
					previousPage = currentPage;
					currentPage--;
					scrollView.transform.parent.GetChild(8).GetComponent<UILabel>().text = "释放更新下一页";
					scrollView.transform.parent.GetChild(8).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_shangjt";
					pullTriggered = false;
					canPull = false;
				}
			}
			if (pullTriggered)
			{
				if (scrollView.transform.localPosition.y >= 1480.0 && scrollBar.value == 1.0 && currentPage < totalPages)
				{
					previousPage = currentPage;
					currentPage++;
					scrollView.transform.parent.GetChild(9).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_xiajt";
					scrollView.transform.parent.GetChild(9).GetComponent<UILabel>().text = "释放更新下一页";
					canPull = false;
					pullTriggered = false;
				}
			}
		}
		// The page changes only after the drag ends and one hint shows the release text. That text
		// is set only by the second-stage branches above, so a page change from
		// KeyControlUpdataPage is not applied here.
		if (previousPage != currentPage)
		{
			if (!scrollView.isDragging)
			{
				if (scrollView.transform.parent.GetChild(8).GetComponent<UILabel>().text == "释放更新下一页" || scrollView.transform.parent.GetChild(9).GetComponent<UILabel>().text == "释放更新下一页")
				{
					scrollView.transform.parent.GetChild(9).GetComponent<TweenAlpha>().PlayReverse();
					scrollView.transform.parent.GetChild(8).GetComponent<TweenAlpha>().PlayReverse();
					StartCoroutine(Waittimes());
					// Syncing previousPage stops later calls from starting Waittimes again for the
					// same change.
					previousPage = currentPage;
				}
			}
		}
	}

	/// <summary>
	/// Shows the waiting UI for 0.5 seconds, then redraws with the currentPage value at that
	/// moment. isRefreshing blocks KeyControlUpdataPage meanwhile.
	/// </summary>
	private IEnumerator Waittimes()
	{
		isRefreshing = true;
		UI_Waiting.Instance.ShowWaitingUI("正在刷新，请等待。。。");
		yield return new WaitForSeconds(0.5f);
		UI_Waiting.Instance.CloseWaitingUI();
		RefreshRankList();
		isRefreshing = false;
	}

	/// <summary>
	/// Creates the reusable rows. RefreshRankList addresses rows 0..24 by index, so this must run
	/// before any list is drawn.
	/// </summary>
	public void Init()
	{
		LoadRankListData();
	}

	public void RefreshRankListUI()
	{
		SelectNationalButton();
		FreshenGoldsValue();
	}

	/// <summary>
	/// DisPlayList keeps only the current grid's Tips active. This loop therefore re-runs the
	/// selected tab's Select method with the new isLocal value, keeping the tab after a scope
	/// switch.
	/// </summary>
	private void InitLocalNationalRankList()
	{
		for (int i = 0; i < rankGrids.Length; i++)
		{
			if (rankGrids[i].Tips.gameObject.activeSelf)
			{
				switch (rankGrids[i].Type)
				{
				case RankListType._BUYUBANG:
					SelectBuyubang();
					break;
				case RankListType._HUOLIBANG:
					SelectHuolibang();
					break;
				case RankListType._LIESHABANG:
					SelectLieshabang();
					break;
				case RankListType._DARENBANG:
					SelectDarenbang();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Selects the fish-score tab and sends the rank-list request. SelectNationalButton then forces
	/// the national scope and re-selects the active tab. A pending reward plays a coin effect at
	/// screen centre.
	/// </summary>
	public override void OnOpen(string data)
	{
		base.OnOpen(data);
		SelectBuyubang();
		NetLogic.Instance.SendGetRankListRequest();
		SelectNationalButton();
		ClearAnimation();
		UI_Main.Instance.ShowRedPoint(1, false);
		UI_Main.Instance.ShowArrowTip(1, false);
		if (Global.Instance.newPlayer.rankAttirb.NationFishRed != 0)
		{
			ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, MainLogic.instance.PointScreenToUI(new Vector2((float)Screen.width * 0.5f, (float)Screen.height * 0.5f)), 1f);
		}
	}

	/// <summary>
	/// Fills the player's four scores and the rank pairs. The left of each "/" is the g-prefixed
	/// ranking and the right is the other ranking. A rank above 99999 is shown as "99999+", for
	/// example 120000. A rank of 0 or less shows placeholder text.
	/// </summary>
	public void RefreshFishRankScore()
	{
		scorePanel.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = ((int)Global.Instance.newPlayer.rankAttirb.FishScore).ToString();
		scorePanel.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = ((int)Global.Instance.newPlayer.rankAttirb.FireScore).ToString();
		scorePanel.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = ((int)Global.Instance.newPlayer.rankAttirb.killSharkNum).ToString();
		scorePanel.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = Global.Instance.newPlayer.rankAttirb.ONLTIM.ToString();
		scorePanel.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = (((int)Global.Instance.newPlayer.rankAttirb.gFishScoreRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.gFishScoreRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.gFishScoreRanking.ToString() : "99999+") : "无") + "/" + (((int)Global.Instance.newPlayer.rankAttirb.FishScoreRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.FishScoreRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.FishScoreRanking.ToString() : "99999+") : "无");
		scorePanel.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = (((int)Global.Instance.newPlayer.rankAttirb.gFireScoreRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.gFireScoreRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.gFireScoreRanking.ToString() : "99999+") : "无") + "/" + (((int)Global.Instance.newPlayer.rankAttirb.FireScoreRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.FireScoreRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.FireScoreRanking.ToString() : "99999+") : "无");
		scorePanel.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = (((int)Global.Instance.newPlayer.rankAttirb.gSharkKilledRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.gSharkKilledRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.gSharkKilledRanking.ToString() : "99999+") : "无") + "/" + (((int)Global.Instance.newPlayer.rankAttirb.SharkKilledRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.SharkKilledRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.SharkKilledRanking.ToString() : "99999+") : "无");
		scorePanel.transform.GetChild(3).GetChild(1).GetComponent<UILabel>().text = (((int)Global.Instance.newPlayer.rankAttirb.gOnlineTimeRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.gOnlineTimeRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.gOnlineTimeRanking.ToString() : "99999+") : "无") + "/" + (((int)Global.Instance.newPlayer.rankAttirb.OnlineTimeRanking > 0) ? ((Global.Instance.newPlayer.rankAttirb.OnlineTimeRanking <= 99999) ? Global.Instance.newPlayer.rankAttirb.OnlineTimeRanking.ToString() : "99999+") : "无");
		scorePanel.transform.parent.GetChild(0).GetComponent<UILabel>().text = Global.Instance.newPlayer.name;
		scorePanel.transform.parent.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "全国/" + Global.Instance.newPlayer.userName;
		sharkDaysLabel.text = Global.Instance.newPlayer.rankAttirb.SharkRankDays + "日";
		sharkDaysLabel2.text = Global.Instance.newPlayer.rankAttirb.SharkRankDays + "日";
		onlineDaysLabel.text = Global.Instance.newPlayer.rankAttirb.OnlineTimeRankDays + "日";
		onlineDaysLabel2.text = Global.Instance.newPlayer.rankAttirb.OnlineTimeRankDays + "日";
		issueRewardHourLabel.text = "每晚" + Global.Instance.newPlayer.rankAttirb.IssueRewardHour + ":00发放奖励";
		// The VIP level comes from recharged diamonds. Level 0 hides the badge, and any other
		// level selects the sprite "fish_vip_" plus the level.
		int vipLevel = DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond);
		if (vipLevel == 0)
		{
			vipBadge.gameObject.SetActive(false);
		}
		else
		{
			vipBadge.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + vipLevel;
			vipBadge.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Updates the gold displays and enables the reward button only when NationFishRed is not 0.
	/// Both the UIButton and the BoxCollider are switched, so a greyed-out button also cannot
	/// receive clicks.
	/// </summary>
	public void FreshenGoldsValue()
	{
		playerGoldCount.ShowNumber((int)Global.Instance.newPlayer.gold);
		rewardGoldCount.ShowNumber((int)Global.Instance.newPlayer.rankAttirb.NationFishRed);
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();
		if (Global.Instance.newPlayer.rankAttirb.NationFishRed == 0)
		{
			getRewardButton.transform.GetComponent<UIButton>().enabled = false;
			getRewardButton.transform.GetComponent<BoxCollider>().enabled = false;
			getRewardButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_anniu_h2";
			getRewardButton.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().color = new Color(0.654902f, 0.654902f, 0.654902f);
			getRewardButton.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(0.654902f, 0.654902f, 0.654902f);
			getRewardButton.transform.GetChild(1).GetComponent<UILabel>().color = new Color(0.26666668f, 0.22745098f, 0.21568628f);
		}
		else
		{
			getRewardButton.transform.GetComponent<UIButton>().enabled = true;
			getRewardButton.transform.GetComponent<BoxCollider>().enabled = true;
			getRewardButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_anniu_h";
			getRewardButton.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().color = new Color(1f, 1f, 0.2784314f);
			getRewardButton.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(1f, 1f, 0.61960787f);
			getRewardButton.transform.GetChild(1).GetComponent<UILabel>().color = new Color(0.44313726f, 0.22352941f, 0.12156863f);
		}
	}

	/// <summary>
	/// The order matters. DisPlayList sets currentGrid, currentPage must be 1 before the list is
	/// chosen, and RefreshRankList reads both. Local scope uses the unprefixed list with isAll
	/// true, and national scope uses the g-prefixed list.
	/// </summary>
	public void SelectBuyubang()
	{
		currentListType = RankListType._BUYUBANG;
		DisPlayList();
		RefreshFishRankScore();
		currentPage = 1;
		if (isLocal)
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.FishScoreRankList;
			refreshData.isAll = true;
			refreshData.tipMeg = "fish_phb_cy";
		}
		else
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.gFishScoreRankList;
			refreshData.isAll = false;
			refreshData.tipMeg = "fish_phb_cy";
		}
		RefreshRankList();
	}

	public void SelectHuolibang()
	{
		currentListType = RankListType._HUOLIBANG;
		DisPlayList();
		RefreshFishRankScore();
		currentPage = 1;
		if (isLocal)
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.FireScoreList;
			refreshData.isAll = true;
			refreshData.tipMeg = "fish_phb_hl";
		}
		else
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.gFireScoreList;
			refreshData.isAll = false;
			refreshData.tipMeg = "fish_phb_hl";
		}
		RefreshRankList();
	}

	public void SelectLieshabang()
	{
		currentListType = RankListType._LIESHABANG;
		DisPlayList();
		RefreshFishRankScore();
		currentPage = 1;
		if (isLocal)
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.SharkRankList;
			refreshData.isAll = true;
			refreshData.tipMeg = "fish_phb_sy";
		}
		else
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.gSharkRankList;
			refreshData.isAll = false;
			refreshData.tipMeg = "fish_phb_sy";
		}
		RefreshRankList();
	}

	public void SelectDarenbang()
	{
		currentListType = RankListType._DARENBANG;
		DisPlayList();
		RefreshFishRankScore();
		currentPage = 1;
		if (isLocal)
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.OnlineTimeRankList;
			refreshData.isAll = true;
			refreshData.tipMeg = "fish_phb_drb";
		}
		else
		{
			refreshData.curPageData = Global.Instance.newPlayer.rankAttirb.gOnlineTimeRankList;
			refreshData.isAll = false;
			refreshData.tipMeg = "fish_phb_drb";
		}
		RefreshRankList();
	}

	/// <summary>
	/// Hides the previous tab's tips and reward button, then shows the matching grid. It also
	/// resets that grid's scroll bar (sibling 5) and scroll view (sibling 6) to the top.
	/// </summary>
	public void DisPlayList()
	{
		if (currentGrid != null)
		{
			currentGrid.Tips.SetActive(false);
			currentGrid.ButtonOfReward.SetActive(false);
		}
		for (int i = 0; i < rankGrids.Length; i++)
		{
			if (currentListType == rankGrids[i].Type)
			{
				currentGrid = rankGrids[i];
				rankItemGrid.parent.gameObject.SetActive(true);
				currentGrid.Tips.SetActive(true);
				currentGrid.ButtonOfReward.SetActive(true);
				rankGrids[i].ButtonOfReward.transform.parent.GetChild(5).GetComponent<UIScrollBar>().value = 0f;
				rankGrids[i].ButtonOfReward.transform.parent.GetChild(6).GetComponent<UIScrollView>().UpdatePosition();
				break;
			}
		}
		UpdateAllAnchors();
	}

	/// <summary>
	/// Sends the request only when a reward is pending. This matches the disabled button state set
	/// in FreshenGoldsValue.
	/// </summary>
	public void GetTheRewards()
	{
		if (Global.Instance.newPlayer.rankAttirb.NationFishRed == 0)
		{
			return;
		}
		NetLogic.Instance.SendGetRankRewardRequest();
	}

	/// <summary>
	/// Creates the reward prop and then re-reads the gold and reward values.
	/// </summary>
	public void ShowGetRewardAnimation()
	{
		PropManager.Instance.CreatProp(rewardPropData);
		FreshenGoldsValue();
	}

	/// <summary>
	/// Styles the local button as clickable and the national button as selected. Disabling the
	/// selected button's UIButton and collider stops it from re-triggering a reload.
	/// </summary>
	public void SelectNationalButton()
	{
		Color color = new Color(124f / 255f, 76f / 255f, 41f / 255f);
		Color white = Color.white;
		localButton.transform.GetComponent<UISprite>().spriteName = "fish_qt_han_2";
		localButton.GetComponent<UIButton>().normalSprite = "fish_qt_han_2";
		localButton.transform.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
		localButton.transform.GetComponent<BoxCollider>().enabled = true;
		localButton.transform.GetComponent<UIButton>().enabled = true;
		localButton.transform.GetChild(0).GetComponent<UILabel>().color = white;
		nationalButton.transform.GetComponent<UISprite>().spriteName = "fish_qt_huanan_2";
		nationalButton.transform.GetComponent<UIButton>().normalSprite = "fish_qt_huanan_2";
		nationalButton.transform.GetChild(0).GetComponent<UILabel>().color = color;
		nationalButton.transform.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
		nationalButton.transform.GetComponent<UIButton>().enabled = false;
		nationalButton.transform.GetComponent<BoxCollider>().enabled = false;
		isLocal = false;
		InitLocalNationalRankList();
	}

	public void SelectLocalButton()
	{
		Color color = new Color(124f / 255f, 76f / 255f, 41f / 255f);
		Color white = Color.white;
		localButton.transform.GetComponent<UISprite>().spriteName = "fish_qt_huanan_2";
		localButton.GetComponent<UIButton>().normalSprite = "fish_qt_huanan_2";
		localButton.transform.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		localButton.transform.GetChild(0).GetComponent<UILabel>().color = color;
		localButton.transform.GetComponent<UIButton>().enabled = false;
		localButton.transform.GetComponent<BoxCollider>().enabled = false;
		nationalButton.transform.GetComponent<UISprite>().spriteName = "fish_qt_han_2";
		nationalButton.transform.GetComponent<UIButton>().normalSprite = "fish_qt_han_2";
		nationalButton.transform.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		nationalButton.transform.GetChild(0).GetComponent<UILabel>().color = white;
		nationalButton.transform.GetComponent<BoxCollider>().enabled = true;
		nationalButton.transform.GetComponent<UIButton>().enabled = true;
		isLocal = true;
		InitLocalNationalRankList();
	}

	/// <summary>
	/// Builds 25 rows, one page's worth, matching the divisor used for paging. Each row is named
	/// and labelled 1..25 until RefreshRankList overwrites the label.
	/// </summary>
	private void LoadRankListData()
	{
		for (int i = 0; i < 25; i++)
		{
			GameObject gameObject = Instantiate(rankItemPrefab);
			gameObject.name = i + 1 + string.Empty;
			gameObject.transform.GetChild(0).GetComponent<UILabel>().text = i + 1 + string.Empty;
			// Setting transform.parent keeps the world transform, so the local position and scale
			// are reset afterwards.
			gameObject.transform.parent = rankItemGrid;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
		}
		rankItemGrid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Rows are reused across pages and lists. Every row and its top-three badge is hidden first,
	/// so rows past the end of a short page stay hidden. Example: page 3 of 60 entries shows
	/// entries 50..59 as ranks 51..60 in rows 0..9.
	/// </summary>
	private void RefreshRankList()
	{
		for (int i = 0; i < rankItemGrid.childCount; i++)
		{
			rankItemGrid.GetChild(i).gameObject.SetActive(false);
			rankItemGrid.GetChild(i).GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		int num = (currentPage - 1) * 25;
		int count = refreshData.curPageData.Count;
		int num2 = 0;
		while (num < count)
		{
			RankUser rankUser = refreshData.curPageData[num];
			if (num2 >= 25)
			{
				break;
			}
			// Badges depend on the overall rank num + 1, so only the first three entries of page 1
			// get one.
			switch (num + 1)
			{
			case 1:
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = spriteNames.kUITimeGridState_Fetched;
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				break;
			case 2:
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = spriteNames.kUITimeGridState_Started;
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				break;
			case 3:
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = spriteNames.kUITimeGridState_NotInList;
				rankItemGrid.GetChild(num2).transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				break;
			}
			// The title sprite is set inside the loop, so an empty list leaves the previous title
			// in place.
			rankTitleObject.transform.GetChild(3).GetComponent<UISprite>().spriteName = refreshData.tipMeg;
			rankTitleObject.transform.GetChild(3).GetComponent<UIWidget>().width = rankTitleObject.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().width;
			rankTitleObject.transform.GetChild(3).GetComponent<UIWidget>().height = rankTitleObject.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite()
				.height;
			rankItemGrid.GetChild(num2).GetChild(0).GetComponent<UILabel>().text = num + 1 + string.Empty;
			rankItemGrid.GetChild(num2).GetChild(1).GetComponent<UILabel>().text = rankUser.nickName;
			rankItemGrid.GetChild(num2).GetChild(2).GetComponent<UILabel>().text = rankUser.rankValue.ToString();
			// Only the fish-score list shows the percentage sub-label and lifts the value label by
			// 15 pixels. The other lists reset the offset to 0, because a row may keep it from an
			// earlier list.
			switch (currentListType)
			{
			case RankListType._BUYUBANG:
				rankItemGrid.GetChild(num2).GetChild(2).GetChild(0).gameObject.SetActive(true);
				rankItemGrid.GetChild(num2).GetChild(2).GetChild(0).GetComponent<UILabel>()
					.text = rankUser.rankingCurValue + "%";
				rankItemGrid.GetChild(num2).GetChild(2).GetComponent<UIAnchor>().pixelOffset.y = 15f;
				break;
			case RankListType._HUOLIBANG:
			case RankListType._LIESHABANG:
			case RankListType._DARENBANG:
				rankItemGrid.GetChild(num2).GetChild(2).GetChild(0).gameObject.SetActive(false);
				rankItemGrid.GetChild(num2).GetChild(2).GetComponent<UIAnchor>().pixelOffset.y = 0f;
				break;
			}
			rankItemGrid.GetChild(num2).GetChild(2).GetComponent<UIAnchor>().Refresh();
			rankItemGrid.GetChild(num2).GetChild(3).GetComponent<UILabel>().text = rankUser.rankNumber.ToString();
			int vipLevel = DataManager.Instance.GetVipLevel((int)rankUser.dataNumber);
			if (vipLevel == 0)
			{
				rankItemGrid.GetChild(num2).GetChild(5).gameObject.SetActive(false);
			}
			else
			{
				rankItemGrid.GetChild(num2).GetChild(5).GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + vipLevel;
				rankItemGrid.GetChild(num2).GetChild(5).gameObject.SetActive(true);
			}
			// Local lists (isAll true) show rankName in column 4, and national lists show
			// stationName.
			if (refreshData.isAll)
			{
				rankItemGrid.GetChild(num2).GetChild(4).GetComponent<UILabel>().text = rankUser.rankName;
				rankItemGrid.GetChild(num2).gameObject.SetActive(true);
			}
			else
			{
				rankItemGrid.GetChild(num2).GetChild(4).GetComponent<UILabel>().text = rankUser.stationName;
				rankItemGrid.GetChild(num2).gameObject.SetActive(true);
			}
			rankItemGrid.GetChild(num2).transform.GetChild(3).GetComponent<UILabel>().text = rankUser.rankNumber.ToString();
			rankItemGrid.GetChild(num2).transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = spriteNames.kUITimeGridState_Finished;
			// The background is reset before the own-account check, because a reused row may still
			// carry the highlight from another page.
			rankItemGrid.GetChild(num2).GetComponent<UISprite>().spriteName = "fish_phb_zhongt_2";
			if (rankUser.id == Global.Instance.newPlayer.accountId)
			{
				rankItemGrid.GetChild(num2).GetComponent<UISprite>().spriteName = "fish_dm_hj_1";
			}
			num2++;
			num++;
		}
		// Re-lays out the grid, scrolls to the top and re-arms pulling, which DoUpdate disabled
		// when it changed the page.
		rankItemGrid.GetComponent<UIGrid>().repositionNow = true;
		scrollBar.value = 0f;
		scrollView.UpdatePosition();
		canPull = true;
	}

	public void ScreenshotsToShare()
	{
		UI_Main.Instance.ShowScreenshotUI();
	}

	public void OnChangeName()
	{
		UI_PlayerInfo.Get.ModifyPlayerInfo();
	}

	public void RulesButton()
	{
		UI_Rules.Instance.ShowOpenWindow("ranklist");
	}

	/// <summary>
	/// Shows or hides the particle children under both gold counters and one child of effectRoot.
	/// </summary>
	public void ParticleSpecialEffectPlay(bool active)
	{
		playerGoldCount.transform.GetChild(0).GetChild(0).gameObject.SetActive(active);
		rewardGoldCount.transform.GetChild(0).GetChild(0).gameObject.SetActive(active);
		effectRoot.transform.GetChild(4).GetChild(1).gameObject.SetActive(active);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the children stay in place and forward
	/// indexing visits each of them.
	/// </summary>
	private void ClearAnimation()
	{
		for (int i = 0; i < rewardPropData._parent.childCount; i++)
		{
			Destroy(rewardPropData._parent.GetChild(i).gameObject);
		}
	}

	private void Start()
	{
		InitDefaultList();
	}
}
