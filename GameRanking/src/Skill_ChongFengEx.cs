/*
 * Runs a timed special-weapon skill. While it lasts, the player's cannon is hidden and a separate
 * Weapon fires instead, and hits counted in MainLogic.m_HitCount fill a five-step gauge toward a
 * randomised target. OnDoSkill checks the skill state and MainLogic's prepare state, then starts
 * IEStartDoSkill. That coroutine sets up the weapon and ticks once a second until the target is
 * reached or time runs out, then pays gold and restores the cannon and the previous ratio. The
 * first use is free and sets isTaiwanJinInBankOnStart; later uses spend dayCanFirstShootCount.
 * ChongFengExFire and DoFire are the firing path while the skill runs.
 */
using UnityEngine;
using System.Collections;

public class Skill_ChongFengEx : Skill {
	public Transform m_BtnPlayTransform;
	int m_SavedPowerUp;
	int m_FireAniIndex;
	
	public Transform m_TuJiFillTrans;
	public ParticleSystem m_FinishParticle;
	bool m_CanFire = true;
	public Weapon m_Weapon = new Weapon();
	
	Quaternion m_WeaponRotation = new Quaternion();
	public string[] m_FireAniSprites = new string[3];
	// MainLogic sets it to -1 when a weapon trial ends.
	public int selectedIndex;
	public UISprite m_Texture;
	
	public override void Init(){
		m_TimeLabel.fontSize = 32;
		// Once the free use is taken the skill starts in Normal; UnLock then updates the lock
		// panel if the level or the flag allows.
		if (Global.Instance.newPlayer.isTaiwanJinInBankOnStart){
			skillState = SkillState.Normal;
		} else {
			skillState = SkillState.None;
		}
		UnLock((int)Global.Instance.newPlayer.level);
		Refresh();
	}
	/// <summary>
	/// Either reaching the table unlock level or having used the skill once switches the lock
	/// children; below that level, and without the flag, nothing changes.
	/// </summary>
	public override void UnLock(int level){
		int unlockLevel = DataManager.Instance.GetChongFengExSkill().m_UnlockLevel;
		if (level >= unlockLevel || Global.Instance.newPlayer.isTaiwanJinInBankOnStart){
			m_LockAniTrans.GetChild(0).gameObject.SetActive(true);
			m_LockAniTrans.GetChild(1).gameObject.SetActive(false);		
			Refresh();
		}
	}
	public override void AddSkillCount(int count){
		Player player = Global.Instance.newPlayer;
		player.dayCanFirstShootCount += count;
		Refresh();
	}
	
	/// <summary>
	/// The None case also moves the state to First when the player's level qualifies, so the
	/// Refresh call in OnDoSkill's None branch can make the skill usable on the spot.
	/// </summary>
	public override void Refresh(){
		switch(skillState){
		case SkillState.None:
			int unlockLevel = DataManager.Instance.GetChongFengExSkill().m_UnlockLevel;
			if (Global.Instance.newPlayer.level < unlockLevel){ 
				m_SkillStateTrans.GetChild(0).gameObject.SetActive(true);
				m_SkillStateTrans.GetChild(1).gameObject.SetActive(false);		
				m_SkillStateTrans.GetChild(2).gameObject.SetActive(false);
				m_SkillStateTrans.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "flsh_Select_suod";
				m_SkillStateTrans.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "LV." + unlockLevel;
				skillState = SkillState.None;
			} else {
				skillState = SkillState.First;
				m_SkillStateTrans.GetChild(0).gameObject.SetActive(false);
				m_SkillStateTrans.GetChild(1).gameObject.SetActive(true);		
				m_SkillStateTrans.GetChild(2).gameObject.SetActive(false);
			}
			break;
		case SkillState.First:
			m_SkillStateTrans.GetChild(0).gameObject.SetActive(false);
			m_SkillStateTrans.GetChild(1).gameObject.SetActive(true);		
			m_SkillStateTrans.GetChild(2).gameObject.SetActive(false);
			break;
		case SkillState.Normal:
			m_SkillStateTrans.GetChild(0).gameObject.SetActive(false);
			m_SkillStateTrans.GetChild(1).gameObject.SetActive(false);		
			m_SkillStateTrans.GetChild(2).gameObject.SetActive(true);
			m_SkillStateTrans.GetChild(2).GetChild(0).GetComponent<UILabel>().text = Global.Instance.newPlayer.dayCanFirstShootCount.ToString();
			break;
		}
	}
	
