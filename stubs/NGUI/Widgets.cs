// Stand-in for the NGUI widget library: widgets that keep the state the game sets and reads.
// No drawing, no layout. Written from the game's callers.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>The nearest UIRect above this one in the hierarchy.</summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;
	public AspectRatioSource ratio;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	public virtual void MakePixelPerfect() { }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
	public int fontSize = 16;
	public NGUIText.Alignment alignment;
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public Flip flip;
	public float fillAmount = 1f;
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";

	/// <summary>There are no atlases here: the sprite's data is its name and the widget's current size.</summary>
	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData { name = spriteName, width = width, height = height };
	}
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>
	/// In this stub this is always the screen size, even for a clipped panel; NGUI gives a clipping
	/// panel the size of its clip region.
	/// </summary>
	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 relativeOffset;
	public Vector2 pixelOffset;

	public void Refresh() { }
}

public class UIStretch : MonoBehaviour
{
	public void Refresh() { }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	readonly List<string> mLines = new List<string>();

	public void Clear()
	{
		mLines.Clear();
		Show();
	}

	public void Add(string text)
	{
		mLines.Add(text);
		Show();
	}

	void Show()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mLines);
	}
}
