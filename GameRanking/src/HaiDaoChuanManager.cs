/*
 * Coordinates the single-roll and ten-roll exploration slots. It resets the daily use count,
 * initialises both slots from the player's saved slot data, and routes each button press by slot
 * state to start, speed up or collect. It also maps the player's level to a data tier. It keeps a
 * star effect on the main screen lit while either slot has rewards waiting.
 */
using UnityEngine;

public class HaiDaoChuanManager : MonoBehaviour
{
    private HaiDaoChuanAttrib HaiDaoChuanInfo;

    public HaiDaoChuanExplore OnceExplore;

    public HaiDaoChuanExplore TenExplore;

    private static HaiDaoChuanManager m_Manager;
    /// <summary>
    /// Found in the scene on first access and cached after that.
    /// </summary>
    public static HaiDaoChuanManager Manager
    {
        get
        {
            if (m_Manager == null)
            {
                m_Manager = FindObjectOfType<HaiDaoChuanManager>();
            }
            return m_Manager;
        }
    }

    public void Init()
    {
        // Resets the daily counter before the slots read their data. It stamps the current time,
        // so the next reset waits for another day.
        if (MainLogic.instance.IsBeforeToday(Global.Instance.newPlayer.haidaochuanAttrib.InvestMentTime))
        {
            Global.Instance.newPlayer.haidaochuanAttrib.OneNumber = 0;
            Global.Instance.newPlayer.haidaochuanAttrib.InvestMentTime = System.DateTime.Now;
        }
        HaiDaoChuanInfo = Global.Instance.newPlayer.haidaochuanAttrib;
        if (HaiDaoChuanInfo == null)
        {
            Debug.LogError("weikong ");
        }
        OnceExplore.Init(1, "OnceExplore", "OnceExploreAddSpeedDiamond", HaiDaoChuanInfo.OnceData);
        TenExplore.Init(10, "TenExplore", "TenExploreAddSpeedDiamond", HaiDaoChuanInfo.TenData);
        RefreshEffect();
    }

    public void RefreshEffect()
    {
        if (OnceExplore.exploreData._state == HaiDaoChuanState.CanBeAchieved || TenExplore.exploreData._state == HaiDaoChuanState.CanBeAchieved)
        {
            // The effect target is a fixed child path under the bottom bar, so reordering those
            // children moves the effect.
            UI_Main.Instance.PlayStarEffect(UI_Main.Instance.BottomFixedPosition.GetChild(1).GetChild(3));
        }
        else
        {
            UI_Main.Instance.StopStarEffect(UI_Main.Instance.BottomFixedPosition.GetChild(1).GetChild(3));
        }
    }

    /// <summary>
    /// Maps level to a data row: levels 0, 1 and 2 use rows 0, 1 and 2, and level 3 or higher stays
    /// on row 2.
    /// </summary>
    public int activeHaiDaoChuanID
    {
        get
        {
            int ID;
            if (Global.Instance.newPlayer.haidaochuanAttrib.HaiDaoChuanLevel >= 3)
                ID = 2;
            else
                ID = (int)Global.Instance.newPlayer.haidaochuanAttrib.HaiDaoChuanLevel;
            return ID;
        }
    }

    /// <summary>
    /// Name is the pressed button's GameObject name, so the buttons are expected to be named Once
    /// and Ten.
    /// </summary>
    public void BtnOnceGetAchieve(string Name)
    {
        HaiDaoChuanExplore exp = null;
        if (Name == "Once")
            exp = OnceExplore;
        if (Name == "Ten")
            exp = TenExplore;
        switch (exp.exploreData._state)
        {
            case HaiDaoChuanState.Normal:

                // Each single roll counts once toward the daily limit. At or above the limit, the
                // press only shows the count.
                if (Name == "Once" && Global.Instance.newPlayer.haidaochuanAttrib.OneNumber >= DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit"))
                {
                    UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "本日探宝限制次数：" + Global.Instance.newPlayer.haidaochuanAttrib.OneNumber + "/" + DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit") + "次，请明日再来！");
                    return;
                }
                else if (Name == "Ten")
                {
                    if (Global.Instance.newPlayer.haidaochuanAttrib.OneNumber >= DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit"))
                    {
                        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "本日探宝限制次数：" + Global.Instance.newPlayer.haidaochuanAttrib.OneNumber + "/" + DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit") + "次，请明日再来！");
                        return;
                    }
                    else if (Global.Instance.newPlayer.haidaochuanAttrib.OneNumber > DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit") - 10)
                    {
                        UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "本日探宝限制次数：" + Global.Instance.newPlayer.haidaochuanAttrib.OneNumber + "/" + DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit") + "次，无法10次探宝，请单次探宝！");
                        return;
                    }
                }
                HaiDaoChuanData h = DataManager.Instance.GetHaiDaoChuan(activeHaiDaoChuanID);
                // The confirmation passes StartExplore as its callback, so the gold check runs
                // only after the player confirms.
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "是否投资" + h.Gold * exp.ID + "进行" + exp.ID + "次探险？" + Global.Instance.newPlayer.haidaochuanAttrib.OneNumber + "/" + DataManager.Instance.GetGlobalVarInt("HaiDaoChuanOneDayUseTimesLimit") + "次", exp.StartExplore);
                break;
            case HaiDaoChuanState.RunToFind:
                // The price shown here and the one DoneAchieve charges are read from the same
                // PointDiamond key.
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "是否花费" + DataManager.Instance.GetHaiDaoChuanParaInt(exp.PointDiamond).ToString() + "个钻石" + "立刻加速完成探险？", exp.DoneAchieve);
                break;
            case HaiDaoChuanState.CanBeAchieved: exp.GatherHaiDaoChuanGet(); break;
            default:
                break;
        }
    }
}
