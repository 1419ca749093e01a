/*
 * Holds the scene points that flying gold, praise and comment effects aim at, reached through a
 * lazily cached Instance lookup; Start moves three of them onto the first child of matching
 * UI_Main elements.
 */
using UnityEngine;
using CyberCloud.ApplicationEntry;
using com.ralvimex.proxy;

public class GoldMainUITarget : MonoBehaviour
{
    private static GoldMainUITarget mInstance = null;
    public static GoldMainUITarget Instance
    {
        get
        {
            // The scene is searched again on each access until an instance is found, and Instance
            // stays null while none exists.
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType<GoldMainUITarget>();
            }
            return mInstance;
        }
    }

    //财宝飞入UI目标
    public Transform m_GoldTarget;

    //点赞飞入UI目标
    public Transform m_ZanTarget;

    //评论
    public Transform m_pinglunTarget;
    public Transform m_pinglundadiaoTarget;

    // Where the diamond score and the extra-score bubble pop up (GoldManager).
    public Transform diamondIcon;
    public Transform headScoreIcon;


    void CaculateMainUITransform()
    {
        // Each element's first child gives the position, so those children must exist.
        m_GoldTarget.position = UI_Main.Instance.goldCount.transform.GetChild(0).position;

        m_pinglunTarget.position = UI_Main.Instance.m_TransInputZan.transform.GetChild(0).position;
        m_ZanTarget.position = UI_Main.Instance.m_TransCommentZan.transform.GetChild(0).position;
    }

    void Start()
    {
        CaculateMainUITransform();
    }
}
