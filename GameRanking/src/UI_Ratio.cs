/*
 * Builds and refreshes a popup grid of ratio buttons, one for each key of
 * DataManager.Instance.ratioDictExp. Init clones ratioItem once per key and names each clone after
 * its key; RefreshRatioWindow and ChangeRatio find and identify buttons by that name. Each refresh
 * highlights the player's current ratio, shows lock markers, and hides keys outside the current
 * weapon's min–max range. It then sizes and moves the background to fit. ChangeRatio writes the
 * chosen key into the player's current ratio and refreshes the main UI.
 */
using System;
using UnityEngine;

public class UI_Ratio : UIWindow
{
	/// <summary>
	/// Cached on the first read of Instance through a scene search, so later reads skip
	/// FindObjectOfType.
	/// </summary>
	private static UI_Ratio instance;

	public GameObject ratioBg;

	public GameObject ratioItem;

	public UIGrid ratioGrid;

	public static UI_Ratio Instance
	{
		get
		{
			if (UI_Ratio.instance == null)
			{
				UI_Ratio.instance = UnityEngine.Object.FindObjectOfType<UI_Ratio>();
			}
			return UI_Ratio.instance;
		}
	}

	public void Init()
	{
		System.Collections.Generic.Dictionary<int, float> ratioDict = DataManager.Instance.ratioDictExp;
		foreach (int i in ratioDict.Keys)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.ratioItem) as GameObject;
			// The clone's name is the key's decimal text; RefreshRatioWindow looks items up with
			// FindChild(key.ToString()) and ChangeRatio parses it back with int.Parse, so this
			// name must stay exactly the key.
			gameObject.name = i.ToString();
			gameObject.transform.parent = this.ratioGrid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			// Key 5, for example, is labelled "x5"; the "Unlock" child below shows the level that
			// ratio needs.
			gameObject.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = "x" + i;
			gameObject.transform.GetChild(0).FindChild("Unlock").GetChild(0).GetComponent<UILabel>()
				.text = "Lv " + DataManager.Instance.GetRatioUnlockLevel(i);
			gameObject.gameObject.SetActive(true);
		}
	}

	public void ChangeRatio(GameObject ratioObj)
	{
		// Picking the ratio already in use, or any pick while MainLogic reports ratio changes as
		// locked, only closes the window and changes nothing.
		if ((int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio == int.Parse(ratioObj.name) || MainLogic.instance.IsChangeRatioLocked)
		{
			CloseWindow();
			return;
		}
		Global.Instance.newPlayer.weaponRatioAttrib.currentRatio = int.Parse(ratioObj.name);
		UI_Main.Instance.RefreshCurRatio();
		RefreshRatioWindow();
		// The warning message appears only for ratios above 1 and puts the new ratio value into
		// the text twice.
		if ((int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio > 1)
		{
			UI_MessageBoard.Instance.ShowMessageBoard("[FF0000]" + Global.Instance.newPlayer.weaponRatioAttrib.currentRatio + "[-]倍率开启，打鱼的消耗和收益都将放大[FF0000]" + Global.Instance.newPlayer.weaponRatioAttrib.currentRatio + "[-]倍", IconType.IT_None, 3f, 0, true);
		}
		// Runs only when the ratio actually changed, after the main UI and this window have been
		// refreshed.
		MainLogic.instance.ChangeRatioReduceSendTime();
		CloseWindow();
	}

	public override void OnOpen(string param)
	{
		base.OnOpen(param);
		RefreshRatioWindow();
		UI_Main.Instance.ShowArrowTip(9, false);
	}

	private void RefreshRatioWindow()
	{
		// Counts the keys inside the weapon's range seen so far; it decides the lock marker of the
		// first such key and later the background size.
		int num = 0;
		WeaponProp propData = DataManager.Instance.GetWeaponProp(WeaponManager.Instance.curWeaponType);
		System.Collections.Generic.Dictionary<int, float> ratioDict = DataManager.Instance.ratioDictExp;
		foreach (int key in ratioDict.Keys)
		{
			// Relies on Init having created a child named after this key; without it, transform is
			// null here.
			Transform transform = this.ratioGrid.transform.FindChild(key.ToString());
			// Both range bounds are inclusive.
			if (key >= propData.minRatio && key <= propData.maxRatio)
			{
				if (key == (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio)
				{
					transform.GetComponent<UIButton>().normalSprite = "fish_dapaosj_h";
					transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(253f / 255f, 208f / 255f, 29f / 255f);
					transform.GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(253f / 255f, 208f / 255f, 29f / 255f);
					transform.GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(105f / 255f, 49f / 255f, 20f / 255f);
					transform.GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(119f / 255f, 30f / 255f, 0f);
				}
				else
				{
					transform.GetComponent<UIButton>().normalSprite = "fish_dapaosj_l";
					transform.GetChild(0).GetChild(1).GetComponent<UISprite>().color = new Color(105f / 255f, 237f / 255f, 254f / 255f);
					transform.GetChild(0).GetChild(2).GetComponent<UISprite>().color = new Color(105f / 255f, 237f / 255f, 254f / 255f);
					transform.GetChild(0).GetChild(3).GetComponent<UILabel>().color = new Color(203f / 255f, 253f / 255f, 249f / 255f);
					transform.GetChild(0).GetChild(3).GetComponent<UILabel>().effectColor = new Color(74f / 255f, 135f / 255f, 167f / 255f);
				}
				transform.gameObject.SetActive(true);
				// The first in-range key in iteration order always shows as unlocked because num
				// is still 0, even below its unlock level; every later key hides its marker only
				// once the player's level reaches GetRatioUnlockLevel.
				if ((int)Global.Instance.newPlayer.level >= DataManager.Instance.GetRatioUnlockLevel(key) || num == 0)
				{
					transform.GetChild(0).FindChild("Unlock").gameObject.SetActive(false);
				}
				else
				{
					transform.GetChild(0).FindChild("Unlock").gameObject.SetActive(true);
				}
				num++;
			}
			else
			{
				// Out-of-range keys are hidden and not counted in num.
				transform.gameObject.SetActive(false);
			}
		}
		// This holds only when num is a multiple of 3, including 0, so the width is 128 per
		// started group of three. For example, 6 gives width 256 and y -162, 7 gives width 384 and
		// y -99, and 0 gives width 0 and y -288.
		if (num / 3 * 3 >= num)
		{
			this.ratioBg.GetComponent<UIWidget>().width = num / 3 * 128;
			this.ratioBg.transform.parent.localPosition = new Vector3(280f, -225f + 63f * (float)(num / 3 - 1), 0f);
		}
		else
		{
			this.ratioBg.GetComponent<UIWidget>().width = (num / 3 + 1) * 128;
			this.ratioBg.transform.parent.localPosition = new Vector3(280f, -225f + 63f * (float)(num / 3), 0f);
		}
		// Reflows the grid after the set of active items has changed.
		this.ratioGrid.Reposition();
	}
}
