/*
 * Drives the logo and login screen. Init starts main-menu music and fades in the main UI. It shows
 * a holiday button when today falls within a configured range and starts a version check. The
 * check runs once per session, guarded by Global.IsCheckVersion. The platform callback either
 * returns "ok", which leads to the third-party login UI, or sends download progress as "current
 * total" strings shown as a bar and a speed. Login ends on the platform panel through
 * SelectPlatform. Picking an area item switches and saves the region, reloads the player and sets
 * scene names before scene selection opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_Logo : MonoBehaviour
{
    public UIPlayTween mMainUITween;
    public GameObject mAreaItemTemplate;
    public UIGrid mAreaItemRoot;
    public GameObject mAreaBack;
    public GameObject mSelectMine;
    public GameObject mThridStart;
    public GameObject mAreaBtn;
    public GameObject mHolidayBtn;
    public GameObject mEgameBtn;
    public GameObject mLoginPlatform;
    public GameObject mSelectPlatform;
    public GameObject m360Btn;
    public GameObject mLogo;
    public GameObject mPlatformLogin;
    public GameObject mQEnterBtn;
    public GameObject mUpgrade;

    private static UI_Logo t_UILogo;
    public static UI_Logo Instance
    {
        get
        {
            // Unity's bool conversion of Object is false for both null and destroyed objects, so a
            // destroyed instance is looked up again.
            if (!t_UILogo)
            {
                t_UILogo = GameObject.FindObjectOfType<UI_Logo>();
            }
            return t_UILogo;
        }
    }

    public void OpenSelectWindow()
    {
        // Scene names are set before ShutterOutReset runs.
        Global.Instance.SceneName = "test_wh1";
        Global.Instance.initScene = "scene1";//主场景
        UI_SelectScene.Instance.ShutterOutReset();
    }

    //初始化
    public void Init()
    {
        SoundManager.inst.mCurMusicType = BGMusicType.MainMenu;
        SoundManager.inst.PlayMainBG();

        mMainUITween.mTweener.GetComponent<TweenAlpha>().duration = 2;
        mMainUITween.Play(true);

        ShowHolidayUI();
        StartCoroutine(CheckNewVersion());
    }
    #region 检查新版本
    /// <summary>
    /// lastcurlength and lastTime hold the previous progress sample, so speed is measured between
    /// two reports.
    /// </summary>
    float lastcurlength;
    DateTime lastTime;
    IEnumerator CheckNewVersion()
    {
        if (Global.Instance.IsCheckVersion == true)
        {
            mUpgrade.SetActive(false);
            ShowThiredStartUI();
        }
        else
        {
            mPlatformLogin.SetActive(true);
            // After showing mPlatformLogin it waits 0.01 s, then records the start time for the
            // first speed sample.
            yield return new WaitForSeconds(0.01f);
            lastTime = DateTime.Now;
            Platform.Instance.CallUpdateVersion(PlatformCallback);
            // Set right after the request, so any later Init skips the check and goes straight to
            // the login UI.
            Global.Instance.IsCheckVersion = true;
        }
    }
    void PlatformCallback(string str)
    {
        mPlatformLogin.SetActive(false);
        if (str == "ok")
        {
            mUpgrade.SetActive(false);
            ShowThiredStartUI();
        }
        else
        {
            mUpgrade.SetActive(true);
            // Progress comes as two space-separated numbers. With "12.5 50", a previous 10 and 2 s
            // between reports, the bar reads 0.25, the speed reads (2.5*1024)/2 = 1280.00KB/s and
            // the total reads 50MB. A parse failure is logged and the UI keeps its old values.
            string[] info = str.Split(' ');
            if (info.Length > 1)
            {
                try
                {
                    float curLength = float.Parse(info[0]);
                    float allLength = float.Parse(info[1]);
                    // Abs keeps the interval positive if the clock moved backwards.
                    double speedTime = Math.Abs((DateTime.Now - lastTime).TotalSeconds);
                    mUpgrade.transform.GetChild(0).GetComponent<UIProgressBar>().value = curLength / allLength;
                    mUpgrade.transform.GetChild(1).GetComponent<UILabel>().text = ((curLength - lastcurlength)*1024 / speedTime).ToString("f2") + "KB/s";
                    mUpgrade.transform.GetChild(2).GetComponent<UILabel>().text = allLength + "MB";
                    lastcurlength = curLength;
                    lastTime = DateTime.Now;
                }
                catch (Exception e)
                {
                    Debug.LogError("Updata info was wrong:" + e);
                }
            }
        }
    }
    #endregion


    #region 第三方平台登陆
    //显示区分 第三方平台登陆界面
    void ShowThiredStartUI()
    {
        switch (Global.Instance.mPlatformType)
        {
            case ThirdPlatformType.Platform_QH360:
                // An existing channel login skips the button; otherwise both labels of child 1 and
                // the login buttons are shown.
                if (Platform.Instance.IsChannelLogined())
                    SelectPlatform();
                else
                {
                    mThridStart.SetActive(true);
                    m360Btn.SetActive(true);
                    mLoginPlatform.SetActive(true);
                    mThridStart.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "360登录";
                    mThridStart.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = "360登录";
                }
                break;
            case ThirdPlatformType.Platform_EGame:
                // SelectPlatform hides mThridStart, and the next line turns it back on to show the
                // EGame button.
                SelectPlatform();
                mThridStart.SetActive(true);
                mEgameBtn.SetActive(true);
                break;
            default:
                SelectPlatform();
                break;
        }
    }

    //切换第三方登陆界面 – 二次登陆界面
    public void SelectPlatform()
    {
        mThridStart.SetActive(false);
        mLogo.SetActive(false);
        mSelectPlatform.SetActive(true);
    }

    private void ShowHolidayUI()
    {
        // Both config strings go through DateTime.Parse, which throws on unparsable text. The
        // range includes both ends, and the area button is hidden while the holiday button shows.
        DateTime startDate = DateTime.Parse(DataManager.Instance.GetGlobalVarString("HolidayStart"));
        DateTime endDate = DateTime.Parse(DataManager.Instance.GetGlobalVarString("HolidayEnd"));
        if (DateTime.Now >= startDate && DateTime.Now <= endDate)
        {
            mHolidayBtn.SetActive(true);
            mHolidayBtn.transform.GetChild(4).GetComponent<ParticleSystem>().Play(true);
            mAreaBtn.SetActive(false);
        }
    }


    //第三方 登陆
    public void LoginThirdPlatform()
    {
        Platform.Instance.CallChannalogin(LoginThirdCallBack);
    }
    public void LoginThirdCallBack(string idStr)
    {
        // Only the literal "true" moves on; any other reply leaves the screen unchanged.
        if (idStr == "true")
        {
            SelectPlatform();
        }
    }
    #endregion


    /// <summary>
    /// 设置玩家大区
    /// </summary>
    private void SwitchRegion(string area)
    {
        // Only on a real change is the region saved, the player reloaded and its attributes set up
        // again.
        if (Player.gRegionName != area)
        {
            Player.gRegionName = area;
            Player.SaveRegion();
            Global.Instance.LoadPlayer();
            Global.Instance.InitPlayerAttrib();
        }
    }

    private void LoadAreaData()
    {
        foreach (var item in DataManager.Instance._areaDataList.Values)
        {
            GameObject tmpAreaItem = (GameObject)Instantiate(mAreaItemTemplate);
            tmpAreaItem.gameObject.SetActive(true);
            tmpAreaItem.transform.parent = mAreaItemRoot.transform;
            tmpAreaItem.transform.localPosition = Vector3.zero;
            tmpAreaItem.transform.localScale = Vector3.one;
            // The item is named by its area ID so GoToSelectWindow can parse it back into a key.
            tmpAreaItem.name = item.ID.ToString();

            tmpAreaItem.transform.GetChild(0).GetComponent<UISprite>().spriteName = item._textureName;
            tmpAreaItem.transform.GetChild(1).GetComponent<UILabel>().text = item.Name;
            tmpAreaItem.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = item._serverState;
            tmpAreaItem.transform.GetChild(0).localScale = new Vector3(0.6f, 0.6f,1.0f);
            // Only these two server states get a colour; other states keep the template colour.
            if (item._serverState == "火爆")
            {
                tmpAreaItem.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().color = Color.red;
            }
            else if (item._serverState == "空闲")
            {
                tmpAreaItem.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().color = Color.green;
            }
            // Closed areas get a grey button sprite and grey label colours, and the button
            // component is disabled.
            if (!item._isOpen)
            {
                tmpAreaItem.transform.GetChild(2).GetComponent<UIButton>().normalSprite = "fish_Set_anniu_h2";
                tmpAreaItem.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().color = new Color(68f / 255f, 58f / 255f, 56f / 255f);
                tmpAreaItem.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().effectColor = new Color(152f / 255f, 152f / 255f, 152f / 255f);
                tmpAreaItem.transform.GetChild(2).GetComponent<UIButton>().enabled = false;
            }
        }
        mAreaItemRoot.GetComponent<UIGrid>().Reposition();
        // A scroll bar value of 0 scrolls the list back to its start.
        mAreaItemRoot.transform.parent.parent.GetChild(1).GetComponent<UIScrollBar>().value = 0;

        mSelectMine.transform.GetChild(0).GetComponent<UILabel>().text = DataManager.Instance.GetAreaValue(Player.gRegionName);
    }

    public void SelectArea()
    {
        // Hides the current-area entry and main UI, then fades in the area panel.
        mSelectMine.gameObject.SetActive(false);
        mMainUITween.gameObject.SetActive(false);
        mAreaBack.GetComponent<TweenAlpha>().Play(true);
    }

    public void GoToSelectWindow(GameObject go)
    {
        // int.Parse throws if the clicked object's name is not numeric.
        string area = DataManager.Instance.GetAreaKey(int.Parse(go.name));
        SwitchRegion(area);

        OpenSelectWindow();
    }

    public void MoreGameButton()
    {
        Platform.Instance.CallShowMoreGame();
    }
}
