/*
 * Runs the shop window. At start-up it clones one list item per sale record in DataManager's sale
 * dictionary onto the page whose MallType matches, names the item by its sale id, and fills it
 * through fixed child indices. The Refresh* methods find items again by that name, so Init has to
 * run before Refresh, RefreshTheMall or RefreshGift. A purchase starts with PayManager.PayRequest,
 * passing a callback and an order string made of an optional one-letter prefix and the sale id.
 * The callback parses that string back into a sale record and credits gold, diamonds or weapons to
 * Global.Instance.newPlayer in GetOnPayMall. It then refreshes this window's and UI_Main's
 * counters and saves with MainLogic.Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class UI_Mall : UIWindow
{
	//多个商店页面
	public List<MallData> mallDatas = new List<MallData>();

	/// <summary>
	/// Prototype that InitGold clones for every gold sale item. InitDiamond calls InitGold, so
	/// diamond items share this layout and RefreshGold fills both kinds.
	/// </summary>
	public GameObject measureItemToGoldProto;

	/// <summary>
	/// Prototype that InitGiftBag clones for each gift bag sale item.
	/// </summary>
	public GameObject giftProto;

	/// <summary>
	/// Parent of the cannon selection buttons. Each button is named by its weapon's sale id, which
	/// is how RefreshTheMall, RefreshCannonState and BuyGiftBagResult find it.
	/// </summary>
	public GameObject cannonPanel;

	/// <summary>
	/// Page currently shown. It stays null until DisplayMall first runs, and DisplayMall hides this
	/// page's tab and content before it activates the next one.
	/// </summary>
	private MallData curMallData;

	//商城商品类型
	private MallType curMallType;

	public GlobalNumCount diamondLabel;

	public GlobalNumCount goldCountLabel;

	public GameObject curWeaponObj;

	private bool GoldData;

	public GameObject weaponAttibuteProto;

	/// <summary>
	/// Rent button. SelectCannon fills its rent-length and price labels, and HaveWeapon hides it
	/// once a weapon is rented.
	/// </summary>
	public GameObject rentButton;

	/// <summary>
	/// Rent/buy panel. Its children 0, 2 and 4 are hidden and child 5 shown, with the button
	/// disabled, whenever the selected weapon is owned outright (UnlockMode 0).
	/// </summary>
	public GameObject rentCannonPanel;

	/// <summary>
	/// Countdown display for a rented weapon. WeaponTimeoutChecker writes the remaining time into
	/// its first child label once per second.
	/// </summary>
	public GameObject countGameObject;

	public GameObject cannonPriceObj;

	public GameObject weaponAttributeGird;

	/// <summary>
	/// Holds one upgrade row per property key, each named after its key, so SelectCannonAttitube
	/// and GetOnPayWeaponAttribute can find a row with FindChild(key).
	/// </summary>
	public UIGrid grid_dataGrid;

	public GameObject ConversionCodePanel;

	public UIInput uiInput;

	public GameObject secondsToOpen;

	public GameObject measureParticle;

	public GameObject weaponParticle;

	public GameObject btnGoldCountBg;

	public GameObject measure_cur_vip_rate_discount;

	public GameObject secondIcon;

	public UILabel vipDiscountLabel;

	/// <summary>
	/// Recharge bonus rate, set by DisplayFirstBuy and read by GetOnPayMall when gold or diamonds
	/// are credited. It is held as an ObscuredFloat from the anti-cheat library.
	/// </summary>
	public ObscuredFloat VIPNum;

	private static UI_Mall instance;

	/// <summary>
	/// Sale record picked in BuyOther. OnPaySale reads it, so it has to be set before either
	/// OnPaySale overload runs.
	/// </summary>
	public SalesData onClickData;

	/// <summary>
	/// Keeps OnOpen from starting a second WeaponTimeoutChecker. The coroutine sets it true on
	/// start and false when it stops itself.
	/// </summary>
	private bool _weaponTimerStarted_;

	/// <summary>
	/// Remaining rental seconds. GenerateTimer sets it and WeaponTimeoutChecker lowers it by one
	/// each second.
	/// </summary>
	public long weaponLeftTime;

	/// <summary>
	/// Cannon button last passed to SelectCannon. CallBuyWeapon parses its name as the sale id.
	/// Unity does not serialize it, so it only holds a value at runtime.
	/// </summary>
	[NonSerialized]
	public GameObject curMeasureObj;

	/// <summary>
	/// Weapon type name of the selected cannon. SelectCannon sets it, and SelectCannonAttitube,
	/// UpGradeCannonButton and BuyUpGradeCannonButton read it.
	/// </summary>
	private string curWeaponType;

	/// <summary>
	/// Falls back to a scene search when the cached reference is null. Unity's bool conversion also
	/// treats a destroyed object as false, so a destroyed window is looked up again.
	/// </summary>
	public static UI_Mall Instance
	{
		get
		{
			if (!instance)
			{
				instance = FindObjectOfType<UI_Mall>();
			}
			return instance;
		}
	}

	// Use this for initialization
	private void Start()
	{
	}

	//当玩家购买了炮台后，需要重新刷新
	public void RefreshTheMall()
	{
		// For each weapon in MainLogic's list, finds the first sale record whose _typeName equals
		// the weapon's name. It restyles child 4 of that weapon's cannon button. Weapon types
		// missing from WeaponManager.Instance.weaponTypes are skipped, matching the filter
		// InitWeapon uses, so no missing button is searched for.
		for (int i = 0; i < MainLogic.instance.weaponList.Count; i++)
		{
			string name = DataManager.Instance.GetWeaponName(MainLogic.instance.weaponList[i]);
			foreach (KeyValuePair<int, SalesData> saleinfo in DataManager.Instance._saleDataDict)
			{
				if (name == saleinfo.Value._typeName)
				{
					if (!WeaponManager.Instance.weaponTypes.Contains(DataManager.Instance.GetWeaponType(name)))
						continue;

					// After the sprite swap, the widget is resized to the atlas sprite's own width
					// and height so the new image is not stretched to the old size. It is then
					// scaled to 0.8.
					this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = "flsh_Select_suod";
					this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().width = this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width;
					this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().height = this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height;
					this.cannonPanel.transform.FindChild(saleinfo.Value.id.ToString()).transform.GetChild(0).GetChild(4).localScale = new Vector3(0.8f, 0.8f, 0.8f);
					break;
				}
			}
		}
	}

	//初始化
	public void Init()
	{
		// _loadData creates and fills the shop items. _loadUpGradeCannonData creates the upgrade
		// rows that SelectCannon later fills.
		_loadData();

		//强化炮台
		_loadUpGradeCannonData();
	}

	//刷新
	public void Refresh()
	{
		// Uses the same matching as _loadData but only refills items that already exist. Each
		// record goes to the first page whose mallType equals its own. JEWEL records go through
		// RefreshGold because diamond items use the gold layout.
		foreach (KeyValuePair<int, SalesData> saleinfo in DataManager.Instance._saleDataDict)
		{
			for (int i = 0; i < mallDatas.Count; i++)
			{
				if (saleinfo.Value.mallType == mallDatas[i].mallType)
				{
					SalesData data = saleinfo.Value;

					switch (saleinfo.Value.mallType)
					{
						case MallType.NONE:

							break;

						case MallType.WEAPON:

							RefreshWeapon(saleinfo, i);

							break;

						case MallType.GOLD:

							RefreshGold(saleinfo, i);

							break;

						case MallType.JEWEL:

							RefreshGold(saleinfo, i);

							break;

						case MallType.GiftBag:

							RefreshGiftBag(saleinfo, i);

							break;
					}

					// Leaves the page loop after the first matching page, so a sale record is
					// drawn on at most one page even if two pages share a MallType.
					break;
				}
			}
		}

		// Updates this window's own counters and then UI_Main's, so both show the same amounts.
		RefreshGlodDiamontCount();
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();
	}

	public void RefreshGlodDiamontCount()
	{
		this.diamondLabel.ShowNumber(Global.Instance.newPlayer.diamondNum);
		this.goldCountLabel.ShowNumber(Global.Instance.newPlayer.gold);
	}

	private void _loadData()
	{
		// For each sale record, the Init* method clones an item and names it by sale id, then the
		// matching Refresh* method finds that item by name and fills it. NONE records, and records
		// with no page of their type, create nothing.
		foreach (KeyValuePair<int, SalesData> saleinfo in DataManager.Instance._saleDataDict)
		{
			for (int i = 0; i < mallDatas.Count; i++)
			{
				if (saleinfo.Value.mallType == mallDatas[i].mallType)
				{
					SalesData data = saleinfo.Value;

					switch (saleinfo.Value.mallType)
					{
						case MallType.NONE:

							break;
						case MallType.WEAPON:
							InitWeapon(saleinfo, i);
							RefreshWeapon(saleinfo, i);

							break;
						case MallType.GOLD:
							InitGold(saleinfo, i);
							RefreshGold(saleinfo, i);

							break;
						case MallType.JEWEL:
							InitDiamond(saleinfo, i);
							RefreshGold(saleinfo, i);
							break;
						case MallType.GiftBag:
							InitGiftBag(saleinfo, i);
							RefreshGiftBag(saleinfo, i);

							break;
					}

					break;
				}
			}
		}

		RefreshGlodDiamontCount();
	}

	private void InitGold(KeyValuePair<int, SalesData> item, int i)
	{
		// Clones the prototype under the page's itemRoot and names it after the sale key.
		// RefreshGold relies on that name to find the item again.
		GameObject listitem = (GameObject)(Instantiate(measureItemToGoldProto));

		listitem.transform.parent = mallDatas[i].itemRoot;

		listitem.transform.localPosition = Vector3.zero;
		listitem.transform.localScale = Vector3.one;
		listitem.gameObject.SetActive(true);
		listitem.name = item.Key.ToString();

		// The drag scroll view is taken from itemRoot's parent, so a UIScrollView has to sit
		// directly above itemRoot in the page hierarchy.
		listitem.GetComponent<UIDragScrollView>().scrollView = listitem.transform.parent.parent.GetComponent<UIScrollView>();
	}

	private void RefreshGold(KeyValuePair<int, SalesData> item, int i)
	{
		// Finds the item InitGold created under this page. FindChild returns null when no item of
		// that name exists.
		GameObject listitem = mallDatas[i].itemRoot.transform.FindChild(item.Key.ToString()).gameObject;
		SalesData data = item.Value;

		//数量
		listitem.transform.GetChild(2).transform.GetChild(0).GetComponent<UILabel>().text = data.name;

		//标价
		listitem.transform.GetChild(2).transform.GetChild(2).GetComponent<UILabel>().text = "￥" + data.price + "元";

		//钱币icon
		listitem.transform.GetChild(2).transform.GetChild(3).GetComponent<UISprite>().spriteName = data.iconName;
		// Each time a sprite name is set, the widget is resized to that sprite's atlas size. This
		// keeps icons of different sizes at their natural proportions.
		listitem.transform.GetChild(2).transform.GetChild(3).GetComponent<UIWidget>().width = listitem.transform.GetChild(2).transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().width;
		listitem.transform.GetChild(2).transform.GetChild(3).GetComponent<UIWidget>().height = listitem.transform.GetChild(2).transform.GetChild(3).GetComponent<UISprite>().GetAtlasSprite().height;
		// Only gold icons get the extra 1.4 scale. Diamond items keep the prototype's scale.
		if (mallDatas[i].mallType == MallType.GOLD)
		{
			listitem.transform.GetChild(2).transform.GetChild(3).localScale = new Vector3(1.4f, 1.4f, 1f);
		}

		listitem.transform.GetChild(2).transform.GetChild(4).GetComponent<UISprite>().spriteName = data.saleSalesLine;
		listitem.transform.GetChild(2).transform.GetChild(4).GetComponent<UIWidget>().width = listitem.transform.GetChild(2).transform.GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width;
		listitem.transform.GetChild(2).transform.GetChild(4).GetComponent<UIWidget>().height = listitem.transform.GetChild(2).transform.GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height;

		// Child 5 and its discount label are shown only when IsShowSalesLine is set.
		listitem.transform.GetChild(2).transform.GetChild(5).gameObject.SetActive(data.IsShowSalesLine);
		listitem.transform.GetChild(2).transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = data.discount.ToString();

		//首冲标志显示
		listitem.transform.GetChild(2).GetChild(8).GetComponent<UISprite>().spriteName = data.flachIcon;
		listitem.transform.GetChild(2).GetChild(8).GetChild(0).GetComponent<UILabel>().text = data.DiscountPrice.ToString();
		// When the sales-line row is hidden, the first-purchase marker moves up by 15 units.
		if (!data.IsShowSalesLine)
		{
			listitem.transform.GetChild(2).GetChild(8).localPosition += new Vector3(0, 15, 0);
		}

		//赠送
		if (data.remark != " ")
		{
			// A remark other than a single space turns on the bonus tag and switches the item to
			// highlighted sprites and colours. A remark of exactly one space leaves the default
			// look.
			listitem.transform.GetChild(2).GetChild(9).GetChild(0).GetComponent<UILabel>().text = data.remark;
			listitem.transform.GetChild(2).GetChild(9).gameObject.SetActive(true);
			listitem.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);

			listitem.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "flsh_shop_anniuz_h2";
			listitem.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().color = new Color(166f / 255f, 76f / 255f, 44f / 255f);
			listitem.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().effectColor = new Color(167f / 255f, 167f / 255f, 107f / 255f);
			listitem.transform.GetChild(0).GetComponent<UISprite>().spriteName = "flsh_shop_zd_h";
			listitem.transform.GetChild(1).GetComponent<UISprite>().spriteName = "flsh_shop_ddz_hl";
			listitem.transform.GetChild(1).GetChild(2).GetComponent<UISprite>().color = new Color(249f / 255f, 236f / 255f, 132f / 255f);
			listitem.transform.GetChild(1).GetChild(3).GetComponent<UISprite>().spriteName = "flsh_shop_ddz_h2";
			listitem.transform.GetChild(1).GetChild(1).GetComponent<UISprite>().color = new Color(248f / 255f, 251f / 255f, 127f / 255f);
		}
	}

	/// <summary>
	/// Diamond items are built exactly like gold items, from the same prototype.
	/// </summary>
	private void InitDiamond(KeyValuePair<int, SalesData> item, int i)
	{
		InitGold(item, i);
	}

	private void InitGiftBag(KeyValuePair<int, SalesData> item, int i)
	{
		// Gift items always go under the last page in mallDatas, whatever index i is passed.
		GameObject listitem = (GameObject)(Instantiate(giftProto));

		listitem.transform.parent = mallDatas[mallDatas.Count - 1].itemRoot;
		listitem.transform.localPosition = Vector3.zero;
		listitem.transform.localScale = Vector3.one;
		listitem.transform.name = item.Key.ToString();

		//对特定id进行判断
		if (Global.Instance.mPlatformType == ThirdPlatformType.Platform_Lenovo
			|| Global.Instance.mPlatformType == ThirdPlatformType.Platform_Lenovo_offic)
		{
			// On the two platform types tested above, only gift keys 121 to 140 are made visible.
			// Other gift items are still created but stay inactive. On any other platform every
			// gift item is shown.
			if (item.Key >= 121 && item.Key <= 140)
			{
				listitem.SetActive(true);
			}
			else
			{
				listitem.SetActive(false);
			}
		}
		else
		{
			listitem.SetActive(true);
		}
	}

	/// <summary>
	/// Finds the gift item by sale key under the last page. The name, buyGold and remark labels are
	/// rewritten on every call.
	/// </summary>
	private void RefreshGiftBag(KeyValuePair<int, SalesData> item, int i)
	{
		SalesData data = item.Value;

		GameObject listitem = mallDatas[mallDatas.Count - 1].itemRoot.transform.FindChild(item.Key.ToString()).gameObject;

		listitem.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = data.name;

		listitem.transform.GetChild(2).GetChild(2).GetChild(1).GetComponent<UILabel>().text = data.buyGold;
		// Same single-space rule as in RefreshGold: any other remark shows the bonus tag and its
		// marker.
		if (data.remark != " ")
		{
			listitem.transform.GetChild(0).GetChild(5).GetChild(0).GetComponent<UILabel>().text = data.remark;
			listitem.transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
			listitem.transform.GetChild(1).GetChild(8).gameObject.SetActive(true);
		}

		//礼包内每门炮台的显示
		// The cannons are laid out once; a later refresh keeps them where they are.
		if (listitem.transform.GetChild(0).GetChild(2).childCount > 1)
			return;
		// Each sub item clones the template at child 0 of the cannon grid. After the first fill
		// the grid has more than one child, which makes the guard above return early.
		for (int j = 0; j < data.subItems.Count; j++)
		{
			GameObject pistol = (GameObject)Instantiate(listitem.transform.GetChild(0).GetChild(2).GetChild(0).gameObject);
			pistol.transform.parent = listitem.transform.GetChild(0).GetChild(2).transform;
			pistol.transform.localPosition = Vector3.zero;
			pistol.transform.localScale = Vector3.one;

			pistol.transform.GetChild(4).GetComponent<UISprite>().spriteName = data.subItems[j].iconName;
			pistol.transform.GetChild(0).GetComponent<UILabel>().text = data.subItems[j].name;
			pistol.transform.GetChild(1).localPosition += new Vector3(5, 0, 0);

			// The icon's scale is its atlas sprite's width and height times fixed factors, so a
			// larger sprite gets a larger scale. The whole entry is then shrunk to 0.65.
			pistol.transform.GetChild(4).localScale = new Vector3(pistol.transform.GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width * 0.0116279069f,
				pistol.transform.GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height * 0.0091743119f, 1);
			pistol.transform.localScale = new Vector3(0.65f, 0.65f, 1);
			pistol.transform.GetChild(0).GetComponent<UILabel>().fontSize = 35;
			pistol.transform.GetChild(1).GetComponent<UIWidget>().width = pistol.transform.GetChild(1).GetComponent<UISprite>().GetAtlasSprite().width;
			pistol.transform.GetChild(1).GetComponent<UIWidget>().height = pistol.transform.GetChild(1).GetComponent<UISprite>().GetAtlasSprite().height;

			// The last entry hides its child 1, which every earlier entry keeps visible.
			if (data.subItems.Count - 1 == j)
			{
				pistol.transform.GetChild(1).gameObject.SetActive(false);
			}

			// A bag with exactly two sub items shifts the grid and each entry's child 1 to the
			// right, and swaps the bag's child 6 for child 7.
			if (data.subItems.Count == 2)
			{
				pistol.transform.parent.localPosition += new Vector3(5, 0, 0);
				pistol.transform.GetChild(1).localPosition += new Vector3(50, 0, 0);
				listitem.transform.GetChild(1).GetChild(6).gameObject.SetActive(false);
				listitem.transform.GetChild(1).GetChild(7).gameObject.SetActive(true);
			}

			//unique
			if (data._langStr == "vip")
			{
				// Bags whose _langStr is "vip" get red tints and 150-wide grid cells. An
				// all_weapon sub item shows the fixed number 32 through ShowWeaponNumber instead
				// of a weapon cost.
				listitem.transform.GetChild(2).GetChild(0).GetComponent<UISprite>().color = new Color(249f / 255f, 61f / 255f, 50f / 255f);
				listitem.transform.GetChild(2).GetChild(3).GetComponent<UISprite>().color = new Color(180f / 255f, 19f / 255f, 34f / 255f);

				pistol.transform.parent.GetComponent<UIGrid>().cellWidth = 150;

				if (data.subItems[j]._typeName == "all_weapon")
				{
					ShowWeaponNumber(pistol.transform.GetChild(3).gameObject, 32, pistol.transform.GetChild(2).gameObject);
					pistol.transform.GetChild(2).localScale = new Vector3(0.75f, 0.75f, 0);
				}
			}
			//common
			else
			{
				// Other bags look up each sub item's weapon by its _typeName and draw that
				// weapon's cost as digit sprites.
				WeaponProp weaponProperty = DataManager.Instance.GetWeaponProp(data.subItems[j]._typeName);
				ShowWeaponNumber(pistol.transform.GetChild(3).gameObject, weaponProperty.cost, pistol.transform.GetChild(2).gameObject);
			}

			// RMBGift bags hide the normal price area and show their gold and diamond amounts.
			// DiscountPrice becomes the main price, and discount appears after the 原价 label.
			if (data._langStr == "RMBGift")
			{
				listitem.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
				listitem.transform.GetChild(2).GetChild(5).gameObject.SetActive(false);
				listitem.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);
				listitem.transform.GetChild(0).GetChild(7).GetChild(0).GetChild(1).GetComponent<UILabel>().text = data.buyGold;
				listitem.transform.GetChild(0).GetChild(7).GetChild(1).GetChild(1).GetComponent<UILabel>().text = data.buyDiamondCount;
				listitem.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = data.DiscountPrice;
				listitem.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "原价￥";
				listitem.transform.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
				listitem.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UILabel>().text = data.discount + "元";
			}
			if (data.subItems.Count == 1)//如果这个大炮只有1门
			{
				// A single cannon is placed at x 90 at 0.8 scale with its name hidden, and the
				// grid component is disabled.
				pistol.transform.localPosition = new Vector3(90, 0, 0);
				pistol.transform.localScale = new Vector3(0.8f, 0.8f, 1);
				pistol.transform.GetChild(0).gameObject.SetActive(false);
				pistol.transform.parent.GetComponent<UIGrid>().enabled = false;

			}
			// The grid repositions after each added entry, so the layout is current once the last
			// one is in.
			pistol.transform.parent.GetComponent<UIGrid>().Reposition();
			pistol.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Weapons whose type is not in WeaponManager.Instance.weaponTypes get no item. RefreshWeapon
	/// checks the same list and returns early, so it never looks for an item that was not made.
	/// </summary>
	private void InitWeapon(KeyValuePair<int, SalesData> item, int i)
	{
		SalesData data = item.Value;
		if (!WeaponManager.Instance.weaponTypes.Contains(DataManager.Instance.GetWeaponType(data._typeName)))
			return;

		GameObject listitem = (GameObject)(Instantiate(weaponAttibuteProto));
		listitem.transform.parent = mallDatas[i].itemRoot;
		listitem.transform.localPosition = Vector3.zero;
		listitem.transform.localScale = Vector3.one;
		listitem.gameObject.SetActive(true);

		// Named by the record's id. RefreshWeapon and GetOnPayMall look the item up by that id.
		listitem.name = data.id.ToString();
	}

	private void RefreshWeapon(KeyValuePair<int, SalesData> item, int i)
	{
		SalesData data = item.Value;

		if (!WeaponManager.Instance.weaponTypes.Contains(DataManager.Instance.GetWeaponType(data._typeName)))
			return;

		GameObject listitem = mallDatas[i].itemRoot.transform.FindChild(data.id.ToString()).gameObject;

		listitem.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = data.name;

		// UI_SelectCannon draws the weapon's images into children 1 and 2 of the item.
		UI_SelectCannon.Instance.ShowWeaponTex(data, listitem.transform.GetChild(1).gameObject, listitem.transform.GetChild(2).gameObject);
	}

	/// <summary>
	/// 强化属性
	/// </summary>
	private void _loadUpGradeCannonData()
	{
		// Rows are built only from BLAST_CANNON's property keys. SelectCannonAttitube finds rows
		// by the selected weapon's keys, so every weapon's keys need to be among these.
		foreach (KeyValuePair<string, WeaponPropExt02> attibute in DataManager.Instance.weaponPropList["BLAST_CANNON"].propID)
		{
			GameObject go = (GameObject)Instantiate(weaponAttributeGird);
			go.transform.parent = grid_dataGrid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.SetActive(true);

			go.name = attibute.Key;
		}
	}

	public void BuyWeapon(GameObject go)
	{
		// Passing null makes CallBuyWeapon use OnPayWeaponResult as the payment callback.
		CallBuyWeapon(go, null);
	}

	public void CallBuyWeapon(GameObject go, PayResultHandler hdlr)
	{
		// A handler from the caller replaces OnPayWeaponResult when one is given. The sale id
		// comes from the selected cannon's name, and ids outside 41 to 60 do nothing.
		PayResultHandler cbAfterPayResult = new PayResultHandler(OnPayWeaponResult);
		if (hdlr != null)
		{
			cbAfterPayResult = hdlr;
		}

		GameObject obj = curMeasureObj;
		int index = int.Parse(obj.name);

		// The clicked button's name picks the action. ButtonGreen pays price with an "R" order
		// string and ButtonYellow pays buyYellowGold with "W". For example, buying sale 42
		// outright sends "W42", which OnPayWeaponResult splits back into "W" and 42.
		if (index >= 41 && index <= 60)
		{
			WeaponType curType = DataManager.Instance.GetWeaponType(DataManager.Instance._saleDataDict[index]._typeName);
			SalesData data = DataManager.Instance._saleDataDict[index];
			if (go.name == "ButtonGreen")
			{
				// The effect plays as soon as the request is sent, before the payment result is
				// known.
				PayManager.Instance.PayRequest(float.Parse(data.price), cbAfterPayResult, "R" + data.id, "RentWeapon");
				//播效
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, go.transform.position, 1f);
			}
			if (go.name == "ButtonYellow")
			{
				PayManager.Instance.PayRequest(float.Parse(data.buyYellowGold), cbAfterPayResult, "W" + data.id, "BuyWeapon");
				//播效
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, go.transform.position, 1f);
			}
		}
	}

	/// <summary>
	/// Ignores a null sender. The clicked item's name is parsed as a sale id, and its range chooses
	/// the path. Ids 1 to 20 (gold), 21 to 40 (diamonds) and 121 to 140 open a confirmation box
	/// first, with OnPaySale as its callback, when PayManager's platform flag is set.
	/// </summary>
	public void BuyOther(GameObject go)
	{
		if (go == null)
			return;

		int index = int.Parse(go.name);

		//购买金币
		if (index >= 1 && index <= 20)
		{
			onClickData = DataManager.Instance._saleDataDict[index];
			if (PayManager.Instance.isLenovo)
			{
				UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_LenovoBox, onClickData.id.ToString(), OnPaySale);
			}
			else
			{
				OnPaySale();
			}
		}
		//购买钻石
		if (index >= 21 && index <= 40)
		{
			onClickData = DataManager.Instance._saleDataDict[index];
			if (PayManager.Instance.isLenovo)
			{
				UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_LenovoBox, onClickData.id.ToString(), OnPaySale);
			}
			else
			{
				OnPaySale();
			}
		}
		//6炮礼包
		if (index >= 100 && index <= 120)
		{
			onClickData = DataManager.Instance._saleDataDict[index];
			// Bags 100 to 120 skip the confirmation box. They stop here if the price label reads
			// 已拥有, which RefreshGift writes once every cannon in the bag is owned.
			if (go.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text == "已拥有")
				return;

			OnPaySale();
		}
		if (index >= 121 && index <= 140)
		{
			onClickData = DataManager.Instance._saleDataDict[index];
			if (PayManager.Instance.isLenovo)
			{
				UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_LenovoBox, onClickData.id.ToString(), OnPaySale);
			}
			else
			{
				OnPaySale();
			}
		}
	}

	public void OnPaySale()
	{
		OnPaySale(null);
	}

	/// <summary>
	/// msg is both the payment tag and the branch selector, and null becomes the page's default
	/// tag. For gold, "DiscountCard" pays DiscountPrice with a "d" prefix and
	/// "FirstunlockRewardActivity" pays price with "c". Anything else sends the bare id, which
	/// OnPayGoldResult parses whole.
	/// </summary>
	public void OnPaySale(string msg)
	{
		if (onClickData.mallType == MallType.GOLD)
		{
			if (msg == null)
			{
				msg = "GoldMall";
			}
			if (msg == "DiscountCard")
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.DiscountPrice), new PayResultHandler(OnPayDisCountCardResult), "d" + onClickData.id, msg);
			}
			else if (msg == "FirstunlockRewardActivity")
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.price), new PayResultHandler(OnPayFirstunlockRewardResult), "c" + onClickData.id, msg);
			}
			else
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.price), new PayResultHandler(OnPayGoldResult), onClickData.id.ToString(), msg);
			}
		}
		else if (onClickData.mallType == MallType.JEWEL)
		{
			if (msg == null)
			{
				msg = "DiamondMall";
			}
			if (msg == "DiscountCard")
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.DiscountPrice), new PayResultHandler(OnPayDisCountCardResult), "d" + onClickData.id, msg);
			}
			else
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.price), new PayResultHandler(OnPayDiamondResult), onClickData.id.ToString(), msg);
			}
		}
		else if (onClickData.mallType == MallType.GiftBag)
		{
			if (msg == null)
			{
				msg = "GiftMall";
			}

			// Bags 100 to 120 pay whatever their price label shows. The first character is dropped
			// and 元 removed, so "￥30元" becomes "30元", then "30", then 30f. A label that does not
			// parse is logged and no request is sent.
			if (onClickData.id >= 100 && onClickData.id <= 120)
			{
				Transform trans = mallDatas[3].itemRoot.transform.FindChild(onClickData.id.ToString());
				string saleString = trans.GetChild(0).GetChild(0).GetComponent<UILabel>().text.Substring(1);

				float buyPrice = 0;
				try
				{
					buyPrice = float.Parse(saleString.Replace("元", string.Empty));
				}
				catch (Exception e)
				{
					Debug.LogError("Exception BuyGiftBag:" + e);
					return;
				}
				PayManager.Instance.PayRequest(buyPrice,
					new PayResultHandler(OnPayGiftBagResult), onClickData.id.ToString(), msg);
			}

			// Bags 121 to 140 pay DiscountPrice from the sale record rather than from the label.
			if (onClickData.id >= 121 && onClickData.id <= 140)
			{
				PayManager.Instance.PayRequest(float.Parse(onClickData.DiscountPrice),
					new PayResultHandler(OnPayGiftBagResult), onClickData.id.ToString(), msg);
			}
		}
	}

	/// <summary>
	/// 如果是首冲用户，则取消首冲
	/// </summary>
	public void FirstBuy()
	{
		//金币以及钻石购买后把首冲状态改为not_first
		if (Global.Instance.newPlayer.isFirstLogin)
		{
			Global.Instance.newPlayer.isFirstLogin = false;
		}
	}

	/// <summary>
	/// Picks the message in order of precedence. The default is the refund-order hint, replaced by
	/// the offline text when the network is down. Then "cancel" clears it so nothing is shown, even
	/// offline, and "channel_invalid" replaces it with its own text.
	/// </summary>
	private void ShowPayErrorMsg(string errMsg)
	{
		string content = "支付失败,如果已扣款,请点击商城里的补单按钮！";
		if (!Global.Instance.IsNetworkReachability() || NetLogic.Instance.isNetLinkError)
		{
			content = ("网络未连接,支付失败!");
		}
		if (errMsg == "cancel")
		{
			content = null;
		}
		else if (errMsg == "channel_invalid")
		{
			content = ("支付失败，ChannelIdentify值无效！ ");
		}
		if (content != null)
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, content);
		}
	}

	/// <summary>
	/// Callback given to the gold success box. It plays the falling-gold effect at the screen
	/// centre converted to UI space, notifies UI_VIP of the recharge and plays the level-up sound.
	/// </summary>
	private void OnPayGoldOkCallBack()
	{
		ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_GoldDown, MainLogic.instance.PointScreenToUI(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f)), 1f);

		UI_VIP.Instance.OnOtherUIRecharge();

		SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);
	}

	private void OnPayOkCallBack()
	{
		UI_VIP.Instance.OnOtherUIRecharge();
	}

	private void OnPayMonthCardOkCallBack()
	{
		UI_VIP.Instance.OnOtherUIRecharge();
		UI_ContinuousLogin.ins.RefreshUI();
	}

	#region 支付确定回调
	/// <summary>
	/// Only "GoldMall" and "MonthCard" get their own handling. Every other tag, including
	/// WeaponMall, DiamondMall and the discount card tags, shows the plain success text with
	/// OnPayOkCallBack.
	/// </summary>
	public void ShowPayOkMsg(string msg)
	{
		string tiShiText = "购买成功！";

		if (msg == "GoldMall")
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, tiShiText, OnPayGoldOkCallBack);
		}
		else if (msg == "MonthCard")
		{
			tiShiText = ("恭喜您成功购买月卡，连续30天每天可领取" + NetLogic.Instance.iOSMonthGetGold + "金币!");
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, tiShiText, OnPayMonthCardOkCallBack);
		}
		else
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, tiShiText, OnPayOkCallBack);
		}
	}
	#endregion

	#region 支付回调
	/// <summary>
	/// ret 0 means success. msg then holds the order string, whose first character is the R/W
	/// letter and whose rest is the sale id. For example, "R45" leads to GetOnPayMall(sale 45,
	/// "R"). On failure msg is read as an error code.
	/// </summary>
	public void OnPayWeaponResult(int ret, float cost, string msg)
	{
		if (ret == 0)
		{

			SalesData data = DataManager.Instance._saleDataDict[int.Parse(msg.Substring(1))];
			GetOnPayMall(data, msg.Substring(0, 1));
			ShowPayOkMsg("WeaponMall");

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}
	/// <summary>
	/// 属性购买
	/// </summary>
	/// <param name="ret"></param>
	/// <param name="cost"></param>
	/// <param name="msg"></param>
	public void OnPayWeaponAttributeResult(int ret, float cost, string msg)
	{
		// A successful order string is "U" or "Z" plus the weapon's sale id, as built in
		// BuyUpGradeCannonButton. The id leads back to the weapon's type name and from there to
		// its properties.
		if (ret == 0)
		{
			string weaponName = DataManager.Instance._saleDataDict[int.Parse(msg.Substring(1))]._typeName;
			WeaponProp weaponProperty = DataManager.Instance.GetWeaponProp(weaponName);

			GetOnPayWeaponAttribute(weaponProperty, msg);

			ShowPayOkMsg("WeaponMall");

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	/// <summary>
	/// Hides the open message box first, such as the confirmation box BuyOther may have shown. Gold
	/// orders carry the bare sale id, so msg is parsed whole.
	/// </summary>
	public void OnPayGoldResult(int ret, float cost, string msg)
	{
		UIMessageBox.instance.HideMessageBox();

		if (ret == 0)
		{
			SalesData data = DataManager.Instance._saleDataDict[int.Parse(msg)];

			GetOnPayMall(data, string.Empty);

			ShowPayOkMsg("GoldMall");

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	public void OnPayDisCountCardResult(int ret, float cost, string msg)
	{
		if (ret == 0)
		{
			// Discount card orders are looked up in _saleDataDictEx, not in the dictionary the
			// shop items come from. The record's mallType only chooses the success tag.
			SalesData data = DataManager.Instance._saleDataDictEx[int.Parse(msg.Substring(1))];

			GetOnPayMall(data, msg.Substring(0, 1));
			if (data.mallType == MallType.GOLD)
			{
				ShowPayOkMsg("DiscountCardGold");
			}
			else
			{
				ShowPayOkMsg("DiscountCardDiamond");
			}

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	public void OnPayFirstunlockRewardResult(int ret, float cost, string msg)
	{
		UIMessageBox.instance.HideMessageBox();

		if (ret == 0)
		{
			// First-unlock orders carry a one-letter prefix, so the id starts at the second
			// character.
			SalesData data = DataManager.Instance._saleDataDict[int.Parse(msg.Substring(1))];

			GetOnPayMall(data, msg.Substring(0, 1));

			ShowPayOkMsg("FirstunlockRewardActivity");

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	/// <summary>
	/// Same shape as the gold result handler. On success it also refreshes UI_Barrage's and
	/// UI_Boat's diamond displays.
	/// </summary>
	public void OnPayDiamondResult(int ret, float cost, string msg)
	{
		UIMessageBox.instance.HideMessageBox();

		if (ret == 0)
		{
			SalesData data = DataManager.Instance._saleDataDict[int.Parse(msg)];
			GetOnPayMall(data, string.Empty);

			UI_Barrage.Instance.RefreshGoldDiamond();
			UI_Boat.UIInstance.FlashDiamondNum();
			ShowPayOkMsg("DiamondMall");

			MainLogic.instance.WhenPaySendTime(cost);
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	/// <summary>
	/// Credits the bag and recomputes every gift's owned state. It then makes the first sub item's
	/// weapon the current weapon, unless that entry is all_weapon.
	/// </summary>
	public void OnPayGiftBagResult(int ret, float cost, string msg)
	{
		if (ret == 0)
		{
			SalesData data = DataManager.Instance._saleDataDict[int.Parse(msg)];
			GetOnPayMall(data, string.Empty);
			ShowPayOkMsg("GiftMall");
			RefreshGift();
			MainLogic.instance.WhenPaySendTime(cost);

			if (data.subItems[0]._typeName != "all_weapon")
			{
				WeaponManager.Instance.ChangerCurWeapon(DataManager.Instance.GetWeaponType(data.subItems[0]._typeName));
			}
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	/// <summary>
	/// Month cards are credited through NetLogic's request to the server rather than locally, and
	/// the player data is saved afterwards.
	/// </summary>
	public void OnPayMonthCardResult(int ret, float cost, string msg)
	{
		if (ret == 0)
		{
			NetLogic.Instance.SendBuyMonthlyCardRequest();
			ShowPayOkMsg("MonthCard");
			MainLogic.instance.WhenPaySendTime(cost);

			MainLogic.Save();
		}
		else
		{
			ShowPayErrorMsg(msg);
		}
	}

	/// <summary>
	/// postCharacter is the order prefix: "R" rents, "W" or "e" buys outright, and it is empty for
	/// gold, diamond and gift orders. Every path ends with the counter refreshes and
	/// MainLogic.Save.
	/// </summary>
	public void GetOnPayMall(SalesData post, string postCharacter)
	{
		switch (post.mallType)
		{
			// Gold is added in two steps: first _value plus _specialValue, then a VIP bonus of
			// _value × (int)(VIPNum × 100) / 100 with integer division. For example, _value 1000,
			// _specialValue 200 and VIPNum 0.100001 give 1200, then 1000 × 10 / 100 = 100, so 1300
			// in all. Diamonds follow the same formula.
			case MallType.GOLD:
				{
					//金币以及钻石购买后把首冲状态改为not_first
					Global.Instance.newPlayer.gold += int.Parse(post._value) + post._specialValue;

					//购物返利金币增加计算
					Global.Instance.newPlayer.gold += int.Parse(post._value) * (int)(VIPNum * 100) / 100;
					FirstBuy();
					DisplayFirstBuy();
				}
				break;

			case MallType.JEWEL:
				{
					Global.Instance.newPlayer.diamondNum += int.Parse(post._value) + post._specialValue;
					Global.Instance.newPlayer.diamondNum += int.Parse(post._value) * (int)(VIPNum * 100) / 100;
					FirstBuy();
					DisplayFirstBuy();
				}
				break;
			// Gift bags add buyGold and buyDiamondCount, both parsed from strings, then grant
			// their weapons. Ids 100 to 120 go through BuyGiftBagResult and ids 121 to 140 through
			// BuyGiftWeapon. The gift item is looked up under mallDatas[3].
			case MallType.GiftBag:
				{
					Global.Instance.newPlayer.gold += int.Parse(post.buyGold);
					Global.Instance.newPlayer.diamondNum += int.Parse(post.buyDiamondCount);

					GameObject gift = mallDatas[3].itemRoot.transform.FindChild(post.id.ToString()).gameObject;

					//6炮礼包
					if (post.id >= 100 && post.id <= 120)
					{
						BuyGiftBagResult(post.id.ToString(), gift);
					}

					if (post.id >= 121 && post.id <= 140)
					{
						BuyGiftWeapon(post);
					}
				}
				break;
			// The cannon button is looked up under mallDatas[0]. There are four cases. A new
			// weapon that is rented is added in rent mode and gets a countdown. A new weapon that
			// is bought is added with UnlockMode 0 and the panel shows its owned state. An owned
			// weapon that is rented has its UnlockHours raised. An owned weapon that is bought has
			// its UnlockMode set to 0.
			case MallType.WEAPON:
				{
					GameObject gift = mallDatas[0].itemRoot.FindChild(post.id.ToString()).gameObject;

					WeaponType weaponType = DataManager.Instance.GetWeaponType(post._typeName);
					if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
					{
						string tiShiText = string.Empty;
						DateTime dt = System.DateTime.Now;

						if (postCharacter == "R")
						{
							//购买一个新武器，还不拥有
							HaveWeapon(gift, 1);
							// tiShiText is empty, so MallAddWeapon shows no message board here.
							MallAddWeapon(post.rentLength, dt, weaponType, 1, tiShiText);

							CountDown(weaponType);
						}
						else if (postCharacter == "W" || postCharacter == "e")
						{
							//购买一个新武器，还不拥有
							HaveWeapon(gift, 0);
							MallAddWeapon(post.rentLength, dt, weaponType, 0, tiShiText);

							rentButton.gameObject.SetActive(false);

							rentCannonPanel.transform.GetChild(2).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(4).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(0).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(5).gameObject.SetActive(true);

							rentCannonPanel.transform.GetComponent<UIButton>().enabled = false;
						}
					}
					else
					{
						//租借一个已经拥有的武器
						if (postCharacter == "R")
						{
							// UnlockTime is left unchanged. GenerateTimer counts from it, so the
							// added hours extend the current rental.
							WeaponListAttrib temp = Global.Instance.newPlayer.weaponListAttirb[weaponType];
							temp.UnlockHours += post.rentLength;

							CountDown(weaponType);
						}
						else if (postCharacter == "W" || postCharacter == "e")
						{
							//购买一个已经拥有的武器
							Global.Instance.newPlayer.weaponListAttirb[weaponType].UnlockMode = 0;

							//隐藏按钮和租借
							HaveWeapon(gift, 0);
							rentButton.gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(2).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(4).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(0).gameObject.SetActive(false);
							rentCannonPanel.transform.GetChild(5).gameObject.SetActive(true);

							rentCannonPanel.transform.GetComponent<UIButton>().enabled = false;
						}
					}
				}
				break;
		}

		//刷新本层显示
		RefreshGlodDiamontCount();
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();

		//金钱有变化就需要更新
		MainLogic.Save();
	}

	/// <summary>
	/// The prefix picks the property. "U" sets levelExceed to CIR's last index and "Z" sets
	/// levelExceedChannalId to CIRRatio's last index, so a paid upgrade goes straight to the top
	/// level. For example, with 5 CIR levels levelExceed becomes 4.
	/// </summary>
	public void GetOnPayWeaponAttribute(WeaponProp weaponProperty, string msg)
	{
		//得到武器名字
		string weaponName = DataManager.Instance._saleDataDict[int.Parse(msg.Substring(1))]._typeName;
		if (msg.Substring(0, 1) == "U")
		{
			WeaponType curType = DataManager.Instance.GetWeaponType(weaponName);
			Global.Instance.newPlayer.weaponAttribs[curType].levelExceed = weaponProperty.propID["CIR"].Propertys.Count - 1;

			Transform tran = grid_dataGrid.transform.FindChild("CIR");
			RefreshWeaponAttribute(tran, "CIR", weaponProperty);
		}
		else if (msg.Substring(0, 1) == "Z")
		{
			WeaponType curType = DataManager.Instance.GetWeaponType(weaponName);
			Global.Instance.newPlayer.weaponAttribs[curType].levelExceedChannalId = weaponProperty.propID["CIRRatio"].Propertys.Count - 1;

			Transform tran = grid_dataGrid.transform.FindChild("CIRRatio");
			RefreshWeaponAttribute(tran, "CIRRatio", weaponProperty);
		}
	}

	/// <summary>
	///武器属性副作用刷新
	/// </summary>
	/// <param name="go"></param>
	/// <param name="key"></param>
	/// <param name="weaponProperty"></param>
	private void RefreshWeaponAttribute(Transform go, string key, WeaponProp weaponProperty)
	{
		// Subtracting the title's own y sets its local y to 0 and leaves x and z as they were. The
		// rest puts the row into the same top-level layout as SelectCannonAttitube's full-level
		// branch, with both sliders full.
		go.GetChild(0).transform.localPosition -= new Vector3(0, go.GetChild(0).transform.localPosition.y, 0);
		go.GetChild(0).GetComponent<UIAnchor>().GetComponent<UIAnchor>().relativeOffset = Vector2.zero;

		go.GetChild(2).gameObject.SetActive(false);
		go.GetChild(5).gameObject.SetActive(true);
		go.GetChild(3).GetChild(0).transform.localPosition = Vector3.zero;
		go.GetChild(3).GetChild(0).GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;

		go.GetChild(3).GetChild(1).gameObject.SetActive(false);
		go.GetChild(3).GetChild(2).gameObject.SetActive(false);
		go.GetChild(6).gameObject.SetActive(false);
		go.FindChild("YellowButton").gameObject.SetActive(false);
		go.GetChild(4).GetComponent<UISlider>().value = 1f;
		go.GetChild(1).GetComponent<UISlider>().value = 1f;

		//最高级时提示信息
		go.GetChild(3).GetChild(0).GetComponent<UILabel>().text = weaponProperty.propID[key].Propertys[weaponProperty.propID[key].Propertys.Count - 1].propertyBrief;

		//后边加特效
		ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, go.GetChild(0).position, 1f);
		SoundManager.inst.PlaySound(SoundEffect.SE_SubmarineUp_success);
	}

	/// <summary>
	/// Bag "104" is handled one sub item at a time. Any other bag id goes to BuyGiftWeapon. Either
	/// way a success board is shown and gift ownership is recomputed.
	/// </summary>
	private void BuyGiftBagResult(string msg, GameObject go)
	{
		int weaponType = 0;
		// An all_weapon entry grants every shop weapon in WeaponManager's list with that entry's
		// rentLength, starts a countdown for each and marks its cannon button as owned.
		if (msg == "104")
		{
			for (int j = 0; j < DataManager.Instance._saleDataDict[int.Parse(msg)].subItems.Count; j++)
			{

				DateTime dt = System.DateTime.Now;
				if (DataManager.Instance._saleDataDict[int.Parse(msg)].subItems[j]._typeName == "all_weapon")
				{
					SalesData temp = DataManager.Instance._saleDataDict[int.Parse(msg)].subItems[j];

					//添加全部炮台
					foreach (KeyValuePair<int, SalesData> saleinfo in DataManager.Instance._saleDataDict)
					{
						if (saleinfo.Value.mallType == MallType.WEAPON)
						{
							WeaponType curWeaponType = DataManager.Instance.GetWeaponType(saleinfo.Value._typeName);
							if (!WeaponManager.Instance.weaponTypes.Contains(curWeaponType))
								continue;

							string tiShiText = string.Empty;
							MallAddWeapon(temp.rentLength, dt, curWeaponType, 0, tiShiText);
							CountDown(curWeaponType);
							// Converts the weapon type back to its sale id, the name the cannon
							// button carries.
							weaponType = GetLocalPlayerWeaponType(curWeaponType);
							//隐藏按钮和租借
							GameObject go11 = cannonPanel.transform.FindChild(weaponType.ToString()).gameObject;
							HaveWeapon(go11, 0);
						}
					}
				}
				// A boat entry marks the current submarine as unlocked from the shop and hires it
				// for the entry's rentLength.
				if (DataManager.Instance._saleDataDict[int.Parse(msg)].subItems[j]._mainTypeName == "boat")
				{
					SubmarineManager.Instance.GetCurSubmarineAttrib().m_ShopUnlock = true;
					UI_Main.Instance.UnlockSubMAttrib(true);
					UI_Boat.UIInstance.HireSubmarine(DataManager.Instance._saleDataDict[int.Parse(msg)].subItems[j].rentLength);
				}
			}
		}
		else
		{
			BuyGiftWeapon(DataManager.Instance._saleDataDict[int.Parse(msg)]);
		}
		UI_MessageBoard.Instance.ShowMessageBoard("购买成功！", IconType.IT_None, MsgBoardPos.MBP_Middle, MsgBoardBg.MBT_Solid, 2f, 0, true);
		RefreshGift();
	}

	/// <summary>
	/// Adds each sub item's weapon with UnlockMode 0 and the item's rentLength, skipping types
	/// missing from WeaponManager's list. For a weapon already held, MallAddWeapon sets the mode to
	/// 0, so a rented weapon becomes owned.
	/// </summary>
	private void BuyGiftWeapon(SalesData post)
	{
		for (int j = 0; j < post.subItems.Count; j++)
		{
			WeaponType curWeaponType = DataManager.Instance.GetWeaponType(post.subItems[j]._typeName);
			if (!WeaponManager.Instance.weaponTypes.Contains(curWeaponType))
				continue;

			DateTime dt = System.DateTime.Now;
			SalesData temp = post.subItems[j];
			string tiShiText = string.Empty;
			MallAddWeapon(temp.rentLength, dt, curWeaponType, 0, tiShiText);
		}
	}
	#endregion
	/// <summary>
	/// The window always lands on the gold page first, then switches again when arg names another
	/// page.
	/// </summary>
	public override void OnOpen(string arg)
	{
		base.OnOpen(arg);

		ConversionCodePanel.SetActive(false);

		SelectGoldMall();

		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();

		//从UI_Main切换进来时要处理好onclick
		if (arg == "Weapon")
		{
			SelectWeaponMall();
		}
		if (arg == "Diamond")
		{
			SelectJewelMall();
		}
		if (arg == "Gold")
		{
			SelectGoldMall();
		}

		//倒计时
		if (!_weaponTimerStarted_)
		{
			// WeaponTimeoutChecker clears the flag when it stops itself, so a later open starts a
			// new one.
			StartCoroutine(WeaponTimeoutChecker());
		}

		RefreshCannonState();
	}

	public override void OnClose(bool immediate)
	{
		// Resets GoldData before the base class closes the window.
		GoldData = false;

		base.OnClose(immediate);
	}

	/// <summary>
	/// Each of these three reopens the mall at one page through the arg that OnOpen checks.
	/// </summary>
	public void OnUnlockDiamondMsgBoxOk()
	{
		UIManager.instance.OpenWindow(UIViewType.UI_MALL, ("Diamond"));
	}

	public void OnUnlockGoldMsgBoxOk()
	{
		UIManager.instance.OpenWindow(UIViewType.UI_MALL, ("Gold"));
	}

	public void OnUnlockWeaponMsgBoxOk()
	{
		UIManager.instance.OpenWindow(UIViewType.UI_MALL, ("Weapon"));
	}

	//重新排列所有列表
	private void Reposition()
	{
		// Every page's itemRoot needs a UIGrid component, and the upgrade grid is repositioned
		// last.
		for (int i = 0; i < mallDatas.Count; i++)
		{
			mallDatas[i].itemRoot.GetComponent<UIGrid>().Reposition();
		}

		grid_dataGrid.Reposition();
	}

	//选择炮台商城
	public void SelectWeaponMall()
	{
		// Selects the first cannon button, which also sets curMeasureObj for CallBuyWeapon and
		// fills the upgrade rows.
		curMallType = MallType.WEAPON;
		DisplayMall();

		//选中curWeapon对应的coinBox
		SelectCannon(cannonPanel.transform.GetChild(0).gameObject);//位置改变了要重写一下；

		btnGoldCountBg.gameObject.SetActive(false);
		measure_cur_vip_rate_discount.gameObject.SetActive(false);
	}

	public void SelectGoldMall()
	{
		curMallType = MallType.GOLD;

		DisplayMall();
		btnGoldCountBg.gameObject.SetActive(true);
		// On the gold and diamond pages the VIP rate row follows a platform flag. The other pages
		// always hide it.
		measure_cur_vip_rate_discount.gameObject.SetActive(Platform.isShowMeasureVipAddRate);
	}

	public void SelectJewelMall()
	{
		curMallType = MallType.JEWEL;
		DisplayMall();
		btnGoldCountBg.gameObject.SetActive(true);
		measure_cur_vip_rate_discount.gameObject.SetActive(Platform.isShowMeasureVipAddRate);
	}

	public void SelectGiftBag()
	{
		curMallType = MallType.GiftBag;
		DisplayMall();

		//礼包中隐藏小火箭
		secondIcon.transform.parent.GetChild(5).gameObject.SetActive(false);
		btnGoldCountBg.gameObject.SetActive(false);
		measure_cur_vip_rate_discount.gameObject.SetActive(false);
		// Gift ownership is recomputed each time this page opens, as well as after each gift
		// purchase.
		RefreshGift();
	}

	//显示相应的控件
	private void DisplayMall()
	{
		//上一个选项关闭
		if (curMallData != null)
		{
			// Only one page is active at a time. The previous page is hidden before the loop
			// activates the first page of curMallType.
			curMallData.tabButton.SetActive(false);
			curMallData.content.SetActive(false);
		}

		//当前选项打开
		for (int i = 0; i < mallDatas.Count; i++)
		{
			if (curMallType == mallDatas[i].mallType)
			{
				curMallData = mallDatas[i];
				mallDatas[i].tabButton.SetActive(true);
				mallDatas[i].content.SetActive(true);
				// Each newly shown page starts scrolled to the beginning.
				mallDatas[i].scrollBar.value = 0f;

				break;
			}
		}

		RefreshGlodDiamontCount();
		UpdateAllAnchors();
		Reposition();

		//根据条件显示
		DisplayFirstBuy();

		// The countdown is hidden on every page switch. SelectCannon shows it again for a held
		// weapon that is not owned outright.
		countGameObject.gameObject.SetActive(false);
	}

	/// <summary>
	/// 显示首冲
	/// </summary>
	private void DisplayFirstBuy()
	{
		//增加了vip购物后金币或者钻石的反馈

		//是否显示
		if ((int)Global.Instance.newPlayer.rechargeDiamond <= 0)
		{
			// With no recharge yet, the gold and diamond pages show the RechargeAdd rate for the
			// player's VIP level and set VIPNum to that rate plus 0.000001; for example, 0.05
			// gives 0.050001. On other pages VIPNum keeps its last value, and GetOnPayMall uses
			// whatever value it holds.
			if (curMallType == MallType.GOLD || curMallType == MallType.JEWEL)
			{
				vipDiscountLabel.gameObject.SetActive(true);

				vipDiscountLabel.transform.GetChild(0).GetComponent<UILabel>().text = (DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) * 100) + "%";
				VIPNum = (float)DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) + 0.000001f;
			}
			else
			{
				vipDiscountLabel.gameObject.SetActive(false);
			}
		}
		else
		{
			if (curMallType == MallType.GOLD || curMallType == MallType.JEWEL)
			{
				// With some recharge, the label also reads 充值再送. For VIP levels above 0 a
				// fish_vip_<level> badge appears, for example fish_vip_3 at level 3.
				vipDiscountLabel.gameObject.SetActive(true);
				vipDiscountLabel.text = "充值再送";

				vipDiscountLabel.transform.GetChild(0).GetComponent<UILabel>().text = (DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) * 100) + "%";
				VIPNum = (float)DataManager.Instance.GetVipLevelDictFloat("RechargeAdd", DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond)) + 0.000001f;
				int curLevelVip = DataManager.Instance.GetVipLevel((int)Global.Instance.newPlayer.rechargeDiamond);
				if (curLevelVip > 0)
				{
					vipDiscountLabel.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "fish_vip_" + curLevelVip;
					vipDiscountLabel.transform.GetChild(1).gameObject.SetActive(true);
				}
			}
			else
			{
				vipDiscountLabel.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 显示几个单位的图片
	/// </summary>
	/// <param name="temp"></param>
	/// <param name="data"></param>
	public void ShowWeaponNumber(GameObject temp, int data, GameObject parent)
	{
		// Draws data as white_<digit> sprites. One digit goes to temp and two digits go to
		// parent's children 0 and 1. With three or more digits all three stay hidden. For example,
		// 32 sets the children to white_3 and white_2.
		char[] attack = data.ToString().ToCharArray();

		temp.gameObject.SetActive(false);
		parent.transform.GetChild(0).gameObject.SetActive(false);
		parent.transform.GetChild(1).gameObject.SetActive(false);

		if (attack.Length == 1)
		{
			temp.transform.GetComponent<UISprite>().spriteName = "white_" + attack[0].ToString();
			temp.transform.gameObject.SetActive(true);
		}
		if (attack.Length == 2)
		{
			parent.transform.GetChild(0).GetComponent<UISprite>().spriteName = "white_" + attack[0].ToString();
			parent.transform.GetChild(1).GetComponent<UISprite>().spriteName = "white_" + attack[1].ToString();
			parent.transform.GetChild(0).gameObject.SetActive(true);
			parent.transform.GetChild(1).gameObject.SetActive(true);
		}
		// Asks the NGUI grid to lay out the shown digits on its next update.
		parent.transform.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// 购物添加战炮
	/// </summary>
	/// <param name="rentLength"></param>
	/// <param name="dt"></param>
	/// <param name="weaponType"></param>
	/// <param name="isRent"></param>
	/// <param name="msg"></param>
	public void MallAddWeapon(float rentLength, DateTime dt, WeaponType weaponType, int isRent, string msg)
	{
		//增加武器数据
		WeaponListAttrib temp = new WeaponListAttrib();
		// A new record is built from the arguments, but it is stored only when the player does not
		// already hold this weapon type.
		temp.weaponType = weaponType;
		temp.UnlockMode = isRent;
		temp.UnlockTime = dt;
		temp.UnlockHours = rentLength;

		//先刷新这里的显示再提示
		RefreshGlodDiamontCount();
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();

		// A new type is added as built. For a type already held, UnlockMode stays 0 if it was 0
		// and otherwise takes isRent, and its time and hours are left as they were. msg is shown,
		// with ！ appended, only when it is non-empty.
		if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
		{
			Global.Instance.newPlayer.weaponListAttirb.Add(weaponType, temp);
		}
		else
		{
			Global.Instance.newPlayer.weaponListAttirb[weaponType].UnlockMode = (ObscuredInt)((Global.Instance.newPlayer.weaponListAttirb[weaponType].UnlockMode == 0) ? 0 : isRent);
		}

		//移除锁住
		UI_Main.Instance.IsShowCannonLockSprite(weaponType, false);

		//提示
		if (msg != null && msg.Length > 0)
		{
			UI_MessageBoard.Instance.ShowMessageBoard(msg + "！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 2f, 0, true);
		}
	}

	/// <summary>
	/// 得到不经过反作弊系统的战炮类型
	/// </summary>
	/// <param name="category"></param>
	/// <returns></returns>
	private int GetLocalPlayerWeaponType(WeaponType category)
	{
		// Maps a weapon type to its sale id by way of its name. The sale id is the name of the
		// matching cannon button.
		string tf = DataManager.Instance.GetWeaponName(category);

		SalesData data = DataManager.Instance.GetWeaponAllAttribute(tf);
		return data.id;
	}

	public void CountDown(WeaponType weaponType)
	{
		countGameObject.gameObject.SetActive(true);
		GenerateTimer(weaponType);
	}

	private void GenerateTimer(WeaponType weaponType)
	{
		WeaponListAttrib temp = Global.Instance.newPlayer.weaponListAttirb[weaponType];

		// Remaining seconds are UnlockHours × 3600 minus the absolute seconds since UnlockTime.
		// For example, 2 hours rented 30 minutes ago gives 7200 − 1800 = 5400.
		TimeSpan ts = System.DateTime.Now - temp.UnlockTime;
		double seconds = ts.TotalSeconds;
		if (seconds < 0)
		{
			seconds *= -1;
		}

		// The result goes negative once the rental has run out, and WeaponTimeoutChecker treats
		// any value of 0 or less as finished.
		float end = (float)temp.UnlockHours * 60 * 60;
		seconds = end - seconds;

		weaponLeftTime = (long)seconds;
	}

	//武器时间刷新
	private IEnumerator WeaponTimeoutChecker()
	{
		// Ticks once a second. While time is left it counts down and writes the TimeSpan text; for
		// example, 5400 becomes 5399 and shows "01:29:59". Otherwise it hides the countdown but
		// keeps looping.
		_weaponTimerStarted_ = true;
		while (_weaponTimerStarted_)
		{
			if (weaponLeftTime > 0)
			{
				// The coroutine ends only here, when time remains but the window's first child is
				// inactive.
				if (!transform.GetChild(0).gameObject.activeInHierarchy)
				{
					_weaponTimerStarted_ = false;
					yield break;
				}
				weaponLeftTime--;
				string r_time = TimeSpan.FromSeconds(weaponLeftTime).ToString();
				countGameObject.transform.GetChild(0).GetComponent<UILabel>().text = r_time;
			}
			else
			{
				countGameObject.gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(1);
		}
	}

	public void HaveWeapon(GameObject obj, int isRent)
	{
		// A non-zero isRent shows the rented marker on child 4 and hides the rent button. Zero
		// hides the marker and the countdown. RefreshCannonState applies the same marker rule to
		// every held weapon.
		if (isRent != 0)
		{
			obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = "fish_dapaj_xianshi";
			obj.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().width = obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width;
			obj.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().height = obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height;
			obj.transform.GetChild(0).GetChild(4).localScale = Vector3.one;

			rentButton.gameObject.SetActive(false);
		}
		else
		{
			obj.transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
			countGameObject.gameObject.SetActive(false);
		}
	}

	public void RefreshCannonState()
	{
		int temp = 0;
		// Only buttons for held weapons are changed. Buttons for weapons not held keep the marker
		// SelectCannon switches on before it calls this method.
		foreach (KeyValuePair<WeaponType, WeaponListAttrib> have in Global.Instance.newPlayer.weaponListAttirb)
		{
			if (!WeaponManager.Instance.weaponTypes.Contains(have.Key))
				continue;

			temp = GetLocalPlayerWeaponType(have.Key);
			GameObject obj = cannonPanel.transform.FindChild(temp.ToString()).gameObject;
			if (have.Value.UnlockMode != 0)
			{
				obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().spriteName = "fish_dapaj_xianshi";
				obj.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().width = obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().width;
				obj.transform.GetChild(0).GetChild(4).GetComponent<UIWidget>().height = obj.transform.GetChild(0).GetChild(4).GetComponent<UISprite>().GetAtlasSprite().height;
				obj.transform.GetChild(0).GetChild(4).localScale = Vector3.one;
			}
			else
			{
				obj.transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
			}
		}
	}

	/// <summary> 
	/// 播商城的动效
	/// </summary>
	/// <param name="play"></param>
	public void ParticleSpecialEffectPlay(bool play)
	{
		// Toggles the effect object under both currency counters. ServiceButton switches it off
		// while the redeem panel is open.
		goldCountLabel.transform.GetChild(0).GetChild(0).gameObject.SetActive(play);
		diamondLabel.transform.GetChild(0).GetChild(0).gameObject.SetActive(play);
	}

	//选择武器
	//不包括科技树的
	public void SelectCannon(GameObject selectIndex)
	{
		// First resets every sibling button to the unselected look and switches on its child 4
		// marker. Then RefreshCannonState hides or restyles the markers of held weapons, and only
		// then does the chosen button get the selected look. Calling RefreshCannonState before the
		// reset would have its markers overwritten.
		curMeasureObj = selectIndex;//全局

		Transform t = selectIndex.transform.parent;
		//整体去高亮
		for (int i = 0; i < t.transform.childCount; i++)
		{
			t.GetChild(i).GetChild(0).GetChild(4).gameObject.SetActive(true);
			t.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName = "fish_dapaosj_l";
			t.GetChild(i).GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(105f / 255f, 237f / 255f, 254f / 255f);
			t.GetChild(i).GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(105f / 255f, 237f / 255f, 254f / 255f);
			t.GetChild(i).GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(203f / 255f, 253f / 255f, 249f / 255f);
			t.GetChild(i).GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(74f / 255f, 135f / 255f, 167f / 255f);
			t.GetChild(i).GetComponent<UIButton>().normalSprite = "fish_dapaosj_l";
		}

		RefreshCannonState();

		selectIndex.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fish_dapaosj_h";
		selectIndex.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(253f / 255f, 208f / 255f, 29f / 255f);
		selectIndex.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(253f / 255f, 208f / 255f, 29f / 255f);
		selectIndex.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(105f / 255f, 49f / 255f, 20f / 255f);
		selectIndex.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(119f / 255f, 30f / 255f, 0f);
		selectIndex.GetComponent<UIButton>().normalSprite = "fish_dapaosj_h";

		// The button's name is its sale id.
		SalesData data = DataManager.Instance._saleDataDict[int.Parse(selectIndex.name)];

		cannonPriceObj.transform.GetChild(0).GetComponent<UILabel>().text = data.DiscountPrice;
		cannonPriceObj.transform.GetChild(1).GetComponent<UILabel>().text = data.ambitus;
		//判断是否是主武器,如果是主武器这里显示的就不是租借而是一个已拥有不能操作状态
		WeaponType weaponType = DataManager.Instance.GetWeaponType(data._typeName);
		// A weapon held with UnlockMode 0 gets the owned layout and no countdown. Otherwise the
		// rent text and both prices are filled in, and a countdown starts if the weapon is held on
		// rent.
		if (Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType) && Global.Instance.newPlayer.weaponListAttirb[weaponType].UnlockMode == 0)
		{
			rentButton.gameObject.SetActive(false);
			rentCannonPanel.transform.GetChild(2).gameObject.SetActive(false);
			rentCannonPanel.transform.GetChild(4).gameObject.SetActive(false);
			rentCannonPanel.transform.GetChild(0).gameObject.SetActive(false);
			rentCannonPanel.transform.GetChild(5).gameObject.SetActive(true);

			rentCannonPanel.transform.GetComponent<UIButton>().enabled = false;

			countGameObject.gameObject.SetActive(false);
		}
		else
		{
			rentButton.gameObject.SetActive(false);
			rentButton.transform.GetChild(0).GetComponent<UILabel>().text = "租" + data.rentLength + "小时";
			rentButton.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "租" + data.rentLength + "小时";
			//租借价格
			rentButton.transform.GetChild(3).GetComponent<UILabel>().text = "￥" + data.price + "元";
			rentButton.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "￥" + data.price + "元";
			//购买
			rentCannonPanel.transform.GetChild(4).gameObject.SetActive(true);
			//租借
			rentCannonPanel.transform.GetChild(0).gameObject.SetActive(true);
			rentCannonPanel.transform.GetChild(5).gameObject.SetActive(false);

			rentCannonPanel.transform.GetComponent<UIButton>().enabled = true;
			rentCannonPanel.transform.GetChild(4).GetComponent<UILabel>().text = "￥" + data.buyYellowGold + "元";
			rentCannonPanel.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = "￥" + data.buyYellowGold + "元";
			if (Global.Instance.newPlayer.weaponListAttirb.ContainsKey(weaponType))
			{
				CountDown(weaponType);
			}
			else
			{
				countGameObject.gameObject.SetActive(false);
			}
		}

		// Set before SelectCannonAttitube, which reads it to choose the weapon's properties.
		curWeaponType = data._typeName;
		SelectCannonAttitube();
	}

	private void SelectCannonAttitube()
	{
		// Fills each upgrade row of the selected weapon. Level lv comes from levelExceed for CIR,
		// from levelExceedChannalId for CIRRatio, and is 0 for any other key.
		WeaponProp weaponProperty = DataManager.Instance.GetWeaponProp(curWeaponType);
		WeaponType weaponType = DataManager.Instance.GetWeaponType(curWeaponType);
		foreach (KeyValuePair<string, WeaponPropExt02> attibute in weaponProperty.propID)
		{
			Transform go = grid_dataGrid.transform.FindChild(attibute.Key);
			go.GetChild(0).GetComponent<UILabel>().text = attibute.Value._propShowName;

			go.FindChild("YellowButton").GetChild(2).GetComponent<UILabel>().text = "￥" + attibute.Value.buyYellowGold + "元";

			// The current-level slider shows (lv+1)/count and the next-level slider (lv+2)/count
			// capped at 1. For example, lv 1 of 4 levels gives 0.5 and 0.75, and lv 3 gives 1 and
			// 1.
			int lv = 0;
			if (attibute.Value.ID == "CIR")
			{
				lv = Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceed;
			}
			if (attibute.Value.ID == "CIRRatio")
			{
				lv = Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceedChannalId;
			}
			WeaponPropExt02.PropertyValue PropArray = attibute.Value.Propertys[lv];
			float value = (float)(lv + 1) / (float)attibute.Value.Propertys.Count;
			go.GetChild(4).GetComponent<UISlider>().value = value;

			//幅格不能大于1
			value = (float)(lv + 2) / (float)attibute.Value.Propertys.Count;
			go.GetChild(1).GetComponent<UISlider>().value = value > 1 ? 1 : value;

			go.GetChild(2).GetChild(3).GetComponent<UILabel>().text = PropArray.Cost.ToString();
			go.GetChild(3).GetChild(0).GetComponent<UILabel>().text = PropArray.propertyBrief;

			//已满级
			if (lv + 1 >= attibute.Value.Propertys.Count)
			{
				// At the last level the row switches to the centred top-level layout, with no
				// next-level text, odds or buy button.
				go.GetChild(0).transform.localPosition -= new Vector3(0, go.GetChild(0).transform.localPosition.y, 0);
				go.GetChild(0).GetComponent<UIAnchor>().relativeOffset = Vector2.zero;
				go.GetChild(2).gameObject.SetActive(false);
				go.GetChild(5).gameObject.SetActive(true);

				go.GetChild(3).GetChild(0).transform.localPosition = Vector3.zero;
				go.GetChild(3).GetChild(0).GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;

				go.GetChild(3).GetChild(1).gameObject.SetActive(false);
				go.GetChild(3).GetChild(2).gameObject.SetActive(false);
				go.GetChild(6).gameObject.SetActive(false);
				go.FindChild("YellowButton").gameObject.SetActive(false);
			}
			else
			{
				// Below the top level the title moves up 20, the next level's brief is shown, and
				// the upgrade button is gated by player level.
				go.GetChild(0).transform.localPosition = new Vector3(go.GetChild(0).transform.localPosition.x, 20f, 0);
				go.GetChild(0).GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 20f);

				go.GetChild(2).gameObject.SetActive(true);
				go.GetChild(5).gameObject.SetActive(false);
				go.GetChild(3).GetChild(0).transform.localPosition = new Vector3(-80, 0, 0);
				go.GetChild(3).GetChild(0).GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
				go.GetChild(3).GetChild(1).gameObject.SetActive(true);
				go.GetChild(3).GetChild(2).gameObject.SetActive(true);
				go.GetChild(6).gameObject.SetActive(true);
				go.GetChild(3).GetChild(2).GetComponent<UILabel>().text = attibute.Value.Propertys[lv + 1].propertyBrief;

				UpdataLevelUpBtnState(go, attibute.Key, lv, attibute.Value);

				//添加成功概率
				int level = (int)((PropArray.probSuccess + 0.000001) * 100);
				// The shown chance is probSuccess as a whole percent plus 5, unless that would
				// reach 100. For example, 0.6 shows "65%" and 0.97 shows "97%".
				go.GetChild(6).GetComponent<UILabel>().text = "升级成功概率" + ((level + 5 >= 100) ? (level) : level + 5) + "%";

				go.FindChild("YellowButton").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 更新按钮状态
	/// </summary>
	/// <param name="go"></param>
	/// <param name="key"></param>
	/// <param name="lv"></param>
	/// <param name="ratingKey"></param>
	private void UpdataLevelUpBtnState(Transform go, string key, int lv, WeaponPropExt02 ratingKey)
	{
		// The button is enabled when the player's level reaches the level the current entry
		// requires. Otherwise its cost parts are hidden and child 4 shows that level followed by
		// 级解锁.
		bool flag = Global.Instance.newPlayer.level >= ratingKey.Propertys[lv].level;
		go.GetChild(2).GetComponent<UIButton>().isEnabled = flag;
		go.GetChild(2).GetChild(1).gameObject.SetActive(flag);
		go.GetChild(2).GetChild(2).gameObject.SetActive(flag);
		go.GetChild(2).GetChild(3).gameObject.SetActive(flag);
		go.GetChild(2).GetChild(4).gameObject.SetActive(!flag);

		go.GetChild(2).GetChild(4).GetComponent<UILabel>().text = ratingKey.Propertys[lv].level + "级解锁";
	}

	public void UpGradeCannonButton(GameObject go)
	{
		// Upgrade paid in diamonds for the row named go.name. The current level's cost is deducted
		// whether the roll succeeds or fails.
		GameObject obj = curMeasureObj;

		string name = go.name;
		WeaponProp weaponProperty = DataManager.Instance.GetWeaponProp(curWeaponType);
		WeaponType weaponType = DataManager.Instance.GetWeaponType(curWeaponType);

		int lv = 0;
		if (weaponProperty.propID[name].ID == "CIR")
		{
			lv = Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceed;
		}
		if (weaponProperty.propID[name].ID == "CIRRatio")
		{
			lv = Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceedChannalId;
		}

		//判断钻石是否足够
		if (Global.Instance.newPlayer.diamondNum >= weaponProperty.propID[name].Propertys[lv].Cost)
		{
			Global.Instance.newPlayer.diamondNum -= (int)weaponProperty.propID[name].Propertys[lv].Cost;

			// Random.Range with ints returns 1 to 99. The upgrade succeeds when probSuccess × 100
			// is at least the roll, so 0.6 succeeds on rolls 1 to 60.
			int addLv = UnityEngine.Random.Range(1, 100);
			if (weaponProperty.propID[name].Propertys[lv].probSuccess * 100 >= addLv)
			{
				if (weaponProperty.propID[name].ID == "CIR")
				{
					Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceed++;
				}
				if (weaponProperty.propID[name].ID == "CIRRatio")
				{
					Global.Instance.newPlayer.weaponAttribs[weaponType].levelExceedChannalId++;
				}
				SelectCannonAttitube();

				//加特效
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, go.transform.GetChild(0).position, 1.0f);
				UI_MessageBoard.Instance.ShowMessageBoard("属性升级！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 1f, 0, false);

				SoundManager.inst.PlaySound(SoundEffect.SE_SubmarineUp_success);
			}
			else
			{
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUpFailed, go.transform.GetChild(0).position, 1.0f);
				UI_MessageBoard.Instance.ShowMessageBoard("升级失败！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 1f, 0, false);

				SoundManager.inst.PlaySound(SoundEffect.SE_SubmarineUp_failure);
			}
		}
		else
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, weaponProperty.propID[name].Propertys[lv].Cost.ToString() + ":钻石不足，请购买:WeaponMall");
			return;
		}
		// Reached after both a success and a failure. The not-enough-diamonds path returns before
		// this point with the balance untouched.
		RefreshGlodDiamontCount();
		UI_Main.Instance.RefreshDiamondCount();
	}

	public void BuyUpGradeCannonButton(GameObject go)
	{
		// Upgrade paid with real money. CIR sends "U" plus the weapon's sale id and CIRRatio sends
		// "Z" plus the id, both priced at buyYellowGold. OnPayWeaponAttributeResult then raises
		// the property to its top level.
		string name = go.name;

		WeaponProp weaponProperty = DataManager.Instance.GetWeaponProp(curWeaponType);
		int weaponType = DataManager.Instance.GetweaponSaleId(curWeaponType);

		if (weaponProperty.propID[name].ID == "CIR")
		{
			PayManager.Instance.PayRequest(float.Parse(weaponProperty.propID[name].buyYellowGold), new PayResultHandler(OnPayWeaponAttributeResult), "U" + weaponType, "WeaponUpLevel1");
		}
		if (weaponProperty.propID[name].ID == "CIRRatio")
		{
			PayManager.Instance.PayRequest(float.Parse(weaponProperty.propID[name].buyYellowGold), new PayResultHandler(OnPayWeaponAttributeResult), "Z" + weaponType, "WeaponUpLevel2");
		}
	}

	/// <summary>
	/// 截图分享
	/// </summary>
	public void ScreenshotsToShare()
	{
		CloseWindow();
		OpenWindow(UIManager.instance._windows[UIViewType.UI_SCREENSHOTSHARE].gameObject);
	}

	private void RefreshGift()
	{
		// Checks each gift item named 100 to 140 under mallDatas[3] for whether every weapon it
		// contains is owned outright. Each owned weapon adds true. Each missing or rented weapon
		// adds false and its buyYellowGold to buyDiamond.
		int diamoudFor = DataManager.Instance.GetOneYuanDiamondExpense();

		for (int gift = 0; gift < mallDatas[3].itemRoot.childCount; gift++)
		{
			int buyDiamond = 0;
			bool buyState = true;
			List<bool> hsveState = new List<bool>();

			GameObject go = mallDatas[3].itemRoot.transform.GetChild(gift).gameObject;
			//判断是否是礼包
			if (int.Parse(go.name) >= 100 && int.Parse(go.name) <= 140)
			{
				SalesData gift_saleData = DataManager.Instance._saleDataDict[int.Parse(go.name)];

				//判断是不是全武器的礼包
				if (go.name == "104")
				{
					// For bag 104, an all_weapon entry is checked against every shop weapon in
					// WeaponManager's list. Its boat entry adds only to buyDiamond, not to the
					// ownership flags.
					for (int j = 0; j < gift_saleData.subItems.Count; j++)
					{
						//判断是不是全武器的礼包
						if (gift_saleData.subItems[j]._typeName == "all_weapon")
						{
							//遍历商店炮台
							foreach (KeyValuePair<int, SalesData> temp in DataManager.Instance._saleDataDict)
							{
								if (temp.Value.mallType == MallType.WEAPON)
								{
									WeaponType curWeaponType = DataManager.Instance.GetWeaponType(temp.Value._typeName);
									if (!WeaponManager.Instance.weaponTypes.Contains(curWeaponType))
										continue;

									if (Global.Instance.newPlayer.weaponListAttirb.ContainsKey(curWeaponType))
									{
										if (Global.Instance.newPlayer.weaponListAttirb[curWeaponType].UnlockMode != 0)
										{
											buyDiamond += int.Parse(temp.Value.buyYellowGold);
											hsveState.Add(false);
										}
										else
										{
											hsveState.Add(true);
										}
									}
									else
									{
										buyDiamond += int.Parse(temp.Value.buyYellowGold);
										hsveState.Add(false);
									}
								}
							}
						}
						if (gift_saleData.subItems[j]._mainTypeName == "boat")
						{
							buyDiamond += DataManager.Instance.GetSubmarineData(gift_saleData.subItems[j]._typeName).mHireExpense;
						}
					}
				}
				else
				{
					// Other bags check each sub item's weapon directly, without the WeaponManager
					// filter.
					for (int j = 0; j < gift_saleData.subItems.Count; j++)
					{
						WeaponType curWeaponType = DataManager.Instance.GetWeaponType(gift_saleData.subItems[j]._typeName);
						//如果拥有了这个武器
						if (Global.Instance.newPlayer.weaponListAttirb.ContainsKey(curWeaponType))
						{
							if (Global.Instance.newPlayer.weaponListAttirb[curWeaponType].UnlockMode != 0)
							{
								int buyOneCannon = int.Parse(DataManager.Instance.GetWeaponAllAttribute(gift_saleData.subItems[j]._typeName).buyYellowGold);
								buyDiamond += buyOneCannon;
								hsveState.Add(false);
							}
							else
							{
								hsveState.Add(true);
							}
						}
						else
						{
							int buyOneCannon = int.Parse(DataManager.Instance.GetWeaponAllAttribute(gift_saleData.subItems[j]._typeName).buyYellowGold);
							buyDiamond += buyOneCannon;
							hsveState.Add(false);
						}
					}
				}


				// buyState is the AND of all flags, so a bag with no flags counts as owned.
				for (int k = 0; k < hsveState.Count; k++)
				{
					buyState = hsveState[k] && buyState;
				}

				if (int.Parse(go.name) >= 100 && int.Parse(go.name) <= 120)
				{
					go.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UILabel>().text = gift_saleData.discount + "元";
				}
				if (int.Parse(go.name) >= 121 && int.Parse(go.name) <= 140)
				{
					go.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UILabel>().text = gift_saleData.discount + "元";
				}

				// Owned bags show the 已拥有 label and get a disabled button. The others show "￥" +
				// DiscountPrice + "元", which OnPaySale parses for bags 100 to 120.
				go.transform.GetChild(1).GetChild(9).gameObject.SetActive(!buyState);

				//是否已经买断
				go.transform.GetChild(0).GetChild(6).gameObject.SetActive(buyState);
				go.transform.GetChild(0).GetChild(1).gameObject.SetActive(!buyState);
				if (buyState)
				{
					go.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "已拥有";
					go.transform.GetComponent<UIButton>().enabled = false;
				}
				else
				{
					if (int.Parse(go.name) >= 100 && int.Parse(go.name) <= 140)
					{
						go.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "￥" + gift_saleData.DiscountPrice + "元";
					}
				}
			}
		}
	}

	#region 服务器代码
	//兑换码界面
	public void ServiceButton()
	{
		// Switching off the counter effects keeps them from showing over the redeem panel until it
		// is closed.
		ConversionCodePanel.SetActive(true);

		//先关闭全部动效
		ParticleSpecialEffectPlay(false);
	}

	//关闭奖励界面
	public void CloseConversionCodeWindow()
	{
		ConversionCodePanel.SetActive(false);

		//全部动效再打开
		ParticleSpecialEffectPlay(true);
		// Clears the typed code so the next open starts empty.
		uiInput.value = String.Empty;
	}

	public void GetReward()
	{
		// Sends the typed code, and NetLogic reports the outcome through ExchangeSucceed.
		NetLogic.Instance.SendGetGiftBagData(uiInput.value, new NetLogic.GiftBagCalllBack(ExchangeSucceed));
	}

	/// <summary>
	/// 兑换成功后的回调函数
	/// </summary>
	public void ExchangeSucceed(bool isSuccess, string message)
	{
		// On success the message is split on spaces into name:value entries. Entries without a
		// colon are skipped and unknown names are ignored. For example, "Gold:500 Diamond:20" adds
		// 500 gold and 20 diamonds.
		if (isSuccess == true)
		{
			string[] messageDate = message.Split(' ');
			foreach (string temp in messageDate)
			{
				string[] str = temp.Split(':');
				if (str.Length > 1)
				{
					int giftNumber = 0;
					WeaponType curType;
					int isRent;
					float rentLength;

					// Each known name credits its own counter or grant and then shows a message
					// board for it.
					switch (str[0])
					{
						case "Gold":
							//兑换金币
							giftNumber = int.Parse(str[1]);
							Global.Instance.newPlayer.gold += giftNumber;
							UI_Main.Instance.RefreshGoldCount();
							goldCountLabel.ShowNumber(Global.Instance.newPlayer.gold);
							UI_MessageBoard.Instance.ShowMessageBoard("兑换获得", IconType.IT_Gold, 2.0f, giftNumber, true);
							break;

						case "Diamond":
							//兑换钻石
							giftNumber = int.Parse(str[1]);
							Global.Instance.newPlayer.diamondNum += giftNumber;
							UI_Main.Instance.RefreshDiamondCount();
							RefreshGlodDiamontCount();
							UI_MessageBoard.Instance.ShowMessageBoard("兑换获得", IconType.IT_Diamond, 2.0f, giftNumber, true);
							break;

						case "weapon":
							// Weapon entries are type:hours. 0 hours grants the weapon outright
							// and any other value grants a rental of that length. A weapon already
							// held gets the hours added to its UnlockHours instead.
							curType = DataManager.Instance.GetWeaponType(str[1]);
							if (WeaponManager.Instance.weaponTypes.Contains(curType))
							{
								// A type outside WeaponManager's list, or an entry without an
								// hours field, grants nothing but still shows the message below.
								if (str.Length > 2)
								{
									if (!Global.Instance.newPlayer.weaponListAttirb.ContainsKey(curType))
									{
										isRent = float.Parse(str[2]) == 0 ? 0 : 1;
										MallAddWeapon(float.Parse(str[2]), System.DateTime.Now, curType, isRent, string.Empty);
									}
									else
									{
										WeaponListAttrib attrib = Global.Instance.newPlayer.weaponListAttirb[curType];
										attrib.UnlockHours += float.Parse(str[2]);
									}
								}
							}

							UI_MessageBoard.Instance.ShowMessageBoard("兑换获得" + DataManager.Instance.GetWeaponAllAttribute(str[1]).name, IconType.IT_None, 2.0f, 0, true);
							break;

						case "submarine":
							// Submarine hours are granted only when the current submarine is
							// already unlocked from the shop.
							if (SubmarineManager.Instance.GetCurSubmarineAttrib().m_ShopUnlock)
							{
								UI_Main.Instance.UnlockSubMAttrib(true);
								rentLength = float.Parse(str[1]);
								UI_Boat.UIInstance.HireSubmarine(rentLength);
								UI_MessageBoard.Instance.ShowMessageBoard("兑换获得潜艇" + str[1] + "小时", IconType.IT_None, 2.0f, 0, true);
							}
							break;

						// Speed-up and charge-cannon entries add to the player's daily skill
						// counts and refresh the matching UI_Main skill buttons.
						case "AddFireSpeed":
							//增加加速技能
							giftNumber = int.Parse(str[1]);
							Global.Instance.newPlayer.dayFirstShootCount += giftNumber;
							UI_Main.Instance.skillAddSpeed.Refresh();
							UI_MessageBoard.Instance.ShowMessageBoard("兑换获得" + str[1] + "次加速技能", IconType.IT_None, 2.0f, 0, true);
							break;

						case "AddChongFengEx":
							//冲锋炮
							giftNumber = int.Parse(str[1]);
							Global.Instance.newPlayer.dayCanFirstShootCount += giftNumber;
							UI_Main.Instance.skillChongFeng.Refresh();
							UI_MessageBoard.Instance.ShowMessageBoard("兑换获得" + str[1] + "次超级炮技能", IconType.IT_None, 2.0f, 0, true);
							break;
					}
				}
				else
				{
					continue;
				}
			}
		}
		// The redeem panel closes whether or not the exchange succeeded.
		CloseConversionCodeWindow();
	}

	/// <summary>
	/// 单笔订单补单
	/// </summary>
	public void SingleSupplementBUtton()
	{
		// Asks NetLogic to resend orders that were charged but not credited.
		NetLogic.Instance.SendGetBackOrderRequest();
	}

	/// <summary>
	/// 连续登录功能按钮
	/// </summary>
	public void OpenContinuousLoginWindow()
	{
		UIManager.instance.OpenWindow(UIViewType.UI_CONTINUOSLOGIN);
	}
	/// <summary>
	/// 历史订单查看
	/// </summary>
	public void ShowOrderList()
	{
		Platform.Instance.CallShowOrderList();
	}
	#endregion
}
