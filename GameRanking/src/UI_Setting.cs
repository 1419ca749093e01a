/*
 * Settings window: sets its two volume sliders from the saved player values on Start, and pushes
 * slider changes to the sound manager. The return-to-menu flow asks for confirmation first; on OK
 * it saves the player and goes back to the startup scenes.
 */
using UnityEngine;

public class UI_Setting : UIWindow
{
    public UISlider BackGroundSound;
    public UISlider SoundEffect;
    public UIBtnExt btn_ExitGame;
    static UI_Setting _instance;

    public static UI_Setting instance
    {
        get
        {
            if (_instance == (UI_Setting)null)
                _instance = FindObjectOfType<UI_Setting>();
            return _instance;
        }
    }

    void Start()
    {
        BackGroundSound.value = Global.Instance.newPlayer.bgMusicSound;
        SoundEffect.value = Global.Instance.newPlayer.effectSound;
    }

    public void BackGroundMusicChange()
    {
        SoundManager.inst.SetMusicVolume(BackGroundSound.value, 0.5f);
    }

    public void SoundEffectChange()
    {
        SoundManager.inst.SetSoundVolume(SoundEffect.value);
    }

    public void ReturnMainMenu()
    {
        // When showRaiseGoldTip is set, the exit message warns about passive gold income. Below RaiseGoldMax
        // the gold is still accruing, so the warning is generic; otherwise it states the
        // per-minute rate.
        if (OperateManager.Instance.showRaiseGoldTip)
        {
            // Both branches and the else below pass ReturnMainMenuOK as the confirm callback; only
            // the message text differs.
            if ((int)Global.Instance.newPlayer.gold < DataManager.Instance.GetGlobalVarInt("RaiseGoldMax"))
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "当前可等待金币获得，是否继续退出？", ReturnMainMenuOK);
            else
            {
                // Gold per minute is RaiseGold × 60 / RaiseGoldTimeScale, cut to an int. For
                // example, 10 and 30 give 20.
                string goldAdd = ((int)(DataManager.Instance.GetGlobalVarInt("RaiseGold") * 60f / DataManager.Instance.GetGlobalVarInt("RaiseGoldTimeScale"))).ToString();
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "当金币低于" + DataManager.Instance.GetGlobalVarInt("RaiseGoldMax") + "个时,每分钟会获得"+ goldAdd +"个金币，是否继续退出？", ReturnMainMenuOK);
            }
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "是否返回主界面？", ReturnMainMenuOK);
        }
    }

    private void ReturnMainMenuOK()
    {
        // The music type is set before PlayMainBG is called, and the player is saved before the
        // scene change.
        SoundManager.inst.mCurMusicType = BGMusicType.MainMenu;
        Player.Save(Global.Instance.newPlayer);
        SoundManager.inst.PlayMainBG();
        MainLogic.instance.ReturnStartupScenes();
    }
}
