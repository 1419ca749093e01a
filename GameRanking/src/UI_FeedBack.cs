/*
 * Runs the feedback window. On open it fills a contact label from the GMQQ and GMMail global
 * values and a second label with the player's uid and region. It also clears the input box. Typed
 * text of at least five characters goes to NetLogic.SendUserComment. The send interval and contact
 * text are loaded from DataManager only on the first open, guarded by mInsertCD. The remaining
 * cooldown is worked out from mLastSendTime against mSendCD, and setBtnState switches the send
 * button between its two child views.
 */
using UnityEngine;
using System;

public class UI_FeedBack : UIWindow
{
    public UIInput mInputMessage;
    public GameObject mSendCDBtn;
    public UILabel mContent;

    private static UI_FeedBack t_UIConfirmation;
    /// <summary>
    /// Looks the window up in the scene on first use and caches it; Unity's overloaded == also
    /// treats a destroyed object as null, so a new lookup happens then.
    /// </summary>
    public static UI_FeedBack Instance
    {
        get
        {
            if (t_UIConfirmation == null)
            {
                t_UIConfirmation = GameObject.FindObjectOfType<UI_FeedBack>();
            }
            return t_UIConfirmation;
        }
    }
    
    private int mSendCD;//发送间隔时间
    private DateTime mLastSendTime;//开始发送时间
    private bool mInsertCD;
    private int mShowCD;//剩余显示时间
    
    public override void OnOpen(string arg)
    {
        base.OnOpen(arg);

        // Config values are read once; later opens keep the cached interval and contact text.
        if (!mInsertCD)
        {
            // FeedBackCD is taken as hours and turned into whole seconds, truncated by the cast;
            // 0.5 gives 1800.
            mSendCD = (int)(DataManager.Instance.GetGlobalVarFloat("FeedBackCD") * 3600);
            mContent.text = "客服QQ:" + DataManager.Instance.GetGlobalVarString("GMQQ");
            mContent.text +=  "  客服邮箱:" + DataManager.Instance.GetGlobalVarString("GMMail");
            mInsertCD = true ;
        }

        // Rebuilt on every open so a changed uid or region shows; [FF0000] and [-] are NGUI colour
        // tags that start and end the red text.
        mContent.transform.GetChild(1).GetComponent<UILabel>().text = "用户ID:[FF0000]" + Global.Instance.newPlayer.uid + "  [-]所在大区:[FF0000]" + Global.Instance.newPlayer.curRegionName + "[-]";
        mInputMessage.value = string.Empty;
    }
    public void OnSendAdvice()
    {
        // Length counts UTF-16 chars, so five Chinese characters pass the check.
        if (mInputMessage.value.Length < 5)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("请至少输入5个字！", IconType.IT_None, 1f, 0, true);
            return;
        }

        NetLogic.Instance.SendUserComment(mInputMessage.value);
    }

    private void setBtnState(bool state)
    {
        // Enabled shows child 0 and hides child 1; disabled does the reverse.
        mSendCDBtn.GetComponent<UIButton>().isEnabled = state;
        mSendCDBtn.transform.GetChild(0).gameObject.SetActive(state);
        mSendCDBtn.transform.GetChild(1).gameObject.SetActive(!state);
    }

    public void OnCopyGMQQ()
    {
        Platform.Instance.CallCopyText(  DataManager.Instance.GetGlobalVarString("GMQQ"));
    }

    private void ResetTimeRemain()
    {
        TimeSpan time = DateTime.Now - mLastSendTime;
        double duration = time.TotalSeconds;
        // The absolute value keeps elapsed time positive if the clock moved backwards.
        if (duration < 0)
        {
            duration = duration * -1;
        }

        // With mSendCD 1800 and 600 s elapsed this gives 1200; once elapsed time passes the
        // interval the result goes negative.
        mShowCD = mSendCD - (int)duration;
    }
}
