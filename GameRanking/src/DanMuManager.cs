/*
 * Takes comments from NetLogic's message list one at a time on a timer, builds a head plus one
 * fish per character from one of two prefab sets, and hands each to DanMuControl. Init must run
 * first, since it builds the spline interpolators that GetSplline deals out in turn and starts the
 * spawning coroutine. Live comments are kept in a list that DestroyDanMu shortens, and
 * DontShowDanMu moves everything under the manager between two layers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameRanking.Pack;

public class DanMuManager : MonoBehaviour
{
    #region single
    private static DanMuManager _Instance;

    /// <summary>
    /// DanMuManager单例
    /// </summary>
    public static DanMuManager Instance
    {
        get
        {
            // Found in the scene on first use and cached; it stays null if no such component
            // exists.
            if (_Instance == null)
            {
                _Instance = GameObject.FindObjectOfType<DanMuManager>();
            }
            return _Instance;
        }
    }
    #endregion
    public DanMuData DanMuDataNormal;
    public DanMuData DanMuDataStyled;
    DanMuData RealDanMuItems;
    LayerMask DanMuLayer;
    List<DanMuControl> DanMuAlive = new List<DanMuControl>();
    /// <summary>
    /// One started interpolator per SplineNames entry, in the same order.
    /// </summary>
    List<SplineInterpolator> SseqSplineInterpolator = new List<SplineInterpolator>();
	public string[] SplineNames = new string[6];
    public int SplineIndex = 0;
    bool bIsFirstLogin = true;

    public void Init()
    {
        for (int i = 0; i < SplineNames.Length; i++)
        {
            string Path = SplineNames[i];
            SplineInterpolator Instance = SplineManager.Instance.CreateSplineInterpolator(Path);
            if (Instance == null)
            {
                // A missing spline stops Init before the coroutine starts.
                throw new System.Exception("SubmarineControl, could't find the Spline:" + Path);
            }
            Instance.StartInterpolation();
            SseqSplineInterpolator.Add(Instance);
        }
        StartCoroutine(IECreatDanMu());
        DontShowDanMu(true);
    }
    public int DanMuAliveNum
    {
        get
        {
            return DanMuAlive.Count;
        }
    }

    /// <summary>
    /// true puts objects on the Fish layer, false on the None layer; only objects under this
    /// transform when it is called, the manager's own included, are changed.
    /// </summary>
    public void DontShowDanMu(bool Value)
    {
        if (Value)
        {
            DanMuLayer = LayerMask.NameToLayer("Fish");
        }
        else { DanMuLayer = LayerMask.NameToLayer("None"); }
        Transform[] allChildren = this.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            child.gameObject.layer = DanMuLayer;
        }
    }

    public SplineInterpolator GetSplline()
    {
        // Round robin: with six splines the calls return 0, 1, ... 5 and then 0 again. The list
        // stays empty until Init has run.
        SplineInterpolator spline = SseqSplineInterpolator[SplineIndex];
        SplineIndex += 1;
        if (SplineIndex >= SseqSplineInterpolator.Count)
        {
            SplineIndex = 0;
        }
        return spline;
    }

    IEnumerator IECreatDanMu()
    {
        while (true)
        {
            // Interval in whole seconds. It is 10 when m_iDanMuStan is 0, and m_iDanMuStan 4 gives 60
            // / 4 = 15. If fewer comments are queued than m_iDanMuStan, it is 120 / queued, e.g. 3
            // queued gives 40. Integer division yields 0 above those limits.
            int waittime = 10;
            if(NetLogic.Instance.m_iDanMuStan != 0)
            {
                waittime = 60 / NetLogic.Instance.m_iDanMuStan;
            }
            if (NetLogic.Instance.m_gameMsgItemList.Count < NetLogic.Instance.m_iDanMuStan && NetLogic.Instance.m_gameMsgItemList.Count != 0)
            {
                waittime = 120 / NetLogic.Instance.m_gameMsgItemList.Count;
            }
            // At most one comment is shown per loop, before the wait.
            ShowDanMu();
            yield return new WaitForSeconds(waittime);
            yield return new WaitForEndOfFrame();
        }
    }

    public void ShowDanMu()
    {
        // Comments are taken first in, first out; an empty list just lets the timer run on.
        if (NetLogic.Instance.m_gameMsgItemList.Count == 0)
        {
            return;
        }
        DanMuItem item = NetLogic.Instance.m_gameMsgItemList[0];
        NetLogic.Instance.m_gameMsgItemList.RemoveAt(0);
        string hurName = item.Content;
        string sourceNativeName = item.NativeName;
        int style = item.graphStyle;
        RealDanMuItems = DanMuDataNormal;
        // graphStyle 1 picks the styled prefabs; any other value picks the normal ones.
        if (style == 1)
        {
            RealDanMuItems = DanMuDataStyled;
        }
        GameObject DanMuItem = (GameObject)GameObject.Instantiate(RealDanMuItems.DanMuPrefab);
        DanMuItem.transform.parent = transform;
        DanMuItem.transform.localPosition = Vector3.zero;
        DanMuItem.transform.localScale = Vector3.one;
        DanMuItem.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = sourceNativeName;
        
        // One fish per UTF-16 char of Content.
        char[] fishnames = hurName.ToCharArray();
        for (int i = 0; i < fishnames.Length; i++)
        {
            GameObject fish = (GameObject)GameObject.Instantiate(RealDanMuItems.FishPrefab);
            fish.SetActive(true);
            fish.transform.GetChild(0).GetComponent<UILabel>().text = fishnames[i].ToString();
            // Characters go under child 1, where DanMuControl.Init collects them in this order.
            fish.transform.parent = DanMuItem.transform.GetChild(1);
            fish.transform.localScale = Vector3.one;
        }
        DanMuItem.SetActive(true);
        DanMuControl comp = DanMuItem.GetComponent<DanMuControl>();
        // Init runs after the characters exist, since it reads them to set HP and callbacks.
        comp.Init(item);
        DanMuAlive.Add(comp);
    }

    /// <summary>
    /// Called by DanMuControl when its comment has finished its passes or has been settled.
    /// </summary>
    public void DestroyDanMu(DanMuControl danmu)
    {
        DanMuAlive.Remove(danmu);
        DestroyObject(danmu.gameObject);
    }
}
