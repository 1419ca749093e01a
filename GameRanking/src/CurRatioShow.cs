/*
 * Serializable settings holding a grid, an item template and a container, plus a count limit,
 * three scale values and a sprite list, with defaults set in the constructor.
 */
using UnityEngine;
using System;

[Serializable]
public partial class CurRatioShow {
    public UIGrid grid;
    public GameObject itemTemplate;
    public GameObject container;
    public int maxCount;
    public float largeScale;
	public float mediumScale;
    public float smallScale;
    public System.Collections.Generic.List<UISprite> temSprite;
    public CurRatioShow() {

        maxCount = 3;
        largeScale = 0.9f;
		mediumScale = 0.65f;
        smallScale = 0.6f;
        // Starts as an empty list rather than null.
        temSprite = new System.Collections.Generic.List<UISprite>();
    }
}
