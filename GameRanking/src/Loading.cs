/*
 * Shows a random loading tip, waits for the XML reload, then loads the scene named sLoadScene
 * asynchronously while mirroring its progress on two bars. Activation is held until the bars step
 * from 91 to 100 percent, one per frame.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	public string sLoadScene;
	public AsyncOperation m_async;
	public UIProgressBar progress1;
	public UIProgressBar progress2;
	public float progress;

	// Use this for initialization
	void Init ()
	{
		StartCoroutine (loadScene ());

		if (DataManager.Instance) {
			UI_LoadingTips.sLoadingTips = DataManager.Instance.GetLoadinTip (Random.Range (0, DataManager.Instance.GetLoadingTipCount ()));
		}
	}

	IEnumerator loadScene ()
	{
		int maxTimes = 0;
		while (!DataManager.Instance.IsXmlReLoaded()) {
			// After 16 one-second waits it flags the XML for re-download and loads the scene
			// anyway.
			if (maxTimes > 15) {
				DataManager._reDownloadXml = true;
				break;
			}
			maxTimes++;
			yield return new WaitForSeconds (1f);
			Debug.LogError ("loadScene, waiting for XML reload.");
		}

		Debug.LogError ("loadScene, loading scene...");

		{
			m_async = Application.LoadLevelAsync (sLoadScene);
			m_async.allowSceneActivation = false;
		}

		// Unity holds progress at 0.9 while activation is disallowed, so this loop stops there.
		while (m_async.progress < 0.9f) {		  
			float curProgress = m_async.progress;
			progress1.value = curProgress;
			progress2.value = curProgress;
			yield return new WaitForEndOfFrame ();
		}

		for (int i = 91; i <= 100; ++i) {
			SetLoadingPercentage (i);
			yield return new WaitForEndOfFrame ();
		}
		m_async.allowSceneActivation = true;

		yield return m_async;
	}

	void SetLoadingPercentage (int nPercent)
	{
		progress1.value = nPercent / 100f;
		progress2.value = nPercent / 100f;
	}

	void Start ()
	{
		Init ();
	}
}
