using UnityEngine;

// The tip the Loading screen picks for the loading page to show.
public class UI_LoadingTips : MonoBehaviour
{
    public static string sLoadingTips;
}
