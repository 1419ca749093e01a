/*
 * Downloads an announcement text and an update text from two addresses stored in DataManager, and
 * shows them in one label with a tab for each. Init starts the download coroutine and opens the
 * window at once, so the label first shows the placeholder text. LoadValue or Failed later replace
 * the two cached strings and redraw whichever tab is open. Without network reachability, an
 * offline text is shown instead.
 */
using UnityEngine;
using System.Collections;

public partial class UI_Announcement : MonoBehaviour
{
    private static UI_Announcement _instance;

    /// <summary>
    /// Text cached for the announcement tab; it starts as a loading placeholder in NGUI color
    /// markup.
    /// </summary>
    string _announcmentCntent = "[46321E]正在获取......[-]";    //公告面板
    string _updateCntent = string.Empty;                        //更新面板

    //界面上需要用到的值
    public UIPlayTween animTween;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;
    public GameObject btnGroup;
    public GameObject AnnouncementPanel;
    public GameObject EmotionCamera;
    public UILabel _announcementLabel;

    bool _loadedNetValue;

    public static UI_Announcement Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UI_Announcement>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    public void Init()
    {
        StartCoroutine(LoadValue());
        //打开公告面板
        OpenWindow();
    }

    /// <summary>
    /// 公告和更新的按钮响应函数，进入游戏可以公告，也可以更新，可以同时点击 
    /// </summary>
    /// <param name="buttonObj"></param>
    public void OnClickBUtton(GameObject buttonObj)
    {
        // The object's name picks the tab. Any other name leaves the tabs unchanged and only
        // resets the scroll bar.
        string _objName = buttonObj.name;
        switch (_objName)
        {
            case "activeButton":   //当为公告时
                {
                    btnGroup.transform.GetChild(1).gameObject.SetActive(true);  //激活leftButton底下的highlight
                    AnnouncementPanel.transform.GetChild(1).gameObject.SetActive(false); //屏蔽右边的更新面板
                    _announcementLabel.text = _announcmentCntent;  //右边公告面板的label文本赋值
                    break;
                }
            case "updateButton": //当为更新时
                {
                    btnGroup.transform.GetChild(1).gameObject.SetActive(false);  
                    AnnouncementPanel.transform.GetChild(1).gameObject.SetActive(true); 
                    _announcementLabel.text = _updateCntent;
                    break;
                }
            default:
                break;
        }

        // Jumps back to the top, so newly shown text starts at its beginning.
        if (scrollBar.value > 0.0f)
        {
            scrollBar.value = 0.0f;
        }
    }

    /// <summary>
    /// 打开本窗体， 
    /// </summary>
    public void OpenWindow()
    {
        // When offline, the tween is not played and the camera is left as it is; only the texts
        // change.
        if (Global.Instance.IsNetworkReachability())
        {
            animTween.gameObject.SetActive(true);
            EmotionCamera.SetActive(true);
            animTween.GetComponent<UITweener>().PlayForward();
            OnClickBUtton(btnGroup);
        }
        else
        {
            _announcmentCntent = "[C70118]未联网......[-]";
            _updateCntent = "[C70118]未联网......[-]";
            OnClickBUtton(btnGroup);
            ShowCurrentText();
        }
    }

    /// <summary>
    /// 关闭本窗体
    /// </summary>
    public void CloseWindow()
    {
        animTween.GetComponent<UITweener>().PlayReverse();
        EmotionCamera.SetActive(false);
    }

    /// <summary>
    /// 从网上取回文字公告和更新里的信息
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadValue()
    {
        // Cache-busting query built from millisecond then second: 47 ms at second 12 gives
        // "?p=4712".
        string p = "?p=" + System.DateTime.Now.Millisecond + System.DateTime.Now.Second;

        string downloadUrl = DataManager.Instance.GetGlobalVarString("FishActiveValueUrl")+p;     //从ini文件中找到资源的地址/从数据中心找到资源的地址  +p=
        string downloadUrl2 = DataManager.Instance.GetGlobalVarString("FishUpdateValueUrl")+p;    //从ini文件中找到资源的地址 /从数据中心找到资源的地址

        if(Platform.FilePoint != null)
        {
            // Example: "news.txt" becomes "news_X.txt" when FilePoint is "X".
            downloadUrl = downloadUrl.Replace(".txt","_"+Platform.FilePoint+".txt");        //更换外挂资源地址为以大厅货币为后缀
            downloadUrl2 = downloadUrl2.Replace(".txt","_"+Platform.FilePoint+".txt");

        }

        WWW download = new WWW(downloadUrl);                //从下载资源的网络地址下载资源 
        WWW download2 = new WWW(downloadUrl2);

        // Polls once a second and gives up after ten waits, about ten seconds. The second download
        // is waited on only after the first finishes, and a timeout on either one leads to Failed.
        int failedCount = 0;
        while (!download.isDone)
        {
            if (failedCount >= 10)
                break;

            failedCount++;
            yield return new WaitForSeconds(1f);
        }

        if (failedCount >= 10)
        {
            Failed();
        }
        else
        {
            int failCount = 0;
            while (!download2.isDone)
            {
                if (failCount >= 10)
                    break;

                failCount++;
                yield return new WaitForSeconds(1f);
            }


            if (failCount >= 10)
            {
                Failed();
            }
            else
            {
                // A download that ended with an error shows a failure text in its own tab, while
                // the other tab can still show its fetched text.
                if (download.isDone)        //如下资源下载完成
                {
                    if (download.error == null)
                    {
                        _announcmentCntent = download.text;         //取下载后的文本内容赋值给公告面板
                    }
                    else
                    {
                        _announcmentCntent = "[C70118]获取失败![-]";
                    }
                }

                if (download2.isDone)
                {
                    if (download2.error == null)
                    {
                        _updateCntent = download2.text;       //取下载后的文本内容赋值给更新面板

                    }
                    else
                    {
                        _updateCntent = "[C70118]获取失败![-]";
                    }


                }

                // Redraws the open tab, then reapplies the tab chosen by btnGroup's name.
                _loadedNetValue = true;
                ShowCurrentText();
                OnClickBUtton(btnGroup); 
            }
        }
    }


    /// <summary>
    /// Puts the same failure message in both tabs, whichever download timed out.
    /// </summary>
    private void Failed()
    {
        _loadedNetValue = false;
        _announcmentCntent = "[C70118]获取失败......[-]";
        _updateCntent = "[C70118]获取失败......[-]";
        OnClickBUtton(btnGroup);
        ShowCurrentText();
    }

    /// <summary>
    /// Shows the text of the tab that is currently open.
    /// </summary>
    private void ShowCurrentText()
    {
        // Child 1 of AnnouncementPanel is the update panel. While it is active the update text is
        // shown; otherwise the announcement text is shown.
        _announcementLabel.text = AnnouncementPanel.transform.GetChild(1).gameObject.activeSelf ? _updateCntent : _announcmentCntent;
    }
}
