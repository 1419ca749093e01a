/*
 * Skill top-up window for two skill types. OnOpen fills the price and count labels from the chosen
 * skill's data and stores the type in addSkillInfo. BuyCounts reads that type to pick a price and
 * pay code, then starts a payment. BuySKillCount, the payment callback, maps the pay code back to
 * a skill and amount, adds the count to the player, refreshes the skill button and saves.
 * CloseWindow closes in two steps, using Num.
 */
using UnityEngine;

public class UI_Skill : UIWindow
{
    static UI_Skill _lkn;
    public Transform Skill_1;
    public Transform Skill_2;
    public Transform ArraySpear;
    public string addSkillInfo = string.Empty;
    /// <summary>
    /// Close-step counter: OnOpen sets it to 2, the first CloseWindow lowers it to 1, and the next
    /// CloseWindow really closes.
    /// </summary>
    private int Num = 2;

    public static UI_Skill Instance
    {
        get
        {
            if (_lkn == (UI_Skill)null)
                _lkn = FindObjectOfType<UI_Skill>();
            return _lkn;
        }
    }

    public override void OnOpen(string skillType)
    {
        if (skillType == "AddSpeed")
        {
            Skill_1.gameObject.SetActive(true);
            Skill_2.gameObject.SetActive(false);

            // Row 0 gets the single-purchase price and count, and row 1 gets the bulk ones.
            ArraySpear.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "￥" + DataManager.Instance.GetFireSpeedSkill()._spendOnce + "元";
            ArraySpear.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "购买" + DataManager.Instance.GetFireSpeedSkill()._spendOnceTimes + "次";

            ArraySpear.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "￥" + DataManager.Instance.GetFireSpeedSkill()._spendMany + "元";
            ArraySpear.GetChild(1).GetChild(1).GetComponent<UILabel>().text = "购买" + DataManager.Instance.GetFireSpeedSkill()._spendManyTimes + "次";
        }
        else if (skillType == "ChongFengEx")
        {
            Skill_1.gameObject.SetActive(false);
            Skill_2.gameObject.SetActive(true);

            ArraySpear.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "￥" + DataManager.Instance.GetChongFengExSkill()._spendOnce + "元";
            ArraySpear.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "购买" + DataManager.Instance.GetChongFengExSkill()._spendOnceTimes + "次";

            ArraySpear.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "￥" + DataManager.Instance.GetChongFengExSkill()._spendMany + "元";
            ArraySpear.GetChild(1).GetChild(1).GetComponent<UILabel>().text = "购买" + DataManager.Instance.GetChongFengExSkill()._spendManyTimes + "次";
            
        }
        // Stored even when skillType matches neither branch; in that case the labels keep their
        // earlier text and BuyCounts starts no payment.
        addSkillInfo = skillType;

        base.OnOpen(skillType);
        Num = 2;
        // Each open begins with only the bulk option (row 1) shown, with its scale tween off.
        ArraySpear.GetChild(0).gameObject.SetActive(false);
        ArraySpear.GetChild(1).GetComponent<TweenScale>().enabled = false;
        ArraySpear.GetComponent<UIGrid>().Reposition();
    }

    public override void CloseWindow()
    {
        // First press: instead of closing, row 0 is revealed, row 1's scale tween is turned on and
        // the grid is re-laid out.
        if (Num == 2)
        {
            ArraySpear.GetChild(0).gameObject.SetActive(true);
            ArraySpear.GetChild(1).GetComponent<TweenScale>().enabled = true;
            ArraySpear.GetComponent<UIGrid>().Reposition();
            Num--;

            return;
        }
        base.CloseWindow();
    }

