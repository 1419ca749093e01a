/*
 * Plays a one-shot pop-and-fade on its own object each time it is enabled. It plays a sound,
 * scales the object up to 1.2, scales it back to 1, fades alpha to 0, and then the object
 * deactivates itself. Reset runs first, so a repeated enable starts again from full size and full
 * opacity. The three entries of times are the phase lengths in seconds, so the array needs at
 * least three entries.
 */
using UnityEngine;
using System.Collections;

public class AddTween01 : MonoBehaviour {

	public SoundEffect sfx;

	public float[] times = {0.3f,0.1f,1.5f};

	 /// <summary>
	 /// Reset has to run before the coroutine. TweenScale.Begin and TweenAlpha.Begin start from the
	 /// object's current values, and without the rewind those would be the faded end state of the
	 /// last run.
	 /// </summary>
	 void StartTween() {
		Reset(gameObject);
		StartCoroutine(IETweenChange(gameObject));
	}

	/// <summary>
	/// 缓动显示二级指引
	/// 状态0：提示文字放大至1.2
	/// 状态1：提示文字恢复原有大小
	/// 状态2：提示文字淡出消失
	/// </summary>
	IEnumerator IETweenChange(GameObject GOjs){

		SoundManager.inst.PlaySound(sfx);
		// The sound plays at once, while the first tween starts only after the current frame has
		// been drawn.
		yield return new WaitForEndOfFrame();
		TweenScale myTweenScale;
		TweenAlpha myTweenAlpha;

		myTweenScale = TweenScale.Begin(GOjs, times[0], Vector3.one*1.2f);

		yield return new WaitForSeconds(times[0]);

		myTweenScale = TweenScale.Begin(GOjs, times[1], Vector3.one);//缓动恢复指引字符大小

		yield return new WaitForSeconds(times[1]);
		//缓动字符渐变消失
		myTweenAlpha = TweenAlpha.Begin(GOjs, times[2], 0);

		yield return new WaitForSeconds(times[2]);

		// With the default times this happens 1.9 s plus one frame after enable. Deactivating is
		// what lets the next SetActive(true) replay the whole sequence.
		GOjs.SetActive(false);
	}

	/// <summary>
	/// 重设，首先重设指引字符至原来状态。
	/// </summary>
	void Reset(GameObject gameobject)
	{
		TweenScale myTweenScale = gameobject.GetComponent<TweenScale> ();
		if (myTweenScale != null) 
		{
			// Rewinding to a scale target of one and forcing alpha's from value to 1 leaves the
			// object at normal size and fully opaque. The next Begin calls then read those values
			// as their start.
			myTweenScale.to = Vector3.one;
			myTweenScale.ResetToBeginning();
		}

		TweenAlpha myTweenAlpha = gameobject.GetComponent<TweenAlpha> ();
		if (myTweenAlpha != null) 
		{
			myTweenAlpha.from = 1;
			myTweenAlpha.ResetToBeginning ();
		}
	}

	void OnEnable(){
		StartTween();
	}
}
