/*
 * Keeps one scene-wide UI manager that instantiates the UI prefabs on Awake and keeps a table of
 * window singletons keyed by UIViewType. At most one window is current at a time: OpenWindow
 * silently closes the previous one before opening the next, and CloseCurWindow also undoes the
 * particle and mouse changes. OnEscape picks what the Escape key dismisses by a fixed priority.
 * ShowGoodNews queues display callbacks that a coroutine runs one per frame. The remaining
 * GUILayout methods format debug panels from the ratio logs and submarine state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a message with the callback that shows it; Show needs _showFunc set, since it defaults to
/// null, and ShowGoodNews always sets it.
/// </summary>
public class GoodNewsData
{
    public string _strInfo;
    public UIManager.GoodNewsDelegate _showFunc = null;

    public void Show()
    {
        _showFunc(_strInfo);
    }
};

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Cache filled lazily by the instance getter.
	/// </summary>
	static UIManager _instance = null;

	/// <summary>
	/// 当前整体UI窗口.
	/// </summary>
	public UIViewType _mainView = UIViewType.UI_NORMAL;

	/// <summary>
	/// 当前的UI窗口
	/// </summary>
	public UIWindow _currentView = null;

	public Transform _uiRoot;

	/// <summary>
	/// Holds Screen.height captured in Start.
	/// </summary>
	private float _lockScreenSize = 0;
	/// <summary>
	/// 针对锁屏旋转的处理.
	/// </summary>
	public bool _revOrief = false;


	/// <summary>
	/// 当前循环的动态模块的id.如果再次进入,那么直接进入.
	/// </summary>
	public string _currentModelID;

	/// <summary>
	/// 当前id,如果当前id发生变化,那么需要重新刷新一下.
	/// </summary>
	public float _currentContentId;


	/// <summary>
	/// Signature every good-news display callback must match.
	/// </summary>
	public delegate void GoodNewsDelegate(string strInfo);

	/// <summary>
	/// 已经初始化的窗口.
	/// </summary>
	public Dictionary<UIViewType,UIWindow> _windows = new Dictionary<UIViewType, UIWindow>();

	/// <summary>
	/// Prefabs cloned once by init during Awake.
	/// </summary>
	public List<GameObject> _uiList = new List<GameObject>();

	/// <summary>
	/// Debug view switch (F4 in InputManager); F4BulletSizeTest draws bullet radii while it is on.
	/// </summary>
	[System.NonSerialized]
	public bool IsDebugMode;
	
	/// <summary>
	/// 记录过去不久的炮弹反馈
	/// </summary>
	Queue<RatioAttrib> _logRecode = new Queue<RatioAttrib>();

	/// <summary>
	/// 过去不久的倍率数据
	/// </summary>
	public List<TestRatioData> _logRatio = new List<TestRatioData>();
	/// <summary>
	/// Submarine attack rows listed by SubExp, in the same layout as _logRatio.
	/// </summary>
	public List<TestRatioData> _subLogRatio = new List<TestRatioData>();
	
	/// <summary>
	/// FIFO queue drained by IEShowGoodNews, front first.
	/// </summary>
	public List<GoodNewsData> _infoList = new List<GoodNewsData>();

	/// <summary>
	/// Selects which debug panel DoMyWindow's buttons have chosen.
	/// </summary>
	private enum CurGUIWindow
	{
		NONE,
		GETRATIO,
		GETEXP,
		SubExp,
		SubLevelup,
		SubGetGold,
		Other,
	}
	CurGUIWindow _eCurWindow = CurGUIWindow.NONE;
	/// <summary>
	/// True while IEShowGoodNews is draining, so ShowGoodNews does not start a second coroutine.
	/// </summary>
	private bool _isShowGoodNews = false;


	// static interface.
	public static UIManager instance
	{
		get
		{
			if(_instance == null)
			{
				// If no UIManager is in the scene this stays null, so the search is repeated on
				// the next access.
				_instance = UnityEngine.Object.FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Clones each non-null prefab as a sibling of this object and resets its local position and
	/// scale; null entries are skipped.
	/// </summary>
	void init()
	{
		for(int i = 0; i < _uiList.Count ; i++)
		{
			//UI刷出的逻辑从这个地方出..
			if(_uiList[i] != null)
			{
				GameObject obj = Instantiate(_uiList[i]) as GameObject;
				obj.transform.parent = gameObject.transform.parent;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				// Instantiate adds "(Clone)" to the name, so the prefab's own name is copied back.
				obj.name = _uiList[i].name;
			}
		}

		Debug.Log("UI loaded.");
	}

	/// <summary>
	/// 隐藏所有的窗口.
	/// </summary>
	public void HideAll()
	{
		// Deactivates only the direct children of each registered window, not the window objects
		// themselves, and leaves _currentView unchanged.
		foreach (UIWindow iter in _windows.Values)
		{
			int child = iter.gameObject.transform.childCount;
			for(int i = 0; i < child; i ++)
			{
				iter.gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void Awake()
	{
		init();
	}

	void Start()
	{
		// 自己注册是需要吧..
		UI_PlayerInfo.Get.RegisterPlayer();
		// The queue is normally empty here, so the coroutine ends at once and clears
		// _isShowGoodNews.
		StartCoroutine(IEShowGoodNews());
		_lockScreenSize = Screen.height;
	}
	
	/// <summary>
	/// Rebuilds the window table; Clear comes first because Dictionary.Add throws on a duplicate
	/// key if this runs twice. It must run before OpenWindow, which indexes this table.
	/// </summary>
	public void Init()
	{
		_windows.Clear();
		_windows.Add( UIViewType.UI_FEEDBACK, UI_FeedBack.Instance);
		_windows.Add( UIViewType.UI_MALL, UI_Mall.Instance);
		_windows.Add( UIViewType.UI_RANKLIST, UI_RankList.Instance);
		_windows.Add( UIViewType.UI_SETTING, UI_Setting.instance);
		_windows.Add( UIViewType.UI_SCREENSHOTSHARE, UI_ScreenshotShare.Instance);
		_windows.Add( UIViewType.UI_FISHLIST, UI_FishList.Instance);
		_windows.Add( UIViewType.UI_BOAT, UI_Boat.UIInstance);
		_windows.Add( UIViewType.UI_REWARD, UI_Reward.Instance);
		_windows.Add( UIViewType.UI_SELSCTCANNON, UI_SelectCannon.Instance);
		_windows.Add( UIViewType.UI_PICSHAREREWARD, UI_PicShareReward.Instance);
		_windows.Add( UIViewType.UI_BARRAGE, UI_Barrage.Instance);
		_windows.Add( UIViewType.UI_CONTINUOSLOGIN, UI_ContinuousLogin.ins);
        _windows.Add(UIViewType.UI_Treasure, UI_HaiDaoChuan._UI_HaiDaoChuan);
		_windows.Add( UIViewType.UI_VIP, UI_VIP.Instance);
		_windows.Add( UIViewType.UI_Ratio, UI_Ratio.Instance);
		_windows.Add( UIViewType.UI_Discount, UI_Discount.ins);
		_windows.Add( UIViewType.UI_Skill, UI_Skill.Instance);
		_windows.Add( UIViewType.UI_RedPacket, UI_RedPacket.Instance);
		_windows.Add( UIViewType.UI_2DCode, UI_2DCode.instance);
        _windows.Add(UIViewType.UI_Draw, UI_DrawKaPai.instance);
	}

	void RefreshCurw()
	{
		// Re-anchors the open window; does nothing when none is open.
		if(_currentView != null)
		{
			_currentView.UpdateAllAnchors();
		}
	}

	public void OpenWindow(UIViewType id)
	{
		OpenWindow(id, null);
	}
	
	/// <summary>
	/// The order matters: the mouse and particle state are switched first, any open window is
	/// closed, and only then is the new one looked up and opened with the optional text.
	/// </summary>
	public void OpenWindow(UIViewType id, string strLite)
	{
		MainLogic.instance.TVMouseOpen();
		UI_Main.Instance.ParticleSpecialEffectPlay(false);
		// Uses the silent close (OnClose(true)), which skips the particle and mouse restore
		// because those would be switched off again straight away.
		_CloseCurWindow();
		_mainView = id;
		// Throws KeyNotFoundException for ids that Init did not add, for example UI_NORMAL.
		_currentView = _windows[ _mainView];
		_currentView.OnOpen(strLite);
	}
	
	/// <summary>
	/// 关闭窗口不恢复
	/// </summary>
	void _CloseCurWindow()
	{
		if( _currentView != null)
		{
			_mainView = UIViewType.UI_NORMAL;
			_currentView.OnClose(true);
			_currentView = null;
		}
	}
	
	/// <summary>
	/// Reverses OpenWindow's side effects and drops input focus; does nothing when no window is
	/// open.
	/// </summary>
	public void CloseCurWindow()
	{
		if( _currentView != null)
		{
			_mainView = UIViewType.UI_NORMAL;
			_currentView.OnClose(false);
			_currentView = null;
			UI_Main.Instance.ParticleSpecialEffectPlay(true);
			MainLogic.instance.TVMouseClose();
			
			if(UIInput.selection != null)
			{
				UIInput.selection.RemoveFocus();
				UIInput.selection = null;
			}
		}
	}
	
	public void OnEscape()
	{
		// Escape is ignored while the waiting indicator is up.
		if(UI_Waiting.Instance.isWaiting)
		{
			return;
		}
		// A force-exit box (IsOpen false) is not closed by the key, which falls through to the next checks.
		if(UIMessageBox.instance.IsOpenWindow && UIMessageBox.instance.IsOpen)
		{
			UIMessageBox.instance.HideMessageBox();
		}
		else if(UI_PlayerInfo.Get.bEnter)
		{
			UI_PlayerInfo.Get.HideIfInited();
		}
		else if( UI_Rules.Instance.isOpen)
		{
			UI_Rules.Instance.Close();
		}
		else if(_currentView != null)
		{
			CloseCurWindow();
		}
		else
		{
			// With nothing open, Escape opens the settings window.
			OpenWindow(UIViewType.UI_SETTING);
		}
	}
	
	
	/// <summary>
	/// Stores a copy of four fields of the player's ratio state, so later changes to the player do
	/// not alter the log.
	/// </summary>
	public void ShowSongfenChifeng()
	{
		RatioAttrib src = Global.Instance.newPlayer.ratioAttrib;
		RatioAttrib logItem = new RatioAttrib();
		logItem.curRatioType = src.curRatioType;
		logItem.leftScore = src.leftScore;
		logItem.muslastGoldChance = src.muslastGoldChance;
		logItem.maxTimes = src.maxTimes;
		
		_logRecode.Enqueue(logItem);
		// Keeps only the 10 newest: the 11th enqueue raises the count to 11 and the oldest entry
		// is dropped, leaving 10.
		if(_logRecode.Count > 10)
		{
			_logRecode.Dequeue();
		}
	}

	public bool IsMainUI()
	{
        // True only when no window, no message box and no waiting indicator is showing.
        if (instance._currentView == null && !UIMessageBox.instance.IsOpenWindow && !UI_Waiting.Instance.isWaiting)
            return true;
        return false;
	}
	
	void OnGUI()
	{
	}
	
	void WindowEXP(int windowID)
	{
		GUILayout.Button("(鱼:)(鱼的概率) * (武器概率)*(暴击倍数) = 死亡概率 -> (骰子:) _ (经验)");
		foreach (TestRatioData it in _logRatio)
		{
			// "f4" prints four decimals, so 0.05 is shown as 0.0500.
			GUILayout.Button(it.fishName + "__" + it.fishProb.ToString("f4") + "  *  " + it.weaponProb.ToString("f4") + "  =  " + it.currentProb.ToString("f4") + "  ->  " + it.diceValue.ToString("f4") + "  _  " + it.exp + "      骰子/暴击率/暴击倍数     " + it.wScore + "/" + it.nCritical + "/" + it.wCriticalNumber);
		}
	}

	void DoMyWindowGetRatio(int windowID)
	{
		RatioAttrib _rat = Global.Instance.newPlayer.ratioAttrib;
		// Header row of the live counters against the configured limits, followed by one row per
		// logged snapshot, oldest first.
		GUILayout.Button("送分当前时间/送分时间:" + _rat.leftTimes + "/" + _rat.maxTimes + "   当前获得金币数/送分上限:" + _rat.leftScore + "/" + _rat.maxScore + "   等级上限/ 送分金币上限:" + DataManager.Instance.GetRatioInt("NewerLevel") + "/" + DataManager.Instance.GetRatioInt("MaxGolds"));
		foreach (RatioAttrib it in _logRecode)
		{
			// muslastGoldChance is shown negated.
			GUILayout.Button("当前期:" + it.curRatioType + "  吃分上限" + -it.muslastGoldChance + "  收益(缓存):" + it.leftScore);
		}
	}
	
	void SubExp(int windowID)
	{
		GUILayout.Button("(鱼:)(鱼的概率) * (潜艇概率)*(暴击增加概率) = 死亡概率 -> (骰子:)");
		foreach (TestRatioData it in _subLogRatio)
		{
			GUILayout.Button(it.fishName + "  :  " + it.fishProb.ToString("f4") + "  *  " + it.weaponProb.ToString("f4") + "*" + it.fCriticalNumber.ToString("f4") + "  =  " + it.currentProb.ToString("f4") + "  ->  " + it.diceValue.ToString("f4"));
		}
	}

	void SubGetGold(int windowID)
	{
		// Reads live values from SubmarineManager on every draw, so nothing here is cached.
		GUILayout.Button("当前潜艇说赚金币：" + SubmarineManager.Instance.GetCurSubmarineAttrib().sbAutoGetTotalGoldSec);
		GUILayout.Button("当前State：" + SubmarineManager.Instance.m_Sub.StateMultiple);
		GUILayout.Button("当前会吃到的分数：" + SubmarineManager.Instance.mCurSubCount);
		GUILayout.Button("潜艇计时：" + SubmarineManager.Instance.m_fSubCountTime);
		GUILayout.Button("当前花费钻石：" + SubmarineManager.Instance.GetCurSubmarineAttrib().sbAuto);
		GUILayout.Button("潜艇使用总时间：" + SubmarineManager.Instance.GetCurSubmarineAttrib().useDayPassCount);
	}
	
	void Other(int windowID)
	{
		GUILayout.Button("冲锋炮EX获得金币：" + MainLogic.instance._iSpecialGold);
	}

	void SubLevelup(int windowID)
	{
		GUILayout.Button(_currentModelID);
	}
	
	void DoMyWindow(int windowID)
	{
		// Each button press only changes _eCurWindow; "清空" resets it to NONE.
		if(GUILayout.Button("清空:"))
		{
			_eCurWindow = CurGUIWindow.NONE;
		}
		if(GUILayout.Button("倍率查看:"))
		{
			_eCurWindow = CurGUIWindow.GETRATIO;
		}
		if(GUILayout.Button("武器攻击查看:"))
		{
			_eCurWindow = CurGUIWindow.GETEXP;
		}
		if(GUILayout.Button("潜艇攻击查看:"))
		{
			_eCurWindow = CurGUIWindow.SubExp;
		}
		if(GUILayout.Button("潜艇升级查看:"))
		{
			_eCurWindow = CurGUIWindow.SubLevelup;
		}
		if(GUILayout.Button("潜艇得分查看:"))
		{
			_eCurWindow = CurGUIWindow.SubGetGold;
		}
		if(GUILayout.Button("其他查看:"))
		{
			_eCurWindow = CurGUIWindow.Other;
		}
	}

	public void ShowGoodNews(GoodNewsDelegate func, string strInfo)
	{
		GoodNewsData go = new GoodNewsData();
		go._strInfo = strInfo;
		go._showFunc = func;
		_infoList.Add(go);

		// When a drain is already running, the new item is simply picked up by that loop.
		if(!_isShowGoodNews)
		{
			StartCoroutine(IEShowGoodNews());
		}
	}

	/// <summary>
	/// Shows the head item, removes it, then waits for the end of the frame, so three queued items
	/// take three frames. Show runs before RemoveAt, and items a callback queues go to the back
	/// because _isShowGoodNews is still true.
	/// </summary>
	IEnumerator IEShowGoodNews()
	{
		_isShowGoodNews = true;

		while(true)
		{
			if(_infoList.Count > 0)
			{
				GoodNewsData go = _infoList[0];
				go.Show();
				_infoList.RemoveAt(0);
				yield return new WaitForEndOfFrame();
			}
			else
			{
				break;
			}
		}

		// Cleared only once the list is empty, so the next ShowGoodNews starts a new drain.
		_isShowGoodNews = false;
	}
}
