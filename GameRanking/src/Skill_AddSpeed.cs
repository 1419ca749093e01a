/*
 * Drives a fire-speed skill button. Init and UnLock pick the starting state, Refresh shows one of
 * three child panels under m_SkillStateTrans to match skillState, and OnDoSkill spends a use and
 * starts the TimeCountDown coroutine. The first use is free and sets isFirstDePureChannel; after
 * that each use draws on dayFirstShootCount. While the countdown runs, MainLogic's
 * m_FireSpeedRatio is raised, and it is set back to 1 when the time runs out.
 */
using UnityEngine;
using System.Collections;

public class Skill_AddSpeed : Skill {
	public string m_SkillDesc;
	
	public override void Init(){
		m_TimeLabel.fontSize = 32;
		// Once the free use has been taken, the skill opens directly in Normal and shows the
		// remaining count.
		if (Global.Instance.newPlayer.isFirstDePureChannel){
			skillState = SkillState.Normal;
		} else {
			skillState = SkillState.None;
		}
		Refresh();
	}
	
	public override void UnLock(int level){
		int unlockLevel = DataManager.Instance.GetFireSpeedSkill().m_UnlockLevel;
		if (level >= unlockLevel || Global.Instance.newPlayer.isFirstDePureChannel){
			m_LockAniTrans.GetChild(0).gameObject.SetActive(true);
			m_LockAniTrans.GetChild(1).gameObject.SetActive(false);		
			Refresh();
		}
	}
	
	public override void AddSkillCount(int count){
		Player player = Global.Instance.newPlayer;
		player.dayFirstShootCount += count;
		Refresh();
	}
	
	/// <summary>
	/// Moves the particle object onto the named layer, so whether a camera draws it depends on that
	/// camera's culling mask.
	/// </summary>
	public void NoSerializeParticle(bool show){
		if (show){
			m_ParticleObject.gameObject.layer = LayerMask.NameToLayer("NGUI");
		} else {
			m_ParticleObject.gameObject.layer = LayerMask.NameToLayer("None");			
		}
	}
	
	/// <summary>
	/// Child 0 is the locked panel with the unlock level, child 1 is the free first-use panel and
	/// child 2 is the count panel. In the None case Refresh also moves the state to First once the
	/// player's level reaches the unlock level, so calling it after a level-up makes the skill
	/// usable.
	/// </summary>
	public void Refresh(){
		switch(skillState){
		case SkillState.None:
			int unlockLevel = DataManager.Instance.GetFireSpeedSkill().m_UnlockLevel;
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
			m_SkillStateTrans.GetChild(2).GetChild(0).GetComponent<UILabel>().text = Global.Instance.newPlayer.dayFirstShootCount.ToString();
			break;
		}
	}
	
	public override void OnDoSkill (){
		switch(skillState){
		case SkillState.None:
			int unlockLevel = DataManager.Instance.GetFireSpeedSkill().m_UnlockLevel;
			UI_MessageBoard.Instance.ShowMessageBoard(unlockLevel + "级解锁！",IconType.IT_None,2f,0,true);
			break;
		case SkillState.First:
			// The countdown itself re-reads the skill data.
			StartCoroutine("TimeCountDown");			
			UI_MessageBoard.Instance.ShowMessageBoard(m_SkillDesc,IconType.IT_None,2f,0,true);
			Global.Instance.newPlayer.isFirstDePureChannel = true;
			skillState = SkillState.Normal;
			Refresh();
			MainLogic.instance.TVMouseClose();
			break;
		case SkillState.Normal:
			if (Global.Instance.newPlayer.dayFirstShootCount > 0){
				Global.Instance.newPlayer.activityAttribute.SpeedSkillTimes++;
				Global.Instance.newPlayer.activityAttribute.SpeedCount++;
				Global.Instance.newPlayer.dayFirstShootCount --;
				// Stopping by name before starting means a second use while the skill is active
				// restarts the timer from full, instead of running two countdowns that both write
				// the label and reset the ratio.
				StopCoroutine("TimeCountDown");		
				StartCoroutine("TimeCountDown");
				UI_MessageBoard.Instance.ShowMessageBoard(m_SkillDesc,IconType.IT_None,2f,0,true);
				Refresh();
				MainLogic.instance.TVMouseClose();
			} else {
				// With no uses left, the skill window opens instead, keyed to this skill.
				UIManager.instance.OpenWindow(UIViewType.UI_Skill,"AddSpeed");
			}
			break;
		}
	}
	
	IEnumerator TimeCountDown(){
		FireSpeedData data = DataManager.Instance.GetFireSpeedSkill();
	
		Platform.Instance.CallSendGameStats("speed_fire", (int)Global.Instance.newPlayer.accountId, "channel", Player.CurrentChannelName);
		MainLogic.instance.m_FireSpeedRatio = data._multipleRatio;
		
		int time;
		// Duration is the table time plus a VIP bonus, e.g. 20 + 10 = 30 seconds.
		time = data._fireAllTime + (int)DataManager.Instance.GetVipLevelDictFloat("FireSpeedTimeAdd");
		m_SuoDuanTime = time;
		m_ParticleObject.gameObject.SetActive(true);
		
		// The counter drops before each one-second wait. With time 30 the label reads 29 down to
		// 0, and the fill goes from 29/30 to 0 over about 30 seconds.
		while (m_SuoDuanTime > 0){
			m_SuoDuanTime -- ;
			m_SuoDuanImage.fillAmount = (float)(int)m_SuoDuanTime / (float)time;
			m_TimeLabel.text = m_SuoDuanTime.ToString();
			yield return new WaitForSeconds(1.0f);
		}
		yield return new WaitForEndOfFrame();
		
		m_TimeLabel.text = string.Empty;
		m_SuoDuanImage.fillAmount = 0.0f;
		// Restoring 1 ends the speed-up for everything that reads m_FireSpeedRatio, including the
		// fire-interval check in Skill_ChongFengEx.
		MainLogic.instance.m_FireSpeedRatio = 1f;
		m_ParticleObject.gameObject.SetActive(false);
	}
}
