/*
 * Base class for windows opened through UIManager. Opening shows the shared mask, reactivates and
 * re-anchors the window's direct children, and plays the show tween forward. Closing hides the
 * mask, plays the tween in reverse, and saves through MainLogic. UI_2DCode overrides OnOpen and
 * calls this version first.
 */
using UnityEngine;

/// <summary>
/// 管理ui界面
/// </summary>

public class  UIWindow : MonoBehaviour
{
	public UIPlayTween showtween;
	public  UIViewType  type;
	
	public static  void UpdateAllChildsAnchor(Transform transform)
	{
		// Stretches are refreshed before anchors across the whole subtree. Only active objects are
		// found, which is why UpdateAllAnchors activates each child first.
		var stretches= transform.GetComponentsInChildren<UIStretch>();
		for( int i=0; i<stretches.Length; ++i)
			stretches[i].Refresh( );
		    var anchors= transform.GetComponentsInChildren<UIAnchor>();
		for( int i=0; i<anchors.Length; ++i)
			anchors[i].Refresh( );
	}
	
	public void UpdateAllAnchors()
	{
		int childCount = gameObject.transform.childCount;
		for(int i=0; i<childCount; i++)
		{
			// Every direct child is switched on here, including any that were hidden before.
			gameObject.transform.GetChild(i).gameObject.SetActive(true);
			UpdateAllChildsAnchor(gameObject.transform.GetChild(i));
		}
	}

	
	public virtual void OnOpen(string param)
	{
		Mask.Instance.gameObject.SetActive(true);
		UpdateAllAnchors();
		showtween.gameObject.SetActive(true);
		showtween.Play(true);
	}
	
	public virtual void OnClose(bool immediate)
	{
		Mask.Instance.gameObject.SetActive(false);
		// An immediate close also deactivates the tween's object right away instead of only
		// reversing it.
		if (immediate) {
			showtween.Play(false);
			showtween.gameObject.SetActive(false);
		}
		else
		{
			showtween.Play(false);
		}
		showtween.disableCondition = AnimationOrTween.DisableCondition.DisableAfterReverse;//关闭关闭界面时的动作
		// Every close, immediate or not, triggers a save.
		MainLogic.Save();
	}

	public virtual void OpenWindow(GameObject go)
	{
		// go must carry a UIWindow, whose type selects the window that UIManager opens.
		UIWindow uiWindow = go.GetComponent<UIWindow>();
		UIManager.instance.OpenWindow(uiWindow.type);
	}
	
	public virtual void CloseWindow()
	{
		UIManager.instance.CloseCurWindow();
	}
	

}
