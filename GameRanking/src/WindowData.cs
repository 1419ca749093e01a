/*
 * Pairs a view type with its window for Inspector-editable lists.
 */
using UnityEngine;

[System.Serializable]
public class WindowData
{
    public UIViewType uiType;
    public UIWindow window;
}