	public override void OnDoSkill (){
		// Trial-weapon mode blocks the skill before any state or count is consumed.
		if (MainLogic.instance.isInExperience){
			UI_MessageBoard.Instance.ShowMessageBoard("新武器免费体验下暂时无法使用超级炮！",IconType.IT_None,MsgBoardPos.MBP_Top,MsgBoardBg.MBT_Trans,1f,0,true);
			return;
		}
		switch(skillState){
		case SkillState.None:
			int unlockLevel = DataManager.Instance.GetChongFengExSkill().m_UnlockLevel;
			UI_MessageBoard.Instance.ShowMessageBoard(unlockLevel + "级解锁！",IconType.IT_None,2f,0,true);
			Refresh();
			break;
		case SkillState.First:
			// Both the First and Normal branches act only when MainLogic's current skill-prepare
			// type is normal, so a press during another prepare phase does nothing.
			if (MainLogic.instance.GetIsCurSkillParepareTypeNormal()){
				MainLogic.instance.GotoSkillPrepare(TypeSkillPrepare.TSP_ChaoJiPao);
				MainLogic.instance.GotoSkillState(TypeSkill.TS_ChaoJiPao);
				StartCoroutine(IEStartDoSkill());
				// The free flag is set while skillState is still First, so IEStartDoSkill still
				// picks m_FirstRatio; the state becomes Normal only when the skill ends.
				Global.Instance.newPlayer.isTaiwanJinInBankOnStart = true;	
				MainLogic.instance.TVMouseClose();
			}
			break;
		case SkillState.Normal:
			if (MainLogic.instance.GetIsCurSkillParepareTypeNormal()){
				if (Global.Instance.newPlayer.dayCanFirstShootCount > 0){
					MainLogic.instance.GotoSkillPrepare(TypeSkillPrepare.TSP_ChaoJiPao);
					MainLogic.instance.GotoSkillState(TypeSkill.TS_ChaoJiPao);
					Global.Instance.newPlayer.activityAttribute.ChargeSkillTimes++;
					Global.Instance.newPlayer.activityAttribute.ContinueShotCount++;
					Global.Instance.newPlayer.dayCanFirstShootCount --;
					UI_MessageBoard.Instance.ShowMessageBoard("进入冲锋炮EX无消耗攻击状态，攻击任何对象，无消耗！！！",IconType.IT_None,1f,0,true);
                    StartCoroutine(IEStartDoSkill());
					Refresh();
					MainLogic.instance.TVMouseClose();
				} else {
					// With no uses left, the skill window opens instead, keyed to this skill.
					UIManager.instance.OpenWindow(UIViewType.UI_Skill,"ChongFengEx");
				}
			}
			break;
		}
	}
	
