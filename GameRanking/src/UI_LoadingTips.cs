using UnityEngine;

// The tip the Loading screen picks; on the loading page's tip label, it shows that tip.
public class UI_LoadingTips : MonoBehaviour
{
    public static string sLoadingTips;

    void Update()
    {
        GetComponent<UILabel>().text = sLoadingTips;
    }
}
