/*
 * Builds and runs the activity panel, which lists activities and lets the player claim activity
 * rewards. Init clones the Sample row once per entry in DataManager's active list and names each
 * clone by its activityId. OnOpen clears leftover reward effects, shows the player's gold and
 * diamonds, sets the boat entry, sets the claim buttons and scrolls to the top. ButtonOnClick
 * parses the clicked row's name and dispatches on it. One branch credits a stored reward and marks
 * the row claimed; others close this panel and open another window after a short delay. Row names
 * "2" and "3" must exist before OnOpen, because RefreshButtonState looks them up by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UI_PublicActive : UIWindow
{
	public GameObject Sample;
	public Transform Grid;
	public UIScrollBar ScrollBar;
	public GlobalNumCount GoldNum;
	public GlobalNumCount DiamondNum;
	public GameObject BoatGameObject;
	public PropData ButtonAnimationGold;
	public PropData ButtonAnimationDiamond;
	private static UI_PublicActive instance;
	public bool IsOpenChildWindow = false;
	/// <summary>
	/// Finds the component in the scene on first use and caches it. The Unity null check also
	/// searches again after the cached object is destroyed. Returns null when no instance exists.
	/// </summary>
	public static UI_PublicActive Instance
	{
		get
		{
			if (!instance)
			{
				instance = GameObject.FindObjectOfType<UI_PublicActive>();
			}
			return instance;
		}
	}
	/// <summary>
	/// Adds rows under Grid each time it is called. Every activityId, Gold and Diamond string must
	/// parse as an int, or int.Parse throws later in this method or in ButtonOnClick.
	/// </summary>
	public void Init()
	{
		
		
		for(int i = 0;i<DataManager.Instance._activeDataList.Count;i++)
		{
			ActiveData tempData = DataManager.Instance._activeDataList[i];
			GameObject obj = Instantiate(Sample) as GameObject;
			obj.transform.parent = Grid;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = tempData.title;
			obj.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = tempData.title;
			obj.transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text = tempData.content;
			obj.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<UILabel>().text = tempData.content;
			obj.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>().text = tempData._activationButtonValue;
			obj.transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text = tempData._noActivationButtonValue;
			obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName =tempData.iconName;
			obj.transform.GetChild(2).GetChild(3).GetChild(1).GetComponent<UILabel>().text = tempData.Gold;
			obj.transform.GetChild(2).GetChild(4).GetChild(1).GetComponent<UILabel>().text = tempData.Diamond;
			// Row names serve as keys: ButtonOnClick parses them into cases 1 to 6, and
			// RefreshButtonState finds rows "2" and "3" by name.
			obj.name = tempData.activityId;
			
			// Picks which reward icons to show. A single reward is centered and widened to 100.
			// Gold and diamond together shows both at their template positions. When both are
			// zero, none of these branches activates anything.
			if(int.Parse(tempData.Gold)>0&& int.Parse(tempData.Diamond)==0)
			{
				obj.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
				obj.transform.GetChild(2).GetChild(3).localPosition = new Vector3(0,-38,0);
				obj.transform.GetChild(2).GetChild(3).GetComponent<UIWidget>().width = 100;
			}
			else if(int.Parse(tempData.Gold)==0&& int.Parse(tempData.Diamond)>0)
			{
				obj.transform.GetChild(2).GetChild(4).gameObject.SetActive(true);
				obj.transform.GetChild(2).GetChild(4).localPosition = new Vector3(0,-38,0);
				obj.transform.GetChild(2).GetChild(4).GetComponent<UIWidget>().width = 100;
			}
			else if(int.Parse(tempData.Gold)>0&& int.Parse(tempData.Diamond)>0)
			{
				obj.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
				obj.transform.GetChild(2).GetChild(4).gameObject.SetActive(true);
			}
				
			
			// Chooses between the row's two button children by sprite name. "fish_hd_jsan_3" also
			// disables the row's UIButton.
			if(tempData.ButtonSpriteName == "fish_hd_jsan_3")
			{
				obj.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
				obj.transform.GetComponent<UIButton>().enabled = false;
			}
			else if(tempData.ButtonSpriteName == "fish_hd_jsan_2")
			{
				obj.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
			}
			obj.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = tempData.ButtonSpriteName;
			// Scales the icon from its atlas size. For example, an atlas sprite of 64 by 75 gives
			// a scale of (0.5, 0.5, 1). The red and blue branches below recompute this with an
			// extra factor, so they override it.
			obj.transform.GetChild(0).GetChild(1).localScale = new Vector3(1.0f/128*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().width,1.0f/150*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().height,1);
			if(tempData.ColorType=="red")
			{
				obj.transform.GetChild(2).GetChild(0).GetComponent<UISprite>().color = new Color(0.97647f,0.23921f,0.19607f);
				obj.transform.GetChild(2).GetChild(6).GetComponent<UISprite>().color = new Color(0.7058f,0.07450f,0.13333f);
				obj.transform.GetChild(2).GetChild(2).GetComponent<UISprite>().color = new Color(0.99215f,0.50980f,0.48235f);
				
				obj.transform.GetChild(2).GetChild(5).gameObject.SetActive(true);
				// The red icon scale is 0.9 times the base value, so the 64 by 75 example becomes
				// 0.45. The icon is also moved 7 units left of its current position.
				obj.transform.GetChild(0).GetChild(1).localScale = new Vector3(1.0f/128*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().width*0.9f,1.0f/150*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().height*0.9f,1);
				obj.transform.GetChild(0).GetChild(1).localPosition -= new Vector3(7,0,0);
			}
			if(tempData.ColorType=="blue")
			{
				obj.transform.GetChild(2).GetChild(0).GetComponent<UISprite>().color = new Color(0.07843f,0.23137f,0.7058f);
				obj.transform.GetChild(2).GetChild(6).GetComponent<UISprite>().color = new Color(0.1058f,0.14117f,0.52941f);
				obj.transform.GetChild(2).GetChild(2).GetComponent<UISprite>().color = new Color(0.03137f,0.59215f,0.88627f);
				// The blue icon scale is 1.2 times the base value, so the 64 by 75 example becomes
				// 0.6. The title's x is set to 32, the content's x is set to 0, and the y values
				// are kept.
				obj.transform.GetChild(0).GetChild(1).localScale = new Vector3(1.0f/128*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().width*1.2f,1.0f/150*obj.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().GetAtlasSprite().height*1.2f,1);
				obj.transform.GetChild(0).GetChild(0).localPosition = new Vector3(32,obj.transform.GetChild(0).GetChild(0).localPosition.y,0);
				obj.transform.GetChild(0).GetChild(2).localPosition = new Vector3(0,obj.transform.GetChild(0).GetChild(2).localPosition.y,0);
				obj.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
			}
			if(tempData.iconName=="fish_hdgg_jiet_0")
			{
				
				obj.transform.GetComponent<UIBtnEffect>().soundEffect = SoundEffect.BUT_ScreenShot;
			}
			// Links the row's drag handling to the UIScrollView on Grid's parent. Rows therefore
			// must sit two levels below that scroll view.
			obj.GetComponent<UIDragScrollView>().scrollView = obj.transform.parent.parent.GetComponent<UIScrollView>();
			obj.SetActive(true);
		}
		Grid.GetComponent<UIGrid>().Reposition();
		// Sample is hidden only after cloning, so the clones are made from an active template.
		// Each clone is also activated explicitly above.
		Sample.gameObject.SetActive(false);
	}
	public override void OnOpen(string prama)
	{
		base.OnOpen(prama);
		// Clears effects first, before anything else in OnOpen. Coin and diamond props left from
		// an earlier opening are removed before new ones can be created.
		ClearAnimation();
		GoldNum.ShowNumber((int)Global.Instance.newPlayer.gold);
		DiamondNum.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
		ShowBoatGameObject((int)Global.Instance.newPlayer.level);
		RefreshButtonState();
		ScrollBar.value = 0;
		
	}
	public void ButtonOnClick(GameObject obj)
	{
		// The row name is parsed as an int, so a non-numeric name throws. Numbers outside 1 to 6
		// do nothing.
		int index = int.Parse(obj.name);
		switch(index)
		{
		case 1:
			GoToMall(obj);
			break;
		case 2:
			LoginToReward(obj);
			break;
		case 3:
			ReturnToTheReward(obj);
			break;
		case 4:
			Submarine();
			break;
		case 5:
			ScreenshotsToShare();
			break;
		case 6:
			Reward();
			break;
		default:
			break;
		}
		
	}
	private void ScreenshotsToShare()
	{
		// Follows the same pattern as Reward and Submarine: flag the child window, close this
		// panel, then open the target after a coroutine delay. This path waits 0.2 seconds; the
		// others wait 0.15 seconds.
		IsOpenChildWindow = true;
		CloseWindow();
		StartCoroutine(WaitScreenshots());
	}
	private IEnumerator WaitScreenshots()
	{
		yield return new WaitForSeconds(0.2f);
		OpenWindow(UIManager.instance._windows[UIViewType.UI_SCREENSHOTSHARE].gameObject);
	}
	private void Reward()
	{
		IsOpenChildWindow = true;
		CloseWindow();
		StartCoroutine(OpenWindowWait(UIManager.instance._windows[UIViewType.UI_REWARD].gameObject));
	}
	private void Submarine()
	{
		IsOpenChildWindow = true;
		CloseWindow();
		StartCoroutine(OpenWindowWait(UIManager.instance._windows[UIViewType.UI_BOAT].gameObject));
	}
	/// <summary>
	/// Runs on this component, so the delayed open depends on the coroutine still running after
	/// CloseWindow.
	/// </summary>
	private IEnumerator OpenWindowWait(GameObject window)
	{
		yield return new WaitForSeconds(0.15f);
		OpenWindow(window);
	}
	private void GoToMall(GameObject obj)
	{
		// When IsUpdata is set, the mall opens. Otherwise the row is marked claimed, gold and
		// diamond effects play from its icons, and both this panel and UI_Main redraw their
		// counters.
		if(Global.Instance.newPlayer.IsUpdata)
		{
			IsOpenChildWindow = true;
			CloseWindow();
			StartCoroutine(OpenWindowWait(UIManager.instance._windows[UIViewType.UI_MALL].gameObject));
		}
		else
		{
			GoldNum.ShowNumber((int)Global.Instance.newPlayer.gold);
			DiamondNum.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
			RefreshButtonOnlineState(obj,false);
			GoldAnimation(obj);
			DiamondAnimation(obj);
			UI_Main.Instance.RefreshDiamondCount();
			UI_Main.Instance.RefreshGoldCount();
		}
	}
	private void LoginToReward(GameObject go)
	{
		Debug.LogError("Don't get here!!!!!!!!!");
		GoldAnimation(go);
		// Adds the stored login reward to gold, then zeroes it, so a second call adds nothing. For
		// example, gold 1000 with reward 200 becomes 1200, and the reward becomes 0.
		Global.Instance.newPlayer.gold += (int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward;
		Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward = 0;
		GoldNum.ShowNumber((int)Global.Instance.newPlayer.gold);
		DiamondNum.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
		RefreshButtonOnlineState(go,false);
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();
	}
	private void ReturnToTheReward(GameObject go)
	{
		Debug.LogError("Don't get here!!!!!!!!!");
		GoldAnimation(go);
		// Works like LoginToReward but uses GetOnlineGold. Zeroing it also makes
		// RefreshButtonState show row "3" as claimed on the next opening.
		Global.Instance.newPlayer.gold += (int)Global.Instance.newPlayer.activityAttribute.GetOnlineGold;
		Global.Instance.newPlayer.activityAttribute.GetOnlineGold = 0;
		GoldNum.ShowNumber((int)Global.Instance.newPlayer.gold);
		DiamondNum.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
		RefreshButtonOnlineState(go,false);
		UI_Main.Instance.RefreshDiamondCount();
		UI_Main.Instance.RefreshGoldCount();
	}
	private void RefreshButtonState()
	{
		// When online, each row is claimable only if its stored reward is above zero. When
		// offline, both rows get disabled buttons. FindChild returns null for a missing row name,
		// which would make the calls below throw.
		if(Global.Instance.IsNetworkReachability())
		{
			if((int)Global.Instance.newPlayer.activityAttribute.TodayLoginGoldReward>0)
			{
				RefreshButtonOnlineState(Grid.FindChild("2").gameObject,true);
			}
			else
			{
				RefreshButtonOnlineState(Grid.FindChild("2").gameObject,false);
			}
			if((int)Global.Instance.newPlayer.activityAttribute.GetOnlineGold>0)
			{
				RefreshButtonOnlineState(Grid.FindChild("3").gameObject,true);
			}
			else
			{
				RefreshButtonOnlineState(Grid.FindChild("3").gameObject,false);
			}
		}
		else
		{
			RefreshButtonNoOnlineState(Grid.FindChild("2").gameObject);
			RefreshButtonNoOnlineState(Grid.FindChild("3").gameObject);
		}
	}
	private void RefreshButtonOnlineState(GameObject go,bool isRefresh)
	{
		// Child 3 of the button group is the active claim button and child 0 is the inactive one.
		// Exactly one is shown, and the row's UIButton is enabled only in the claimable state.
		if(isRefresh)
		{
			go.transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text ="领取";
			go.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
			go.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			go.transform.GetComponent<UIButton>().enabled = true;
		}
		else
		{
			go.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
			go.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			go.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>().text ="已领取";
			go.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "fish_hd_jsan_3";
			go.transform.GetComponent<UIButton>().enabled = false;
		}
	}
	private void RefreshButtonNoOnlineState(GameObject go)
	{
		// Writes the label on child 3 even though child 3 is then hidden. Only child 0 stays
		// visible, and the UIButton is disabled.
		go.transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text ="未联网";
		go.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
		go.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
		go.transform.GetComponent<UIButton>().enabled = false;
	}
	private void GoldAnimation(GameObject btn)
	{
		// The effect's parent is moved to the row's gold icon, so the prop created next appears
		// there. The same parent is emptied by ClearAnimation.
		ButtonAnimationGold._parent.position = btn.transform.GetChild(2).GetChild(3).position;
		PropManager.Instance.CreatProp(ButtonAnimationGold);
	}
	private void DiamondAnimation(GameObject go)
	{
		ButtonAnimationDiamond._parent.position = go.transform.GetChild(2).GetChild(4).position;
		PropManager.Instance.CreatProp(ButtonAnimationDiamond);
	}
	private void ClearAnimation()
	{
		// Indexing by childCount works because Unity's Destroy is deferred to the end of the
		// frame. The child count does not shrink during the loop.
		for(int i = 0;i<ButtonAnimationGold._parent.childCount;i++)
		{
			Destroy(ButtonAnimationGold._parent.GetChild(i).gameObject);
		}
		for(int i = 0;i<ButtonAnimationDiamond._parent.childCount;i++)
		{
			Destroy(ButtonAnimationDiamond._parent.GetChild(i).gameObject);
		}
		
	}
	private void ShowBoatGameObject(int level)
	{
		bool isFound = false;
		// When the current submarine's upgradingLocked is true, the boat button is enabled and
		// labeled according to unlockedForever. Otherwise the code searches upward for the level
		// that unlocks a submarine.
		if(SubmarineManager.Instance.GetCurSubmarineAttrib().upgradingLocked)
		{
			
			BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(0).gameObject.SetActive(false);
			BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(3).gameObject.SetActive(true);
			BoatGameObject.transform.GetChild(3).GetComponent<UIButton>().enabled = true;
			BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(3).GetChild(2).GetComponent<UILabel>().text = SubmarineManager.Instance.GetCurSubmarineAttrib().unlockedForever?"前往查看":"前往租借";
		}
		else
		{
			// Each level from level+1 up is checked for an _unLockStr token such as "submarine:2"
			// by splitting on spaces, then on colons. For example, at level 5 the loop writes 6
			// when level 6 has only "gold:100". It then writes 7 and stops when level 7 contains
			// "submarine:2".
			while(!isFound)
			{
				level++;
				LevelUpData levelUpData = DataManager.Instance.GetLevelUp(level);
				// If the level table has no entry, the loop ends before writing, so the label
				// keeps the last level that existed. If the first level checked is already
				// missing, the label is left unchanged.
				if(levelUpData == null)break;
				string[] attribs = levelUpData._unLockStr.Split(' ');
				for(int i=0;i<attribs.Length;i++)
				{
					string[] attrib = attribs[i].Split(':');
					if(attrib[0]=="submarine")
					{
						isFound = true;
						break;
					}
				}
				BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>().text = level +"级开启";
				BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "fish_hd_jsan_3";
				BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(0).gameObject.SetActive(true);
				BoatGameObject.transform.GetChild(3).GetChild(1).GetChild(3).gameObject.SetActive(false);
				BoatGameObject.transform.GetChild(3).GetComponent<UIButton>().enabled = false;
			}
		}
	}
	
}
