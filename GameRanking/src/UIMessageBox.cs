/*
 * Drives one NGUI message-box panel that shows one of several dialogs, mostly shop offers. Each
 * dialog is an indexed child of the panel's first child, so every Display method switches on
 * exactly one of the eight sub-panels and then plays the open tween. ShowMessageBox stores the box
 * type, the confirm and cancel delegates and a colon-separated info string, and the OnOk, OnCancel
 * and OnPay button handlers branch on that stored type. Purchases are passed to UI_Mall and
 * PayManager, and the chosen offers are kept in the left and right SalesData fields between
 * showing a box and clicking it.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIMessageBox : MonoBehaviour {

	/// <summary>
	/// Every Display method switches this on, and both Hide methods switch it off again.
	/// </summary>
	public GameObject DiamondLeftSprite;
	public GameObject DiamomdRightSprite;

	/// <summary>
	/// Only the info and exit dialogs move these buttons: info shows the left one alone at x 0, and
	/// exit mirrors the left one opposite the right one.
	/// </summary>
	public GameObject GoldButtonLeft;
	public GameObject GoldButtonRight;

	/// <summary>
	/// The box opens with Play(true) and closes with Play(false), which runs the same tween the
	/// other way.
	/// </summary>
	public UIPlayTween m_PlayTween;
	/// <summary>
	/// This is true from any Display call until a Hide call and is never read here, so it is public
	/// state for other code to poll.
	/// </summary>
	public bool IsOpenWindow = false;

	/// <summary>
	/// This is the type of the box on screen. OnOk, OnCancel and OnPay switch on it, so it must be
	/// set before any button is pressed.
	/// </summary>
	private MessageBoxType m_cType;

	/// <summary>
	/// These handlers are stored by the ShowMessageBox overloads. OnOk and OnCancel both clear both
	/// of them after either one runs, so each handler fires at most once for each show.
	/// </summary>
	private MsgConfirmDelegate OnConfirmDelegate;
	private MsgConfirmDelegate OnCancelHandle;

	public GameObject RecommendedBuyDiamondBox;
	public GameObject RecommendedBuyGoldBox;
	/// <summary>
	/// This holds the third colon-separated field of the info string, or null when there are fewer
	/// than three fields, and it is passed to UI_Mall.OnPaySale when a purchase is made.
	/// </summary>
	private string m_cBuyPlace;
	
	/// <summary>
	/// These are number displays. GoldNumLeft shows the online reward, and GoldNumLeft1,
	/// GoldNumRight and GoldNumRight1 show pack totals in the lucky-reward dialog.
	/// </summary>
	public GlobalNumCount GoldNumLeft;
	public GlobalNumCount GoldNumLeft1;
	public GlobalNumCount GoldNumRight;
	public GlobalNumCount GoldNumRight1;

	/// <summary>
	/// This shows the integer parsed from the first info field of the preferential box.
	/// </summary>
	public GlobalNumCount weaponexperience;
		
	private static UIMessageBox _instance;
	
	/// <summary>
	/// The first read searches the scene with FindObjectOfType and caches the result, so this
	/// returns null if no UIMessageBox exists yet.
	/// </summary>
	public static UIMessageBox instance 
	{
		get
		{
			if (_instance == null) {
				_instance = FindObjectOfType<UIMessageBox> ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// This is the VIP recharge bonus fraction, recomputed by each offer renderer and copied into
	/// UI_Mall.VIPNum. It is an ObscuredFloat, so the anti-cheat library keeps it encoded in
	/// memory.
	/// </summary>
	private ObscuredFloat m_fRechargeAdd;

	/// <summary>
	/// This is cleared only by a force-exit box and set again only by HideMessageBoxInfo. While it
	/// is false, all three ShowMessageBox overloads do nothing.
	/// </summary>
	public bool IsOpen = true;
	/// <summary>
	/// These are the offers bought by the two buttons. Their meaning depends on the last Display
	/// call, and GotoMall reads the mall type of the left one.
	/// </summary>
	private SalesData m_cSailsDataLeft = new SalesData();
	private SalesData m_cSailsDataRight = new SalesData();

	/// <summary>
	/// This is set by the weapon and preferential dialogs. Button uses it as a child name under the
	/// mall cannon panel, and PreferentialButton uses it as an order suffix.
	/// </summary>
	private string buyweaponnum;

	private bool bBuyOneWeapon;

	/// <summary>
	/// This leaves any earlier cancel handler in place. OnOk and OnCancel clear it only after a box
	/// has been answered.
	/// </summary>
	public void ShowMessageBox(MessageBoxType type, string info, MsgConfirmDelegate confirmDelegate)
	{
		if(!IsOpen)
			return;

		OnConfirmDelegate = confirmDelegate;

		ShowMessageBox(type, info);
	}

	/// <summary>
	/// Both handlers are stored before the box is shown, so a handler can reopen this box from
	/// inside OnOk or OnCancel only after the fields are cleared.
	/// </summary>
	public void ShowMessageBox(MessageBoxType type, string info, MsgConfirmDelegate confirmDelegate,MsgConfirmDelegate cancelHandle)
	{
		if(!IsOpen)
			return;

		OnConfirmDelegate = confirmDelegate;

		OnCancelHandle = cancelHandle;

		ShowMessageBox(type, info);
	}
	
	public void ShowMessageBox(MessageBoxType type, string info)
	{
		// Returns silently while a force-exit box is up. The overloads above return before
		// storing their handlers in that case.
		if(!IsOpen)
			return;

		// This pairs with TVMouseClose in the Hide methods. Every shown box should be closed
		// through one of them.
		if(MainLogic.instance)
			MainLogic.instance.TVMouseOpen();
			
		m_cType = type;

		IsOpen = true;

		// The whole raw info string, colons and all, is published through this static field.
		UIString._s_cMessage= info;
		
		// For "500:text:place", vInfo[0] is "500", vInfo[1] is "text" and m_cBuyPlace becomes
		// "place". The diamond, gold and preferential cases index vInfo[1], so their info strings
		// need at least two fields or the index throws.
		string[] vInfo = info.Split(':');

		if(vInfo.Length > 2)
		{
			m_cBuyPlace = vInfo[2];
		}
		else
		{
			m_cBuyPlace = null;
		}
		
		switch(type)
		{
		case MessageBoxType.MB_ExitMsgBox:
			DisplayMessageBoxExit();
			break;
			
		case MessageBoxType.MB_InfoMsgBox:
			DisplayMessageBoxInfo();
			break;
		
		case MessageBoxType.MB_ForceExitMsgBox:
			IsOpen = false;
			DisplayMessageBoxInfo();
			break;
		
		// The box still opens when the buy place is missing; the error is only logged, and
		// OnPaySale later gets null.
		case MessageBoxType.MB_RecommendedBuyDiamondBox:

			if(m_cBuyPlace==null)
			{
				Debug.LogError("ShowMessageBox, BuyPlace is null!!!!");
			}

			DisplayMessaheBoxDiamond(vInfo[0],vInfo[1]);

			break;
			
		case	MessageBoxType.MB_RecommendedBuyGoldBox:
			
			if(m_cBuyPlace==null)
			{
				Debug.LogError("ShowMessageBox, BuyPlace is null!!!!");
			}

			// Only the text field is used here, because the gold offers are fixed packs rather
			// than ones matched to an amount.
			DisplayMessaheBoxGold(vInfo[1]);

			break;

		// This passes the whole info string, not a split field, so it must be exactly the integer
		// index.
		case MessageBoxType.Mb_BuyWeaponBox:
			DisplayMessageBoxWeapon(info);
			break;
		case MessageBoxType.MB_ReturnRewardBox:
			DisplayReturnReward();
			break;
		case MessageBoxType.MB_EvritraBox:
			// Here info must be a plain integer index into _saleDataDict, or int.Parse throws
			// FormatException.
			DisplayEvritra (int.Parse (info));
			break;
		case MessageBoxType.MB_BuyGift:
			DisplayBuyGift(int.Parse(info));
			break;
		case MessageBoxType.MB_LuckyRewardBox:
			DisplayLuckyReward();
			break;
		// Here vInfo[0] must parse as an int and vInfo[1] is a weapon id.
		case MessageBoxType.MB_PreferentialBox:
			DisplayPreferentialBox(vInfo[0],vInfo[1]);
			break;
		}
	}
	
	/// <summary>
	/// Hiding goes through the cancel path, so the stored cancel handler fires. For a preferential
	/// box this also gives up the trial weapon.
	/// </summary>
	public void HideMessageBox()
	{
		OnCancel();
	}
	
	/// <summary>
	/// The confirm handler runs after the box is hidden. Types not listed here, such as return
	/// reward, gift and lucky reward, are not hidden by OnOk, so a confirm handler is their only
	/// way to close.
	/// </summary>
	public void OnOk()
	{
		switch(m_cType)
		{
		case MessageBoxType.MB_ExitMsgBox:
			HideMessageBoxExit();
			break;
			
		case MessageBoxType.MB_InfoMsgBox:
			HideMessageBoxInfo();
			break;
			
		case MessageBoxType.MB_RecommendedBuyDiamondBox:
			
			HideMessageBoxInfo();

			break;
			
		case MessageBoxType.MB_RecommendedBuyGoldBox:
			
			HideMessageBoxInfo();
			
			break;
		
		case MessageBoxType.Mb_BuyWeaponBox:
											
			HideMessageBoxInfo();

			break;
		case MessageBoxType.MB_EvritraBox:			
			HideMessageBoxInfo();
			break;
		}
		
		if(OnConfirmDelegate != null)
		{
			OnConfirmDelegate();
		}

		// Both handlers are cleared even if the confirm handler just opened a new box. A handler
		// that opened a box with its own handlers loses them here.
		OnCancelHandle = null;
		OnConfirmDelegate = null;
	}
	
	/// <summary>
	/// Every box type has a hide branch here, unlike OnOk, so cancelling always closes the panel
	/// before the cancel handler runs.
	/// </summary>
	public void OnCancel()
	{
		switch(m_cType)
		{
		case MessageBoxType.MB_ExitMsgBox:
			HideMessageBoxExit();
			break;
			
		case MessageBoxType.MB_InfoMsgBox:
			HideMessageBoxInfo();
			break;
			
		case MessageBoxType.MB_RecommendedBuyDiamondBox:
			
			HideMessageBoxInfo();
			
			break;
			
		case MessageBoxType.MB_RecommendedBuyGoldBox:
			
			HideMessageBoxInfo();
			
			break;
						
		case MessageBoxType.Mb_BuyWeaponBox:
								
			HideMessageBoxInfo();
			
			break;
		case MessageBoxType.MB_ReturnRewardBox:
			HideMessageBoxInfo();
			break;
		case MessageBoxType.MB_EvritraBox:			
			HideMessageBoxInfo();
			break;
		case MessageBoxType.MB_BuyGift:
			HideMessageBoxInfo();
			break;
		case MessageBoxType.MB_LuckyRewardBox:
			HideMessageBoxInfo();
			break;
		case MessageBoxType.MB_PreferentialBox:
			HideMessageBoxInfo();
			// Cancelling the trial-weapon offer tells MainLogic that the weapon is given up, the
			// same as the GiveUpExperienceNewWeapon button.
			MainLogic.instance.GiveUpExperienceNewWeapon ();
			break;
		}
		
		if(OnCancelHandle != null)
		{
			OnCancelHandle();
		}

		OnCancelHandle = null;
		OnConfirmDelegate = null;
	}
	
	/// <summary>
	/// This is also used for force-exit boxes. It does not activate the panel's first child as the
	/// other dialogs do, so that child must already be active.
	/// </summary>
	private void DisplayMessageBoxInfo()
	{
		IsOpenWindow = true;
		
		// Children 0 to 7 are the plain info or exit panel, the recommended-pack panel, the weapon
		// panel, the return-reward panel, the purchase confirmation, the gift pack, the lucky
		// reward and the preferential weapon, in that order.
		transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		m_PlayTween.gameObject.SetActive(true);

		GoldButtonRight.SetActive(false);	
		GoldButtonLeft.SetActive(true);

		// Subtracting the button's own x moves it to x 0 while keeping y and z, which centers the
		// single button.
		GoldButtonLeft.transform.localPosition -= new Vector3(GoldButtonLeft.transform.localPosition.x, 0, 0);
		
		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}
	
	/// <summary>
	/// This is the common close path for every dialog except exit. It is also what sets IsOpen back
	/// to true after a force-exit box.
	/// </summary>
	public void HideMessageBoxInfo()
	{
		IsOpenWindow = false;

		DiamondLeftSprite.SetActive(false);
		
		m_PlayTween.Play(false);

		IsOpen = true;

		if(MainLogic.instance)
				MainLogic.instance.TVMouseClose();
	}
	
	/// <summary>
	/// The exit dialog shows two buttons and leaves IsOpen unchanged.
	/// </summary>
	private void DisplayMessageBoxExit()
	{
		transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);

		IsOpenWindow = true;
		
		m_PlayTween.gameObject.SetActive(true);
		
		GoldButtonRight.SetActive(true);

		GoldButtonLeft.SetActive(true);
		
		// The left button is placed at the mirror of the right button's x, with y reset to 0.
		GoldButtonLeft.transform.localPosition = new Vector3(-GoldButtonRight.transform.localPosition.x, 0, GoldButtonLeft.transform.localPosition.z);
		
		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}

	/// <summary>
	/// Unlike HideMessageBoxInfo, this leaves IsOpen as it is, which matches the exit box never
	/// clearing it.
	/// </summary>
	private void HideMessageBoxExit()
	{
		IsOpenWindow = false;
		
		DiamondLeftSprite.SetActive(false);
		
		m_PlayTween.Play(false);

		if(MainLogic.instance)
				MainLogic.instance.TVMouseClose();
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// buynum is the shortfall amount and buyret is the message text. The dialog offers the pack
	/// suited to buynum next to a bigger pack chosen from that pack's price.
	/// </summary>
	private void DisplayMessaheBoxDiamond(string buynum,string buyret)
	{		
		RecommendedBuyDiamondBox.transform.GetChild(1).gameObject.SetActive(true);
		
		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		
		bool bIsLeft = false;
		
		// Both packs come from DataManager. m1.price must parse as an int for the second lookup.
		SalesData m1 = DataManager.Instance.GetSuitableDiamondSalesData(int.Parse(buynum));
		
		SalesData m2 = DataManager.Instance.GetBigSuitableDiamondSalesData(int.Parse(m1.price),ref bIsLeft);
		
		GameObject RecommendedBuyDiamondBoxButton = transform.GetChild(0).GetChild(1).gameObject;
		
		// When bIsLeft is true, DataManager's bigger pack takes m1's place, so the bigger pack is
		// drawn in child 0.
		if (bIsLeft)
		{
			SalesData temp = m1;
			m1 = m2;
			m2 = temp;
		}
		
		// m_cSailsDataRight is the pack drawn into child 0 and m_cSailsDataLeft the one in child
		// 2. OnPay's BuyButtonLeft branch buys m_cSailsDataRight.
		m_cSailsDataLeft = m2;
		m_cSailsDataRight = m1;
		
		DisplayMessaheBoxDiamond_Diamond(RecommendedBuyDiamondBoxButton.transform.GetChild(0).gameObject,m1);
		
		DisplayMessaheBoxDiamond_Diamond(RecommendedBuyDiamondBoxButton.transform.GetChild(2).gameObject,m2);
		
		// The message text goes five levels deep under the middle child of the recommended panel.
		RecommendedBuyDiamondBoxButton.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = buyret;

		DiamondLeftSprite.SetActive(true);

		m_PlayTween.Play(true);
	}
	
	/// <summary>
	/// This fills one offer card. Child 11 is the price, child 9 the base amount, child 10 the
	/// bonus and child 3 the pack art. Its colors and art depend on whether the card object is
	/// named GoldSpriteLeft.
	/// </summary>
	private void DisplayMessaheBoxDiamond_Diamond(GameObject temp, SalesData m2)
	{
		temp.transform.GetChild(11).GetChild(1).GetComponent<UILabel>().text = "￥" + m2.price + "元";		
		temp.transform.GetChild(9).GetChild(1).GetComponent<UILabel>().text = m2._value; 
		
		temp.transform.GetChild(9).GetChild(0).GetComponent<UISprite>().spriteName = "fish_shop_zuanshi";
		temp.transform.GetChild(9).GetChild(0).GetComponent<UIWidget>().width = 40;
		temp.transform.GetChild(9).GetChild(0).GetComponent<UIWidget>().height = 40;
		
		// The VIP level comes from the player's total diamond recharge. The tiny addend lifts a
		// fraction that float storage leaves just under a whole percent, so the truncation to a
		// percent below does not lose a point.
		m_fRechargeAdd = DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) + 0.000001f;
		
		UI_Mall.Instance.VIPNum = m_fRechargeAdd;
		
		// The bonus is _value times the truncated bonus percent, using integer division. With
		// _value "55", a bonus of 0.2 and _specialValue 10, this gives 10 + 55*20/100 = 10 + 11,
		// and the label shows "21".
		temp.transform.GetChild(10).GetChild(1).GetComponent<UILabel>().text = m2._specialValue + (int.Parse(m2._value) * (int)(m_fRechargeAdd * 100) / 100) + "";		
		temp.transform.GetChild(10).GetChild(0).GetComponent<UISprite>().spriteName = "fish_shop_zuanshi";
		temp.transform.GetChild(10).GetChild(0).GetComponent<UIWidget>().width = 40;
		temp.transform.GetChild(10).GetChild(0).GetComponent<UIWidget>().height = 40;
		
		if (temp.name == "GoldSpriteLeft")
		{
			temp.transform.GetChild(0).GetComponent<UISprite>().color = new Color(0.4745098f, 0.11372549f, 0.5019608f);
			temp.transform.GetChild(2).GetComponent<UISprite>().color = new Color(0.21176471f, 0.015686275f, 0.2f);
			temp.transform.GetChild(3).GetComponent<UISprite>().spriteName = "sale_jewel_a";
		}
		else
		{
			temp.transform.GetChild(0).GetComponent<UISprite>().color = new Color(1f, 0.8117647f, 0f);
			temp.transform.GetChild(2).GetComponent<UISprite>().color = new Color(0.83137256f, 0.54509807f, 0f);
			temp.transform.GetChild(3).GetComponent<UISprite>().spriteName = "sale_jewel_c";
			temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "sale_jewel_d";
			temp.transform.GetChild(3).GetChild(0).GetComponent<UIWidget>().width = temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().GetAtlasSprite().width;
			temp.transform.GetChild(3).GetChild(0).GetComponent<UIWidget>().height = temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().GetAtlasSprite().height;
		}
		
		// The sprite is resized to its atlas size after the sprite name is set, because the size
		// must match the new image.
		temp.transform.GetChild(3).GetComponent<UIWidget>().width = temp.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().width;
		temp.transform.GetChild(3).GetComponent<UIWidget>().height = temp.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().height;

		temp.transform.GetChild(3).localScale = new Vector3(1, 1, 1);
		temp.transform.GetChild(4).GetComponent<UILabel>().text = "一大袋钻石";
	}
	
	/// <summary>
	/// This uses the same panel as the diamond offer, filled with fixed gold packs: the ten-yuan
	/// pack goes in child 0 and the thirty-yuan pack in child 2.
	/// </summary>
	private void DisplayMessaheBoxGold(string buyret)
	{
		RecommendedBuyDiamondBox.transform.GetChild(1).gameObject.SetActive(true);

		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
				
		SalesData m1 = DataManager.Instance.GetRecommendedBuyGoldTenYuan();
		
		SalesData m2 = DataManager.Instance.GetRecommendedBuyGoldThirtyYuan();	

		m_cSailsDataLeft = m2;
		m_cSailsDataRight = m1;

		GameObject temp = transform.GetChild(0).GetChild(1).gameObject;
		
		DisplayMessaheBoxGold_Gold(temp.transform.GetChild(0).gameObject,m1);
		DisplayMessaheBoxGold_Gold(temp.transform.GetChild(2).gameObject,m2);
		
		// The two cards are placed symmetrically at x -130 and 130, at height 30.
		temp.transform.GetChild(0).localPosition = new Vector3(-130, -30 + 60, 0);
		temp.transform.GetChild(2).localPosition = new Vector3(130, -30 + 60, 0);
		
		temp.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = buyret;

		DiamondLeftSprite.SetActive(true);

		m_PlayTween.Play(true);
	}
	
	/// <summary>
	/// This matches the diamond card except for the gold icon and colors, and its pack art is
	/// scaled by 1.4.
	/// </summary>
	private void DisplayMessaheBoxGold_Gold(GameObject temp, SalesData m2)
	{
		temp.transform.GetChild(11).GetChild(1).GetComponent<UILabel>().text = "￥" + m2.price + "元";
		temp.transform.GetChild(9).GetChild(1).GetComponent<UILabel>().text = m2._value;
		
		temp.transform.GetChild(9).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_yub";
		temp.transform.GetChild(9).GetChild(0).GetComponent<UIWidget>().width = 35;
		temp.transform.GetChild(9).GetChild(0).GetComponent<UIWidget>().height = 37;
		
		m_fRechargeAdd = DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) + 0.000001f;
		
		UI_Mall.Instance.VIPNum = m_fRechargeAdd;
		
		// The same integer bonus formula as the diamond card, so _value must be an integer string.
		temp.transform.GetChild(10).GetChild(1).GetComponent<UILabel>().text = m2._specialValue + (int.Parse(m2._value) * (int)(m_fRechargeAdd * 100) / 100) + "";
		temp.transform.GetChild(10).GetChild(0).GetComponent<UISprite>().spriteName = "fish_Set_yub";
		temp.transform.GetChild(10).GetChild(0).GetComponent<UIWidget>().width = 35;
		temp.transform.GetChild(10).GetChild(0).GetComponent<UIWidget>().height = 37;
		
		if (temp.name == "GoldSpriteLeft")
		{
			temp.transform.GetChild(0).GetComponent<UISprite>().color = new Color(0f, 0.39607844f, 0.7882353f);
			temp.transform.GetChild(2).GetComponent<UISprite>().color = new Color(0.06666667f, 0.13333334f, 0.3764706f);
			temp.transform.GetChild(3).GetComponent<UISprite>().spriteName = "sale_gold_a";
		}
		else
		{
			temp.transform.GetChild(0).GetComponent<UISprite>().color = new Color(0.9764706f, 0.23921569f, 0.19607843f);
			temp.transform.GetChild(2).GetComponent<UISprite>().color = new Color(0.7058824f, 0.07450981f, 0.13333334f);
			temp.transform.GetChild(3).GetComponent<UISprite>().spriteName = "sale_gold_c";
			temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "sale_gold_d";
			temp.transform.GetChild(3).GetChild(0).GetComponent<UIWidget>().width = temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().GetAtlasSprite().width;
			temp.transform.GetChild(3).GetChild(0).GetComponent<UIWidget>().height = temp.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().GetAtlasSprite().height;
		}
		
		temp.transform.GetChild(3).GetComponent<UIWidget>().width = temp.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().width;
		temp.transform.GetChild(3).GetComponent<UIWidget>().height = temp.transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().height;

		temp.transform.GetChild(3).localScale = new Vector3(1.4f,1.4f,1);
		temp.transform.GetChild(4).GetComponent<UILabel>().text = "一大袋金币";
	}

	/// <summary>
	/// obj is the clicked button, and only its name is read. Each branch picks the offer, and
	/// UI_Mall.onClickData must be set before OnPaySale runs.
	/// </summary>
	public void OnPay(GameObject obj)
	{
		switch(m_cType)
		{
		case MessageBoxType.MB_RecommendedBuyDiamondBox:
		
			if(obj.name == "BuyButtonLeft")
			{
				UI_Mall.Instance.onClickData = m_cSailsDataRight;
			}
			else
			{
				UI_Mall.Instance.onClickData = m_cSailsDataLeft;
			}	
			
			// With bIsEvritraOrder set, payment goes through a confirmation box first. That box
			// replaces m_cType and resets m_cBuyPlace to null, because its info string has no
			// colons, and it runs OnPaySale from OnOk.
			if(PayManager.Instance.bIsEvritraOrder)
			{
				// The index is later parsed with int.Parse and used in _saleDataDict, so it must be an
				// index into that book.
				instance.ShowMessageBox(MessageBoxType.MB_EvritraBox, UI_Mall.Instance.onClickData.id.ToString(), UI_Mall.Instance.OnPaySale);
			}
			else
			{				
				UI_Mall.Instance.OnPaySale(m_cBuyPlace);				
			}				
			
			break;
			
		case MessageBoxType.MB_RecommendedBuyGoldBox:

			if(obj.name == "BuyButtonLeft")
			{
				UI_Mall.Instance.onClickData = m_cSailsDataRight;
			}
			else
			{
				UI_Mall.Instance.onClickData = m_cSailsDataLeft;
			}
			if(PayManager.Instance.bIsEvritraOrder)
			{
				instance.ShowMessageBox(MessageBoxType.MB_EvritraBox, UI_Mall.Instance.onClickData.id.ToString(), UI_Mall.Instance.OnPaySale);
			}
			else
			{				
				UI_Mall.Instance.OnPaySale(m_cBuyPlace);				
			}	

			break;
			
		// A gift box has one offer, stored in m_cSailsDataLeft by DisplayBuyGift, so the clicked
		// button is ignored.
		case MessageBoxType.MB_BuyGift:
			UI_Mall.Instance.onClickData = m_cSailsDataLeft;
			UI_Mall.Instance.OnPaySale(m_cBuyPlace);
			break;

		// In the lucky-reward dialog BuyButtonLeft buys the five-yuan pack, and any other button
		// buys the fifteen-yuan pack.
		case MessageBoxType.MB_LuckyRewardBox:

			if(obj.name == "BuyButtonLeft")
			{
				UI_Mall.Instance.onClickData = m_cSailsDataRight;
			}
			else
			{
				UI_Mall.Instance.onClickData = m_cSailsDataLeft;
			}
			UI_Mall.Instance.OnPaySale(m_cBuyPlace);
			break;
		}
	}
	
	/// <summary>
	/// str is both the _saleDataDict index and the name of the weapon entry in the mall GUI, which
	/// Button uses later. It must parse as an int.
	/// </summary>
	private void DisplayMessageBoxWeapon(string str)
	{
		RecommendedBuyGoldBox.transform.GetChild(1).gameObject.SetActive(true);

		buyweaponnum = str;

		IsOpenWindow = true;
				
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		
		SalesData m2 = DataManager.Instance._saleDataDict[int.Parse(str)];

		GameObject temp = transform.GetChild(0).GetChild(2).gameObject;

		Transform weaponInfo = temp.transform.GetChild(0).GetChild(0).GetChild(1);

		temp.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = m2.name;
		
		weaponInfo.GetChild(3).GetComponent<UILabel>().text = m2._value;
		weaponInfo.GetChild(3).GetChild(0).GetComponent<UILabel>().text = m2._value;
		
		weaponInfo.GetChild(4).GetComponent<UILabel>().text = m2.description;
		weaponInfo.GetChild(4).GetChild(0).GetComponent<UILabel>().text = m2.description;
		
		weaponInfo.GetChild(5).GetChild(0).GetComponent<UILabel>().text = "租"+m2.rentLength+"小时";
		weaponInfo.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>().text = "租"+m2.rentLength+"小时";
		
		weaponInfo.GetChild(5).GetChild(3).GetComponent<UILabel>().text = "￥" + m2.price + "元";
		weaponInfo.GetChild(5).GetChild(3).GetChild(0).GetComponent<UILabel>().text = "￥" + m2.price + "元";
		
		weaponInfo.GetChild(6).GetChild(4).GetComponent<UILabel>().text = "￥" + m2.buyYellowGold + "元";
		weaponInfo.GetChild(6).GetChild(4).GetChild(0).GetComponent<UILabel>().text = "￥" + m2.buyYellowGold + "元";

		weaponInfo.FindChild("ButtonGreen").gameObject.SetActive(false);
		weaponInfo.FindChild("ButtonYellow").localPosition = new Vector3(0, -95, 0);
		
		bBuyOneWeapon = false;

		UI_SelectCannon.Instance.ShowWeaponTex (m2, weaponInfo.GetChild(2).GetChild(3).gameObject, weaponInfo.GetChild(2).GetChild(4).gameObject);
		
		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}
	
	/// <summary>
	/// Before UI_Mall buys the weapon, its current measure object is pointed at the cannon-panel
	/// entry named by buyweaponnum, so that entry must exist or FindChild returns null.
	/// </summary>
	public void Button(GameObject cWeaponButton)
	{
		UI_Mall.Instance.curMeasureObj = UI_Mall.Instance.cannonPanel.transform.FindChild(buyweaponnum).gameObject;
		
		UI_Mall.Instance.CallBuyWeapon(cWeaponButton, OnBuyWeaponCallback);
	}
	
	/// <summary>
	/// UI_Mall reports the result first. Then, only when iResult is 0, the currency counts are
	/// refreshed and this box is closed through OnCancel, so any cancel handler also fires.
	/// </summary>
	public void OnBuyWeaponCallback(int iResult, float lPrice, string strInfo)
	{
		UI_Mall.Instance.OnPayWeaponResult(iResult, lPrice, strInfo);
		
		if (iResult == 0)
		{
			UI_Main.Instance.RefreshDiamondCount();
			UI_Main.Instance.RefreshGoldCount();
			
			OnCancel();
			UI_SelectCannon.Instance.ChangeWeapon();
			UI_SelectCannon.Instance.CloseWindow();
		}
	}
	
	/// <summary>
	/// This closes any open player-info panel and this box, then opens the gold or jewel mall
	/// according to the last left offer. Other mall types open nothing.
	/// </summary>
	public void GotoMall()
	{
		if (UI_PlayerInfo.Get.bEnter)
		{
			UI_PlayerInfo.Get.Hide();
		}
		
		HideMessageBoxInfo();
		
		switch (m_cSailsDataLeft.mallType)
		{
		case MallType.GOLD:
			UI_Mall.Instance.OnUnlockGoldMsgBoxOk();
			break;
			
		case MallType.JEWEL:
			UI_Mall.Instance.OnUnlockDiamondMsgBoxOk();
			break;
		} 
	}
	
	/// <summary>
	/// This shows the online-gold reward amount. The claim button is enabled only when the network
	/// is reachable; otherwise it is greyed out and its collider is turned off so it cannot be
	/// clicked.
	/// </summary>
	private void DisplayReturnReward()
	{
		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);

		GameObject temp = transform.GetChild(0).GetChild(3).gameObject;
	
		GoldNumLeft.ShowNumber((int)Global.Instance.newPlayer.activityAttribute.GetOnlineGold);

		GameObject ReceiveMsgLabel = temp.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(5).gameObject;
		if (Global.Instance.IsNetworkReachability())
		{
			ReceiveMsgLabel.transform.GetComponent<UIButton>().enabled = true;
			ReceiveMsgLabel.transform.GetComponent<BoxCollider>().enabled = true;
			ReceiveMsgLabel.transform.GetComponent<UIButton>().normalSprite = "flsh_shop_anniuz_h";
			
			ReceiveMsgLabel.transform.GetChild(1).GetComponent<UISprite>().color = new Color( 1.0f, 1.0f, 0.2784314f );
			ReceiveMsgLabel.transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.44313726f, 0.22352941f, 0.12156863f);

		}
		else
		{
			ReceiveMsgLabel.transform.GetComponent<UIButton>().enabled = false;
			ReceiveMsgLabel.transform.GetComponent<BoxCollider>().enabled = false;
			ReceiveMsgLabel.transform.GetComponent<UIButton>().normalSprite = "flsh_shop_anniuz_h11";

			ReceiveMsgLabel.transform.GetChild(1).GetComponent<UISprite>().color = new Color( 0.654902f, 0.654902f, 0.654902f );
			ReceiveMsgLabel.transform.GetChild(2).GetComponent<UILabel>().color = new Color( 0.26666668f, 0.22745098f, 0.21568628f );
			ReceiveMsgLabel.transform.GetChild(2).GetComponent<UILabel>().text = "未联网";
		}

		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}

	/// <summary>
	/// The claim is the confirm handler. This dialog is not hidden in OnOk, so OnGetOnlineReward
	/// closes it itself.
	/// </summary>
	public void ShowReturnWard()
	{
		instance.ShowMessageBox(MessageBoxType.MB_ReturnRewardBox, string.Empty, OnGetOnlineReward);
	}
	
	/// <summary>
	/// This sends the reward request, plays a gold effect at the reward panel's icon, plays a
	/// sound, closes the box and refreshes the gold count. It does not wait for a server reply.
	/// </summary>
	public void OnGetOnlineReward()
	{		
		NetLogic.Instance.GetOnlineReward();
		
		ParticleForUI.instance.UIPlayEffectOnce(
			UIEffectType.UI_GoldDown, 
			transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0).GetChild(0).position, 
			1.0f);

		SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);
		HideMessageBoxInfo();
		
		UI_Main.Instance.RefreshGoldCount();
	}

	/// <summary>
	/// Builds the confirmation text for a _saleDataDict entry. Gift bags list their gold and diamond
	/// contents; other packs list quantity plus gift amount. When the player-info flag is set, the
	/// FirstBuyGetGold and FirstBuyGetDiamond extras are added.
	/// </summary>
	private void DisplayEvritra(int index)
	{
		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		
		GameObject temp = transform.GetChild (0).GetChild (4).gameObject;
		
		SalesData sales = DataManager.Instance._saleDataDict[index];
		
		string explan = null;
		
		string type = null;
		// The mall type picks the currency word and a type tag. The tag decides below which
		// currency the _specialValue gift is added to.
		switch (sales.mallType) {
		case MallType.GOLD:
			explan = "金币";
			type = "Gold"; 
			break;
		case MallType.JEWEL:
			explan = "钻石";
			type = "Diamond";
			break;
		case MallType.GiftBag:
			explan = "礼包";
			break;
		}
		
		// For gift bags the price shown is _value, not price, and buyGold and buyDiamondCount must
		// be integer strings.
		if (explan == "礼包") {
			int gold = int.Parse(sales.buyGold);
			int diamond = int.Parse(sales.buyDiamondCount);
			
			// With the first-login flag set, the configured first-purchase gold and diamonds are
			// added to the pack contents before they are shown.
			if(Global.Instance.newPlayer.isFirstLogin)
			{
				gold += DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold");
				diamond += DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond");
			}

			temp.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "[1A385F]充值[FE0000]" + sales._value + "元[-]获得[FE0000]" + sales.name; 
			temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "[1A385F]1.获得[FE0000]" + gold + "金币[-]   2.获得[FE0000]" + diamond + "钻石";  
			temp.transform.GetChild (0).GetChild (2).GetComponent<UILabel> ().text = "——[1A385F]点击确定，您将获得[FE0000]" + gold + "金币和" + diamond + "钻石[-]，需花费[FE0000]" + sales._value + "元[-]人民币，取消不扣费，确认购买？"; 
		} else {
			temp.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = "[1A385F]充值[FE0000]" + sales.price + "元[-]获得[FE0000]" + sales.name; 
			
			// First-login text for ordinary packs. The first-purchase gift is merged into
			// whichever currency the pack sells.
			if(Global.Instance.newPlayer.isFirstLogin)
			{
				if(sales._specialValue == 0)
				{
					temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "[1A385F]1.获得[FE0000]" + sales._value + explan + "[-]   2.赠送[FE0000]" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold") + "金币和" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond") + "钻石"; 
				}
				else
				{
					if(type == "Gold")
					{
						temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "[1A385F]1.获得[FE0000]" + sales._value + explan + "[-]   2.赠送[FE0000]" + (sales._specialValue + DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold")) + explan + "[-]和[FE0000]" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond") + "钻石"; 
					}
					if(type == "Diamond")
					{
						temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "[1A385F]1.获得[FE0000]" + sales._value + explan + "[-]   2.赠送[FE0000]" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold") + "金币[-]和[FE0000]" + (sales._specialValue + DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond")) + explan; 
					}
				}
				
				if(type == "Gold")
				{
					// The total is _value + _specialValue + FirstBuyGetGold. With _value "100", a
					// special of 20 and a first-buy gold of 50 it shows 170, with the first-buy
					// diamonds listed separately.
					temp.transform.GetChild (0).GetChild (2).GetComponent<UILabel> ().text = "——[1A385F]点击确定，您将获得[FE0000]" + (int.Parse(sales._value) + sales._specialValue + DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold")) + explan + "[-]和[FE0000]" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond") + "钻石[-]，需花费[FE0000]" + sales.price + "元[-]人民币，取消不扣费，确认购买？"; 
				}
				if(type == "Diamond")
				{
					temp.transform.GetChild (0).GetChild (2).GetComponent<UILabel> ().text = "——[1A385F]点击确定，您将获得[FE0000]" + (int.Parse(sales._value) + sales._specialValue + DataManager.Instance.GetGlobalVarInt("FirstBuyGetDiamond")) + explan + "[-]和[FE0000]" + DataManager.Instance.GetGlobalVarInt("FirstBuyGetGold") + "金币[-]，需花费[FE0000]" + sales.price + "元[-]人民币，取消不扣费，确认购买？"; 
				}
				
			}
			else
			{					
				// Without the first-login flag, the gift line appears only when _specialValue is
				// non-zero.
				if(sales._specialValue == 0)
				{
					temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = "[1A385F]获得[FE0000]" + sales._value + explan; 
				}
				else
				{
					temp.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text = 
						"[1A385F]1.获得[FE0000]" + sales._value + explan + "[-]   2.赠送[FE0000]" + sales._specialValue + explan; 
				}
								
				// For _value "300" and _specialValue 30 the confirmation promises 330.
				int oo = int.Parse(sales._value) + sales._specialValue;
				temp.transform.GetChild (0).GetChild (2).GetComponent<UILabel> ().text = 
					"——[1A385F]点击确定，您将获得[FE0000]" + oo + explan + "[-]，需花费[FE0000]" + 
						sales.price + "元[-]人民币，取消不扣费，确认购买？"; 
			}
		}		
		
		DiamondLeftSprite.SetActive (true);
		m_PlayTween.Play (true);
	}

	/// <summary>
	/// giftIndex indexes _saleDataDict. The first item of the pack supplies the icon, weapon type and
	/// description, so the pack must have at least one item.
	/// </summary>
	private void DisplayBuyGift(int giftIndex)
	{
		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);

		GameObject temp = transform.GetChild(0).GetChild(5).gameObject;

		// This is stored as the left offer, which OnPay's MB_BuyGift branch and GotoMall read.
		SalesData m2 = DataManager.Instance._saleDataDict[giftIndex];
		m_cSailsDataLeft = m2;
	
		temp.transform.GetChild(0).GetChild(3).GetComponent<UISprite>().spriteName = m2.subItems[0]._textureName;
		temp.transform.GetChild(0).GetChild(3).GetComponent<UIWidget>().width = temp.transform.GetChild(0).GetChild(3).GetComponent<UISprite>().GetAtlasSprite().width;
		temp.transform.GetChild(0).GetChild(3).GetComponent<UIWidget>().height = temp.transform.GetChild(0).GetChild(3).GetComponent<UISprite>().GetAtlasSprite().height;

		temp.transform.GetChild(0).GetChild(8).GetChild(1).GetComponent<UILabel>().text = m2.buyDiamondCount;
		temp.transform.GetChild(0).GetChild(9).GetChild(1).GetComponent<UILabel>().text = m2.buyGold;

		temp.transform.GetChild(0).GetChild(10).GetChild(1).GetComponent<UILabel>().text = "永久获得￥" + m2._value + "元";
		temp.transform.GetChild(0).GetChild(10).GetChild(1).GetChild(0).GetComponent<UILabel>().text = "永久获得￥" + m2._value + "元";
			
		// _specialValue is shown as the original price, and _value as the permanent-purchase
		// price.
		temp.transform.GetChild(0).GetChild(13).GetComponent<UILabel>().text = "原价￥" + m2._specialValue + "元";

		temp.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = m2.name;
				
		// The first sub-item's weapon type is looked up for its cost, and that cost is passed to
		// UI_Mall.ShowWeaponNumber.
		int type = DataManager.Instance.GetWeaponProp(m2.subItems[0]._typeName).cost;

		UI_Mall.Instance.ShowWeaponNumber(temp.transform.GetChild(0).GetChild(3).GetChild(0).gameObject, type, temp.transform.GetChild(0).GetChild(3).GetChild(1).gameObject);
		temp.transform.GetChild(0).FindChild("miaoshu").GetComponent<UILabel>().text = m2.subItems[0]._value;
		
		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}

	/// <summary>
	/// This opens on the "one" view. CloseLuckyRewardOneWindow switches to the "two" view, which
	/// shows both packs.
	/// </summary>
	private void DisplayLuckyReward()
	{
		IsOpenWindow = true;

		transform.GetChild(0).gameObject.SetActive(true);
		
		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(true);
		transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
		
		GameObject temp = transform.GetChild(0).GetChild(6).gameObject;
		temp.transform.FindChild("one").gameObject.SetActive(true);
		temp.transform.FindChild("two").gameObject.SetActive(false);

		// The five-yuan pack is the right offer and the fifteen-yuan pack the left offer. The
		// "one" view and the right card of the "two" view show the fifteen-yuan pack.
		SalesData m1 = DataManager.Instance.GetRecommendedBuyGoldFiveYuan();
		
		SalesData m2 = DataManager.Instance.GetRecommendedBuyGoldFifteenYuan();
		
		m_cSailsDataLeft = m2;
		m_cSailsDataRight = m1;
		
		temp.transform.FindChild("one").FindChild("GoldSpriteLeft").FindChild("name").GetComponent<UILabel>().text = "提升30%幸运值";
		
		// This reads the bonus for VIP level 0 instead of the player's level, unlike the
		// recommended-pack cards.
		m_fRechargeAdd = DataManager.Instance.GetVipLevelDictFloat("RechargeAdd",0) + 0.000001f;
		
		UI_Mall.Instance.VIPNum = m_fRechargeAdd;
		
		// This shows the full amount, value + bonus + special. With _value "1000", a bonus of 0.1
		// and a special of 0 it shows 100 + 1000 = 1100.
		GoldNumLeft1.ShowNumber((int.Parse(m2._value) * (int)(m_fRechargeAdd * 100) / 100)+int.Parse(m2._value) + m2._specialValue);
		
		temp.transform.FindChild("one").FindChild("GoldSpriteLeft").FindChild("BuyButton").FindChild("HowmuchLabel").GetComponent<UILabel>().text = "￥" + m2.price + "元";
		
		temp.transform.FindChild("two").FindChild("GoldSpriteLeft").FindChild("name").GetComponent<UILabel>().text = "提升5%幸运值";

		GoldNumRight.ShowNumber((int.Parse(m1._value) * (int)(m_fRechargeAdd * 100) / 100) + int.Parse(m1._value) + m1._specialValue);
		
		temp.transform.FindChild("two").FindChild("GoldSpriteLeft").FindChild("BuyButtonLeft").FindChild("HowmuchLabel").GetComponent<UILabel>().text = "￥" + m1.price + "元";
		
		temp.transform.FindChild("two").FindChild("GoldSpriteRight").FindChild("name").GetComponent<UILabel>().text = "提升30%幸运值";

		GoldNumRight1.ShowNumber((int.Parse(m2._value) * (int)(m_fRechargeAdd * 100) / 100) + int.Parse(m2._value) + m2._specialValue);
		
		temp.transform.FindChild("two").FindChild("GoldSpriteRight").FindChild("BuyButtonRight").FindChild("HowmuchLabel").GetComponent<UILabel>().text = "￥" + m2.price + "元";

		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}

	/// <summary>
	/// This only swaps the views and leaves the offers and the box state unchanged.
	/// </summary>
	public void CloseLuckyRewardOneWindow()
	{
		GameObject temp = transform.GetChild(0).GetChild(6).gameObject;
		temp.transform.FindChild("one").gameObject.SetActive(false);
		temp.transform.FindChild("two").gameObject.SetActive(true);
	}

	/// <summary>
	/// rightTexid must parse as an int. The offer is stored as the left sale data, and its id
	/// becomes buyweaponnum for the later payment order.
	/// </summary>
	private void DisplayPreferentialBox(string rightTexid, string weaponId){
		IsOpenWindow = true;
		
		transform.GetChild(0).gameObject.SetActive(true);

		transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
		transform.GetChild(0).GetChild(6).gameObject.SetActive(false);

		transform.GetChild(0).GetChild(7).gameObject.SetActive(true);

		GameObject obj = transform.GetChild(0).GetChild(7).gameObject;
		SalesData weaponsales = DataManager.Instance.GetWeaponAllAttribute (weaponId);
		buyweaponnum = weaponsales.id.ToString();
		m_cSailsDataLeft = weaponsales;

		//显示武器
		obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").GetComponent<UISprite> ().spriteName 
			= weaponsales._textureName;
		obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").GetComponent<UIWidget> ().width 
			= obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").GetComponent<UISprite> ().GetAtlasSprite ().width;
		obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").GetComponent<UIWidget> ().height 
			= obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").GetComponent<UISprite> ().GetAtlasSprite ().height;
		UI_SelectCannon.Instance.ShowWeaponTex (weaponsales, obj.transform.FindChild ("GoldSprite").FindChild ("Weaponsprite").gameObject, obj.transform.FindChild ("GoldSprite").FindChild ("TwoWeaponSprite").gameObject);
		//显示武器文本
		obj.transform.FindChild ("GoldSprite").FindChild ("WeaponName").FindChild("Label").GetComponent<UILabel>().text = weaponsales.name;

		int propnum = int.Parse (rightTexid);
		weaponexperience.ShowNumber (propnum);

		// Both prices come from experience config keys, not from the weapon's SalesData.
		obj.transform.FindChild ("ButtonYellow").FindChild ("Bg").FindChild ("ButtonYellow").FindChild ("OldPrice").GetComponent<UILabel> ().text = "￥" + DataManager.Instance.GetExperienceInt ("FormerlyPrice") + "元";
		obj.transform.FindChild ("ButtonYellow").FindChild ("Bg").FindChild ("ButtonYellow").FindChild ("NowPrice").GetComponent<UILabel> ().text = "￥" + DataManager.Instance.GetExperienceInt ("NowPrice") + "元";

		DiamondLeftSprite.SetActive(true);
		
		m_PlayTween.Play(true);
	}

	/// <summary>
	/// This requests payment of the configured preferential price with an order tag made of "e" and
	/// the weapon id. When PayRequest returns false, an effect plays at the button instead.
	/// </summary>
	public void PreferentialButton(GameObject obj)
	{
		if (!PayManager.Instance.PayRequest(DataManager.Instance.GetExperienceInt("NowPrice"), OnPayPreferentialWeaponResult, "e" + buyweaponnum, "PreferentialBuyWeapon"))
		{
			ParticleForUI.instance.UIPlayEffectOnce(
				UIEffectType.UI_SubmarineLevelUp, 
				obj.transform.position, 
				1.0f);
		}
	}

	/// <summary>
	/// UI_Mall reports the payment result first. Only when iResult is 0 is the trial weapon granted
	/// and the currency counts refreshed, and this box is left open.
	/// </summary>
	public void OnPayPreferentialWeaponResult(int iResult, float price, string strInfo)
	{		
		UI_Mall.Instance.OnPayWeaponResult(iResult, price, strInfo);
		
		if (iResult == 0)
		{			
			MainLogic.instance.GetExperieceWeapon ();
								
			UI_Main.Instance.RefreshDiamondCount();
			UI_Main.Instance.RefreshGoldCount();
		}
	}

	/// <summary>
	/// This gives up the trial weapon directly and closes the box without the cancel path, so no
	/// stored cancel handler runs and OnCancel's give-up call does not run a second time.
	/// </summary>
	public void GiveUpExperienceNewWeapon()
	{
		MainLogic.instance.GiveUpExperienceNewWeapon ();
		HideMessageBoxInfo ();
	}

}