    public void BuyCounts(GameObject itemObj)
    {
        // The button name picks single or bulk; the skill type picks the price and pay code.
        if (itemObj.name == "BtnOnce")
        {
            if (addSkillInfo == "AddSpeed")
            {
                int price = DataManager.Instance.GetFireSpeedSkill()._spendOnce;

                // The pay code's last two digits tell BuySKillCount which skill and amount were
                // bought.
                PayManager.Instance.PayRequest(price, BuySKillCount, "a01", "Skill_AddSpeed");
            }
            if (addSkillInfo == "ChongFengEx")
            {
                int price = DataManager.Instance.GetChongFengExSkill()._spendOnce;

                PayManager.Instance.PayRequest(price, BuySKillCount, "b03", "Skill_ChongFengEx");
            }
        }
        if (itemObj.name == "BtnMany")
        {
            if (addSkillInfo == "AddSpeed")
            {
                int price = DataManager.Instance.GetFireSpeedSkill()._spendMany;
                PayManager.Instance.PayRequest(price, BuySKillCount, "a02", "Skill_AddSpeedMany");
            }
            if (addSkillInfo == "ChongFengEx")
            {
                int price = DataManager.Instance.GetChongFengExSkill()._spendMany;
                PayManager.Instance.PayRequest(price, BuySKillCount, "b04", "Skill_ChongFengExMany");
            }
        }
        // base.CloseWindow skips the two-step override, so the window closes right after a payment
        // starts.
        base.CloseWindow();
    }

    /// <summary>
    /// resultCode 0 counts as success; any other value shows a failure message.
    /// </summary>
    public void BuySKillCount(int resultCode, float price, string paycode)
    {
        if (resultCode == 0)
        {
            // The first character of the pay code is dropped, so only the digits choose the case.
            // For example, "b03" becomes "03": a single ChongFengEx purchase. An unmatched code
            // adds nothing but still saves and reports success.
            string type = paycode.Substring(1);
            int counts = 0;
            switch (type)
            {
                case "01":
                    counts = DataManager.Instance.GetFireSpeedSkill()._spendOnceTimes;
                    // Speed-skill purchases add to dayFirstShootCount, while ChongFengEx purchases
                    // add to dayCanFirstShootCount.
                    Global.Instance.newPlayer.dayFirstShootCount += counts;
                    UI_Main.Instance.skillAddSpeed.Refresh();
                    GoldManager.Instance.ShowNumber(UI_Main.Instance.skillAddSpeed.m_SkillStateTrans.FindChild("NormalUse").position, counts, GoldManager.Instance.diamondAddScoreObj);
                    // After the count is added and the number pops up at the skill's NormalUse
                    // position, the skill is triggered.
                    UI_Main.Instance.skillAddSpeed.OnDoSkill();
                    break;
                case "02":
                    counts = DataManager.Instance.GetFireSpeedSkill()._spendManyTimes;
                    Global.Instance.newPlayer.dayFirstShootCount += counts;
                    UI_Main.Instance.skillAddSpeed.Refresh();
                    GoldManager.Instance.ShowNumber(UI_Main.Instance.skillAddSpeed.m_SkillStateTrans.FindChild("NormalUse").position, counts, GoldManager.Instance.diamondAddScoreObj);
                    UI_Main.Instance.skillAddSpeed.OnDoSkill();
                    break;
                case "03":
                    counts = DataManager.Instance.GetChongFengExSkill()._spendOnceTimes;
                    Global.Instance.newPlayer.dayCanFirstShootCount += counts;
                    UI_Main.Instance.skillChongFeng.Refresh();
                    GoldManager.Instance.ShowNumber(UI_Main.Instance.skillChongFeng.m_SkillStateTrans.FindChild("NormalUse").position, counts, GoldManager.Instance.diamondAddScoreObj);
                    UI_Main.Instance.skillChongFeng.OnDoSkill();
                    break;
                case "04":
                    counts = DataManager.Instance.GetChongFengExSkill()._spendManyTimes;
                    Global.Instance.newPlayer.dayCanFirstShootCount += counts;
                    UI_Main.Instance.skillChongFeng.Refresh();
                    GoldManager.Instance.ShowNumber(UI_Main.Instance.skillChongFeng.m_SkillStateTrans.FindChild("NormalUse").position, counts, GoldManager.Instance.diamondAddScoreObj);
                    UI_Main.Instance.skillChongFeng.OnDoSkill();
                    break;
            }
            MainLogic.Save();
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "购买成功！");
        }
        else
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, "购买失败,如果已扣款,请点击商城里的补单按钮！");
        }
    }
} 
