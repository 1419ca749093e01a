/*
 * Runs a pop-and-fade for a gold pickup label. It plays sfx1, scales the label to 1.2 over
 * times[0] and back to 1 over times[1], fades alpha to 0 over times[2], and then deactivates it.
 * The sequence starts on every enable, and ReEnable can restart it while the object is still
 * active. Both entry points first rewind any tweens already on the object.
 */
using UnityEngine;
using System.Collections;

public class SFXGoldScore : MonoBehaviour {
	public SoundEffect sfx1;
	public float[] times = {0.3f,0.1f,1.5f};

	void OnEnable(){
		Reset(gameObject);
		StartCoroutine(IETweenChange(gameObject));
	}
	/// <summary>
	/// Restarts the sequence without going through OnEnable. Any coroutine started here earlier is
	/// not stopped.
	/// </summary>
	public void ReEnable()
	{
		Reset(gameObject);
		StartCoroutine(IETweenChange(gameObject));
	}
	/// <summary>
	/// 金币掉落特效（+金币数）
	/// 状态0：提示金币放大至1.2倍显示
	/// 状态1：提示金币恢复原有大小
	/// 状态2：提示金币淡出消失
	/// </summary>
	IEnumerator IETweenChange(GameObject GOjs){

		SoundManager.inst.PlaySound(sfx1);
		// The sound plays immediately, and the tweens start after the current frame has been
		// drawn.
		yield return new WaitForEndOfFrame();
		TweenScale myTweenScale;
		TweenAlpha myTweenAlpha;

		myTweenScale = TweenScale.Begin(GOjs, times[0], Vector3.one*1.2f);

		yield return new WaitForSeconds(times[0]);

		myTweenScale = TweenScale.Begin(GOjs, times[1], Vector3.one);//缓动恢复原有大小

		yield return new WaitForSeconds(times[1]);
		myTweenAlpha = TweenAlpha.Begin(GOjs, times[2], 0);

		yield return new WaitForSeconds(times[2]);

		// Deactivating at the end is what makes the next enable replay the effect from the start.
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
			// Rewinding the scale target to one and the alpha start to 1 means the Begin calls,
			// which read current values as their start, begin from normal size and full opacity.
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
}
