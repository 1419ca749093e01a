using UnityEngine;

public class UIInformEffectTargetTran : MonoBehaviour {
    private static UIInformEffectTargetTran _sgUIInformEffectTargetTran;
    public Transform goldTran;
    public Transform moneyTran;

    void updef()
    {
        goldTran.position = UI_Main.Instance.goldCount.transform.GetChild(0).position;
        moneyTran.position = UI_Main.Instance.diamondCount.transform.GetChild(0).position;
    }

    /// <summary>
    /// Runs once, so the targets do not follow the counters if they move later.
    /// </summary>
    void Start()
    {
        this.updef();
    }

    //************ 单类
    public static UIInformEffectTargetTran singleton
    {
        get
        {
            if(!_sgUIInformEffectTargetTran)
            {
                _sgUIInformEffectTargetTran = GameObject.FindObjectOfType<UIInformEffectTargetTran>();
            }

            return _sgUIInformEffectTargetTran;
        }
    }

}
