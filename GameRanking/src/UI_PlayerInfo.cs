/*
 * Runs a player-profile dialog used both to register a new player and to edit an existing one: a
 * nickname, a province and a city chosen from lists supplied by DataManager. Register mode starts
 * with a random nickname and keeps the OK button off until a city is picked; OnOk then validates
 * the name, stores the fields on Global.Instance.newPlayer and sends a register request through
 * NetLogic. ModifyPlayerInfo switches the dialog to Modify state once, turning OK into a Close
 * button; edits reveal a diamond-costed save button that sends a modify request. A pooled grid of
 * 45 buttons serves as the province or city picker, and the winName field tells the click handler
 * which list is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Text;

public partial class UI_PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Cached instance; the Get getter searches the scene with FindObjectOfType only while this is
    /// null, so later calls reuse the first component it found.
    /// </summary>
    private static UI_PlayerInfo ins;
    public static UI_PlayerInfo Get
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<UI_PlayerInfo>();
            }
            return ins;
        }
    }

    public UIPlayTween mTween;

    public UIInput nickName;
    public Transform provinceList;
    public GameObject provinceItem;

    public Transform cityList;
    public GameObject cityItem;
    public GameObject cityArea;
    public GameObject provinceArea;
    public GameObject provinceBtn;
    public GameObject cityBtn;
    public GameObject expandBtn;
    public GameObject okBtn;    
    public GameObject title;
    public UILabel titleLabel;
    public UILabel gameId;
    public UILabel provinceLabel;
    public UILabel cityLabel;
    public GameObject saveChanges;
    public GameObject diamond;
    private int nDiamond = 0;
    public GameObject selectAreaBtnTemp;
    public GameObject selectAreaWin;
    public UIGrid grid;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;
    public UIPlayTween tween;
    /// <summary>
    /// Starts as whatever the inspector sets; ModifyPlayerInfo moves it to Modify and this class
    /// never sets it back, which changes which button activeOkBtn drives.
    /// </summary>
    public enum UIState
    {
        Register,
        Modify,
    }
    public UIState state;

    public bool bEnter;
    /// <summary>
    /// Set in Show when the dialog opens over a view other than the rank list, cleared in Hide when
    /// the rank list is the main view; Hide starts the login-reward delay only while it is true.
    /// </summary>
    private bool bBonus = false;
    /// <summary>
    /// Lets OnItemSelected enable the city button only on the first province pick.
    /// </summary>
    private bool bExpandBtnFirstPress = false;
    /// <summary>
    /// Holds "ProvinceWin" or "CityWin", set by RefreshSelectAreaData so OnClickSelectAreaButton
    /// knows which list the clicked index refers to.
    /// </summary>
    private string winName;

    public void RegisterPlayer()
    {
        if (IsRegistered())
        {
            return;
        }
        Show();
        Init();
    }

    /// <summary>
    /// Fills the province list, then the city list for the first province, but leaves both labels
    /// empty so nothing counts as chosen. provinces[0] and citys[0] throw if DataManager returns an
    /// empty list.
    /// </summary>
    public void Init()
    {
        if (!IsRegistered())
        {
            nickName.value = RandPlayerName();
            activeOkBtn(false);
            activeExpandBtn(false);
        }

        List<string> provinces = DataManager.Instance.GetProvinceList();
        ClearListItem(provinceList);
        foreach (string province in provinces)
        {
            AddItemToList(province, provinceItem, provinceList, 0);
        }

        string defaultProvince = provinces[0];
        provinceLabel.text = String.Empty;

        List<string> citys = DataManager.Instance.GetCityList(defaultProvince);
        ClearListItem(cityList);
        foreach (string city in citys)
        {
            AddItemToList(city, cityItem, cityList, 1);
        }

        string defaultCity = citys[0];
        cityLabel.text = String.Empty;
    }

    /// <summary>
    /// Outside Modify state this toggles the OK button and recolors the label in its second child;
    /// in Modify state it toggles the save button and tints the sprite in its third child grey
    /// (0.5) when disabled.
    /// </summary>
    private void activeOkBtn(bool a)
    {
        if (state != UIState.Modify)
        {
            okBtn.GetComponent<UIButton>().isEnabled = a;
            Color text_green = new Color(108 / 255.0f, 52 / 255.0f, 32 / 255.0f);
            Color text_white = Color.white;
            okBtn.transform.GetChild(1).GetComponent<UILabel>().color =
                a ? text_green : text_white;
        }
        else
        {
            saveChanges.GetComponent<UIButton>().isEnabled = a;
            saveChanges.transform.GetChild(2).
                GetComponent<UISprite>().color = 
                a ? Color.white : new Color(0.5f,0.5f,0.5f);
        }

    }

    /// <summary>
    /// Drives cityBtn, not expandBtn: the city picker stays locked and shows the pressed sprite
    /// until a province is chosen.
    /// </summary>
    private void activeExpandBtn(bool a)
    {
        cityBtn.GetComponent<UIButton>().isEnabled = a;

        string normal_sp = "fish_xxtx_xlan_2";
        string pressed_sp = "fish_xxtx_xlan_4";
        cityBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName =
            a ? normal_sp : pressed_sp;
    }

    private void AddItemToList(string item, GameObject listItemTemplate, Transform list, int itemType)
    {
        GameObject itemObj = Instantiate(listItemTemplate) as GameObject;
        itemObj.SetActive(true);
        // The clone is parented and then has its local position and scale reset, so it sits at the
        // list origin at unit scale whatever transform it had as a loose instance.
        itemObj.transform.parent = list.transform;
        itemObj.transform.localPosition = Vector3.zero;
        itemObj.transform.localScale = Vector3.one;
        itemObj.transform.GetChild(0).GetComponent<UILabel>().text = item;
    }

    /// <summary>
    /// Forward indexing works because Unity's Destroy defers removal to the end of the frame, so
    /// childCount and indices stay fixed during the loop.
    /// </summary>
    private void ClearListItem(Transform list)
    {
        for (int i = 0; i < list.childCount; ++i)
        {
            Destroy(list.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Pauses the particle effects of whichever view lies underneath, plays the open tween forward
    /// and calls TVMouseOpen; Hide reverses each step.
    /// </summary>
    public void Show()
    {
        if (UIManager.instance._mainView == UIViewType.UI_RANKLIST)
        {
            UI_RankList.Instance.ParticleSpecialEffectPlay(false);
        }
        else
        {
            UI_Main.Instance.ParticleSpecialEffectPlay(false);
            bBonus = true;
        }
        bEnter = true;
        mTween.gameObject.SetActive(true);
        mTween.Play(true);
        title.SetActive(true);
        MainLogic.instance.TVMouseOpen();
    }

    public void Hide()
    {
        if (UIManager.instance._mainView == UIViewType.UI_RANKLIST)
        {
            UI_RankList.Instance.ParticleSpecialEffectPlay(true);
            bBonus = false;
        }
        else
        {
            UI_Main.Instance.ParticleSpecialEffectPlay(true);
        }
        bEnter = false;
        mTween.Play(false);        
        title.SetActive(false);
        provinceArea.SetActive(false);
        cityArea.SetActive(false);
        if (bBonus)
        {
            StartCoroutine(DelayOpenLoginRewardWin());
        }
        MainLogic.instance.TVMouseClose();
    }

    /// <summary>
    /// Waits 0.2 s, then, if the network is reachable, polls up to 13 times (i from 0 to 12) at
    /// one-second intervals for a non-zero accountId, so the reward window opens at most about 13 s
    /// later, and never if the id stays 0.
    /// </summary>
    IEnumerator DelayOpenLoginRewardWin()
    {
        yield return new WaitForSeconds(0.2f);
        if (Global.Instance.IsNetworkReachability())
        {
            for (int i = 0; i <= 12; i++)
            {
                if (Global.Instance.newPlayer.accountId == 0)
                {
                    yield return new WaitForSeconds(1.0f);
                }
                else
                {
                    break;
                }               
            }
            if (Global.Instance.newPlayer.accountId != 0)
            {
                UIManager.instance.OpenWindow(UIViewType.UI_CONTINUOSLOGIN);
            }
        }
    }

    public void HideIfInited()
    {
        if (IsRegistered())
        {
            Hide();
        }
    }

    /// <summary>
    /// SaveInfoAndClose already hides the dialog, so the ID label and particle effect here update
    /// after it starts closing.
    /// </summary>
    public void OnOk()
    {
        if (!CheckPlayerName(nickName.value))
        {            
          return;
        }

        SaveInfoAndClose();

        gameId.text = "ID: " + Global.Instance.newPlayer.accountId;
        UI_Main.Instance.ParticleSpecialEffectPlay(true);
    }


    /// <summary>
    /// A non-null name counts as registered; SaveInfoAndClose sets the name before sending the
    /// request, so the player counts as registered locally at once.
    /// </summary>
    private bool IsRegistered()
    {
        return Global.Instance.newPlayer.name != null;
    }

    public void SaveInfoAndClose()
    {
        if (!IsRegistered())
        {
            // The province text goes into userName and the city text into guild; ModifyPlayerInfo
            // and OnSaveChangeBtnDown read them back from those same fields.
            Global.Instance.newPlayer.name = nickName.value;
            Global.Instance.newPlayer.userName = provinceLabel.text;
            Global.Instance.newPlayer.guild = cityLabel.text;
            NetLogic.Instance.SendRegisterRequest();
        }
        else
        {
            NetLogic.Instance.SendModifyUserInfRequest(nickName.value,
                provinceLabel.text, cityLabel.text);
        }
        Hide();
    }

    public void OnExpandBtnDown(GameObject self)
    {
        RefreshSelectAreaData(self.name);

    }
    public void OnValueChange()
    {
        ClearListItem(cityList);
        List<string> citys = DataManager.Instance.GetCityList(provinceLabel.text);
        foreach (string city in citys)
        {
            AddItemToList(city, cityItem, cityList, 1);
        }
        string defaultCity = citys[0];
        cityLabel.text = string.Empty;
        activeOkBtn(false);
    }

    /// <summary>
    /// Order matters on the first call: activeOkBtn(true) runs before state becomes Modify, so it
    /// enables the OK (now Close) button rather than the save button.
    /// </summary>
    public void ModifyPlayerInfo()
    {
        Show();
        if (state != UIState.Modify)
        {
            Init();

            nDiamond = DataManager.Instance.GetGlobalVarInt("DiamondsNumForModifyUserInfo");
            saveChanges.transform.GetChild(3).GetComponent<UILabel>().text = nDiamond.ToString();
            titleLabel.text = "玩家信息";
            gameId.text = "ID: " + Global.Instance.newPlayer.accountId;
            gameId.gameObject.SetActive(true);
            okBtn.transform.GetChild(1).GetComponent<UILabel>().text = "关闭";
            // The OK button's click handler is swapped from OnOk to Hide, so in Modify state it
            // only closes and saving goes through the save button.
            EventDelegate.Remove(okBtn.GetComponent<UIButton>().onClick, OnOk);
            EventDelegate.Add(okBtn.GetComponent<UIButton>().onClick, Hide);

            activeOkBtn(true);

            state = UIState.Modify;
        }

        nickName.value = Global.Instance.newPlayer.name;
        nickName.gameObject.SetActive(true);

        provinceLabel.text = Global.Instance.newPlayer.userName;
        provinceLabel.gameObject.SetActive(true);
        // OnValueChange rebuilds the city list for the stored province but clears cityLabel and
        // disables saving, so the stored city must be written back after it, as the next lines do.
        OnValueChange();

        cityLabel.text = Global.Instance.newPlayer.guild;
        cityLabel.gameObject.SetActive(true);
        okBtn.SetActive(true);

        expandBtn.SetActive(true);
        // The diamond count and save button stay hidden until OnPlayerInfoChange sees an edit.
        diamond.SetActive(false);
        saveChanges.SetActive(false);
    }

    private void EnablePlayerInfo(bool a)
    {
        nickName.enabled = a;
        provinceBtn.SetActive(a);
        cityBtn.SetActive(a);
    }

    public void OnPlayerInfoChange()
    {
        if (state != UIState.Modify)
        {
            return;
        }
        // Any edit in Modify state swaps the Close button for the diamond-costed save button and
        // shows the current diamond balance.
        okBtn.SetActive(false);
        diamond.SetActive(true);
        diamond.GetComponent<GlobalNumCount>().ShowNumber((int)Global.Instance.newPlayer.diamondNum);
        saveChanges.SetActive(true);


        // Saving is enabled only when both province and city are non-empty; otherwise the button
        // keeps its current state.
        if (provinceLabel.text.Length > 0 && cityLabel.text.Length > 0)
        {
            activeOkBtn(true);
        }
    }

    public void OnSaveChangeBtnDown()
    {
        // Comparing against the stored fields catches an unchanged profile, which shows a message
        // and closes through UIManager.OnEscape instead of sending a request.
        if (nickName.value == Global.Instance.newPlayer.name &&
           provinceLabel.text == Global.Instance.newPlayer.userName &&
           cityLabel.text == Global.Instance.newPlayer.guild)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("你没有做出任何修改！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid);
            UIManager.instance.OnEscape();
            return;
        }
        Debug.Log("玩家名:" + nickName.value + "\n省份城市名:" + provinceLabel.text + cityLabel.text);

        if (!CheckPlayerName(nickName.value))
        {
            return;
        }
        NetLogic.Instance.SendModifyUserInfRequest(nickName.value, provinceLabel.text,
            cityLabel.text);
    }

    /// <summary>
    /// Used by the list items: a new province rebuilds the city list (clearing the city), and a new
    /// city enables OK. The area closes and OnPlayerInfoChange runs either way, even when the same
    /// item was picked again.
    /// </summary>
    public void OnItemSelected(UILabel self, UILabel target, GameObject selectArea)
    {
        if (target.text != self.text)
        {
            target.text = self.text;
            if (selectArea.name == provinceArea.name)
            {
                OnValueChange();

                if (!bExpandBtnFirstPress)
                {
                    activeExpandBtn(true);
                    bExpandBtnFirstPress = true;
                }
            }
            else
            {
                activeOkBtn(true);
            }
        }
        selectArea.SetActive(false);
        OnPlayerInfoChange();
    }

    /// <summary>
    /// Joins one random entry from each of the nickname lists "name1", "name2" and "name3"; the int
    /// overload of Random.Range excludes its maximum, so each index lies in [0, Count).
    /// </summary>
    private string RandPlayerName()
    {
        string randName = string.Empty;
        List<string> patternList = DataManager.Instance.GetNicknameList("name1");
        randName += patternList[UnityEngine.Random.Range(0, patternList.Count)];

        patternList = DataManager.Instance.GetNicknameList("name2");
        randName += patternList[UnityEngine.Random.Range(0, patternList.Count)];

        patternList = DataManager.Instance.GetNicknameList("name3");
        randName += patternList[UnityEngine.Random.Range(0, patternList.Count)];
        Debug.Log("随机生成昵称 " + randName);

        return randName;
    }
    /// <summary>
    /// Measures the name as its char count plus (bytes − chars) / 2 under Encoding.Default and
    /// trims trailing chars until that fits characterLimit. With two bytes per ideograph and a
    /// limit of 4, "ab中文x" gives 5 + 1 = 6, then "ab中文" gives 4 + 1 = 5, then "ab中" gives 3 + 0 = 3
    /// and stops.
    /// </summary>
    public void OnInputValueChange()
    {
        string strText = nickName.value;
        byte[] byteStr = Encoding.Default.GetBytes(strText);
        // A string whose byte count equals its length needs no weighting, so the trimming is
        // skipped.
        if (byteStr.Length - strText.Length == 0)
        {
            OnPlayerInfoChange();
            return;
        }

        var chineseCount = (byteStr.Length - strText.Length) / 2;
        if (strText.Length + chineseCount > nickName.characterLimit)
        {
            strText = strText.Substring(0, strText.Length - 1);
            while (strText.Length + (Encoding.Default.GetBytes(strText).Length - strText.Length) / 2 > nickName.characterLimit)
            {
                strText = strText.Substring(0, strText.Length - 1);
            }
        }
        nickName.value = strText;
        OnPlayerInfoChange();
    }

    private bool CheckPlayerName(string text)
    {
        Debug.Log("检查用户名...");
        byte[] bytes = Encoding.Default.GetBytes(text);
        var limit = text.Length + (Encoding.Default.GetBytes(text).Length - text.Length) / 2;
        // The minimum is counted in bytes: four single-byte characters, or two two-byte
        // ideographs, pass.
        if (bytes.Length < 4)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("昵称名不能少于2个汉字或者4个字母/数字！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid);
            return false;
        }


        // A hit in the barrage filter rejects the name; any message is left to that filter.
        if (UI_Barrage.Instance.CheckTheSensitiveCharacter(text))
        {
            return false;
        }

        bool flag = true;
        // Every character must fall in the bracketed class, which includes the CJK ideograph
        // range, ASCII letters, digits and underscore; an empty string never matches because of
        // the +.
        Regex rex = new Regex(@"^[一-龥|a-zA-Z0-9_]+$");
        flag = rex.IsMatch(text);
        if (!flag)
        {
            UI_MessageBoard.Instance.ShowMessageBoard("昵称名不能包含特殊字符！", IconType.IT_None, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid);
        }
        return flag;
    }

    /// <summary>
    /// Builds the fixed pool of 45 picker buttons once; each is named by its index, "0" to "44",
    /// which OnClickSelectAreaButton parses back into a list index.
    /// </summary>
    public void InitSelectArea()
    {
        for (int i = 0; i < 45; i++)
        {
            GameObject tempObj = Instantiate(selectAreaBtnTemp) as GameObject;
            tempObj.transform.parent = grid.transform;
            tempObj.transform.localPosition = Vector3.zero;
            tempObj.transform.localScale = Vector3.one;
            tempObj.name = i.ToString();
            tempObj.gameObject.SetActive(true);
            grid.Reposition();
            scrollBar.value = 0.0f;
        }
    }
    /// <summary>
    /// Selected by the pressed button's GameObject name, "ProvinceBtn" or "CityBtn". Each entry is
    /// written into the pool button of the same index, and the current choice gets the "_h" sprite
    /// and warm colors while the others get "_l". Lists longer than 45 would run past the pool, and
    /// any other name leaves areaList empty, which hides all 45 buttons.
    /// </summary>
    void RefreshSelectAreaData(string name)
    {
        tween.gameObject.SetActive(true);
        selectAreaWin.gameObject.SetActive(true);

        List<string> areaList = new List<string>();
        this.tween.Play(true);
        if (name == "ProvinceBtn")
        {            
            areaList = DataManager.Instance.GetProvinceList();
            for (int i = 0; i < areaList.Count; i++)
            {
                GameObject childBtnTemp = grid.transform.GetChild(i).gameObject;
                GameObject childLabel = childBtnTemp.transform.GetChild(0).GetChild(0).gameObject;
                childLabel.GetComponent<UILabel>().text = areaList[i];
               
                if(provinceLabel.text == areaList[i])
                {
                    childLabel.GetComponent<UILabel>().color = new Color(255 / 255.0f, 247 / 255.0f, 176 / 255.0f);
                    childLabel.GetComponent<UILabel>().effectColor = new Color(129 / 255.0f, 127 / 255.0f, 76 / 255.0f);
                    childBtnTemp.GetComponent<UIButton>().normalSprite = "fish_dapaosj_h";
                }
                else
                {
                    childLabel.GetComponent<UILabel>().color = new Color(209 / 255.0f, 253 / 255.0f, 249 / 255.0f);
                    childLabel.GetComponent<UILabel>().effectColor = new Color(74 / 255.0f, 135 / 255.0f, 167 / 255.0f);
                    childBtnTemp.GetComponent<UIButton>().normalSprite = "fish_dapaosj_l";
                }
                childBtnTemp.gameObject.SetActive(true);
           }
            winName = "ProvinceWin";
        }

        if (name == "CityBtn")
        {
            areaList = DataManager.Instance.GetCityList(provinceLabel.text);
            for (int i = 0; i < areaList.Count; i++)
            {
                GameObject childBtnTemp = grid.transform.GetChild(i).gameObject;

                childBtnTemp.transform.GetChild(0).
                    GetChild(0).GetComponent<UILabel>().text = areaList[i];
                if (cityLabel.text == areaList[i])
                {
                    childBtnTemp.GetComponent<UIButton>().normalSprite = "fish_dapaosj_h";
                    (childBtnTemp.transform.GetChild(0).
                        GetChild(0).GetComponent<UILabel>()).color =
                        new Color(255 / 255.0f, 247 / 255.0f, 176 / 255.0f);
                    (childBtnTemp.transform.GetChild(0).
                        GetChild(0).GetComponent<UILabel>()).effectColor =
                        new Color(129 / 255.0f, 127 / 255.0f, 76/255.0f);
                }
                else
                {
                    childBtnTemp.GetComponent<UIButton>().normalSprite = "fish_dapaosj_l";
                    (childBtnTemp.transform.GetChild(0).
                        GetChild(0).GetComponent<UILabel>()).color =
                        new Color(209 / 255.0f, 253 / 255.0f, 249 / 255.0f);
                    (childBtnTemp.transform.GetChild(0).
                        GetChild(0).GetComponent<UILabel>()).effectColor =
                        new Color(74 / 255.0f, 135 / 255.0f, 167 / 255.0f);
                }
                childBtnTemp.gameObject.SetActive(true);
            }
            winName = "CityWin";
        }
        // Hides pool buttons beyond the current list, so a 10-entry city list leaves buttons 10 to
        // 44 inactive after a longer province list.
        for (int i = areaList.Count; i < 45; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        grid.Reposition();
        scrollView.UpdatePosition();
        scrollView.UpdateScrollbars();
        // Resets the scroll bar to 0 after the grid is rebuilt, so the popup opens at the top of
        // the list.
        if (scrollBar.value > 0.0f)
        {
            scrollBar.value = 0.0f;
        }
    }

    public void OnClickSelectAreaButton(GameObject self)
    {
        // Called before the labels change, so the save-enable check inside it sees the previous
        // selection; the OK state is recomputed below with the new one.
        OnPlayerInfoChange();
        List<string> areaList = new List<string>();
        if(winName == "ProvinceWin")
        {
            areaList = DataManager.Instance.GetProvinceList();
            // The button name is the index into the freshly fetched list; choosing a different
            // province clears the city, since the old city belongs to another list.
            if(provinceLabel.text != areaList[int.Parse(self.name)])
            {
                provinceLabel.text = areaList[int.Parse(self.name)];
                cityLabel.text = string.Empty;
            }

            if (provinceLabel.text != string.Empty)
            {
                activeExpandBtn(true);
            }
        }
        if (winName == "CityWin")
        {
            areaList = DataManager.Instance.GetCityList(provinceLabel.text);
            cityLabel.text = areaList[int.Parse(self.name)];
        }

        // OK needs all three fields: a province, a city and a non-empty nickname.
        if(provinceLabel.text.Length > 0 && cityLabel.text.Length > 0 && nickName.value.Length > 0)
        {
            activeOkBtn(true);
        }
        else
        {
            activeOkBtn(false);
        }

        this.tween.Play(false);
        this.selectAreaWin.gameObject.SetActive(false);
    }
}