	IEnumerator IEStartDoSkill(){
		// isSkill stays true until teardown at the end of this coroutine; IsRunSkillChongFengEx
		// reports it.
		isSkill=true;
		// Hit count and input are cleared so only hits made during this run count toward the
		// target.
		MainLogic.instance.m_HitCount = 0;
		InputManager.Instance.Reset();
		MainLogic.instance.ResetInputDNF();
		m_SavedPowerUp = (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio;
		MainLogic.instance.m_IsChongFengEx = true;
		ChongFengExData data = DataManager.Instance.GetChongFengExSkill();
	
		m_Weapon.transform.rotation = Quaternion.identity;
		
		m_Weapon.gameObject.SetActive(true);
		InputManager.Instance.cannonTransform.gameObject.SetActive(false);
		m_ParticleObject.gameObject.SetActive(true);
		// The free first use and later paid uses take separate ratios from the table.
		if (skillState == SkillState.First)
		{
			MainLogic.instance.SetCurRatio( DataManager.Instance.GetChongFengExSkill()._fistUseRatio );
		}
		else
		{
			MainLogic.instance.SetCurRatio( DataManager.Instance.GetChongFengExSkill()._normalUseRatio );
		}
		
		int time1;
		// Random.Range with ints excludes its upper bound, so with _getGoldMax 100 and range 20,
		// time1 falls in 80 to 119. Scaling by a current weapon ratio of 5 then gives a target
		// such as 500 hits.
		time1 = data._getGoldMax + Random.Range(-data._getGoldMaxRange,data._getGoldMaxRange);
		int time2;
		time2 = time1 * (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio;
		float[] com = new float[]{0.2f,0.4f,0.6f,0.8f,1f};
		int fillIndex;
		
		int totalTime = DataManager.Instance.GetChongFengExSkill()._runAllTime;
		m_SuoDuanTime = totalTime;
		while(true){
			// fillIndex is the first step whose share of time2 the hit count has not passed. With
			// time2 500 and 150 hits, 150 is above 100 but within 200, so step 1 is shown and
			// every other child is hidden.
			fillIndex = 0;
			for (int i = 0; i < com.Length; i++){
				if (MainLogic.instance.m_HitCount <= time2 * com[i]){
					fillIndex = i;
					break;
				}
			}
			for (int i = 0 ; i < m_TuJiFillTrans.childCount; i ++){
				if (i == fillIndex){
					m_TuJiFillTrans.GetChild(i).gameObject.SetActive(true);
				} else {
					m_TuJiFillTrans.GetChild(i).gameObject.SetActive(false);
				}
			}
			// The counter drops before the end check and the wait comes after it. With _runAllTime
			// 10, the tenth pass reaches 0 and ends without waiting, about nine seconds in.
			m_SuoDuanTime -- ;
			m_SuoDuanImage.fillAmount = (float)(int)m_SuoDuanTime / (float)totalTime;
			// Progress is shown as a whole percent, so 150 of 500 gives 30%.
			m_TimeLabel.text = ((int)(((float)(int)MainLogic.instance.m_HitCount / (float)time2) * 100)) + "%";
			if (MainLogic.instance.m_HitCount >= time2 || m_SuoDuanTime <= 0){
				// Gold is paid on either exit and is based on the target, not the hits made: time2
				// 500 with _backEatRatio 0.5 gives 250.
				int addMoney;
				addMoney = (int)(time2 * DataManager.Instance.GetChongFengExSkill()._backEatRatio);
				Global.Instance.newPlayer.gold += addMoney;
				MainLogic.instance.m_HitCount = 0;
				for (int i = 0 ; i < m_TuJiFillTrans.childCount; i ++){
					m_TuJiFillTrans.GetChild(i).gameObject.SetActive(false);
				}
				m_FinishParticle.Play();
				MainLogic.instance.ResetInputDNF();
				break;
			}
			yield return new WaitForSeconds(1.0f);
		}
		
		m_SuoDuanImage.fillAmount = 0.0f;
		m_TimeLabel.text = string.Empty;
		
		m_Weapon.gameObject.SetActive(false);
		m_Weapon.bulletAches[0].Reset();
		InputManager.Instance.cannonTransform.gameObject.SetActive(true);
		m_ParticleObject.gameObject.SetActive(false);
		isSkill = false;
		
		// Teardown restores the previous ratio and the normal prepare type, then sets the state to
		// Normal so Refresh shows the count panel.
		MainLogic.instance.GotoLastRatio();
		MainLogic.instance.ReSetCurSkllTypeNormal();
		skillState = SkillState.Normal;
		Refresh();
	}
	
	public void ChongFengExFire(){
		m_Weapon.Fire();
		StartCoroutine(IEFireAni());
	}
    public void ChongFengExFire(Vector3 targetPos){
		// The fire interval is divided by MainLogic.m_FireSpeedRatio, so with that ratio at 2 a
		// 0.3 s interval becomes 0.15 s. m_LastFireTime is updated even when DoFire returns early.
		if ((Time.time - m_Weapon.bulletAches[0].m_LastFireTime) >= m_Weapon.bulletAches[0].m_FireInterval/MainLogic.instance.m_FireSpeedRatio)
		{
		    Vector3 normalize1 = Vector3.Normalize(targetPos - m_Weapon.transform.position);
		    // Each shot picks one fire point at random from the first bullet ache's list.
		    int index = Random.Range(0, m_Weapon.bulletAches[0].m_FirePoints.Count);
		    Vector3 position = m_Weapon.bulletAches[0].m_FirePoints[index].position;
		    DoFire(normalize1, position, targetPos);
		    m_Weapon.bulletAches[0].m_LastFireTime = Time.time;
		}
	}
	/// <summary>
	/// Steps through m_FireAniSprites three times, each for a third of the current fire interval.
	/// The index advances before use and wraps, so with three sprites and the index at 0, entries
	/// 1, 2 and 0 are shown.
	/// </summary>
	IEnumerator IEFireAni()
	{
		float duration = m_Weapon.bulletAches[0].m_FireInterval / MainLogic.instance.m_FireSpeedRatio;
		for (int i = 0; i < 3; ++i)
		{
			m_FireAniIndex ++;
			if (m_FireAniIndex >= m_FireAniSprites.Length)
			{
				m_FireAniIndex = 0;
			}
			m_Texture.spriteName = m_FireAniSprites[m_FireAniIndex];
			yield return new WaitForSeconds(duration/3);
		}
	}
	
	/// <summary>
	/// gunRotation carries the target screen position from ChongFengExFire. It and the gun head are
	/// mapped to world space, and a target closer than 0.3 units cancels the shot with no animation
	/// or sound.
	/// </summary>
	void DoFire(Vector3 normalResult,Vector3 gunPos,Vector3 gunRotation)
	{
		Vector3 worldFirePos = MainLogic.instance.PointUIToWorld(m_Weapon.bulletAches[0].m_GunHead.position);
		Vector3 worldToFire = MainLogic.instance.PointScreenToWorld(gunRotation);
		if (Vector2.Distance(worldFirePos,worldToFire) < 0.3f){
			return;
		}
		
		Player m_Player = Global.Instance.newPlayer;
		
		gunPos = MainLogic.instance.PointUIToWorld(gunPos);
		
		StartCoroutine(IEFireAni());
		m_Weapon.bulletAches[0].DoFireAni();
		m_Weapon.bulletAches[0].PlayFireSpecialEffect();
		// The bullet takes the player's current weapon ratio, cast to int.
		m_Weapon.bulletAches[0].Creat(normalResult, gunPos, (int)m_Player.weaponRatioAttrib.currentRatio,0,gunRotation,m_Weapon.propertyAffects);
        SoundManager.inst.PlaySound(m_Weapon.bulletAches[0].m_FireSound);
    }
	
	public bool IsRunSkillChongFengEx(){
		return isSkill;
	}
}
