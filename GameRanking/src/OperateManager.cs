// The operating switches of a session, set once by MainLogic.LogicInit. Written from the callers
// (MainLogic's payout rules, UI_Setting's exit message).
public class OperateManager
{
    private static OperateManager _instance;

    public static OperateManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OperateManager();
            }
            return _instance;
        }
    }

    // The custom edition's payout rules (the CustomEditionEvritra_* ratio values and the gold
    // compensation) apply.
    public bool isInTheGuide;

    // Leaving to the main menu warns that gold is still being raised while waiting.
    public bool showRaiseGoldTip;

    public void Init()
    {
        isInTheGuide = Global.Instance.opt_type == OperatePlatformType.CustomEditionSub;
    }
}
