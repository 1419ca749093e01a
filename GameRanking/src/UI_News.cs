/*
 * Shows timed notice panels for fish book entries, pieces, magic cards, weapons and VIP levels.
 * Each Show method fills its panel, plays its UIPlayTween and starts a matching Hide coroutine.
 * That coroutine hides the panel after the delay, sets the tween's loop flag and, for most kinds,
 * calls UI_Main for a follow-up such as a reward button, red point or arrow tip. Panels are
 * separate, so different kinds can overlap. Repeating one kind reuses its panel and fields, and
 * the later call's values are the ones its coroutines read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UI_News : MonoBehaviour 
{
	public float ShowTime;
	
	
	public GameObject FishBookInform;
	public GameObject FishBook;
	private string fishType;
	
	
	public GameObject PiecesInform;
	
	
	public GameObject MagicCardInform;
	public GameObject MagicSprite;
	public GameObject RatioNum;
	public GameObject EScrollArrow;
	public GameObject WeaponTex;
	
	public GameObject VipLevelInform;
	public UISprite FishPic;
	public UILabel FishName;
	public UILabel PiecesNum;
	public UILabel CardBRInform;
	public UILabel WeaponName;
	public UISprite vipLev;


	/// <summary>
	/// Looked up once from the scene, then cached; Unity's null check makes a destroyed instance
	/// trigger a fresh search.
	/// </summary>
	public static UI_News Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = GameObject.FindObjectOfType<UI_News>();
			}
			return _instance;
		}
	}	
	private static UI_News _instance;
	
	/// <summary>
	/// type must be "node:star", such as "node:2". A missing colon throws IndexOutOfRangeException
	/// and a non-integer star throws FormatException.
	/// </summary>
	public void ShowFishBookNews(string type)
	{
		string[] str = type.Split(':');
		string node = str[0];
		int star = int.Parse(str[1]); 
		
		FishBookInform.SetActive(true);
		
		// Only the child whose index plus one equals star is active. "node:2" shows child 1 alone,
		// and a star outside 1 to 3 hides all three.
		for (int i = 0; i < 3; i++)
		{
			FishBook.transform.GetChild(i).gameObject.SetActive(i+1 == star);
		}
		
		// Kept for HideFishBookNews, which looks up the reward for this type after the delay.
		fishType = node;
		FishPic.spriteName = DataManager.Instance.GetFishPicByType(node);
		FishPic.MakePixelPerfect();
		FishName.text = DataManager.Instance.GetFishNameByType(node);
		// Copies the name into the label's first child so both show the same text.
		FishName.transform.GetChild(0).GetComponent<UILabel>().text = FishName.text;
		
		FishBookInform.GetComponent<UIPlayTween>().Play(true);
		// All Hide coroutines wait ShowTime, then clear UIInformEffect's isUpdating, which is
		// cleared only after the notice has been shown.
		StartCoroutine(HideFishBookNews());
	}
	
	IEnumerator HideFishBookNews()
	{
		yield return new WaitForSeconds(ShowTime);
		UIInformEffect.singleton.isUpdating = false;
		FishBookInform.SetActive(false);
		FishBookInform.GetComponent<UIPlayTween>().loop = true;
		
		// Passes the sprite and fishType current when the wait ends, so a second fish book notice
		// within ShowTime changes what both coroutines pass.
		UI_Main.Instance.ShowFishBookRewardBtn(FishPic.spriteName,MainLogic.instance.GetFishBookRewardDiamond(fishType));
	}
	
	
	public void ShowPiecesNews(int num)
	{
		PiecesInform.SetActive(true);
		PiecesNum.text = num.ToString();
		PiecesInform.GetComponent<UIPlayTween>().Play(true);
		// Type 0 runs the star reward path after the panel's delay.
		StartCoroutine(HidePiecesNews(0));
	}

	/// <summary>
	/// Type 1 gives the discount card without showing the pieces panel, though the coroutine still
	/// hides that panel.
	/// </summary>
	public void ShowDiscountCard()
	{
		StartCoroutine(HidePiecesNews(1));
	}
	
	IEnumerator HidePiecesNews(int type)
	{
		// Waits a frame first, so isUpdating is cleared before the ShowTime delay rather than after
		// it.
		yield return new WaitForEndOfFrame();
		UIInformEffect.singleton.isUpdating = false;
		if (type == 0)
		{
			yield return new WaitForSeconds(ShowTime);	
			// The star effect starts at this component's position. The red point follows 1.5
			// seconds later through showPiecesTip.
			GoldManager.Instance.ShowStar(transform.position,1);
			StartCoroutine(showPiecesTip());
		}
		if (type == 1)
		{
			// No ShowTime wait on this path, so the card appears at the end of the frame.
			GoldManager.Instance.ShowDiscountCard(transform.position,1);
		}
		PiecesInform.SetActive(false);
		PiecesInform.GetComponent<UIPlayTween>().loop = true;
		
	}
	
	IEnumerator showPiecesTip()
	{
		yield return new WaitForSeconds(1.5f);
		UI_Main.Instance.ShowRedPoint(2);
	}
	
	
	
	/// <summary>
	/// card must be "kind:value". For "ratio", value must be an integer; for the other kinds it is
	/// a sprite name. An unknown kind leaves the caption empty and the sprites as the last call set
	/// them, but the panel still plays.
	/// </summary>
	public void ShowCardNews(string card)
	{
		string[] str = card.Split(':');
		string cardBRName = string.Empty;
		string sptName = string.Empty;
		switch (str[0])
		{
		case "ratio":
			cardBRName = str[1] + "倍率";
			MagicSprite.SetActive(false);
			RatioNum.SetActive(true);
			ShowRatioNum(int.Parse(str[1]));
			break;
		case "submarine":
			cardBRName = "潜艇";
			sptName = str[1];
			RatioNum.SetActive(false);
			MagicSprite.SetActive(true);
			MagicSprite.transform.localScale = Vector3.one;
			MagicSprite.GetComponent<UISprite>().spriteName = sptName;
			MagicSprite.GetComponent<UISprite>().MakePixelPerfect();
			break;
		case "addspeed":
			cardBRName = "倍速";
			sptName = str[1];
			RatioNum.SetActive(false);
			MagicSprite.SetActive(true);
			MagicSprite.GetComponent<UISprite>().spriteName = sptName;
			MagicSprite.GetComponent<UISprite>().MakePixelPerfect();
			// Enlarged to 1.5 after MakePixelPerfect, while submarine keeps a scale of 1.
			MagicSprite.transform.localScale = new Vector3(1.5f,1.5f,1);
			break;
		case "chongfengex":
			cardBRName = "超级炮";
			sptName = str[1];
			RatioNum.SetActive(false);
			MagicSprite.SetActive(true);
			MagicSprite.GetComponent<UISprite>().spriteName = sptName;
			MagicSprite.GetComponent<UISprite>().MakePixelPerfect();
			MagicSprite.transform.localScale = new Vector3(1.5f,1.5f,1);
			break;
		}
		
		MagicCardInform.SetActive(true);
		MagicCardInform.GetComponent<UIPlayTween>().Play(true);
		CardBRInform.text = cardBRName;

		SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);
		
		// The kind is passed on so the hide step can run that kind's follow-up actions.
		StartCoroutine(HideCardNews(str[0]));
	}

	/// <summary>
	/// Draws the number with digit sprites on RatioNum children 1 to 3, leaving child 0 as it is.
	/// </summary>
	void ShowRatioNum(int num)
	{
		for (int i = 1; i < RatioNum.transform.childCount; i++)
		{
			RatioNum.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		string str = num.ToString();
		RatioNum.transform.localScale = Vector3.one;
		// Numbers with more than three characters leave every digit child hidden and skip the
		// reposition.
		if (str.Length > 3)
		{
			return;
		}
		
		
		for (int i = 0; i < str.Length; i++)
		{
			GameObject node = RatioNum.transform.GetChild(i+1).gameObject;
			node.SetActive(true);
			node.transform.localPosition = Vector3.zero;
			// Each character picks its own sprite, so 125 shows "gold_1", "gold_2", "gold_5" on
			// children 1 to 3.
			node.GetComponent<UISprite>().spriteName = "gold_" + str[i];
		}
		if (str.Length == 3)
		{
			// Three digits are shrunk to 0.8 so they take roughly the width of fewer digits.
			RatioNum.transform.localScale = new Vector3(0.8f,0.8f,1);
		}
		
		RatioNum.GetComponent<UIGrid>().Reposition();
		RatioNum.GetComponent<UIGrid>().repositionNow = true;
	}
	
	IEnumerator HideCardNews(string sName)
	{
		yield return new WaitForSeconds(ShowTime);
		UIInformEffect.singleton.isUpdating = false;
		MagicCardInform.SetActive(false);
		MagicCardInform.GetComponent<UIPlayTween>().loop = true;
		// "ratio" has no follow-up; the other three kinds unlock or point to their feature on
		// UI_Main.
		switch (sName)
		{
		case "ratio":
			break;
		case "submarine":
			UI_Main.Instance.UnlockSubMAttrib(true);
			UI_Main.Instance.ShowArrowTip(5);
			break;
		case "addspeed":
			UI_Main.Instance.ShowRedPoint(5);
			UI_Main.Instance.ShowArrowTip(4);
			break;
		case "chongfengex":
			UI_Main.Instance.skillChongFeng.UnLock((int)Global.Instance.newPlayer.superCannonType);
			UI_Main.Instance.ShowRedPoint(4);
			UI_Main.Instance.ShowArrowTip(10);
			break;
		}
	}

	public void ShowWeaponCardNews(string sName)
	{
		// The weapon's data gives its display name and the texture drawn into WeaponTex's first
		// two children through UI_SelectCannon.
		SalesData sData = DataManager.Instance.GetWeaponAllAttribute(sName);
		EScrollArrow.SetActive(true);
		WeaponName.text = sData.name;
		UI_SelectCannon.Instance.ShowWeaponTex(sData,WeaponTex.transform.GetChild(0).gameObject,WeaponTex.transform.GetChild(1).gameObject);

		
		EScrollArrow.GetComponent<UIPlayTween>().Play(true);
		
		SoundManager.inst.PlaySound(SoundEffect.Effect_LevelUp);
		StartCoroutine(HideWeaponCardNews(sName));
	}
	
	IEnumerator HideWeaponCardNews(string name)
	{
		yield return new WaitForSeconds(ShowTime);
		UIInformEffect.singleton.isUpdating = false;
		EScrollArrow.SetActive(false);
		EScrollArrow.GetComponent<UIPlayTween>().loop = true;
		// The weapon name is passed on to UI_Main once the notice has closed.
		UI_Main.Instance.ShowUpLevelGetCanon(name);
	}


	public void ShowVipLevelNews(int num)
	{
		VipLevelInform.SetActive(true);
		VipLevelInform.GetComponent<UIPlayTween>().Play(true);
		// The level picks the sprite by name, so 3 gives "fish_vip_3".
		vipLev.spriteName = "fish_vip_" + num;
		StartCoroutine(HideVipLevelNews());
	}

	IEnumerator HideVipLevelNews()
	{
		yield return new WaitForSeconds(ShowTime);
		UIInformEffect.singleton.isUpdating = false;
		VipLevelInform.SetActive(false);
		VipLevelInform.GetComponent<UIPlayTween>().loop = true;
	}
}
