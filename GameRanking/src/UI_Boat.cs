/*
 * Drives the submarine panel, where the player browses submarines, hires or buys one, turns it on
 * or off and upgrades its properties with diamonds. Init, the arrow handlers and
 * UpdateSubmarineInfo pick a submarine ID and load its static data and the player's per-submarine
 * attributes into the cached fields. Prepare rebuilds one bar per property, and SetProperty and
 * UpdataLevelUpBtnState fill each bar. Hiring or buying sets the lease on the attributes, and a
 * coroutine then counts the lease down and calls OnTimeOver when it runs out. Diamond balance and
 * recharge totals are read from and written to Global.Instance.newPlayer.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class UI_Boat : UIWindow{
    public Transform m_UIGridTransform;
	public GameObject m_UIBoatAttribBar;
	public UIScrollBar m_UIScrollBar;
	public GlobalNumCount m_diamond;
	public GameObject m_LeaseTimeInfo;
	public GameObject m_ChargeCue;
	public Transform m_TagInfo;
	public Transform m_HireButton;
	public Transform m_BuyButton;
	public GameObject m_UnlockForeverSubMInfo;
	public UILabel m_SubmarineName;
	public UILabel m_FireNeedLabel;
	public UILabel m_lbSubmarineInfo;
	public UILabel m_lbSubmarineTip;

	/// <summary>
	/// Hire and buy prices and lease length of the selected submarine, copied from its data by Init
	/// and UpdateSubmarineInfo; mRentTime is in hours, as the hire label and HireSubmarine show.
	/// </summary>
	private int mHireExpense;
	private int mBuyExpense;
	private float mRentTime;
	/// <summary>
	/// Seconds left on the lease, set by ResetTimeRemain and decremented once per second by
	/// TimeoutChecker.
	/// </summary>
	private int m_Timeleft;
	
	public GameObject mArrowPrevious;
	public GameObject mArrowNext;

	private string m_CurSelectedSubmarine;
	private SubmarineBaseData m_SubmarineData;
	private SubmarineAttrib m_SubmarineAttrib;
	/// <summary>
	/// True while a TimeoutChecker coroutine runs; each caller checks it so only one countdown runs
	/// at a time.
	/// </summary>
	private bool m_IsInTimeOut;
	/// <summary>
	/// Maps each property name to its bar object, which Prepare also names after the property so
	/// PropertyLevelUp can read the name back from the bar.
	/// </summary>
	private Dictionary<string, GameObject> m_PreparedBarList = new Dictionary<string, GameObject>();

	#region UI_BOAT Instance
	static private UI_Boat _instance; 
	/// <summary>
	/// Lazily finds the panel in the scene on first access and caches it.
	/// </summary>
	static public UI_Boat UIInstance
	{
		get{ 
			if(_instance==null){
				_instance = FindObjectOfType<UI_Boat>();
			}
			return _instance; 
		}
	}
	#endregion
	
	
	private void Prepare()
	{
		// Child indices used here and in the methods below (0 name label, 7 tip label and so on)
		// must match the layout of the m_UIBoatAttribBar prefab.
		List<string>PropertyCollection = m_SubmarineData._propertyNameList;
		//清除原有属性栏
		foreach(KeyValuePair<string, GameObject> item in m_PreparedBarList)
		{
			// Old bars are destroyed before the dictionary is cleared. Add would throw on a
			// duplicate key, so each property name may appear only once in _propertyNameList.
			UnityEngine.Object.Destroy(item.Value.gameObject);
		}
		m_PreparedBarList.Clear();
		//批量添加属性栏
		for(int i=0;i<PropertyCollection.Count;i++)
		{
			GameObject obj = Instantiate(m_UIBoatAttribBar) as GameObject;
			obj.transform.parent = m_UIGridTransform;
			obj.name = PropertyCollection[i];
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
			UILabel name_label = obj.transform.GetChild(0).GetComponent<UILabel>();
			name_label.text = m_SubmarineData.GetSubmarineProperty(PropertyCollection[i])._propertyshowName;
			UILabel tip_label = obj.transform.GetChild(7).GetComponent<UILabel>();
			tip_label.text = m_SubmarineData.GetSubmarineProperty(PropertyCollection[i])._tip;
			
			m_PreparedBarList.Add(PropertyCollection[i], obj);
		}
		// The grid is repositioned and the scroll bar reset to the top so a new list does not keep
		// the old scroll offset.
		m_UIGridTransform.GetComponent<UIGrid>().Reposition();
		m_UIScrollBar.value = 0.0f;
		m_UIGridTransform.GetComponent<UIGrid>().enabled=true;
		//刷新属性栏数据
		foreach(KeyValuePair<string, GameObject> item in m_PreparedBarList)
		{
			SetProperty(item.Value.transform, item.Key);
		}
	}
	//每次潜艇从此处找数据
	SubmarineAttrib GetSelectedSubmarineAttrib()
	{
		// Falls back to the first submarine in _boatlist only when nothing has been selected yet;
		// the same lazy setup is repeated in GetSelectedSubmarineData so either getter can be
		// called first.
		if(m_CurSelectedSubmarine == null){
			m_CurSelectedSubmarine = DataManager.Instance._boatlist[0];
			m_SubmarineData = DataManager.Instance.GetSubmarineData(m_CurSelectedSubmarine);
			m_SubmarineAttrib = Global.Instance.newPlayer.submarineAttirb[m_CurSelectedSubmarine];
		}
		return m_SubmarineAttrib;
	}
	//每次潜艇都应在此处找数据,数据为各潜艇信息，通过curId找
	SubmarineBaseData GetSelectedSubmarineData()
	{
		if(m_CurSelectedSubmarine == null){
			m_CurSelectedSubmarine = DataManager.Instance._boatlist[0];
			m_SubmarineData = DataManager.Instance.GetSubmarineData(m_CurSelectedSubmarine);
			m_SubmarineAttrib = Global.Instance.newPlayer.submarineAttirb[m_CurSelectedSubmarine];
		}
		return m_SubmarineData;
	}
	//initUI
	public void Init(){
		
		//从当前使用的潜艇的ID进行匹配刷新页面
		m_CurSelectedSubmarine = SubmarineManager.Instance.GetCurSubmarineType ();
		// Fields are set directly here, so the getters below return this submarine instead of
		// falling back to the first one in the list.
		m_SubmarineData = DataManager.Instance.GetSubmarineData(m_CurSelectedSubmarine);
		m_SubmarineAttrib = Global.Instance.newPlayer.submarineAttirb[m_CurSelectedSubmarine];

		m_SubmarineName.text = GetSelectedSubmarineData().Name;
		this.mHireExpense = GetSelectedSubmarineData().mHireExpense;
		this.mBuyExpense = GetSelectedSubmarineData().mBuyExpense;
		this.mRentTime = GetSelectedSubmarineData().mRentTime;
		
		// Prepare must run before UpdataFireNeed and ChangeUIState, since those and the bars all
		// read the m_SubmarineData and m_SubmarineAttrib just set.
		Prepare();
		UpdataFireNeed();
		ChangeUIState();
		m_HireButton.GetChild(0).GetComponent<UILabel>().text = mHireExpense.ToString();
		m_HireButton.GetChild(0).GetChild(0).GetComponent<UILabel>().text = mHireExpense.ToString();
		string temp_str = "租" + mRentTime +"小时";
		m_HireButton.GetChild(1).GetComponent<UILabel>().text = temp_str;
		m_HireButton.GetChild(1).GetChild(0).GetComponent<UILabel>().text = temp_str;
		
		// Shortfall in recharge against the buy price; the buy label is rewritten only when it is
		// positive.
		int chargeCue_num =  mBuyExpense - (int)Global.Instance.newPlayer.rechargeDiamond;
		if( chargeCue_num >0 ){ 
			m_BuyButton.GetChild(0).GetComponent<UILabel>().text = "再充￥" + chargeCue_num +"元";
		}

		// Init only hides the hire and buy controls for a permanently unlocked submarine;
		// UpdateSubmarineInfo sets them both ways.
		if(GetSelectedSubmarineAttrib().unlockedForever)
		{
			m_HireButton.gameObject.SetActive(false);
			m_BuyButton.gameObject.SetActive(false);
			m_LeaseTimeInfo.SetActive(false);
			m_UnlockForeverSubMInfo.SetActive(true);
		}

		checkPreviousAndNext();
	}

	public override void OnOpen(string message){
		
		UI_Main.Instance.ShowArrowTip(5,false);
		base.OnOpen (message);
		// The countdown is restarted only for a leased submarine that is not unlocked forever,
		// since TimeoutChecker stops when the lease panel is hidden.
		if(!GetSelectedSubmarineAttrib().unlockedForever)
		{
			if(GetSelectedSubmarineAttrib().upgradingLocked){
				ResetTimeRemain();
				if(!m_IsInTimeOut)
				{
					StartCoroutine(TimeoutChecker());
				}
			}
		}
		//刷新属性栏上的文字和数据
		foreach(KeyValuePair<string, GameObject> item in m_PreparedBarList)
		{
			UpdataLevelUpBtnState(item.Value.transform, item.Key);
		}
		m_UIGridTransform.GetComponent<UIGrid>().Reposition();	
		m_diamond.ShowNumber((int)Global.Instance.newPlayer.diamondNum);

		// These labels read the submarine currently in use from SubmarineManager, which can differ
		// from the one selected in the panel.
		int _tmpTemp = (int)SubmarineManager.Instance.GetCurSubmarineAttrib().Last_Count;
		m_lbSubmarineInfo.text = "潜艇今日总得分:[FF0000]" + _tmpTemp + "[-]";
		m_ChargeCue.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text  = SubmarineManager.Instance.GetCurSubmarineAttrib().upgradingLockedHour.ToString();
		m_ChargeCue.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text  = SubmarineManager.Instance.GetCurSubmarineAttrib().sbAutoGetTotalGoldSec.ToString();
	}
	//根据数据更新底部需求栏
	private void UpdataFireNeed()
	{
		// The fire need is the product of the BulletCount and FirePower values at their current
		// levels; for example values 3 and 2.5 show 7.5.
		float need = 1.0f;
		SubmarineProperty item = m_SubmarineData.GetSubmarineProperty("BulletCount");
		need *= item.property[m_SubmarineAttrib.GetCurLevel("BulletCount")].Value;
		
		item = m_SubmarineData.GetSubmarineProperty("FirePower");
		need *= item.property[m_SubmarineAttrib.GetCurLevel("FirePower")].Value;
		
		m_FireNeedLabel.text = need.ToString();
	}
	//刷新属性bar显示
	private void SetProperty(Transform obj, string ItemName)
	{
		int CurMaxLevel = m_SubmarineAttrib.GetCurLevel(ItemName);
		
		SubmarineProperty property_item = m_SubmarineData.GetSubmarineProperty(ItemName);
		// Fill fractions are levels over level count: at level 2 of 5, the current bar shows 3/5 =
		// 0.6 and the preview bar 4/5 = 0.8, clamped to 1 at the top.
		float _slider = (float)(CurMaxLevel+1)/(float)property_item.property.Count;
		obj.GetChild(4).GetComponent<UISlider>().value = _slider;
		_slider = (float)(CurMaxLevel+2)/(float)property_item.property.Count;
		obj.GetChild(1).GetComponent<UISlider>().value = _slider>1.0f?1.0f:_slider;
		obj.GetChild(2).GetChild(3).GetComponent<UILabel>().text = property_item.property[CurMaxLevel].Cost.ToString();
		obj.GetChild(3).GetChild(0).GetComponent<UILabel>().text = property_item.property[CurMaxLevel].mUpgradeSucceedTip;
		// At the last level there is no next entry, so the cost button is hidden, child 5 is shown
		// and the tip is centered; the else branch reads property[CurMaxLevel + 1] and needs at
		// least one more level.
		if(CurMaxLevel+1 == property_item.property.Count)
		{
			obj.GetChild(0).transform.localPosition = obj.GetChild(0).transform.localPosition - new Vector3(0, obj.GetChild(0).transform.localPosition.y, 0);
			obj.GetChild(0).GetComponent<UIAnchor>().relativeOffset = Vector2.zero;
			obj.GetChild(2).gameObject.SetActive(false);
			obj.GetChild(5).gameObject.SetActive(true);
			obj.GetChild(3).GetChild(0).transform.localPosition = Vector3.zero;
			obj.GetChild(3).GetChild(0).GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
			obj.GetChild(3).GetChild(1).gameObject.SetActive(false);
			obj.GetChild(3).GetChild(2).gameObject.SetActive(false);

			obj.GetChild(6).gameObject.SetActive(false);
		}
		else
		{
			obj.GetChild(3).GetChild(2).GetComponent<UILabel>().text = property_item.property[CurMaxLevel+1].mUpgradeSucceedTip;
			UpdataLevelUpBtnState(obj,ItemName);

			// The tiny addend keeps a float like 0.29999 from truncating to 29. The shown chance
			// is 5 points above the value used in PropertyLevelUp unless that reaches 100: 0.3
			// shows 35%, and 0.96 shows 96%.
			int tempSucceedPercent = (int)((property_item.property[CurMaxLevel].mProbability+0.000001f)*100);
			obj.GetChild(6).GetComponent<UILabel>().text = "升级成功概率"+((tempSucceedPercent + 5 >= 100) ? tempSucceedPercent : tempSucceedPercent + 5) + "%";
		}

	}
	//根据等级刷新按钮状态（如显示几级解锁）
	private void UpdataLevelUpBtnState(Transform ObjectTrans, string itemName)
	{
		int curLevel = m_SubmarineAttrib.GetCurLevel(itemName);
		SubmarineProperty property_item = m_SubmarineData.GetSubmarineProperty(itemName);
		// An upgrade is unlocked once the player's level reaches mUnlockLevel of the current
		// level's entry; otherwise the button is disabled and only the unlock-level label (child
		// 4) is shown.
		bool canbeunLockedLevelUp = Global.Instance.newPlayer.level>=property_item.property[curLevel].mUnlockLevel?true:false;
		ObjectTrans.GetChild(2).GetComponent<UIButton>().isEnabled = canbeunLockedLevelUp;
		ObjectTrans.GetChild(2).GetChild(1).gameObject.SetActive(canbeunLockedLevelUp);
		ObjectTrans.GetChild(2).GetChild(2).gameObject.SetActive(canbeunLockedLevelUp);
		ObjectTrans.GetChild(2).GetChild(3).gameObject.SetActive(canbeunLockedLevelUp);
		ObjectTrans.GetChild(2).GetChild(4).gameObject.SetActive(!canbeunLockedLevelUp);
		ObjectTrans.GetChild(2).GetChild(4).GetComponent<UILabel>().text = property_item.property[curLevel].mUnlockLevel.ToString() + "级解锁";
	}
	//潜艇租用
	public void OnHireSubmarine()
	{
		//检查钻石是否足够租用，否返回	
		if( (int)Global.Instance.newPlayer.diamondNum < mHireExpense)
		{
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, mHireExpense.ToString() + ":钻石不足，请购买:Boat");
			return;
		}
		//扣钻石
		Global.Instance.newPlayer.diamondNum -= (ObscuredInt)mHireExpense;
		m_diamond.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
		UI_Main.Instance.RefreshDiamondCount();
		
		ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, m_HireButton.position, 1.0f);
		
		HireSubmarine(GetSelectedSubmarineData().mRentTime);
		
		//notty server gamestat
		string[] key = new string[3];
		// Reports the hire to the platform as parallel key and value arrays that must stay the
		// same length.
		string[] val = new string[3];
		key[0] = "userid";
		val[0] = Global.Instance.newPlayer.accountId.ToString();
		key[1] = "channel";
		val[1] = Player.CurrentChannelName;
		key[2] = "diamonds";
		val[2] = mHireExpense.ToString();
		Platform.Instance.CallSendGameStats("submarine_hire", key, val);
	}
	
	//潜艇购买
	public void OnBuySubmarine()
	{
		//检查玩家充值是否足够去购买此潜艇，否返回
		int chargeCue_num =  mBuyExpense - (int)Global.Instance.newPlayer.rechargeDiamond;
		if( chargeCue_num > 0 ){
			// Diamonds to suggest equal the shortfall in yuan times the per-yuan diamond rate plus
			// the current balance; with a rate of 10, a shortfall of 6 and 20 diamonds, 80 is
			// shown.
			int needDiamond = DataManager.Instance.GetOneYuanDiamondExpense () * chargeCue_num + (int)Global.Instance.newPlayer.diamondNum;
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, needDiamond + ":充值解锁潜艇:Boat");
			return;
		}else{
			CheckBuySubmarine();
		}
	}
	//潜艇内购成功后调用
	public void CheckBuySubmarine(){		
		// When recharge no longer covers the price, a submarine marked unlocked forever is set
		// back to locked and the buy label is refreshed.
		if((int)Global.Instance.newPlayer.rechargeDiamond < mBuyExpense )
		{
			if(GetSelectedSubmarineAttrib().unlockedForever)
			{
				UnlockForever(false);
			}
			int chargeCue_num =  mBuyExpense - (int)Global.Instance.newPlayer.rechargeDiamond;
			if( chargeCue_num >0 ){ 
				m_BuyButton.GetChild (0).GetComponent<UILabel>().text = "再充￥" + chargeCue_num +"元";
			}
			
			return;
		}else if(GetSelectedSubmarineAttrib().unlockedForever){
			return;
		}
		
		// -1 marks the purchase as permanent in HireSubmarine.
		HireSubmarine(-1f);

		//notty server gamestat
		string[] key = new string[3];
		string[] val = new string[3];
		key[0] = "userid";
		val[0] = Global.Instance.newPlayer.accountId.ToString();
		key[1] = "channel";
		val[1] = Player.CurrentChannelName;
		key[2] = "diamonds";
		val[2] = mBuyExpense.ToString();
		Platform.Instance.CallSendGameStats("submarine_buy", key, val);

		//增加购买特效
		ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, m_BuyButton.position, 1.0f);

		// The balance label updates only while this panel is the main view.
		FlashDiamondNum();
	}

	void UnlockForever(bool IsUnlockForever)
	{
		if(IsUnlockForever)
		{
			m_BuyButton.gameObject.SetActive(false);
			m_HireButton.gameObject.SetActive(false);
			m_UnlockForeverSubMInfo.SetActive(true);
			GetSelectedSubmarineAttrib().unlockedForever = true;
			// Besides setting this submarine's flag, the permanent unlock also calls
			// UnlockAllSubmarine on SubmarineManager and updates the main UI.
			SubmarineManager.Instance.UnlockAllSubmarine();
			UI_Main.Instance.UnlockSubMAttrib(true);
		}
		else
		{
			m_BuyButton.gameObject.SetActive(true);
			m_HireButton.gameObject.SetActive(true);
			m_UnlockForeverSubMInfo.SetActive(false);
			GetSelectedSubmarineAttrib().unlockedForever = false;
			// On revoke, the submarine is switched off and the lease controls are recomputed from
			// upgradingLocked.
			CloseSubmarine();
			ChangeUIState();
		}
	}

	public void HireSubmarine(float hiretime){
		// A negative hiretime means a permanent unlock. A positive one extends a running lease by
		// adding hours without resetting upgradeLockedTime. Otherwise the lease restarts from now.
		if(GetSelectedSubmarineAttrib().upgradingLocked && hiretime>=0){
			m_SubmarineAttrib.upgradingLockedHour = m_SubmarineAttrib.upgradingLockedHour+(float)(hiretime);
		}else{
			GetSelectedSubmarineAttrib().upgradingLocked = true;
			GetSelectedSubmarineAttrib().upgradeLockedTime = DateTime.Now;
			GetSelectedSubmarineAttrib().upgradingLockedHour = (float)(hiretime);
		}

		// The -1 passed by CheckBuySubmarine is also stored as upgradingLockedHour. The forever flag set
		// here keeps OnTimeOver and the lease label from using it.
		if(hiretime < 0)
		{
			UnlockForever(true);
		}

		// Each hire or buy also turns the submarine on; ChangeUIState and the lines after it reset
		// the remaining time, and the m_IsInTimeOut check keeps a second countdown from starting.
		UsingSubmarine();
		ChangeUIState();
		ResetTimeRemain();
		if(!m_IsInTimeOut)
		{
			StartCoroutine(TimeoutChecker());
		}
	}
	
	public void OnTimeOver(){
		// A permanent unlock never expires, even if a countdown reaches zero.
		if(GetSelectedSubmarineAttrib().unlockedForever)
		{
			return;
		}

		UI_MessageBoard.Instance.ShowMessageBoard("潜艇租用时间已过期!", IconType.IT_None, 3.0f);
		GetSelectedSubmarineAttrib().upgradingLocked = false;
		CloseSubmarine();
		ChangeUIState();
	}
	
	private void ResetTimeRemain(){
		TimeSpan span = DateTime.Now - GetSelectedSubmarineAttrib().upgradeLockedTime;
		double num = span.TotalSeconds;
		if(num < 0.0){
			num = (num * -1);
		}
		// upgradingLockedHour is in hours. With 2 hours leased and 600 s elapsed, 7200 - 600 = 6600 s are
		// left. A negative elapsed time, from a clock set back, is counted as positive instead of
		// lengthening the lease.
		m_Timeleft = (int)((float)GetSelectedSubmarineAttrib().upgradingLockedHour*60*60) - (int)num;
		Debug.Log("潜艇剩余使用时间"+m_Timeleft );
	}

	IEnumerator TimeoutChecker(){
		m_IsInTimeOut = true;
		// The loop also stops when the lease panel is hidden, clearing the flag so the next OnOpen
		// or hire restarts it from the stored lease time.
		while(m_Timeleft > 0){
			if(m_LeaseTimeInfo.activeInHierarchy)
			{
				m_Timeleft--;
				// Seconds are shown in TimeSpan's default form, e.g. 6600 becomes 01:50:00.
				string leaseTime = TimeSpan.FromSeconds(m_Timeleft).ToString();
				m_LeaseTimeInfo.transform.GetChild(0).GetComponent<UILabel>().text = leaseTime;
			}
			else
			{
				m_IsInTimeOut = false;
				yield break;
			}
			yield return new WaitForSeconds(1.0f);
		}

		OnTimeOver();
		m_IsInTimeOut = false;
	}
	
	//潜艇使用（按钮显示）
	private void ChangeUIState(){
		// upgradingLocked means a lease or purchase is active; it controls the on/off tag and the
		// lease timer panel, which stays hidden for permanent unlocks.
		bool state_changed = GetSelectedSubmarineAttrib().upgradingLocked;
		m_TagInfo.gameObject.SetActive(state_changed);
		
		if(!GetSelectedSubmarineAttrib().unlockedForever)
		{
			m_LeaseTimeInfo.SetActive(state_changed);

		}else{
			m_LeaseTimeInfo.SetActive(false);
		}
		
		if(state_changed){
			ChangeButtonState();
			ResetTimeRemain();
			if(!m_IsInTimeOut)
			{
				StartCoroutine(TimeoutChecker());
			}
		}
	}
	//潜艇使用（按钮状态）
	private void ChangeButtonState()
	{
		Color orange = new UnityEngine.Color(108*1.0f/255, 52*1.0f/255, 32*1.0f/255, 1.0f);
		Color white = Color.white;
		
		// Shows which of the two tag buttons matches upgradingSignalled, which is treated as the
		// in-use flag, by toggling its highlight child and swapping label colours.
		m_TagInfo.GetChild(0).GetChild(0).gameObject.SetActive(!m_SubmarineAttrib.upgradingSignalled);
		m_TagInfo.GetChild(0).GetChild(1).GetComponent<UILabel>().color = m_SubmarineAttrib.upgradingSignalled?white:orange;
		m_TagInfo.GetChild(1).GetChild(0).gameObject.SetActive(m_SubmarineAttrib.upgradingSignalled);
		m_TagInfo.GetChild(1).GetChild(1).GetComponent<UILabel>().color = m_SubmarineAttrib.upgradingSignalled?orange:white;
		
	}
	//潜艇使用（点击后相应操作）
	public void OnChangeSubmarineState()
	{
		
		if(GetSelectedSubmarineAttrib().upgradingSignalled){
			CloseSubmarine();
		}else{
			UsingSubmarine();
		}
	}
	
	private void UsingSubmarine(){
		// The per-day limit is a global value in minutes multiplied by 60 before it is compared
		// with useDayPassCount; a limit of 30 gives 1800.
		if(Global.Instance.newPlayer.submarineAttirb[m_CurSelectedSubmarine].useDayPassCount >= DataManager.Instance.GetGlobalVarFloat("SubOneDayUseTimeLimit") * 60)
		{
			UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "今日该潜艇使用时间超过：" + DataManager.Instance.GetGlobalVarFloat("SubOneDayUseTimeLimit") + "分钟！无法继续使用！");
			return;
		}
		// Switching on goes through SubmarineManager with the selected ID, and only when the
		// submarine is not already on.
		if(!GetSelectedSubmarineAttrib().upgradingSignalled){
			SubmarineManager.Instance.UsingCurSubmarine(m_CurSelectedSubmarine);
			ChangeButtonState();
		}
	}
	public void CloseSubmarine(){
		if(GetSelectedSubmarineAttrib().upgradingSignalled){
			SubmarineManager.Instance.m_Sub.SetSubUsing(false);
			ChangeButtonState();
		}
	}
	//属性升级相应
	public void PropertyLevelUp(GameObject btn)
	{	
		// Reloads the attributes through the getter in case nothing is selected yet.
		m_SubmarineAttrib = GetSelectedSubmarineAttrib();
		// btn must be a bar created by Prepare, whose name is the property name; SetProperty later
		// redraws that same object.
		string prop_name = btn.name;
		int curlevel = m_SubmarineAttrib.GetCurLevel(prop_name);
		
		SubmarineProperty prop_item = m_SubmarineData.GetSubmarineProperty(prop_name);
		//判定钻石是否足够升级本属性
		if((int)Global.Instance.newPlayer.diamondNum >= prop_item.property[curlevel].Cost){
			int expense = prop_item.property[curlevel].Cost;
			// Diamonds are deducted before the roll, so a failed upgrade still costs the full
			// price.
			Global.Instance.newPlayer.diamondNum -= (ObscuredInt)expense;
			
			//随机刷新
			int Dice = UnityEngine.Random.Range(1,100);
			// Writes a debug line with the property, success range and roll into UIManager's
			// _currentModelID.
			UIManager.instance._currentModelID = "当前属性名:" + prop_name;
			UIManager.instance._currentModelID += "/成功数值:0-" + prop_item.property[curlevel].mProbability*100;
			UIManager.instance._currentModelID += "/骰子数值:" + Dice;
			if(prop_item.property[curlevel].mProbability*100 >= Dice){
				//升一级
				m_SubmarineAttrib.AttribLevelUp(prop_name);
				//升级本属性技能
				SetProperty(btn.transform, prop_name);
				//刷新消耗值
				UpdataFireNeed();
				//刷新炮台机枪表现
				SubmarineManager.Instance.m_Sub.Refresh();
				
				// sbAuto and mUpgradeTimes grow only on a successful upgrade.
				m_SubmarineAttrib.sbAuto += prop_item.property[curlevel].Cost;
				m_SubmarineAttrib.mUpgradeTimes++;
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUp, btn.transform.GetChild(0).position, 1.0f);
				
				UI_MessageBoard.Instance.ShowMessageBoard("属性升级！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 1f);
				SoundManager.inst.PlaySound(SoundEffect.SE_SubmarineUp_success);
			}else{
				ParticleForUI.instance.UIPlayEffectOnce(UIEffectType.UI_SubmarineLevelUpFailed, btn.transform.GetChild(0).position, 1.0f);
				UI_MessageBoard.Instance.ShowMessageBoard("升级失败！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, 1f);
				SoundManager.inst.PlaySound(SoundEffect.SE_SubmarineUp_failure);
			}

			//notty server gamestat
			string[] key = new string[3];
			string[] val = new string[3];
			key[0] = "userid";
			val[0] = Global.Instance.newPlayer.accountId.ToString();
			key[1] = "channel";
			val[1] = Player.CurrentChannelName;
			key[2] = "diamonds";
			val[2] = expense.ToString();
			Platform.Instance.CallSendGameStats("submarine_proplevelup", key, val);

		}else{
            // No diamonds are spent when the balance is short; the return skips the balance
            // refresh below.
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_RecommendedBuyDiamondBox, prop_item.property[curlevel].Cost.ToString() + ":钻石不足，请购买:Boat");
			return;
		}
		//刷新钻石数
		m_diamond.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
		UI_Main.Instance.RefreshDiamondCount();
	}
	//选择上一个潜艇
	public void SelectPreviousSubmarine(){
		// A null result means the first submarine is selected; checkPreviousAndNext hides the
		// arrow in that case.
		SubmarineBaseData prevData = DataManager.Instance.GetPreviousSubmarineData(m_CurSelectedSubmarine);
		if(prevData == null)
			return;
		
		m_CurSelectedSubmarine = prevData.ID;
		UpdateSubmarineInfo();
	}
	
	//选择下一个潜艇
	public void SelectNextSubmarine(){
		SubmarineBaseData nextData = DataManager.Instance.GetNextSubmarineData(m_CurSelectedSubmarine);
		if(nextData == null)
			return;
		
		m_CurSelectedSubmarine = nextData.ID;
		UpdateSubmarineInfo();
	}
	
	//根据当前潜艇ID刷新潜艇信息
	private void UpdateSubmarineInfo(){
		// Unlike Init, this also sets the tip label and shows or hides the hire and buy controls
		// both ways for the new submarine.
		m_SubmarineData = DataManager.Instance.GetSubmarineData(m_CurSelectedSubmarine);
		m_SubmarineAttrib = Global.Instance.newPlayer.submarineAttirb[m_CurSelectedSubmarine];
		
		m_SubmarineName.text = m_SubmarineData.Name;
		this.mHireExpense = GetSelectedSubmarineData().mHireExpense;
		this.mBuyExpense = GetSelectedSubmarineData().mBuyExpense;
		this.mRentTime = GetSelectedSubmarineData().mRentTime;

		m_HireButton.GetChild(0).GetComponent<UILabel>().text = mHireExpense.ToString();
		m_HireButton.GetChild(0).GetChild(0).GetComponent<UILabel>().text = mHireExpense.ToString();
		string temp_str = "租" + mRentTime +"小时";
		m_HireButton.GetChild(1).GetComponent<UILabel>().text = temp_str;
		m_HireButton.GetChild(1).GetChild(0).GetComponent<UILabel>().text = temp_str;
		int chargeCue_num =  mBuyExpense - (int)Global.Instance.newPlayer.rechargeDiamond;
		if( chargeCue_num >0 ){ 
			m_BuyButton.GetChild(0).GetComponent<UILabel>().text = "再充￥" + chargeCue_num +"元";
		}
		bool unlockForever = GetSelectedSubmarineAttrib().unlockedForever;
		m_HireButton.gameObject.SetActive(!unlockForever);
		m_BuyButton.gameObject.SetActive(!unlockForever);
		m_UnlockForeverSubMInfo.SetActive(unlockForever);

		m_lbSubmarineTip.text = m_SubmarineData.m_SubmarineTip;
		// ChangeUIState runs before Prepare; both use the attributes just loaded, so their order
		// does not change the result.
		ChangeUIState();
		
		UpdataFireNeed();
		Prepare();
		checkPreviousAndNext();
	}
	
	private void checkPreviousAndNext(){
		SubmarineBaseData prevData = DataManager.Instance.GetPreviousSubmarineData(m_CurSelectedSubmarine);
		// Each arrow is shown only when there is a neighbour in that direction.
		mArrowPrevious.SetActive(prevData != null);
		SubmarineBaseData nextData = DataManager.Instance.GetNextSubmarineData(m_CurSelectedSubmarine);
		mArrowNext.SetActive(nextData != null);
	}

    public void RulesButton()
    {
        UI_Rules.Instance.ShowOpenWindow("submarine");
    }

	public void FlashDiamondNum()
	{
		// Skips the refresh when another view is in front, so diamond changes made elsewhere do
		// not touch this label.
		if(UIManager.instance._mainView == UIViewType.UI_BOAT)
			m_diamond.ShowNumber((int)Global.Instance.newPlayer.diamondNum);
	}

}
