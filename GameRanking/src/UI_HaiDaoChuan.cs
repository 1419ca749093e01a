/*
 * Draws the exploration window: level artwork, two progress bars, the single and ten-roll slot
 * buttons, countdown text and a list of collected rewards. Button presses go to the manager, while
 * the slot objects call back here to switch each slot's button between idle, counting and
 * collectable. Most elements are reached by fixed child indices, so each panel's child order
 * matters. Child 0 is the idle cost button, child 1 the timer or status label, and child 2 the
 * collectable marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UI_HaiDaoChuan : UIWindow
{
    public Transform LevelPicPanel;

    public Transform LevelNamePanel;

    public Transform LevelTipPanel;

    public Transform LevelThreePanel;

    public Transform LevelOnePanel;

    public Transform LevelTwoPanel;

    public UISlider PlayerLevelExpSlider;

    public UISlider PlayerLevelGoldSlider;

    public GameObject AchieveSmallPrefab;

    public UIGrid GetAchieveItemGrid;

    public UIScrollBar _UIScrollBar;

    public GameObject EffectGetAchieveTen;

    public UILabel GetAchieveNumberLabel;

    /// <summary>
    /// Reward entries created by DisplayReward and destroyed together by BackHaiDaoChuan.
    /// </summary>
    private List<Transform> destoryList = new List<Transform>();

    private static UI_HaiDaoChuan m_Manager;
    /// <summary>
    /// Found in the scene on first access and cached; the slot scripts reach the window through
    /// this property.
    /// </summary>
    public static UI_HaiDaoChuan _UI_HaiDaoChuan
    {
        get
        {
            if (m_Manager == null)
            {
                m_Manager = FindObjectOfType<UI_HaiDaoChuan>();
            }
            return m_Manager;
        }
    }

    /// <summary>
    /// Forwards the clicked button's object name, which the manager compares with Once and Ten.
    /// </summary>
    public void GetAchieve(GameObject DoneBtn)
    {
        HaiDaoChuanManager.Manager.BtnOnceGetAchieve(DoneBtn.name);
    }



    public void ShowLevelOne()
    {
        LevelPicPanel.GetChild(0).gameObject.SetActive(true);
        LevelPicPanel.GetChild(1).gameObject.SetActive(false);
        LevelNamePanel.GetChild(0).gameObject.SetActive(false);
        LevelTipPanel.GetChild(0).gameObject.SetActive(true);
        LevelTipPanel.GetChild(1).gameObject.SetActive(false);
    }

    public void ShowLevelTwo()
    {
        LevelPicPanel.GetChild(0).gameObject.SetActive(false);
        LevelPicPanel.GetChild(1).gameObject.SetActive(true);
        LevelNamePanel.GetChild(0).gameObject.SetActive(false);
        LevelTipPanel.GetChild(1).gameObject.SetActive(true);
        LevelTipPanel.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the level name instead of the artwork and tips, and hides LevelThreePanel.
    /// </summary>
    public void ShowLevelThree()
    {
        LevelPicPanel.GetChild(0).gameObject.SetActive(false);
        LevelPicPanel.GetChild(1).gameObject.SetActive(false);
        LevelNamePanel.GetChild(0).gameObject.SetActive(true);
        LevelTipPanel.GetChild(0).gameObject.SetActive(false);
        LevelTipPanel.GetChild(1).gameObject.SetActive(false);
        LevelThreePanel.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        HaiDaoChuanAttrib HaiDaoChuan = Global.Instance.newPlayer.haidaochuanAttrib;
        // Level 3 and above match none of these branches, so the panels keep their last state.
        if (HaiDaoChuan.HaiDaoChuanLevel == 0)
        {
            ShowLevelOne();
        }
        if (HaiDaoChuan.HaiDaoChuanLevel == 1)
        {
            ShowLevelTwo();
        }
        if (HaiDaoChuan.HaiDaoChuanLevel == 2)
        {
            ShowLevelThree();
        }

        // The float cast keeps the ratio from integer division. Example: progress of 30 out of 120
        // fills the bar to 0.25. Past level 2, pinned progress fills it completely.
        PlayerLevelExpSlider.value = (float)HaiDaoChuan.ExpProgress / DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).ExpProNeed;
        PlayerLevelGoldSlider.value = (float)HaiDaoChuan.GoldProgress / DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).GoldProNeed;
        PlayerLevelExpSlider.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = HaiDaoChuan.ExpProgress + "/" + DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).ExpProNeed;
        PlayerLevelGoldSlider.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = HaiDaoChuan.GoldProgress + "/" + DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).GoldProNeed;
        UI_Main.Instance.RefreshGoldCount();
        UI_Main.Instance.RefreshDiamondCount();
    }

    /// <summary>
    /// The single slot shows the tier's gold price, while the ten-roll slot shows fixed text.
    /// </summary>
    public void BtnStateChangeToNormal(int _ID)
    {
        if (_ID == 1)
        {
            LevelOnePanel.GetChild(0).gameObject.SetActive(true);
            LevelOnePanel.GetChild(1).gameObject.SetActive(false);
            LevelOnePanel.GetChild(0).GetChild(1).GetComponent<UILabel>().text = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).Gold.ToString();
            LevelOnePanel.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = DataManager.Instance.GetHaiDaoChuan(HaiDaoChuanManager.Manager.activeHaiDaoChuanID).Gold.ToString();
            LevelOnePanel.GetChild(2).gameObject.SetActive(false);
        }
        if (_ID == 10)
        {
            LevelTwoPanel.GetChild(0).gameObject.SetActive(true);
            LevelTwoPanel.GetChild(1).gameObject.SetActive(false);
            LevelTwoPanel.GetChild(0).GetChild(1).GetComponent<UILabel>().text = "10次探险";
            LevelTwoPanel.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = "10次探险";

            LevelTwoPanel.GetChild(2).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the window to its reward view and adds one entry per roll. Entries are numbered from 1
    /// and show their four amounts as sprite digits.
    /// </summary>
    public void DisplayReward(List<HaiDaoChuanAchieveGet> _HaiDaoChuanAchieve)
    {
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        for (int i = 0; i < _HaiDaoChuanAchieve.Count; i++)
        {
            HaiDaoChuanAchieveGet t = _HaiDaoChuanAchieve[i];

            
            GameObject newitem = Instantiate(AchieveSmallPrefab) as GameObject;
            destoryList.Add(newitem.transform);
            newitem.gameObject.SetActive(true);

            //Add UIItemGrid
            newitem.transform.parent = GetAchieveItemGrid.transform;
            // Position and scale are reset after reparenting, so each entry sits at the grid
            // origin at unit size before Reposition lays it out.
            newitem.transform.localPosition = Vector3.zero;
            newitem.transform.localScale = Vector3.one;

            //NumGlobal add
            int[] My = new int[] { t.ExpPlus, t.GoldPlus, t.Gold, t.DropDiamond };
            // Row j of the entry shows My[j], in the order ExpPlus, GoldPlus, Gold, DropDiamond,
            // so the prefab's rows must follow that order.
            for (int j = 0; j < 4; j++)
            {
                GlobalNumCount whr = new GlobalNumCount();
                whr.parent = newitem.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(j).GetChild(1).GetComponent<UIGrid>();
                whr.dest = newitem.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(j).GetChild(2).gameObject;
                whr.width = 30;
                whr.height = 18;
                whr.atlasName = "gold_";
                whr.ShowNumber(My[j]);
            }

            newitem.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UILabel>().text = "第" +  (i + 1) + "次探宝";
            // The scroll reset and layout run after every entry, so the scroll bar ends at 0 with
            // all entries placed.
            _UIScrollBar.value = 0;
            GetAchieveItemGrid.Reposition();

        }
        GetAchieveNumberLabel.text = _HaiDaoChuanAchieve.Count.ToString();
    }

    /// <summary>
    /// Returns from the reward view to the main view, destroying every entry from the last
    /// DisplayReward.
    /// </summary>
    public void BackHaiDaoChuan()
    {
        for (int i = 0; i < destoryList.Count; i++)
        {
            Destroy(destoryList[i].gameObject);
        }
        destoryList.Clear();
        transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the star effect on close, covering countdowns that ended while another main view
    /// was showing.
    /// </summary>
    public override void CloseWindow()
    {
        HaiDaoChuanManager.Manager.RefreshEffect();
        base.CloseWindow();
    }

    public void BtnStateChangeRunToFind(int _ID)
    {
        if (_ID == 1)
        {
            LevelOnePanel.GetChild(0).gameObject.SetActive(false);
            LevelOnePanel.GetChild(1).gameObject.SetActive(true);
            LevelOnePanel.GetChild(2).gameObject.SetActive(false);
        }
        if (_ID == 10)
        {
            LevelTwoPanel.GetChild(0).gameObject.SetActive(false);
            LevelTwoPanel.GetChild(1).gameObject.SetActive(true);
            LevelTwoPanel.GetChild(2).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Name is the slot ID, 1 or 10; other values are ignored. Each label and its child label get
    /// the same text.
    /// </summary>
    public void SetTime(int Name, string _Time)
    {
        if (Name == 1)
        {
            LevelOnePanel.GetChild(1).GetComponent<UILabel>().text = _Time;
            LevelOnePanel.GetChild(1).GetChild(0).GetComponent<UILabel>().text = _Time;
        }
        if (Name == 10)
        {
            LevelTwoPanel.GetChild(1).GetComponent<UILabel>().text = _Time;
            LevelTwoPanel.GetChild(1).GetChild(0).GetComponent<UILabel>().text = _Time;
        }
    }

    public void BtnStateChangeCanBeAchieved(int _ID)
    {
        if (_ID == 1)
        {
            BtnToCanBeAchieved(LevelOnePanel);
        }
        if (_ID == 10)
        {
            BtnToCanBeAchieved(LevelTwoPanel);
        }
    }

    /// <summary>
    /// Shows the collectable marker and turns the timer label into the collect prompt.
    /// </summary>
    private void BtnToCanBeAchieved(Transform The)
    {
        The.GetChild(2).gameObject.SetActive(true);
        The.GetChild(0).gameObject.SetActive(false);
        The.GetChild(1).gameObject.SetActive(true);
        The.GetChild(1).GetComponent<UILabel>().text = "收获";
        The.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "收获";
    }

    public void ShowGetAchieve(HaiDaoChuanExploreData _HaiDaoChuanAchieve)
    {
        StartCoroutine(IEShowGetAchieve(_HaiDaoChuanAchieve));
    }

    /// <summary>
    /// Shows the ten-roll effect for two seconds, starting at the end of the current frame.
    /// </summary>
    IEnumerator IEShowGetAchieve(HaiDaoChuanExploreData _HaiDaoChuanData)
    {
        List<HaiDaoChuanAchieveGet> _HaiDaoChuanAchieve = _HaiDaoChuanData.HaiDaoChuanAchieve;
        yield return new WaitForEndOfFrame();

        EffectGetAchieveTen.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        EffectGetAchieveTen.SetActive(false);
    }

    public void RulesButton()
    {
        UI_Rules.Instance.ShowOpenWindow("treasure");
    }
}
