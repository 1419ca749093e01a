using UnityEngine;
using System.Collections;

/// <summary>
/// Fire-rate skill button: raises MainLogic.m_FireSpeedRatio for a timed countdown, with a level
/// lock, one free first use and purchased charges.
/// </summary>
public class Skill_AddSpeed : Skill {
	
	public override void Init(){
		m_TimeLabel.fontSize = 32;
		// A player who already spent the free use goes straight to Normal; otherwise Refresh
		// decides between None and First from the level.
		if (Global.GetInstance().m_Player.m_IsUseFireSpeedFree){
			m_SkillState = SkillState.Normal;
		} else {
			m_SkillState = SkillState.None;
		}
		Refresh();
	}
	
	public override void UnLock(int level){
		int unlockLevel = DataManager.GetInstance().GetFireSpeedSkill().m_UnlockLevel;
		// The lock animation is cleared once the level is reached, or always after the free use,
		// even if the unlock level later rises.
		if (level >= unlockLevel || Global.GetInstance().m_Player.m_IsUseFireSpeedFree){
			m_LockAniTrans.GetChild(0).gameObject.SetActive(true);
			m_LockAniTrans.GetChild(1).gameObject.SetActive(false);		
			Refresh();
		}
	}
	
	public override void AddSkillCount(int count){
		Player player = Global.GetInstance().m_Player;
		player.m_FireSpeedFreeCount += count;
		Refresh();
	}
	
	public void NoSerializeParticle(bool show){
		if (show){
			m_ParticleObject.gameObject.layer = LayerMask.NameToLayer("NGUI");
		} else {
			m_ParticleObject.gameObject.layer = LayerMask.NameToLayer("None");			
		}
	}
	
	/// <summary>
	/// State None re-checks the level on every call and moves itself to First once the player
	/// reaches the unlock level.
	/// </summary>
	public void Refresh(){
		switch(m_SkillState){
		case SkillState.None:
			int unlockLevel = DataManager.GetInstance().GetFireSpeedSkill().m_UnlockLevel;
			if (Global.GetInstance().m_Player.m_Level < unlockLevel){ 
				m_SkillStateTrans.GetChild(0).gameObject.SetActive(true);
				m_SkillStateTrans.GetChild(1).gameObject.SetActive(false);		
				m_SkillStateTrans.GetChild(2).gameObject.SetActive(false);
				m_SkillStateTrans.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "flsh_Select_suod";
				m_SkillStateTrans.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "LV." + unlockLevel;
				m_SkillState = SkillState.None;
			} else {
				m_SkillState = SkillState.First;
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
			m_SkillStateTrans.GetChild(2).GetChild(0).GetComponent<UILabel>().text = Global.GetInstance().m_Player.m_FireSpeedFreeCount.ToString();
			break;
		}
	}
	
	public override void OnDoSkill (){
		switch(m_SkillState){
		case SkillState.None:
			int unlockLevel = DataManager.GetInstance().GetFireSpeedSkill().m_UnlockLevel;
			UI_MessageBoard.GetInstance().ShowMessageBoard(unlockLevel + "级解锁！",IconType.IT_None,2f,0,true);
			break;
		case SkillState.First:
			FireSpeedData data = DataManager.GetInstance().GetFireSpeedSkill();
			// This passes data to a coroutine whose method takes no parameters; the countdown
			// itself re-reads the skill data.
			StartCoroutine("TimeCountDown",data);			
			UI_MessageBoard.GetInstance().ShowMessageBoard(m_SkillDesc,IconType.IT_None,2f,0,true);
			Global.GetInstance().m_Player.m_IsUseFireSpeedFree = true;
			m_SkillState = SkillState.Normal;
			Refresh();
			MainLogic.GetInstance().TVMouseClose();
			break;
		case SkillState.Normal:
			if (Global.GetInstance().m_Player.m_FireSpeedFreeCount > 0){
				Global.GetInstance().m_Player.m_SkillStats.fire_speed_uses++;
				Global.GetInstance().m_Player.m_SkillStats.fire_speed_total_uses++;
				Global.GetInstance().m_Player.m_FireSpeedFreeCount --;
				// Stopping first means a second use restarts the full duration instead of running
				// two countdowns that both reset the ratio.
				StopCoroutine("TimeCountDown");		
				StartCoroutine("TimeCountDown");
				UI_MessageBoard.GetInstance().ShowMessageBoard(m_SkillDesc,IconType.IT_None,2f,0,true);
				Refresh();
				MainLogic.GetInstance().TVMouseClose();
			} else {
				UIManager.GetInstance().OpenWindow(UIViewType.UI_Skill,"AddSpeed");
			}
			break;
		}
	}
	
	IEnumerator TimeCountDown(){
		FireSpeedData data = DataManager.GetInstance().GetFireSpeedSkill();
	
		Platform.GetInstance().CallSendGameStats("speed_fire", (int)Global.GetInstance().m_Player.m_IgnotCash, "channel", Player.ChannelName);
		MainLogic.GetInstance().m_FireSpeedRatio = data.m_SpeedRatio;
		
		int time;
		// Duration plus the VIP bonus truncated to int, e.g. 10 + 5.0 gives 10 counted seconds.
		time = data.m_Duration + (int)DataManager.GetInstance().GetVipLevelDictFloat("FireSpeedTimeAdd");
		m_SuoDuanTime = time;
		m_ParticleObject.gameObject.SetActive(true);
		
		while (m_SuoDuanTime > 0){
			m_SuoDuanTime -- ;
			// The fill drops before the first wait, so with time 10 the bar reads 0.9 at once and
			// 0 on the last tick.
			m_SuoDuanImage.fillAmount = (float)(int)m_SuoDuanTime / (float)time;
			m_TimeLabel.text = m_SuoDuanTime.ToString();
			yield return new WaitForSeconds(1.0f);
		}
		yield return new WaitForEndOfFrame();
		
		m_TimeLabel.text = string.Empty;
		m_SuoDuanImage.fillAmount = 0.0f;
		// Restoring 1 assumes no other code changed the ratio during the countdown.
		MainLogic.GetInstance().m_FireSpeedRatio = 1f;
		m_ParticleObject.gameObject.SetActive(false);
	}
}
