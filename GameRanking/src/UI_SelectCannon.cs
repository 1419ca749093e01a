/*
 * Builds and runs a cannon picker grid. Init turns each shop entry of weapon type into a tile
 * named by its sale id, and ShowWeaponTex fills in each tile's icon and cost. Each OnOpen repaints
 * the tiles from the player's owned weapons: a hidden lock child marks an owned cannon, and the
 * current weapon gets a highlight. SelectCannon maps a clicked tile back to its shop entry through
 * that name, then either switches weapon at once or opens a buy box. Init must run before OnOpen
 * and SelectCannon, because both find tiles and entries by the names Init assigns.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UI_SelectCannon : UIWindow
{
    /// <summary>
    /// Tile template; Init clones it once for each entry in cannondic.
    /// </summary>
    public GameObject Item;
    public GameObject grid;
    public GameObject background;
    public bool IsChangeWeapon = false;
    /// <summary>
    /// Cached instance, found lazily by the Instance getter on first use.
    /// </summary>
    private static UI_SelectCannon _lkm;
	public string SelectWeaponName;
    public WeaponType SelectWeaponType;
    public string SelectWeaponPrice;
    /// <summary>
    /// Shop entries keyed by sale id; each tile's GameObject name is that id as a string, and
    /// SelectCannon parses it back into this key.
    /// </summary>
    public Dictionary<int,SalesData> cannondic = new Dictionary<int, SalesData>();

    public static UI_SelectCannon Instance
    {
        get
        {
            if (_lkm == (UI_SelectCannon)null)
                _lkm = FindObjectOfType<UI_SelectCannon>();
            return _lkm;
        }
    }

    public void Init()
    {
        cannondic.Clear();
        // Only shop entries of type WEAPON whose weapon type is in the weapon manager's list get a
        // tile, keyed by id. Two entries with the same key throw on Add.
        foreach (SalesData val in DataManager.Instance._saleDataDict.Values)
        {
            if (val.mallType == MallType.WEAPON && WeaponManager.Instance.weaponTypes.Contains(DataManager.Instance.GetWeaponType(val._typeName)))
                cannondic.Add(val.id, val);
        }
        // Scales the background sprite by the row count, six cannons a row: 7 cannons give 2 rows,
        // and 12 cannons give 2.
        background.GetComponent<UISprite>().height *= (cannondic.Count + 5) / 6;
        // With more than two rows, the grid goes back to its origin and the background is set to a
        // fixed height of 600, replacing the row-scaled height set above. For example, 13 cannons
        // give 3 rows.
        if((cannondic.Count + 5) / 6 > 2)
        {
            float adjustPos = (grid.GetComponent<UIGrid>().cellHeight)*(cannondic.Count / 6 / 2);
            grid.transform.localPosition = Vector3.zero;
            background.GetComponent<UISprite>().height =600;
        }

        foreach (KeyValuePair<int,SalesData> item in cannondic)
        {
            // Each clone is parented under the grid and named with its sale id.
            // RefreshSelectCannonView finds tiles by that name, and SelectCannon reads it back as
            // the key.
            GameObject gameObject = Instantiate(Item) as GameObject;
            gameObject.transform.parent = grid.transform;
            gameObject.transform.localPosition = new Vector3(0, 0, -2);
            gameObject.transform.localScale = Vector3.one;
            gameObject.gameObject.SetActive(true);
            gameObject.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = item.Value.name;
            gameObject.name = item.Key.ToString();

            // Child 1 of a tile holds the single-weapon sprite at child 0 and the two-weapon
            // display at child 1; ShowWeaponTex shows one of them.
            ShowWeaponTex(item.Value, gameObject.transform.GetChild(1).GetChild(0).gameObject, gameObject.transform.GetChild(1).GetChild(1).gameObject);
        }
        // Reposition is called after every clone is parented, so the grid lays out the full set at
        // once.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Picks the single or paired layout from the number of names in _typeName. For example, "A-B"
    /// splits into 2 parts and fills both slots of the paired display. An empty name still splits
    /// into one part and takes the single branch.
    /// </summary>
    public void ShowWeaponTex(SalesData data, GameObject spriteObject, GameObject WeaponObject)
    {
        // _typeName holds one weapon name or two names joined by '-'. One name fills the single sprite,
        // and two names fill the paired display instead. Only the first two parts are read.
        string[] weaponAmount = data._typeName.Split('-');
        if (weaponAmount.Length == 1)
        {
            spriteObject.gameObject.SetActive(true);
            WeaponObject.gameObject.SetActive(false);
            // Each widget is sized to the pixel width and height of its atlas sprite, so icons
            // keep their native size.
            spriteObject.GetComponent<UISprite>().spriteName = data._textureName;
            spriteObject.GetComponent<UIWidget>().width = spriteObject.GetComponent<UISprite>().GetAtlasSprite().width;
            spriteObject.GetComponent<UIWidget>().height = spriteObject.GetComponent<UISprite>().GetAtlasSprite().height;

            var prop = DataManager.Instance.GetWeaponProp(data._typeName);
            // The weapon's cost is drawn by UI_Mall.ShowWeaponNumber into the sprite's first two
            // children.
            UI_Mall.Instance.ShowWeaponNumber(spriteObject.transform.GetChild(0).gameObject, prop.cost, spriteObject.transform.GetChild(1).gameObject);
        }
        if (weaponAmount.Length > 1)
        {
            spriteObject.gameObject.SetActive(false);
            WeaponObject.gameObject.SetActive(true);

            var prop1 = DataManager.Instance.GetWeaponProp(weaponAmount[0]);
            string image1 = DataManager.Instance.GetWeaponAllAttribute(weaponAmount[0])._textureName;
            WeaponObject.transform.GetChild(0).GetComponent<UISprite>().spriteName = image1;
            WeaponObject.transform.GetChild(0).GetComponent<UIWidget>().width = WeaponObject.transform.GetChild(0).GetComponent<UISprite>().GetAtlasSprite().width;
            WeaponObject.transform.GetChild(0).GetComponent<UIWidget>().height = WeaponObject.transform.GetChild(0).GetComponent<UISprite>().GetAtlasSprite().height;
            UI_Mall.Instance.ShowWeaponNumber(WeaponObject.transform.GetChild(0).GetChild(0).gameObject, prop1.cost, WeaponObject.transform.GetChild(0).GetChild(1).gameObject);

            var prop2 = DataManager.Instance.GetWeaponProp(weaponAmount[1]);
            string image2 = DataManager.Instance.GetWeaponAllAttribute(weaponAmount[1])._textureName;
            WeaponObject.transform.GetChild(1).GetComponent<UISprite>().spriteName = image2;
            WeaponObject.transform.GetChild(1).GetComponent<UIWidget>().width = WeaponObject.transform.GetChild(1).GetComponent<UISprite>().GetAtlasSprite().width;
            WeaponObject.transform.GetChild(1).GetComponent<UIWidget>().height = WeaponObject.transform.GetChild(1).GetComponent<UISprite>().GetAtlasSprite().height;
            UI_Mall.Instance.ShowWeaponNumber(WeaponObject.transform.GetChild(1).GetChild(0).gameObject, prop2.cost, WeaponObject.transform.GetChild(1).GetChild(1).gameObject);
        }
    }

    /// <summary>
    /// The view is refreshed on every open, so ownership or weapon changes made since the last open
    /// show up.
    /// </summary>
    public override void OnOpen(string param)
    {
        IsChangeWeapon = true;
        UI_Main.Instance.ShowArrowTip(6,false);
        base.OnOpen(param);
        Mask.Instance.gameObject.SetActive(false);
        RefreshSelectCannonView();
    }

    private void RefreshSelectCannonView()
    {
        // First pass: every tile is reset to the locked, unhighlighted look. This clears the
        // highlight from a tile whose weapon is no longer the current one before the owned tiles
        // are repainted below.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Child 4 under child 0 is the lock marker; SelectCannon reads its activeSelf to
            // decide whether the cannon is owned.
            grid.transform.GetChild(i).GetChild(0).GetChild(4).gameObject.SetActive(true);

            grid.transform.GetChild(i).GetChild(0).GetComponent<UISprite>().spriteName = "fish_dapaosj_l";
            grid.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(105 / 255f, 237 / 255f, 254 / 255f);
            grid.transform.GetChild(i).GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(105 / 255f, 237 / 255f, 254 / 255f);
            grid.transform.GetChild(i).GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(203 / 255f, 253 / 255f, 249 / 255f);
            grid.transform.GetChild(i).GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(74 / 255f, 135 / 255f, 167 / 255f);
            grid.transform.GetChild(i).GetComponent<UIButton>().normalSprite = "fish_dapaosj_l";
            grid.transform.GetChild(i).FindChild("ShowWeapon").GetComponent<UISprite>().alpha=0.7f;
        }
        // The keys of the player's weaponListAttirb map are taken as the owned cannons. Each owned one has its
        // lock hidden and its icon at full alpha, and the current weapon gets the highlight sprite
        // and gold colours.
        foreach (WeaponType weaponType in Global.Instance.newPlayer.weaponListAttirb.Keys)
        {
            // Owned types missing from the manager's list are skipped, since Init made no tile for
            // them.
            if (!WeaponManager.Instance.weaponTypes.Contains(weaponType))
                continue;
			string weaponName = DataManager.Instance.GetWeaponName(weaponType);
			var prop = DataManager.Instance.GetWeaponAllAttribute(weaponName);
            // This looks up the tile by the id from the weapon's attribute record and relies on a
            // tile with that name existing.
            grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetChild(4).gameObject.SetActive(false);
            grid.transform.FindChild(prop.id.ToString()).FindChild("ShowWeapon").GetComponent<UISprite>().alpha = 1f;
            if (WeaponManager.Instance.curWeaponType == weaponType)
            {
                grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetComponent<UISprite>().spriteName = "fish_dapaosj_h";
                grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(253 / 255f, 208 / 255f, 29 / 255f);
                grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(253 / 255f, 208 / 255f, 29 / 255f);
                grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(105 / 255f, 49 / 255f, 20 / 255f);
                grid.transform.FindChild(prop.id.ToString()).GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(119 / 255f, 30 / 255f, 0 / 255f);

                grid.transform.FindChild(prop.id.ToString()).GetComponent<UIButton>().normalSprite = "fish_dapaosj_h";
            }
        }
    }
	
	 public void SelectCannon(GameObject itemObject)
    {
		// Switching cannons is allowed only while the current skill type is normal; otherwise a
		// message board is shown and the window closes.
		if(MainLogic.instance.IsCurSkillCurSkllTypeNormal())
		{
			// The name, type and price are stored before either branch; ChangeWeapon later reads
			// SelectWeaponType.
			SelectWeaponName =cannondic[int.Parse( itemObject.name)]._typeName;
			SelectWeaponType = DataManager.Instance.GetWeaponType(SelectWeaponName);
			SelectWeaponPrice = cannondic[int.Parse(itemObject.name)].price;
			// A hidden lock means the cannon is owned, so the weapon is switched directly and the
			// window closes without any purchase.
			if(!itemObject.transform.GetChild(0).GetChild(4).gameObject.activeSelf)
			{   
				ChangeWeapon();
				CloseWindow();
				return;
			}
			// The price string is parsed on every click and compared with the diamond count diamondNum. If
			// diamonds are short the buy-diamonds box opens; otherwise the purchase box opens and
			// is given the tile key.
			if ((int)Global.Instance.newPlayer.diamondNum < int.Parse(SelectWeaponPrice))
			{
				UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, SelectWeaponPrice + ":钻石不足，请购买:SelectWeapon");
			}
			else
			{
				UIMessageBox.instance.ShowMessageBox(MessageBoxType.Mb_BuyWeaponBox, itemObject.name);
			}
		}
		else
		{
			UI_MessageBoard.Instance.ShowMessageBoard("无消耗武器，禁止切炮！", IconType.IT_None, 3.0f,0, true);
			CloseWindow();
		}
    }

    /// <summary>
    /// Lets other code set the pending type without a tile click, so the next ChangeWeapon switches
    /// to it.
    /// </summary>
    public void Changethisweapontype(WeaponType weaponType)
    {
        SelectWeaponType = weaponType;
    }

    public void ChangeWeapon()
    {
        // Switches to whatever SelectWeaponType was last set by SelectCannon or
        // Changethisweapontype.
        WeaponManager.Instance.ChangerCurWeapon(SelectWeaponType);
    }
}
