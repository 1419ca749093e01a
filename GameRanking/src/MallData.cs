/*
 * Serializable record grouping one mall type with its tab button, content object, item root and
 * scroll bar.
 */
using UnityEngine;
using System;

[Serializable]
public class MallData {
    public MallType mallType;
    public GameObject tabButton;
    public GameObject content;
    public Transform itemRoot;
    public UIScrollBar scrollBar;
}
