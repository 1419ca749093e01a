/*
 * Shows a modal waiting overlay with a spinning ring of dots. Awake builds sixteen dots with a
 * fading alpha trail, and while the overlay is shown a coroutine shifts the alphas by one dot
 * every 0.05 seconds so the trail appears to rotate. Deactivating the object on close stops that
 * coroutine, so each ShowWaitingUI starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public partial class UI_Waiting : MonoBehaviour {
    private float roundSpeed = 22.5f;
    private static UI_Waiting uiWaiting;

    public static UI_Waiting Instance
    {
        get
        {
            if (uiWaiting == null)
            {
                uiWaiting = FindObjectOfType<UI_Waiting>();
            }
            return uiWaiting;
        }
    }

    public GameObject refGrid;
    public GameObject refFlashPoint;
    public bool isWaiting = false;
    public UILabel labelTips;

	void Awake () {
        CreateFlashRing();
	}
	
	void Start () 
    {
        uiWaiting = Instance;
        gameObject.SetActive(false);
    }

    void CreateFlashRing()
    {
        float step = 1f;
        for (int i = 16; i >= 1; --i)
        {
            GameObject curSprDot = Instantiate(refFlashPoint) as GameObject;
            curSprDot.transform.parent = refGrid.transform;
            curSprDot.transform.localScale = Vector3.one;
            curSprDot.transform.localPosition = new Vector3(0, 0, 0);
            // Sixteen dots at 22.5 degrees each cover the full 360 degrees.
            curSprDot.transform.localRotation = Quaternion.Euler(0, 0, -1 * i * roundSpeed);
            // Dots 16 down to 7 get alpha 1.0, 0.9 ... 0.1, forming a ten-dot tail; the remaining
            // six dots are invisible.
            if (i >= 7)
            {
                curSprDot.transform.GetChild(0).GetComponent<UISprite>().alpha = step;
                step -= 0.1f;
            }
            else
            {
                curSprDot.transform.GetChild(0).GetComponent<UISprite>().alpha = 0;
            }
            curSprDot.transform.gameObject.SetActive(true);
        }
    }

    IEnumerator RoundRotate()
    {
        while (true)
        {
            // Children 1 to 16 are the dots: each takes its neighbour's alpha and the last
            // receives the first dot's saved value, which rotates the pattern by one step.
            float remainAlpha = refGrid.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().alpha;
            for (int i = 0; i < 18; ++i)
            {
                if (i < 15)
                {
                    refGrid.transform.GetChild(1 + i).GetChild(0).GetComponent<UISprite>().alpha
                        = refGrid.transform.GetChild(1 + i + 1).GetChild(0).GetComponent<UISprite>().alpha;
                }
            }
            refGrid.transform.GetChild(16).GetChild(0).GetComponent<UISprite>().alpha = remainAlpha;


            yield return new WaitForSeconds(0.05f);
        }
    }

    public void ShowWaitingUI(string strInfo)
    {
        // Repeated calls while already waiting are ignored, so the first label text stays and no
        // second coroutine starts.
        if(isWaiting)
        {
            return;
        }
        isWaiting = true;
        labelTips.text = strInfo;
        gameObject.SetActive(true);
        UI_Mall.Instance.ParticleSpecialEffectPlay(false);
        UI_RankList.Instance.ParticleSpecialEffectPlay(false);
        StartCoroutine(RoundRotate());
    }

    public void CloseWaitingUI()
    {
        isWaiting = false;
        gameObject.SetActive(false);
        UI_Mall.Instance.ParticleSpecialEffectPlay(true);
        UI_RankList.Instance.ParticleSpecialEffectPlay(true);
    }

}
