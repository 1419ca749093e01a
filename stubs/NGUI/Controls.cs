// Stand-in for the NGUI widget library: buttons, inputs, bars, grids, scroll views, the UI camera's
// hit test and click dispatch, and event delegates. No drawing, no layout. Written from the game's callers.
using System.Collections.Generic;
using UnityEngine;

// A copy (Instantiate) keeps the target component, the copy's own where it lies in the copied hierarchy, and the
// method's name, as Unity's serialized delegate does.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call != null) { mTarget = call.Target as MonoBehaviour; mMethodName = call.Method.Name; }
	}

	public void Execute()
	{
		if (mCallback == null && mTarget != null) mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName);
		if (mCallback != null) mCallback();
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.mCallback == callback) return d;
		EventDelegate e = new EventDelegate(callback);
		list.Add(e);
		return e;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d.mCallback == callback) > 0;
	}

	/// <summary>Runs every delegate of the list; delegates added or removed meanwhile wait for the next run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string mNormalSprite;
	bool mDisabled;

	/// <summary>Clickable: the component is enabled, not switched off, and its collider (if any) is enabled.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled || mDisabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			mDisabled = !value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	/// <summary>The sprite shown in the Normal state; setting it also sets the sprite on this object.</summary>
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite s = GetComponent<UISprite>();
				if (s != null) mNormalSprite = s.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null && state == State.Normal) s.spriteName = value;
		}
	}

	/// <summary>The click message (sent by UICamera.Notify): runs onClick when the button is enabled.</summary>
	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput selection;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public int characterLimit;
	string mValue = "";

	/// <summary>Setting a new text (typing) runs onChange.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	public void RemoveFocus()
	{
		if (selection == this) selection = null;
	}

	void OnSelect(bool selected)
	{
		if (selected) selection = this;
		else RemoveFocus();
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Kept within 0..1; a new value runs onChange.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar
{
	/// <summary>The press message: the value is where the touch lies along the collider's width, 0 at its left edge.</summary>
	void OnPress(bool isPressed)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		UICamera uc = UICamera.FindCameraForLayer(gameObject.layer);
		if (!isPressed || box == null || uc == null) return;
		Vector3 at = transform.InverseTransformPoint(uc.GetComponent<Camera>().ScreenToWorldPoint(UICamera.lastTouchPosition));
		value = (at.x - box.center.x) / box.size.x + 0.5f;
	}
}

public class UIScrollBar : UISlider { }

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public bool isDragging;

	public void UpdatePosition() { }
	public void UpdateScrollbars() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public float spacing;
	public int maxPerLine;
	public bool repositionNow;

	/// <summary>Places the active children row by row, maxPerLine to a row (0 = one row).</summary>
	public virtual void Reposition()
	{
		repositionNow = false;
		int i = 0;
		for (int n = 0; n < transform.childCount; n++)
		{
			Transform child = transform.GetChild(n);
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * (cellWidth + spacing), -y * (cellHeight + spacing), child.localPosition.z);
			i++;
		}
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}
}

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>Casts a ray from each enabled UI camera through the screen point; true if one hits a collider on the camera's layers.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		foreach (UICamera uc in list.ToArray())
		{
			Camera cam = uc.GetComponent<Camera>();
			if (cam == null || !cam.enabled) continue;
			Ray ray = cam.ScreenPointToRay(inPos);
			if (Physics.Raycast(ray, out lastHit, cam.farClipPlane - cam.nearClipPlane, cam.cullingMask))
				return true;
		}
		return false;
	}

	/// <summary>The enabled UI camera that draws the layer.</summary>
	public static UICamera FindCameraForLayer(int layer)
	{
		foreach (UICamera uc in list)
		{
			Camera cam = uc.GetComponent<Camera>();
			if (cam != null && (cam.cullingMask & (1 << layer)) != 0) return uc;
		}
		return null;
	}

	/// <summary>Sends the message to the object as a real event would, e.g. "OnClick" reaches the UIButton there.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
