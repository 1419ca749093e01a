// Stand-in for the NGUI widget library: tweens and UIPlayTween, run over frames by the engine's
// player loop; they fire onFinished when done. Written from the game's callers.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

/// <summary>Moves its factor from 0 to 1 (or back) over duration seconds of unscaled time while enabled, then disables itself and fires onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	internal System.Action<UITweener> finished;
	float mFactor;
	float mDir = 1f;

	public void AddOnFinished(EventDelegate.Callback callback)
	{
		EventDelegate.Add(onFinished, callback);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? mDir * Time.unscaledDeltaTime / duration : mDir));
		Sample(mFactor);
		if (mDir > 0f ? mFactor < 1f : mFactor > 0f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (finished != null) finished(this);
	}

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mFactor = 0f;
		tw.mDir = 1f;
		tw.enabled = true;
		return tw;
	}

	protected void EndAtOnce()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.EndAtOnce();
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.EndAtOnce();
		return tw;
	}
}

/// <summary>Fades the UIRect (widget or panel) on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		UIRect rect = go.GetComponent<UIRect>();
		tw.from = rect != null ? rect.alpha : 1f;
		tw.to = alpha;
		tw.EndAtOnce();
		return tw;
	}
}

/// <summary>
/// Plays the tweens on its target object (mTweener, else its own object), activating the target first;
/// when they are all done it deactivates the target if disableCondition says so, then fires onFinished.
/// A target without tweens finishes on the next frame (or at once when this component is not running).
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject mTweener;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public AnimationOrTween.DisableCondition disableCondition;
	public bool resetOnPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public bool isPlaying;
	// Kept for the game to set; they change nothing here.
	public bool loop;
	public bool isBackAndDestory;

	readonly List<UITweener> mTweens = new List<UITweener>();
	bool mForward;
	bool mFinishPending;

	public void Play(bool forward)
	{
		GameObject go = mTweener != null ? mTweener : gameObject;
		if (!go.activeSelf) go.SetActive(true);
		mForward = playDirection == AnimationOrTween.Direction.Reverse ? !forward : forward;
		isPlaying = true;
		mTweens.Clear();
		foreach (UITweener tw in go.GetComponents<UITweener>())
		{
			mTweens.Add(tw);
			tw.finished -= OnTweenFinished;
			tw.finished += OnTweenFinished;
			tw.Play(mForward);
			if (resetOnPlay) tw.ResetToBeginning();
		}
		if (mTweens.Count > 0) return;
		mFinishPending = true;
		if (!enabled || !gameObject.activeInHierarchy) Finish();
	}

	void Update()
	{
		if (mFinishPending) Finish();
	}

	void OnTweenFinished(UITweener tw)
	{
		if (!isPlaying || !mTweens.Contains(tw)) return;
		foreach (UITweener t in mTweens)
			if (t != null && t.enabled) return;
		Finish();
	}

	void Finish()
	{
		mFinishPending = false;
		isPlaying = false;
		mTweens.Clear();
		GameObject go = mTweener != null ? mTweener : gameObject;
		if ((disableCondition == AnimationOrTween.DisableCondition.DisableAfterForward && mForward) ||
		    (disableCondition == AnimationOrTween.DisableCondition.DisableAfterReverse && !mForward))
			go.SetActive(false);
		EventDelegate.Execute(onFinished);
	}
}
