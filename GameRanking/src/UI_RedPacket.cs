/*
 * Shows a red packet activity window with two pages that share one pool of maxItemCount list
 * items: the sign-up conditions with the player's progress, and a ranked list of rewarded players.
 * OnOpen only sends an info request; ChooseItemPage does the drawing, reading everything from
 * Global.Instance.newPlayer.activityAttribute, and FlashRedPacketUI redraws whichever page is
 * current. The single action button's text and enabled state depend on the page, on whether the
 * shown conditions are met, on sign-up state and on the end time. On the info page the button
 * opens commitWnd, where OnCommitQQNum checks two matching inputs before sending the sign-up
 * request.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public partial class UI_RedPacket : UIWindow
{
	public enum ItemPageType
	{
		RedPacketInfo,
		RewardPlayerList
	}

	private static UI_RedPacket instance;

	public GameObject redPacketInfoTab;

	public GameObject rewardPlayerListTab;

	public GameObject titleObj;

	public UIScrollView scrollView;

	public UIGrid itemGrid;

	public UIScrollBar scrollBar;

	public GameObject itemPrefab;

	public UIButton getRedPacketBtn;

	/// <summary>
	/// Pool filled by Init; both pages reuse the same objects by index, showing child 0 for a
	/// condition layout or child 1 for a player row.
	/// </summary>
	public List<GameObject> itemList;

	public GameObject commitWnd;

	public UIInput qqNumInput;

	public UIInput qqNumConfirmInput;

	public UILabel releaseTimeLabel;

	public UILabel deadlineLabel;

	public UILabel maxUserTipLabel;

	public UILabel careWXTipLabel;

	public UILabel activityEndTimeLabel;

	public UIWidget weChatIdWidget;

	public UIWidget totalValueWidget;

	public UIWidget rewardedValueWidget;

	/// <summary>
	/// Remembered so FlashRedPacketUI and OnGetRedPBtn act on the page last chosen.
	/// </summary>
	private ItemPageType curPageType;

	/// <summary>
	/// Built lazily on the first parse and shared by all instances; maps a condition key to its
	/// switch case number.
	/// </summary>
	private static Dictionary<string, int> conditionKeyMap;

	/// <summary>
	/// Pool size. ParseRewardPlayerList fills up to this many rows, while ParseRedpacketInfo stops
	/// when num + 1 reaches it, so it shows at most 19 conditions.
	/// </summary>
	private int maxItemCount = 20;

	private bool firstOpen = true;

	public static UI_RedPacket Instance
	{
		get
		{
			if (UI_RedPacket.instance == null)
			{
				UI_RedPacket.instance = UnityEngine.Object.FindObjectOfType<UI_RedPacket>();
			}
			return UI_RedPacket.instance;
		}
	}

	public void Init()
	{
		// Clears the list and refills it with maxItemCount clones named "0" to "19" under
		// itemGrid; both parsers index into itemList, so this must run before any page is drawn.
		this.itemList.Clear();
		for (int i = 0; i < this.maxItemCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.itemPrefab) as GameObject;
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.itemGrid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			this.itemList.Add(gameObject);
		}
		this.curPageType = ItemPageType.RedPacketInfo;
		this.careWXTipLabel.text = DataManager.Instance.GetStringFormat("red_careWXtip");
	}

	public override void OnOpen(string param)
	{
		base.OnOpen(param);
		// No page is drawn here, only the request is sent and the red point is cleared.
		NetLogic.Instance.SendGetRedPacketInfRequest(0);
		UI_Main.Instance.ShowRedPoint(6, false);
		// Reflows the grid and scrolls back to the top so the window opens at the first item.
		this.itemGrid.Reposition();
		this.scrollView.UpdatePosition();
		this.scrollView.UpdateScrollbars();
		this.scrollBar.value = 0f;
	}

	public void ChooseItemPage(ItemPageType pageType)
	{
		this.curPageType = pageType;
		// True selects the info page; each toggle below shows either the info-only widgets or the
		// list-only widgets.
		bool flag = pageType == ItemPageType.RedPacketInfo;
		this.redPacketInfoTab.transform.GetChild(1).gameObject.SetActive(flag);
		this.rewardPlayerListTab.transform.GetChild(1).gameObject.SetActive(!flag);
		this.titleObj.transform.GetChild(0).gameObject.SetActive(flag);
		this.titleObj.transform.GetChild(1).gameObject.SetActive(!flag);
		this.releaseTimeLabel.gameObject.SetActive(flag);
		this.deadlineLabel.gameObject.SetActive(flag);
		this.maxUserTipLabel.gameObject.SetActive(flag);
		this.careWXTipLabel.gameObject.SetActive(!flag);
		this.weChatIdWidget.gameObject.SetActive(!flag);
		this.totalValueWidget.gameObject.SetActive(flag);
		this.rewardedValueWidget.gameObject.SetActive(!flag);
		ActivityAttrib activity = Global.Instance.newPlayer.activityAttribute;
		// With ActivityId 0 both time labels are blanked, and maxUserTipLabel keeps whatever text
		// it had before.
		if (activity.ActivityId != 0)
		{
			this.releaseTimeLabel.text = "红包发放时间:" + activity.RedPacketEndTime.ToString("yyyy/M/d") + "[FFFF00] " + activity.RedPacketEndTime.ToString("HH:mm") + "[-]";
			// Sign-up closes m_iSignUpAheadMinutes before release; the offset is subtracted from
			// ReleaseTime.
			this.deadlineLabel.text = "提交截止时间" + activity.RedPacketEndTime.AddMinutes(-1.0 * (double)NetLogic.Instance.m_iSignUpAheadMinutes).ToString("yyyy/M/d") + "[FFFF00] " + activity.RedPacketEndTime.AddMinutes(-1.0 * (double)NetLogic.Instance.m_iSignUpAheadMinutes).ToString("HH:mm") + "[-]";
			string text = DataManager.Instance.GetStringFormat("red_maxusertip");
			// The tip is formatted only if the localized string has a {0} slot. The value is
			// TotalValue / UserCount * RedPacketMaxValueParam, truncated; for example, 100 / 20 *
			// 3 gives 15.
			if (text.Contains("{0}"))
			{
				this.maxUserTipLabel.text = string.Format(text, (int)((float)(int)activity.TotalValue / (float)(int)activity.UserCount * DataManager.Instance.GetGlobalVarInt("RedPacketMaxValueParam")));
			}
			else
			{
				this.maxUserTipLabel.text = text;
			}
		}
		else
		{
			this.releaseTimeLabel.text = string.Empty;
			this.deadlineLabel.text = string.Empty;
		}
		this.weChatIdWidget.transform.GetChild(0).GetComponent<UILabel>().text = activity.WeChatId;
		// Totals are stored in units and multiplied by RedPacketUnitValue for display; for
		// example, 50 units at 2 each show as "￥100元".
		this.totalValueWidget.transform.GetChild(0).GetComponent<UILabel>().text = "￥" + (int)activity.TotalValue * NetLogic.Instance.RedPacketUnitValue + "元";
		this.rewardedValueWidget.transform.GetChild(0).GetComponent<UILabel>().text = "￥" + (int)activity.RewardedValue * NetLogic.Instance.RedPacketUnitValue + "元";
		// Hides every pooled item so that rows left from the previous page don't stay visible.
		foreach (GameObject item in this.itemList)
		{
			item.SetActive(false);
		}
		switch (pageType)
		{
		// Order matters here: the button is first enabled before the end time, then
		// ParseRedpacketInfo resets it from the conditions met, then sign-up and then expiry
		// override it, so an ended activity always shows disabled with its end text.
		case ItemPageType.RedPacketInfo:
			if (DateTime.Now <= activity.RedPacketEndTime)
			{
				setGetRedPBtn(true);
				this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>().text = "抢QQ红包";
			}
			ParseRedpacketInfo(activity.Conditions);
			if (activity.IsSignedUp)
			{
				setGetRedPBtn(false);
				this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>().text = "已报名";
			}
			if (DateTime.Now > activity.RedPacketEndTime)
			{
				setGetRedPBtn(false);
				this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>().text = "活动已结束";
			}
			break;
		case ItemPageType.RewardPlayerList:
			// On the list page the button is always enabled and copies activity.WeChatId.
			setGetRedPBtn(true);
			this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>().text = "复制微信号";
			ParseRewardPlayerList(activity.RedPacketUserList);
			break;
		}
		this.itemGrid.Reposition();
		this.scrollView.UpdatePosition();
		this.scrollView.UpdateScrollbars();
		this.scrollBar.value = 0f;
	}

	private void ParseRedpacketInfo(string info)
	{
		// Null or empty conditions leave every item hidden and the button state as ChooseItemPage
		// set it.
		if (info == null || info.Length == 0)
		{
			return;
		}
		// Conditions are space-separated "key:value" tokens, such as "vip:3 gold_num:5000"; tokens
		// without ':' are skipped, and only the first two parts of a token are read.
		string[] array = info.Split(' ');
		// Becomes false once any shown condition is below 100%; it ends up as the button's enabled
		// state.
		bool flag = true;
		// Index of the next pool item, and so the number of conditions shown so far.
		int num = 0;
		string[] array2 = array;
		foreach (string text in array2)
		{
			string[] array3 = text.Split(':');
			if (array3.Length <= 1)
			{
				continue;
			}
			if (num + 1 >= this.maxItemCount)
			{
				UnityEngine.Debug.LogError("选项数量超过限制！");
				break;
			}
			GameObject gameObject = this.itemList[num];
			gameObject.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			// Condition layout: child 0/1 is the text label, child 0/2 the progress bar with its
			// percent label at child 2, and child 0/0 the icon.
			UILabel component = gameObject.transform.GetChild(0).GetChild(1).GetComponent<UILabel>();
			UIProgressBar component2 = gameObject.transform.GetChild(0).GetChild(2).GetComponent<UIProgressBar>();
			UILabel component3 = component2.transform.GetChild(2).GetComponent<UILabel>();
			UISprite component4 = gameObject.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
			int num2 = 0;
			string text2 = string.Empty;
			Player player = Global.Instance.newPlayer;
			int current;
			bool matched = false;
			string text3 = array3[0];
			if (text3 != null)
			{
				if (UI_RedPacket.conditionKeyMap == null)
				{
					UI_RedPacket.conditionKeyMap = new Dictionary<string, int>(16)
					{
						{
							"vip",
							0
						},
						{
							"fishscore",
							1
						},
						{
							"firescore",
							2
						},
						{
							"star_num",
							3
						},
						{
							"speed_skill_times",
							4
						},
						{
							"chongfeng_skill_times",
							5
						},
						{
							"recharged_value_today",
							6
						},
						{
							"gold_num",
							7
						},
						{
							"channel",
							8
						},
						{
							"diamond_num",
							9
						},
						{
							"submarine_fishscore",
							10
						},
						{
							"submarine_updatepoint",
							11
						},
						{
							"fishscore_rank",
							12
						},
						{
							"firescore_rank",
							13
						},
						{
							"bigfishscore_rank",
							14
						},
						{
							"onlinetime_rank",
							15
						}
					};
				}
				int value;
				if (UI_RedPacket.conditionKeyMap.TryGetValue(text3, out value))
				{
					matched = true;
					switch (value)
					{
					// Count-type conditions fill the bar to current / required, capped at 1. For
					// example, a VIP 5 requirement at level 2 gives 0.4 and "40%".
					case 0:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_vip"), array3[1]);
						component4.spriteName = "fish_icon_vip";
						num2 = int.Parse(array3[1]);
						current = MainLogic.instance.GetPlayerVipLevel();
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 1:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_fishscore"), array3[1]);
						component4.spriteName = "fish_phb_cy";
						num2 = int.Parse(array3[1]);
						current = (int)(float)player.rankAttirb.FishScore;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 2:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_firescore"), array3[1]);
						component4.spriteName = "fish_phb_hl";
						num2 = int.Parse(array3[1]);
						current = (int)(float)player.rankAttirb.FireScore;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 3:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_star_num"), array3[1]);
						component4.spriteName = "fish_xingxing_1";
						num2 = int.Parse(array3[1]);
						current = UI_Reward.Instance.GetStarsNum();
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 4:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_speed_skill_times"), array3[1]);
						component4.spriteName = "fish_paot_peisu1";
						num2 = int.Parse(array3[1]);
						current = (int)player.activityAttribute.SpeedSkillTimes;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 5:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_chongfeng_skill_times"), array3[1]);
						component4.spriteName = "fish_icon_chongfengex_a";
						num2 = int.Parse(array3[1]);
						current = (int)player.activityAttribute.ChargeSkillTimes;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 6:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_recharged_value_today"), array3[1]);
						component4.spriteName = "flsh_shop_jb_h";
						num2 = int.Parse(array3[1]);
						// Today's recharge is rechargeDiamond minus StartRechargedValue, clamped
						// at 0 so the bar never goes negative.
						current = (int)player.rechargeDiamond - (int)player.activityAttribute.StartRechargedValue;
						current = ((current <= 0) ? 0 : current);
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 7:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_gold_num"), array3[1]);
						component4.spriteName = "flsh_shop_jb_h";
						num2 = int.Parse(array3[1]);
						current = (int)player.gold;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 8:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_channel"), array3[1]);
						component4.spriteName = "flsh_shop_jb_h";
						text2 = array3[1];
						// The channel condition is all or nothing: the bar is full only on an
						// exact name match.
						if (text2 == Player.CurrentChannelName)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = 0f;
						}
						break;
					case 9:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_diamond_num"), array3[1]);
						component4.spriteName = "fish_shop_zuanshi";
						num2 = int.Parse(array3[1]);
						current = (int)player.diamondNum;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 10:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_submarine_fishscore"), array3[1]);
						component4.spriteName = "ship";
						num2 = int.Parse(array3[1]);
						current = (int)(float)SubmarineManager.Instance.GetCurSubmarineAttrib().sbAddition;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 11:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_submarine_updatepoint"), array3[1]);
						component4.spriteName = "ship";
						num2 = int.Parse(array3[1]);
						current = (int)SubmarineManager.Instance.GetCurSubmarineAttrib().sbAuto;
						if (num2 <= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = (float)current / (float)num2;
						}
						break;
					case 12:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_fishscore_rank"), array3[1]);
						component4.spriteName = "fish_phb_cy";
						num2 = int.Parse(array3[1]);
						current = (int)player.rankAttirb.FishScoreRanking;
						// Rank conditions pass when the player's ranking is not greater than the
						// required number; for example, requiring 10 with ranking 3 gives a full
						// bar. There is no partial progress.
						if (num2 >= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = 0f;
						}
						break;
					case 13:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_firescore_rank"), array3[1]);
						component4.spriteName = "fish_phb_hl";
						num2 = int.Parse(array3[1]);
						current = (int)player.rankAttirb.FireScoreRanking;
						if (num2 >= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = 0f;
						}
						break;
					case 14:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_bigfishscore_rank"), array3[1]);
						component4.spriteName = "fish_phb_sy";
						num2 = int.Parse(array3[1]);
						current = (int)player.rankAttirb.BigFishRanking;
						if (num2 >= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = 0f;
						}
						break;
					case 15:
						component.text = string.Format(DataManager.Instance.GetStringFormat("red_onlinetime_rank"), array3[1]);
						component4.spriteName = "fish_phb_drb";
						num2 = int.Parse(array3[1]);
						current = (int)player.rankAttirb.OnlineTimeRanking;
						if (num2 >= current)
						{
							component2.value = 1f;
						}
						else
						{
							component2.value = 0f;
						}
						break;
					default:
						matched = false;
						break;
					}
				}
			}
			// An unknown key hides its item and offsets the increment below, so the next token
			// reuses this pool slot.
			if (!matched)
			{
				gameObject.SetActive(false);
				num--;
			}
			// The percentage is truncated; for example, 0.456 shows as "45%".
			component3.text = (int)(100f * component2.value) + "%";
			if (component2.value >= 1f)
			{
				gameObject.GetComponent<UISprite>().spriteName = "fish_dm_hj_1";
			}
			else
			{
				gameObject.GetComponent<UISprite>().spriteName = "fish_phb_zhongt_2";
				flag = false;
			}
			num++;
		}
		// The button is enabled only if every shown condition reached 100%; if no token matched
		// the key:value shape it stays enabled.
		setGetRedPBtn(flag);
	}

	private void ParseRewardPlayerList(List<RedPacketUserItem> players)
	{
		int num = 0;
		// Players are shown in the order given. The row number is num + 1, and only the first
		// three rows get the medal sprites "fish_phb_wg1_1" to "_3".
		foreach (RedPacketUserItem item in players)
		{
			if (num >= this.maxItemCount)
			{
				break;
			}
			GameObject obj = this.itemList[num];
			obj.SetActive(true);
			obj.transform.GetChild(0).gameObject.SetActive(false);
			obj.transform.GetChild(1).gameObject.SetActive(true);
			Transform child = obj.transform.GetChild(1);
			child.GetChild(0).GetComponent<UILabel>().text = (num + 1).ToString();
			child.GetChild(0).GetChild(0).gameObject.SetActive(num + 1 <= 3);
			if (num + 1 <= 3)
			{
				child.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "fish_phb_wg1_" + (num + 1);
			}
			// The VIP badge comes from the player's RechargeValue and is hidden at level 0.
			int vipLevel = DataManager.Instance.GetVipLevel(item.RechargeValue);
			if (vipLevel > 0)
			{
				child.GetChild(1).gameObject.SetActive(true);
				child.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + vipLevel;
			}
			else
			{
				child.GetChild(1).gameObject.SetActive(false);
			}
			child.GetChild(2).GetComponent<UILabel>().text = item.NickName;
			child.GetChild(3).GetComponent<UILabel>().text = item.CompletedNum + "/" + item.TotalNum;
			// The reward is shown with two decimals.
			child.GetChild(4).GetComponent<UILabel>().text = item.RewardMoney.ToString("f2");
			// Highlights the row whose UserId matches the local player's accountId.
			if (item.UserId == (int)Global.Instance.newPlayer.accountId)
			{
				obj.GetComponent<UISprite>().spriteName = "fish_dm_hj_1";
			}
			else
			{
				obj.GetComponent<UISprite>().spriteName = "fish_phb_zhongt_2";
			}
			num++;
		}
	}

	private void setGetRedPBtn(bool enable)
	{
		// Label colour follows the state: brown when enabled, grey 0.25 when disabled.
		this.getRedPacketBtn.isEnabled = enable;
		Color color = new Color(108f / 255f, 52f / 255f, 32f / 255f);
		Color color2 = new Color(0.25f, 0.25f, 0.25f);
		UILabel component = this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>();
		Color color3;
		if (enable)
		{
			color3 = color;
		}
		else
		{
			color3 = color2;
		}
		component.color = color3;
	}

	public void OnRedPacketInfoBtn()
	{
		ChooseItemPage(ItemPageType.RedPacketInfo);
	}

	public void OnRewradPlayerListBtn()
	{
		ChooseItemPage(ItemPageType.RewardPlayerList);
	}

	public void FlashRedPacketUI()
	{
		ChooseItemPage(this.curPageType);
	}

	public void OnGetRedPBtn()
	{
		// On the info page this opens the commit window with the end time filled in; on the list
		// page it copies the WeChatId to the clipboard through Platform.
		if (this.curPageType == ItemPageType.RedPacketInfo)
		{
			this.commitWnd.SetActive(true);
			ActivityAttrib activity = Global.Instance.newPlayer.activityAttribute;
			this.activityEndTimeLabel.text = string.Format(DataManager.Instance.GetStringFormat("red_activityendtime"), activity.RedPacketEndTime.ToString("yyyy/M/d") + "[FFFF00] " + activity.RedPacketEndTime.ToString("HH:mm") + "[-]");
		}
		if (this.curPageType == ItemPageType.RewardPlayerList)
		{
			ActivityAttrib activity2 = Global.Instance.newPlayer.activityAttribute;
			Platform.Instance.CallCopyText(activity2.WeChatId);
		}
	}

	public void OnRulesBtn()
	{
		UI_Rules.Instance.ShowOpenWindow("redpacket");
	}

	public void OnCommitQQNum()
	{
		// Either field empty shows one message and differing values show another; only matching,
		// non-empty input is sent, and it is sent as typed.
		if (this.qqNumInput.value.Length <= 0 || this.qqNumConfirmInput.value.Length <= 0)
		{
			UI_MessageBoard.Instance.ShowMessageBoard("QQ号不能为空!", IconType.IT_None, 2f, 0, true);
		}
		else if (this.qqNumInput.value != this.qqNumConfirmInput.value)
		{
			UI_MessageBoard.Instance.ShowMessageBoard("两次输入的QQ号不同!", IconType.IT_None, 2f, 0, true);
		}
		else
		{
			NetLogic.Instance.SendSignUpRedPacketRequest(this.qqNumInput.value);
		}
	}

	public void CommitQQNumSucceed()
	{
		// Closes and clears the form; the button switches to the signed-up state only if
		// activityAttribute already reports IsSignedUp at this point.
		UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "提交成功，审核通过后会及时将你加入红包发放群，请在发放时间前登录等待！");
		CloseCommitWnd();
		if (Global.Instance.newPlayer.activityAttribute.IsSignedUp)
		{
			setGetRedPBtn(false);
			this.getRedPacketBtn.transform.GetChild(0).GetComponent<UILabel>().text = "已报名";
		}
	}

	public void CloseCommitWnd()
	{
		// Clearing both inputs makes the next opening of the form start blank.
		this.commitWnd.SetActive(false);
		this.qqNumInput.value = string.Empty;
		this.qqNumConfirmInput.value = string.Empty;
	}
}
